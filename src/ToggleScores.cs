/*
 * Switches the high-score list between normal and hard mode: it sets Score.modePrefix to empty or
 * h, relabels, moves its arrow to the opposite edge and reloads ScoresDisplay. While hard mode is
 * locked, the switch and its Label are removed.
 */
using UnityEngine;

// Toggle the mode to Normal or Hard mode
public class ToggleScores : MonoBehaviour {
	public static bool mode = true;

	private GUIText label;

	private ScoresDisplay scores;
	
	public string mode1Label;
	public string mode2Label;

	// Adjust the positioning and remove if the hard mode is locked yet
	void Awake () {
		Score.modePrefix = string.Empty;
		mode = true;
		if (!Score.hardModeUnlocked()) {
			Destroy(GameObject.Find("Label"));
			Destroy(gameObject);
		}

		label = GameObject.Find("Label").GetComponent<GUIText>();
		scores = GameObject.Find("High Scores").GetComponent<ScoresDisplay>();
		label.text = mode1Label;
		guiText.text = ">";
	}

	void Update() {
		if (Btn.LRKey(mode)) {
			OnMouseDown();
		}
	}
	
	void OnMouseDown() {
		// This is an assignment, not a comparison: mode is flipped first and the new value picks
		// the branch, so a press while mode is true goes to hard mode.
		if (mode = !mode) {
			label.text = mode1Label;
			Score.modePrefix = string.Empty;
			guiText.text = ">";
			guiText.alignment = TextAlignment.Right;
			guiText.anchor = TextAnchor.MiddleRight;
			transform.position = new Vector2(0.95f,0.5f);
		} else {
			label.text = mode2Label;
			Score.modePrefix = "h";
			guiText.text = "<";
			guiText.alignment = TextAlignment.Left;
			guiText.anchor = TextAnchor.MiddleLeft;
			transform.position = new Vector2(0.05f,0.5f);
		}
		scores.reload ();
	}
}
