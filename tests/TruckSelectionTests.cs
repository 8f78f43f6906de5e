/*
 * Drives the truck selection screen, either reached from MainMenu through btnPlay or loaded
 * directly. The front truck stands at z 5 and the others at z 20. A front-left wheel with rotation
 * enabled means the truck is still moving. Truck2 and Truck3 are gated by the prefs
 * "playertruck_1locked" and "playertruck_2locked". The tests also cover cash unlocks with their
 * ammo bonus, the free-cash ad fallbacks, and leaving through Back or Go.
 */
using UnityEngine;
using Xunit;

public class TruckSelectionTests
{
	/// <summary>
	/// The z values are compared to two decimal places.
	/// </summary>
	static float Z (string truck) { return Play.Find (truck).transform.position.z; }
	/// <summary>
	/// The wheel's RotateObject is enabled only while the truck drives.
	/// </summary>
	static bool Turns (string truck) { return Play.Find (truck + "/FL").GetComponent<RotateObject> ().enabled; }
	static string Out () { return Play.Output.ToString (); }

	[Fact]
	public void Start ()
	{
		Play.Start ("MainMenu");
		Play.Do ("tap btnPlay", "wait 0.5");
		// Half a second in, Truck1 is still driving; one second later it has reached z 5 and its
		// wheel has stopped.
		Assert.True (Turns ("Truck1"));
		Play.Do ("wait 1");
		Assert.Equal (5f, Z ("Truck1"), 2);
		Assert.False (Turns ("Truck1"));
		Assert.Equal ("500", Play.Text ("totalcash"));
		Assert.Equal (-32.87f, Play.Find ("btnBack").transform.position.x, 2);
		Assert.Equal (32.87f, Play.Find ("btnGo").transform.position.x, 2);
		Assert.True (Play.Shown ("btnUnlocked_2000") && Play.Shown ("btnUnlocked_3000"));
		// Both lock prefs are written as "yes" when absent, and entering the screen shows a video
		// ad.
		Assert.Equal ("yes", PlayerPrefs.GetString ("playertruck_1locked"));
		Assert.Equal ("yes", PlayerPrefs.GetString ("playertruck_2locked"));
		Assert.Contains ("Ad shown: video", Out ());
	}

	[Fact]
	public void StartWithTrucksUnlockedAndAdsRemoved ()
	{
		// With both trucks unlocked and ads removed, no unlock buttons and no ads are shown.
		Play.Start ("MainMenu", false, () => {
			PlayerPrefs.SetString ("playertruck_1locked", "no");
			PlayerPrefs.SetString ("playertruck_2locked", "no");
			PlayerPrefs.SetString ("removeads", "yes");
		});
		Play.Do ("tap btnPlay", "wait 0.5");
		Assert.False (Play.Shown ("btnUnlocked_2000"));
		Assert.False (Play.Shown ("btnUnlocked_3000"));
		Assert.DoesNotContain ("Ad shown", Out ());
	}

	[Fact]
	public void ChooseTruck ()
	{
		// Clearing "playertruck_1locked" unlocks Truck2. Tapping a back truck swaps it with the
		// front one (5 and 20) and updates the static selectedTruck.
		Play.Start ("TruckSelection", false, () => PlayerPrefs.SetString ("playertruck_1locked", "no"));
		Play.Do ("wait 1", "tap btnTruck2", "wait 1");
		Assert.Equal (5f, Z ("Truck2"), 2);
		Assert.Equal (20f, Z ("Truck1"), 2);
		Assert.Equal (TruckSelection.Truck.Truck2, TruckSelection.selectedTruck);
		Play.Do ("tap btnTruck1", "wait 1");
		Assert.Equal (5f, Z ("Truck1"), 2);
		Assert.Equal (20f, Z ("Truck2"), 2);
		Assert.Equal (TruckSelection.Truck.Truck1, TruckSelection.selectedTruck);
	}

	[Fact]
	public void TapLockedOrForwardTruckDoesNothing ()
	{
		Play.Start ("TruckSelection");
		// Truck2 is still locked and Truck1 is already in front, so neither tap moves anything.
		Play.Do ("wait 1", "tap btnTruck2", "tap btnTruck1", "wait 1");
		Assert.Equal (5f, Z ("Truck1"), 2);
		Assert.Equal (20f, Z ("Truck2"), 2);
		Assert.False (Turns ("Truck1") || Turns ("Truck2"));
		Assert.Equal (TruckSelection.Truck.Truck1, TruckSelection.selectedTruck);
	}

	[Fact]
	public void UnlockTruck2With5000 ()
	{
		// The unlock costs 5000, leaving 6000 - 5000 = 1000. It adds 500 bullets (100 to 600) and
		// 50 rockets (10 to 60), and Truck2 then drives to the front.
		Play.Start ("TruckSelection", false, () => {
			PlayerPrefs.SetInt ("totalcash", 6000);
			PlayerPrefs.SetInt ("bullets", 100);
			PlayerPrefs.SetInt ("rockets", 10);
		});
		Play.Do ("wait 1", "tap btnUnlocked_2000", "wait 0.5");
		Assert.Contains ("5000", Play.Text ("Popup/msg"));
		Play.Do ("tap btnOk", "wait 0.5");
		Assert.Equal (1000, PlayerPrefs.GetInt ("totalcash"));
		Assert.Equal ("1000", Play.Text ("totalcash"));
		Assert.Equal (600, PlayerPrefs.GetInt ("bullets"));
		Assert.Equal (60, PlayerPrefs.GetInt ("rockets"));
		Assert.Equal ("no", PlayerPrefs.GetString ("playertruck_1locked"));
		Assert.False (Play.Shown ("btnUnlocked_2000"));
		Play.Do ("wait 1");
		Assert.Equal (5f, Z ("Truck2"), 2);
		Assert.Equal (20f, Z ("Truck1"), 2);
		Assert.Equal (TruckSelection.Truck.Truck2, TruckSelection.selectedTruck);
	}

	[Fact]
	public void UnlockTruck3With10000AddsSGAndMLAmmo ()
	{
		// The 10000 unlock leaves 0 cash. It adds 500 bullets and 50 missiles (5 to 55), and never
		// writes rockets.
		Play.Start ("TruckSelection", false, () => {
			PlayerPrefs.SetInt ("totalcash", 10000);
			PlayerPrefs.SetInt ("missiles", 5);
		});
		Play.Do ("wait 1", "tap btnUnlocked_3000", "wait 0.5", "tap btnOk", "wait 1.5");
		Assert.Equal (0, PlayerPrefs.GetInt ("totalcash"));
		Assert.Equal (500, PlayerPrefs.GetInt ("bullets"));
		Assert.Equal (55, PlayerPrefs.GetInt ("missiles"));
		Assert.False (PlayerPrefs.HasKey ("rockets"));
		Assert.Equal ("no", PlayerPrefs.GetString ("playertruck_2locked"));
		Assert.False (Play.Shown ("btnUnlocked_3000"));
		Assert.Equal (5f, Z ("Truck3"), 2);
		Assert.Equal (TruckSelection.Truck.Truck3, TruckSelection.selectedTruck);
	}

	[Fact]
	public void UnlockWithoutEnoughCashOrCancelChangesNothing ()
	{
		// 4999 is one short of the 5000 price, so Ok only closes the popup.
		Play.Start ("TruckSelection", false, () => PlayerPrefs.SetInt ("totalcash", 4999));
		Play.Do ("wait 1", "tap btnUnlocked_2000", "wait 0.5");
		Assert.Contains ("enough cash", Play.Text ("Popup/msg"));
		Play.Do ("tap btnOk", "wait 0.5");
		Assert.Equal (4999, PlayerPrefs.GetInt ("totalcash"));
		Assert.Equal ("yes", PlayerPrefs.GetString ("playertruck_1locked"));
		Assert.True (Play.Shown ("btnUnlocked_2000"));
		Assert.Equal (TruckSelection.Truck.Truck1, TruckSelection.selectedTruck);
		// While the popup is open, free cash does nothing. After cancelling, it caches a
		// Chartboost video and the dimming background is off.
		Play.Do ("tap btnUnlocked_2000", "wait 0.5", "tap btnFreeCash");
		Assert.DoesNotContain ("Chartboost", Out ());
		Play.Do ("tap btnCancel", "wait 0.5", "tap btnFreeCash");
		Assert.Contains ("Chartboost: rewarded video cached", Out ());
		Assert.False (Play.Find ("Popup/_transperantBg").GetComponent<Renderer> ().enabled);
	}

	[Fact]
	public void FreeCashShowsUnityAdsVideo ()
	{
		Play.Start ("MainMenu");
		// Reached through MainMenu, free cash plays the rewarded video and adds 100 to the 500.
		Play.Do ("tap btnPlay", "wait 0.5", "tap btnFreeCash");
		Assert.Contains ("Ad shown: rewardedVideo", Out ());
		Assert.Equal (600, PlayerPrefs.GetInt ("totalcash"));
		Assert.Equal ("600", Play.Text ("totalcash"));
	}

	[Fact]
	public void FreeCashFallsBackToChartboostWhenAdsNotReady ()
	{
		// Loaded directly, the screen starts with 0 cash. The first tap only caches a Chartboost
		// video; the second plays it and pays 100.
		Play.Start ("TruckSelection");
		Play.Do ("tap btnFreeCash");
		Assert.Contains ("Chartboost: rewarded video cached", Out ());
		Assert.Equal (0, PlayerPrefs.GetInt ("totalcash"));
		Play.Do ("tap btnFreeCash");
		Assert.Contains ("Ad shown: Chartboost rewarded video", Out ());
		Assert.Equal (100, PlayerPrefs.GetInt ("totalcash"));
		Assert.Equal ("100", Play.Text ("totalcash"));
	}

	[Fact]
	public void BackLoadsMainMenu ()
	{
		Play.Start ("MainMenu");
		// bgmusic is gone at once, and the main menu is up after 0.3 seconds.
		Play.Do ("tap btnPlay", "wait 0.5", "tap btnBack");
		Assert.Null (Play.Find ("bgmusic"));
		Play.Do ("wait 0.3");
		Assert.NotNull (Play.Find ("btnPlay"));
		Assert.Null (Play.Find ("btnBack"));
	}

	[Fact]
	public void GoLoadsGamePlayWithChosenTruck ()
	{
		Play.Start ("MainMenu", false, () => PlayerPrefs.SetString ("playertruck_1locked", "no"));
		// The 1.5-second wait lets Truck1 finish arriving before Truck2 is chosen. The static
		// selection carries into GamePlay, where the truck's primary weapon is a turretgun.
		Play.Do ("tap btnPlay", "wait 1.5", "tap btnTruck2", "tap btnGo");
		Assert.Null (Play.Find ("bgmusic"));
		Play.Do ("wait 0.3");
		Assert.Null (Play.Find ("btnGo"));
		Assert.Equal (TruckSelection.Truck.Truck2, TruckSelection.selectedTruck);
		Assert.Equal (MachineGun.GunType.turretgun, Play.Find ("playertruck/weapon_Primary").GetComponent<MachineGun> ().guntype);
	}
}
