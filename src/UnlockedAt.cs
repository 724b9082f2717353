/*
 * When hard mode is unlocked, shows UnlockedText in the unlocked colour; otherwise shows
 * LockedText at half font size and removes its Btn component.
 */
using UnityEngine;

// Changed the text to Unlocked or Locked
public class UnlockedAt : MonoBehaviour {
	public string LockedText;
	public string UnlockedText;
	public Color locked;
	public Color unlocked;

	private void Start () {
		guiText.text = Score.hardModeUnlocked()? UnlockedText : LockedText;
		guiText.color = Score.hardModeUnlocked()? unlocked : locked;
		if (!Score.hardModeUnlocked()) {
			guiText.fontSize /= 2;
			Destroy(GetComponent<Btn>());
		}
	}
	
	void Update() {
	}
}
