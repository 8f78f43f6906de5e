// Stand-in for the Google Play sign-in and leaderboard plug-in (SA_Singleton, GooglePlayConnection,
// GooglePlayManager, GPConnectionState). No sign-in service can be reached here: Connect succeeds
// when online, and a leaderboard is shown, as a printed line, only while connected.
using System;
using UnityEngine;

public enum GPConnectionState { STATE_DISCONNECTED, STATE_CONNECTED }

public abstract class SA_Singleton<T> where T : SA_Singleton<T>, new()
{
	static T instance;
	public static T Instance { get { return instance ?? (instance = new T ()); } }
}

public class GooglePlayConnection : SA_Singleton<GooglePlayConnection>
{
	public static GPConnectionState State { get; private set; } = GPConnectionState.STATE_DISCONNECTED;

	public void Connect ()
	{
		if (State == GPConnectionState.STATE_CONNECTED) return;
		if (Application.internetReachability == NetworkReachability.NotReachable) {
			Console.WriteLine ("Google Play: sign-in failed, no connection");
			return;
		}
		State = GPConnectionState.STATE_CONNECTED;
		Console.WriteLine ("Google Play: signed in");
	}

	internal static void Reset () { State = GPConnectionState.STATE_DISCONNECTED; }
}

public class GooglePlayManager : SA_Singleton<GooglePlayManager>
{
	public void ShowLeaderBoardById (string leaderboardId)
	{
		if (GooglePlayConnection.State == GPConnectionState.STATE_CONNECTED)
			Console.WriteLine ("Google Play: leaderboard " + leaderboardId + " shown");
	}
}
