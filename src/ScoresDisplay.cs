/*
 * Lists the five stored scores at indices 0 to 4 under the label's original text; reload rebuilds
 * from the saved startText so repeated calls don't stack lines.
 */
using UnityEngine;

// Get the stored high scores and list them
public class ScoresDisplay : MonoBehaviour {
	private string startText;

	void Start () {
		startText = guiText.text;
		for (int i=0; i<5; i++) {
			guiText.text = guiText.text + '\n' + Score.getScore(i);
		}
	}

	void OnMouseDown() {
		if (PlayerPrefs.GetString ("online") != "off") {
		}
	}

	public void reload() {
		guiText.text = startText;
		for (int i=0; i<5; i++) {
			guiText.text = guiText.text + '\n' + Score.getScore(i);
		}
	}
}
