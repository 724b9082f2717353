/*
 * Shows Score.score to two decimals followed by s, and stores it if it is a high score.
 */
using UnityEngine;

public class setToScore : MonoBehaviour {
	
	void Start () {
		GetComponent<UnityEngine.UI.Text>().text = (Mathf.RoundToInt (Score.score*100)/100f).ToString ("0.00") + "s";



		if (Score.isHighScore()) {
			Score.addHighScore();
		}
	}
}
