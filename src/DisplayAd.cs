/*
 * Shows a one-off video ad during the splash scene. splash sets loadAd from checkAds, Update then
 * requests a video each frame until one starts, and the finish callback loads Menu. The time of
 * the last ad is kept in PlayerPrefs under adtime as DateTime ticks.
 */
using UnityEngine;
using System;

public class DisplayAd : MonoBehaviour {

	public string appCode;
	public string ADC_AppID;
	public string zoneID;

	public static bool vidPlaying = false;

	void Awake() {
		AdColony.OnVideoFinished = OnVideoFinished;
		AdColony.OnAdAvailabilityChange = OnAdAvailabilityChange;
		AdColony.Configure(appCode, ADC_AppID, new string[] { zoneID });
	}

	void Start() {
		DontDestroyOnLoad (this.gameObject);
	}
	
	void Update () {
		if (!splash.loadAd) {
			return;
		}
		// vidPlaying turns true once a video is requested, which stops further requests; it is
		// static so splash can read it.
		if (!vidPlaying && Application.loadedLevelName == "splash") {
			PlayAVideo (zoneID);
		}

		if(Application.loadedLevelName == "Game") { // if a game has happened, then it's not necessary anymore
			Destroy(this.gameObject);
		}
	}

	public static bool checkAds() {
		if (!PlayerPrefs.HasKey ("adtime")) {
			PlayerPrefs.SetString("adtime", "0");
			return true;
		}
		if (PlayerPrefs.GetString("online") == "on") {
			// Ticks are 100 ns, so 8*60*60*1E7 is eight hours; an ad is due only when online is on
			// and that long has passed since adtime.
			if (DateTime.Now.Ticks > Convert.ToInt64 (PlayerPrefs.GetString ("adtime")) + (long)(8*60*60*1E7)) {
				return true;
			}
		}
		return false;
	}
	
	public void OnAdAvailabilityChange(bool available, string zone){
	}
	
	public void PlayAVideo(string zoneID){
		if (AdColony.IsVideoAvailable (zoneID)) {
			vidPlaying = true;
			PlayerPrefs.SetString("adtime", DateTime.Now.Ticks.ToString());
			AdColony.ShowVideoAd (zoneID);
		}
	}
	
	void OnVideoFinished(bool ad_was_shown){
		
		Application.LoadLevel("Menu");
		Destroy(this.gameObject);
	}
}
