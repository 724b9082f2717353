using UnityEngine;

// Builds the levels of the game, which is not among these files; the menus only choose the mode.
public class LevelGen : MonoBehaviour {
	public static bool hardMode;
}
