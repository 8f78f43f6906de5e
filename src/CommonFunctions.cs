using UnityEngine;
using System.Collections.Generic;
using UnityEngine.Advertisements;

/// <summary>
/// Helpers shared by every scene: the truck table, the connection check, the ads and the loading
/// screen.
/// </summary>
public static class CommonFunctions
{
	public static int totalPlayerTrucks = 3;
	public static string HighScoresId = "YOUR_LEADERBOARD_ID";
	private static string adsGameId = "YOUR_UNITY_ADS_GAME_ID";

	/// <summary>
	/// One row a truck; keys are "playertruck_N" followed by the column name, e.g.
	/// "playertruck_1weapon2". The string "null" means the truck has no second weapon.
	/// </summary>
	private static string[] columns = { "name", "resistance", "locked", "weapon1", "weapon2", "ammos1", "ammos2", "unlockvalue" };
	private static string[,] trucks = {
		{ "Truck1", "100", "no", "MG", "null", "500", "0", "0" },
		{ "Truck2", "150", "yes", "TG", "RL", "500", "50", "5000" },
		{ "Truck3", "200", "yes", "SG", "ML", "500", "50", "10000" }
	};
	private static Dictionary<string, string> gameDictionary = new Dictionary<string, string> ();

	static CommonFunctions ()
	{
		for (int tk = 0; tk < trucks.GetLength (0); tk++) {
			for (int col = 0; col < columns.Length; col++) {
				gameDictionary ["playertruck_" + tk + columns [col]] = trucks [tk, col];
			}
		}
	}

	public static string getGameDictionaryData (string key)
	{
		string value;
		return gameDictionary.TryGetValue (key, out value) ? value : null;
	}

	public static void changeGameDictionary (string key, string value)
	{
		gameDictionary [key] = value;
	}

	public static bool CheckInternetConnection ()
	{
		return Application.internetReachability != NetworkReachability.NotReachable;
	}

	public static void initAds ()
	{
		Advertisement.Initialize (adsGameId);
	}

	// No ad is shown once the remove-ads purchase has saved "yes".
	public static void showBannerAds ()
	{
		if (PlayerPrefs.GetString ("removeads") != "yes") {
			Advertisement.Banner.Show ("banner");
		}
	}

	public static void hideBannerAds ()
	{
		Advertisement.Banner.Hide ();
	}

	public static void showTurnAds ()
	{
		if (PlayerPrefs.GetString ("removeads") != "yes" && Advertisement.IsReady ()) {
			Advertisement.Show ("video");
		}
	}

	public static void ShowLoading (GameObject loading, GameObject screen)
	{
		loading.SetActive (true);
		if (screen != null) {
			screen.SetActive (false);
		}
	}
}
