using UnityEngine;
using System.Collections;

/// <summary>
/// Connection check on LoadAdsApp: Connected turns true once testAddress answers without error,
/// checked once at start. It keeps LoadAdsApp across the level load.
/// </summary>
public class TestConnect : MonoBehaviour {

	public string testAddress;
	private bool connected;

	public bool Connected { get { return connected; } }

	void Awake () {
		DontDestroyOnLoad(gameObject);
	}

	void Start () {
		StartCoroutine(Check());
	}

	IEnumerator Check () {
		WWW www = new WWW(testAddress);
		yield return www;
		connected = www.error == null;
	}

	public bool InternetConnect () {
		return Application.internetReachability != NetworkReachability.NotReachable;
	}
}
