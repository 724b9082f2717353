// Stand-ins for the outside services, which are not rebuilt: the Play Games sign-in and the
// AdColony video ads. They say on standard output what the player would see of them.
using System;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames {
	// Sign-in always succeeds here.
	public class PlayGamesPlatform : ISocialPlatform, ILocalUser {
		public static void Activate() { Social.Active = new PlayGamesPlatform(); }
		public ILocalUser localUser => this;
		public void Authenticate(Action<bool> callback) { Console.WriteLine("Play Games: signed in"); callback(true); }
		public void SignOut() { Console.WriteLine("Play Games: signed out"); }
	}
}

// A configured zone always has a video, which plays to its end at once.
public static class AdColony {
	public static Action<bool> OnVideoFinished;
	public static Action<bool, string> OnAdAvailabilityChange;
	static string[] zones = { };

	public static void Configure(string appCode, string appId, string[] zoneIds) { zones = zoneIds; }
	public static bool IsVideoAvailable(string zone) => Array.IndexOf(zones, zone) >= 0;
	public static void ShowVideoAd(string zone) {
		Console.WriteLine("AdColony: a video ad plays");
		OnVideoFinished(true);
	}
}
