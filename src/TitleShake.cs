/*
 * Each frame nudges each colour channel up or down by 0.01 at random, clamped to the range 0.2 to
 * 1, so the title flickers.
 */
using UnityEngine;

// Shake the title
public class TitleShake : MonoBehaviour {

	private Color c;

	void Update () {
		c = guiText.color;
		c.r += Random.value>0.5f? 0.01f: -0.01f;
		c.g += Random.value>0.5f? 0.01f: -0.01f;
		c.b += Random.value>0.5f? 0.01f: -0.01f;
		
		c.r = c.r > 1f? 1f: c.r < 0.2f? 0.2f : c.r;
		c.g = c.g > 1f? 1f: c.g < 0.2f? 0.2f : c.g;
		c.b = c.b > 1f? 1f: c.b < 0.2f? 0.2f : c.b;

		guiText.color = c;

	}
}
