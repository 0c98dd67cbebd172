/*
 * Shows a promotional sprite loaded by the LoadXmlImage component on the LoadAdsApp object. In
 * Awake, isFirst selects either the first pair (mySprite, GooglePlayId) or the end pair
 * (mySpriteEnd, GooglePlayIdEnd). The object hides itself when TestConnect reports no connection
 * or when the chosen sprite or id is missing, and otherwise takes the sprite. gotoLink destroys
 * the object and opens the store details page for the chosen id.
 */
using UnityEngine;

public class XmlImage : MonoBehaviour {
	
	public SpriteRenderer myXmlImage;
	public bool isFirst;

	private TestConnect Testconnect;
	private LoadXmlImage loadXmlImage;


	void Awake ()
	{
		if(isFirst == true)
		{
			// Both lookups need an object named LoadAdsApp that carries LoadXmlImage and
			// TestConnect.
			loadXmlImage = GameObject.Find("LoadAdsApp").GetComponent<LoadXmlImage>();
			Testconnect = GameObject.Find("LoadAdsApp").GetComponent<TestConnect>();
			if(Testconnect.InternetConnect() == false || Testconnect.Connected == false)
			{
				gameObject.SetActive(false);
			}
			
			// Deactivating the object above does not end this method, so the sprite check still
			// runs whenever Connected is true.
			if(Testconnect.Connected == true)
			{
				if(loadXmlImage.mySprite == null || loadXmlImage.GooglePlayId == string.Empty || loadXmlImage.GooglePlayId == null)
				{
					gameObject.SetActive(false);
				}
				else
				{
					myXmlImage.sprite = loadXmlImage.mySprite;				
				}
			}
		}
		else
		{
			loadXmlImage = GameObject.Find("LoadAdsApp").GetComponent<LoadXmlImage>();
			Testconnect = GameObject.Find("LoadAdsApp").GetComponent<TestConnect>();

			if(Testconnect.InternetConnect() == false || Testconnect.Connected == false)
			{
				gameObject.SetActive(false);
			}
			
			if(Testconnect.Connected == true)
			{
				if(loadXmlImage.mySpriteEnd == null || loadXmlImage.GooglePlayIdEnd == string.Empty || loadXmlImage.GooglePlayIdEnd == null)
				{
					gameObject.SetActive(false);
				}
				else
				{
					myXmlImage.sprite = loadXmlImage.mySpriteEnd;				
				}
			}
		}
	}
	
	void gotoLink()
	{
			if(isFirst == true)
			{
				if(loadXmlImage.mySprite != null || loadXmlImage.GooglePlayId != string.Empty || loadXmlImage.GooglePlayId != null)
				{
					Destroy(gameObject);
					Application.OpenURL ("market://details?id=" + loadXmlImage.GooglePlayId);
				}
			}
			else
			{
				if(loadXmlImage.mySpriteEnd != null || loadXmlImage.GooglePlayIdEnd != string.Empty || loadXmlImage.GooglePlayIdEnd != null)
				{
					Destroy(gameObject);
					Application.OpenURL ("market://details?id=" + loadXmlImage.GooglePlayIdEnd);
				}
			}

	}
	
	void DestroyXmlImage()
	{
		Destroy(gameObject);
	}


	void Start () {
		
	}
	
	void Update () {
	
	}
}
