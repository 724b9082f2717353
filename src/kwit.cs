/*
 * Destroys its own object on Awake; Update quits the application on Escape.
 */
using UnityEngine;

public class kwit : MonoBehaviour {

	void Awake () {
		Destroy (this.gameObject);
	}
	
	void Update () {
		if (Input.GetKeyDown (KeyCode.Escape)) {
			Application.Quit();
		}
	}
}
