using UnityEngine;

/// <summary>
/// The quit dialog's cross-promotion: changes the shown product on its first Update after ResetTime
/// and then every changeTime seconds of real time, since the open dialog stops game time.
/// </summary>
public class AppInAppAdsZoneB : MonoBehaviour {

	public float changeTime = 3;
	private float timer;

	public void ResetTime () {
		timer = changeTime;
	}

	void Update () {
		timer += Time.unscaledDeltaTime;
		if (timer >= changeTime) {
			timer = 0;
			AdvertApp.instance.ChangeAdvertUnit();
		}
	}
}
