using UnityEngine;

// Signs in to the active social platform and remembers whether it worked.
public class LeaderBoards : MonoBehaviour {
	public static bool authenticated;

	public static void Authenticate () {
		Social.localUser.Authenticate (success => authenticated = success);
	}
}
