/*
 * For half a second, spaces child texts evenly up the screen centre: with n texts, child i sits at
 * height (i+1)/(n+1).
 */
using UnityEngine;

public class arrangeText : MonoBehaviour {
	void Update() {
		GUIText[] texts = GetComponentsInChildren<GUIText>();
		for (int i=0; i < texts.Length; i++) {
			texts[i].transform.position = Vector3.right*0.5f + Vector3.up * (i+1)/(texts.Length+1);
		}

		if (Time.timeSinceLevelLoad > 0.5f) {
			Destroy(this);
		}
	}
}
