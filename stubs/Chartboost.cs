// Stand-in for the Chartboost SDK (ChartboostSDK). No ad network can be reached here: caching a
// rewarded video succeeds when online, and showing a cached one prints a line and raises
// didCompleteRewardedVideo with the reward the network's dashboard sets for the location.
using System;
using System.Collections.Generic;

namespace ChartboostSDK
{
	public class CBLocation
	{
		readonly string name;
		CBLocation (string name) { this.name = name; }
		public static readonly CBLocation Default = new CBLocation ("Default");
		public override string ToString () { return name; }
	}

	public static class Chartboost
	{
		/// <summary>The reward set on the dashboard for a watched rewarded video.</summary>
		const int dashboardReward = 100;
		static HashSet<CBLocation> cached = new HashSet<CBLocation> ();

		public static event Action<CBLocation, int> didCompleteRewardedVideo;

		public static void cacheRewardedVideo (CBLocation location)
		{
			if (UnityEngine.Application.internetReachability == UnityEngine.NetworkReachability.NotReachable) return;
			cached.Add (location);
			Console.WriteLine ("Chartboost: rewarded video cached at " + location);
		}

		public static bool hasRewardedVideo (CBLocation location) { return cached.Contains (location); }

		public static void showRewardedVideo (CBLocation location)
		{
			if (!cached.Remove (location)) return;
			Console.WriteLine ("Ad shown: Chartboost rewarded video at " + location);
			if (didCompleteRewardedVideo != null) didCompleteRewardedVideo (location, dashboardReward);
		}

		internal static void Reset () { cached.Clear (); didCompleteRewardedVideo = null; }
	}
}
