/*
 * Bridges the game to the Android activity and to Unity's Social API. Start fetches the current
 * activity, and share and navigate call methods on it by name, with navigate passing urlnavigate.
 * Score reports and the leaderboard view go through whenSignedIn, which runs the action at once
 * when the local user is authenticated and otherwise after a successful sign-in.
 */
using UnityEngine;

public class AdController : MonoBehaviour {

	public static AdController adcontrol;
	public string bannerID;
	public string iadID;
	public string leaderBoardID;
	public string urlnavigate;

	private AndroidJavaObject talrivan_ads;

	private bool isLoaded = true;

	private void Awake() {
	}

	// Use this for initialization
	private void Start(){
		// share and navigate call into this object, so they need Start to have run first.
		talrivan_ads = new AndroidJavaClass ("com.unity3d.player.UnityPlayer").GetStatic<AndroidJavaObject> ("currentActivity");
	}
	
	public void showBanner() {
	}

	public void hideBanner(){
	}

	public void reloadBanner(){
	}

	public void showPopup () {
	}

	public void showExitPopup(){
	}

	public void getIADState(){
	}

	public void share() {
		talrivan_ads.Call ("share");
	}

	public void like() {
	}
	
	public void finish() {
	}
	
	public void navigate() {
		talrivan_ads.Call ("navigate", urlnavigate);
	}

	public void signInLB(){
		if (!Social.localUser.authenticated) {
			Social.localUser.Authenticate ((bool success) => {
			});
		}
	}

	// Sign-in is asynchronous, so a score report or leaderboard view waits for it to succeed.
	private void whenSignedIn(System.Action action){
		if (Social.localUser.authenticated) {
			action ();
			return;
		}
		Social.localUser.Authenticate ((bool success) => { if (success) action (); });
	}

	public void updateScore(int score){
		// Report results are ignored.
		whenSignedIn (() => Social.ReportScore (score, leaderBoardID, (bool success) => {
		}));
	}

	public void showLeaderBoard(){
		whenSignedIn (Social.ShowLeaderboardUI);
	}
}
