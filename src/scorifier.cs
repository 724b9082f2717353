/*
 * Writes five scores for the set mode into this object's UI Text, one per line.
 */
using UnityEngine;

public class scorifier : MonoBehaviour {
	
	public string mode;
	// Use this for initialization
	void Start () {
		string fillText = string.Empty;
		for(int i = 0; i <5; i++){
			fillText = fillText + Score.getScore(i, mode) + '\n';
		}
		
		GetComponent<UnityEngine.UI.Text>().text = fillText;
	}
}
