/*
 * Flips the PlayerPrefs on/off setting named by toggle and shows onText or offText. For the sound
 * and online keys it also applies the change: it stops or plays the Audio object, or it signs out
 * of Play Games or activates Play Games and authenticates.
 */
using UnityEngine;

public class OptionToggle : MonoBehaviour {

	public string toggle;
	public string offText;
	public string onText;
	public bool def;
	public int index;

	// Use this for initialization
	public void Start () {
		// A missing key counts as on, so on first run the option starts enabled.
		if (!PlayerPrefs.HasKey (toggle)) {
			PlayerPrefs.SetString(toggle, "on");
		}

		guiText.text = (PlayerPrefs.GetString (toggle) == "on" ? onText : offText);
		// Mirrors the shown label into Btn's startText after every change.
		GetComponent<Btn>().startText = guiText.text;
	}

	public void toggleOption () {

		if (PlayerPrefs.GetString(toggle) == "on") {
			PlayerPrefs.SetString (toggle, "off");
			if (toggle == "sound" && GameObject.Find("Audio")) {
				PlayAudio.on = false;	
				GameObject.Find("Audio").audio.Stop();
				GameObject.Find("Audio").guiText.text = string.Empty;
			}
			else if (toggle == "online" && LeaderBoards.authenticated) {
				LeaderBoards.authenticated = false;
				((GooglePlayGames.PlayGamesPlatform)UnityEngine.Social.Active).SignOut();
			}
		} else {
			PlayerPrefs.SetString (toggle, "on");
			if (toggle == "sound" && GameObject.Find ("Audio")) {
				PlayAudio.on = true;
				GameObject.Find ("Audio").audio.Play();
				GameObject.Find("Audio").guiText.text = "SynthR\n> " + GameObject.Find("Audio").audio.clip.name;
			}
			else if (toggle == "online" && !LeaderBoards.authenticated) {
				GooglePlayGames.PlayGamesPlatform.Activate ();
				LeaderBoards.Authenticate();
			}
		}


		guiText.text = (PlayerPrefs.GetString (toggle) == "on" ? onText : offText);
		GetComponent<Btn>().startText = guiText.text;
	}
}
