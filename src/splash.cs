/*
 * Shows the splash image for three seconds, fading it over the last second, then loads Menu unless
 * an ad is due.
 */
using UnityEngine;

public class splash : MonoBehaviour {

	static float timer;
	public static bool loadAd;
	void Awake() {
		timer = 3f;

		if (GameObject.Find("AdcolonyAds") != null) {
			loadAd = DisplayAd.checkAds();
		} else {
			loadAd = false;
		}
	}

	void Update () {

		// After eight seconds, Menu loads unless a video plays, and adtime is stamped.
		if (Time.timeSinceLevelLoad > 8f) {
			if (!DisplayAd.vidPlaying) {
				PlayerPrefs.SetString ("adtime", System.DateTime.Now.Ticks.ToString());
				Application.LoadLevel ("Menu");
			}
			timer = 0f;
		}
		
		if (timer > 0f) {
			timer -= Time.deltaTime;
		} else if (!loadAd) {
			Application.LoadLevel ("Menu");
		} else {
			if (timer < 0f)
				timer = 0f;
		}

		if (0f <= timer && timer <= 1f) {
			guiTexture.color = new Color(1,1,1,timer);
		}
	}
}
