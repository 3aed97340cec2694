// Stand-in for the Unity Ads service: no ad is ready unless a test's own call says so, and a shown
// ad ends with the result that the test set. Each call is reported as a printed line.
using System;

namespace UnityEngine.Advertisements {
	public enum ShowResult {
		Failed,
		Skipped,
		Finished
	}

	public class ShowOptions {
		public Action<ShowResult> resultCallback;
	}

	public static class Advertisement {
		internal static bool ready;
		internal static ShowResult result = ShowResult.Finished;

		public static void Initialize(string gameId) {
			Engine.Print("UnityAds Initialize " + gameId);
		}

		public static bool IsReady() {
			return ready;
		}

		public static void Show() {
			Engine.Print("UnityAds Show");
		}

		public static void Show(string placementId, ShowOptions options) {
			Engine.Print("UnityAds Show " + result);
			options.resultCallback(result);
		}
	}
}
