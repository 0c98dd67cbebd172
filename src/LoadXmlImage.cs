using UnityEngine;
using System;
using System.Collections;
using System.Xml;

/// <summary>
/// Downloads the promoted apps' XML at start and, for its first and its end app, the store id and
/// the picture, whose address is relative to the XML. What fails to load stays empty.
/// </summary>
public class LoadXmlImage : MonoBehaviour {

	public string xmlAddress;

	public Sprite mySprite;
	public Sprite mySpriteEnd;
	public string GooglePlayId;
	public string GooglePlayIdEnd;

	void Start () {
		StartCoroutine(Load());
	}

	IEnumerator Load () {
		WWW xml = new WWW(xmlAddress);
		yield return xml;
		if (xml.error != null)
			yield break;

		XmlDocument doc = new XmlDocument();
		doc.LoadXml(xml.text);
		XmlNodeList apps = doc.GetElementsByTagName("app");
		XmlElement first = (XmlElement)apps[0];
		XmlElement end = (XmlElement)apps[apps.Count - 1];

		WWW picture = new WWW(new Uri(new Uri(xmlAddress), first.GetAttribute("image")).AbsoluteUri);
		yield return picture;
		if (picture.error == null) {
			mySprite = ToSprite(picture.texture);
			GooglePlayId = first.GetAttribute("id");
		}

		picture = new WWW(new Uri(new Uri(xmlAddress), end.GetAttribute("image")).AbsoluteUri);
		yield return picture;
		if (picture.error == null) {
			mySpriteEnd = ToSprite(picture.texture);
			GooglePlayIdEnd = end.GetAttribute("id");
		}
	}

	static Sprite ToSprite (Texture2D texture) {
		return Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0.5f, 0.5f));
	}
}
