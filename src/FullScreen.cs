/*
 * Sets the main camera to an 800/480 aspect, lets each active GraphicRaycaster be blocked by both
 * 2D and 3D objects, and shows or hides the banner according to EnableBanner. Escape closes the
 * first open popup among TermOfUse2, TermOfUse1 and xmlTems, in that order, and toggles the quit
 * dialog only when none is open.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class FullScreen : MonoBehaviour {
	public GameObject DialogQuit;
	private GraphicRaycaster[] gr;
	public bool EnableBanner = false;
	public AppInAppAdsZoneB appads;

	// Use this for initialization
	void  Start (){
		GameObject.Find("Main Camera").GetComponent<Camera>().aspect = 800f/480f;
		gr = GameObject.FindObjectsOfType(typeof(GraphicRaycaster)) as GraphicRaycaster[];
		if (gr != null) {
			foreach(GraphicRaycaster item in gr)
			{
				item.blockingObjects = GraphicRaycaster.BlockingObjects.All;
			}
		}
		if(EnableBanner){
			MyAdsManager.ShowBanner();
		}else{
			MyAdsManager.HideBanner();
		}
	}

	// Update is called once per frame
	void Update () {
		if (Input.GetKeyDown(KeyCode.Escape)){
			// Each branch returns after one close, so a single Escape press closes just one popup.
			if(GameObject.Find("TermOfUse2") != null && GameObject.Find("TermOfUse2").activeSelf){
				GameObject.Find("TermOfUse2").GetComponent<TermOfUse>().ClosePopup();
				return;
			}
			if(GameObject.Find("TermOfUse1") != null && GameObject.Find("TermOfUse1").activeSelf){
				GameObject.Find("TermOfUse1").GetComponent<TermOfUse>().ClosePopup();
				return;
			}
			if(GameObject.Find("xmlTems") != null && GameObject.Find("xmlTems").activeSelf){
				GameObject.Find("xmlTems").SetActive(false);
				return;
			}
			if(DialogQuit != null)
				showQuitDialog();
		}
	}

	public void showQuitDialog(){
		// Opening pauses audio and stops game time, and closing restores both. The banner is
		// hidden only while the dialog is up, and only when EnableBanner is set.
		if (!DialogQuit.activeInHierarchy) {
			//sound off
			AudioListener.pause = true;
			//stop game, only for game
			Time.timeScale = 0;
			if(EnableBanner)
				MyAdsManager.HideBanner();
			
			appads.ResetTime();
			
			DialogQuit.SetActive (true);
		} else {
			AudioListener.pause = false;
			//resume
			Time.timeScale = 1;
			if(EnableBanner)
				MyAdsManager.ShowBanner();
			
			DialogQuit.SetActive (false);
		}
	}
}
