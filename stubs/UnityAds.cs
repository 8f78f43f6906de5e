// Stand-in for the Unity Ads plug-in (UnityEngine.Advertisements). No ad network can be reached
// here: an ad is ready once Initialize has run and the device is online, and showing one prints a
// line and reports it watched to the end.
using System;

namespace UnityEngine.Advertisements
{
	public enum ShowResult { Failed, Finished }

	public class ShowOptions
	{
		public Action<ShowResult> resultCallback;
	}

	public static class Advertisement
	{
		static bool initialized;

		public static void Initialize (string gameId) { initialized = true; }

		public static bool IsReady () { return initialized && Application.internetReachability != NetworkReachability.NotReachable; }

		public static void Show (string placementId) { Show (placementId, new ShowOptions ()); }

		public static void Show (string placementId, ShowOptions options)
		{
			bool ready = IsReady ();
			Console.WriteLine (ready ? "Ad shown: " + placementId : "Ad not ready: " + placementId);
			if (options.resultCallback != null) options.resultCallback (ready ? ShowResult.Finished : ShowResult.Failed);
		}

		public static class Banner
		{
			public static void Show (string placementId)
			{
				if (IsReady ()) Console.WriteLine ("Ad banner shown: " + placementId);
			}

			public static void Hide () { Console.WriteLine ("Ad banner hidden"); }
		}

		internal static void Reset () { initialized = false; }
	}
}
