/*
 * Shows one of a random set of distinct ad units on this object's sprite and opens that unit's
 * app_id as a URL when run. prepare draws howmanyUnit distinct units from allProducts, and
 * ChangeAdvertUnit then picks one of those at random.
 */
using UnityEngine;
using System.Collections.Generic;
using AlmeVik;

public class AdvertApp : ButtonOneClick {

	public static AdvertApp instance;

	public List<AdUnit> allProducts = new List<AdUnit>();
	private List<AdUnit> actualProducts = new List<AdUnit>();

	public int howmanyUnit;
	private int random;
	private string currentAppId;
	private SpriteRenderer sr;

	public void ChangeAdvertUnit (){
		random = Random.Range (0, actualProducts.Count);
		currentAppId = actualProducts [random].app_id;
		sr.sprite = actualProducts [random].app_image;
	}

	public override void prepare () {
		instance = this;
		sr = GetComponent<SpriteRenderer> ();
		// Asking for more distinct units than exist would make the draw loop below never end.
		if (howmanyUnit > allProducts.Count)
		{
			Debug.Log ("Error");
			return;
		}

		while (actualProducts.Count < howmanyUnit) {
			random = Random.Range (0, allProducts.Count);
			if (actualProducts.Contains(allProducts[random]))
			{
				continue;
			}
			actualProducts.Add (allProducts[random]);
		}
	}

	public override void run () {
		Application.OpenURL (currentAppId);
	}
	
}
