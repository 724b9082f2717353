using UnityEngine;
using UnityEngine.UI;
//shows whether hard mode is unlocked; while locked the text is
//shrunk and the button is removed
public class UnlockedAtUI : MonoBehaviour {
	public string LockedText;
	public string UnlockedText;
	//color when locked vs unlocked
	public Color locked;public Color unlocked;
	
	public void Awake() {
		Text text = GetComponent<Text>();
		
		text.text = Score.hardModeUnlocked() ? UnlockedText : LockedText;
		text.color = Score.hardModeUnlocked() ? unlocked : locked;
		if(!Score.hardModeUnlocked()){
			// Shrinks the size to two thirds in integer maths, for example 30 becomes 20.
			text.fontSize *= 2;
			text.fontSize /= 3;
			// Without its Button the text cannot be clicked while locked.
			Destroy(GetComponent<Button>());
		}
	}
}
