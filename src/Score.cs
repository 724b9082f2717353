using UnityEngine;

// The time of the last game and the top five times of each mode, kept in PlayerPrefs as
// "score0".."score4" for normal mode and "hscore0".."hscore4" for hard mode. Longer is better.
public class Score : MonoBehaviour {
	public static float score;
	public static string modePrefix = string.Empty;
	// the best normal time, in seconds, that unlocks hard mode
	const float unlockAt = 60f;

	public static string getScore (int i) {
		return getScore (i, modePrefix);
	}

	public static string getScore (int i, string mode) {
		return (Mathf.RoundToInt (get (i, mode) * 100) / 100f).ToString ("0.00") + "s";
	}

	public static bool isHighScore () {
		return score > get (4, LevelGen.hardMode ? "h" : string.Empty);
	}

	// Each slot the time beats takes it and hands its old time down, so the fifth drops off.
	public static void addHighScore () {
		string mode = LevelGen.hardMode ? "h" : string.Empty;
		float s = score;
		for (int i = 0; i < 5; i++) {
			float old = get (i, mode);
			if (s > old) {
				PlayerPrefs.SetString (mode + "score" + i, s.ToString ());
				s = old;
			}
		}
	}

	public static bool hardModeUnlocked () {
		return get (0, string.Empty) >= unlockAt;
	}

	static float get (int i, string mode) {
		string s = PlayerPrefs.GetString (mode + "score" + i);
		return s == string.Empty ? 0f : float.Parse (s);
	}
}
