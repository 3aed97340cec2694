// Stand-in for the Android native plug-in's classes (AdMob, Play Games, the share intent): nobody is
// signed in unless a test's own call says so; each call is reported as a printed line.
using System;
using UnityEngine;

public class SA_Singleton<T> where T : class, new() {
	static T instance;

	public static T Instance {
		get { return instance ?? (instance = new T()); }
	}
}

public enum GADBannerSize {
	SMART_BANNER
}

public class AndroidAdMobController : SA_Singleton<AndroidAdMobController> {
	public void Init(string bannerId) { Engine.Print("AdMob Init " + bannerId); }
	public void SetInterstisialsUnitID(string unitId) { Engine.Print("AdMob SetInterstisialsUnitID " + unitId); }
	public void LoadInterstitialAd() { Engine.Print("AdMob LoadInterstitialAd"); }
	public void ShowInterstitialAd() { Engine.Print("AdMob ShowInterstitialAd"); }
	public void CreateAdBanner(TextAnchor anchor, GADBannerSize size) { Engine.Print("AdMob CreateAdBanner " + anchor + " " + size); }
}

public enum GPConnectionState {
	STATE_DISCONNECTED,
	STATE_CONNECTED
}

public class GooglePlayConnectionResult {
	public bool IsSuccess;
}

public class GooglePlayConnection : SA_Singleton<GooglePlayConnection> {
	internal static bool signIn;
	public static GPConnectionState State { get; private set; }
	public static event Action<GooglePlayConnectionResult> ActionConnectionResultReceived;

	public void Connect() {
		Engine.Print("PlayGames Connect: " + (signIn ? "signed in" : "not signed in"));
		State = signIn ? GPConnectionState.STATE_CONNECTED : GPConnectionState.STATE_DISCONNECTED;
		ActionConnectionResultReceived?.Invoke(new GooglePlayConnectionResult { IsSuccess = signIn });
	}

	internal static void Reset() {
		signIn = false;
		State = GPConnectionState.STATE_DISCONNECTED;
		ActionConnectionResultReceived = null;
	}
}

public class GooglePlayManager : SA_Singleton<GooglePlayManager> {
	public void ShowLeaderBoardsUI() { Engine.Print("PlayGames ShowLeaderBoardsUI"); }
	public void SubmitScoreById(string leaderboardId, long score) { Engine.Print("PlayGames SubmitScoreById " + leaderboardId + " " + score); }
}

public static class AndroidSocialGate {
	public static void StartShareIntent(string caption, string message, string subject) {
		Engine.Print("Share " + caption + ": " + message.Replace("\n", " "));
	}
}
