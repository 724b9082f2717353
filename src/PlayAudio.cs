using UnityEngine;

// Plays the music on the Audio object, which lasts across scenes, while sound is on.
public class PlayAudio : MonoBehaviour {
	public static bool on;

	void Start () {
		DontDestroyOnLoad (gameObject);
		on = PlayerPrefs.GetString ("sound") != "off";
		if (on) {
			audio.Play ();
			guiText.text = "SynthR\n> " + audio.clip.name;
		}
	}
}
