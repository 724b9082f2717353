/*
 * After 3.5 seconds in the level, raises the text's alpha by 2 per second until it reaches 1.
 */
using UnityEngine;

public class WaitFadeIn : MonoBehaviour {

	void Update () {
		if (Time.timeSinceLevelLoad > 3.5f) {
			if (guiText.color.a != 1) {
				Color c = guiText.color;
				c.a += 2*Time.deltaTime;
				if (c.a > 1) {
					c.a = 1;
				}
				guiText.color = c;
			}
		}
	}
}
