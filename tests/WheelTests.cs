/*
 * Tests the spin wheel on the store's Deals tab: dragging it, paying the prize it lands on, and
 * the countdown that follows. The countdown is driven by the "isspined" flag and the GiftYear to
 * GiftSecond prefs.
 */
using System;
using UnityEngine;
using Xunit;

public class WheelTests
{
	static void Start (Action setup = null)
	{
		Play.Start ("MainMenu", false, setup);
		Play.Do ("tap btnStore", "wait 0.5", "tap 2_btn_Deals", "wait 0.2");
	}

	/// <summary>
	/// Stores a gift time the given number of hours from now, field by field, together with
	/// "isspined" set to "yes". Negative hours put the gift time in the past.
	/// </summary>
	static void Gift (double hours)
	{
		DateTime t = DateTime.Now.AddHours (hours);
		PlayerPrefs.SetString ("isspined", "yes");
		PlayerPrefs.SetInt ("GiftYear", t.Year);
		PlayerPrefs.SetInt ("GiftMonth", t.Month);
		PlayerPrefs.SetInt ("GiftDay", t.Day);
		PlayerPrefs.SetInt ("GiftHour", t.Hour);
		PlayerPrefs.SetInt ("GiftMinute", t.Minute);
		PlayerPrefs.SetInt ("GiftSecond", t.Second);
	}

	static float Z () { return Play.Find ("SpineWheel").transform.eulerAngles.z; }

	static int Spin ()
	{
		Start ();
		Play.Do ("drag 870 324 820 374");
		// dragged a quarter turn (z 270), then the spin's first 10 degree step
		Assert.Equal (260f, Z (), 1);
		Play.Do ("wait 5");
		// Returns the prize as the cash gained over the starting 500.
		return PlayerPrefs.GetInt ("totalcash") - 500;
	}

	[Fact]
	public void SpinPaysTheSegment ()
	{
		int n = Spin ();
		Assert.Contains (n, new[] { 10, 50, 75, 999 });
		Assert.Equal (n.ToString (), Play.Text ("Wheel/value"));
		// The wheel always stops at 30 degrees past a multiple of 60.
		Assert.Equal (30f, Z () % 60, 1);
		Assert.Equal ("Congratulations!!\nyou got \n" + n + " cash...", Play.Text ("popup_spincash/msg"));
		Assert.Equal (0f, Play.Find ("popup_spincash").transform.localPosition.x, 1);
		Assert.Equal ((500 + n).ToString (), Play.Text ("totalcash"));
	}

	[Fact]
	public void OkStartsTheTimer ()
	{
		Spin ();
		Play.Do ("tap btnspinecashok", "wait 0.5");
		Assert.Equal (-100f, Play.Find ("popup_spincash").transform.localPosition.x, 1);
		Assert.Equal ("yes", PlayerPrefs.GetString ("isspined"));
		Assert.False (Play.Shown ("Wheel"));
		Assert.True (Play.Shown ("Timer"));
		string t = Play.Text ("Timer/time");
		// Right after claiming a prize, the countdown starts just under eight hours.
		Assert.StartsWith ("07:59:", t);
		// Real time must pass for the timer text to change, and the ordinal comparison works on
		// this fixed-width hh:mm:ss text.
		System.Threading.Thread.Sleep (1100);
		Play.Do ("wait 0.1");
		Assert.True (string.CompareOrdinal (Play.Text ("Timer/time"), t) < 0);
	}

	[Fact]
	public void RestartShowsTimerUntilGiftTime ()
	{
		// A gift three hours ahead shows "02:59:". A set flag without a gift time counts from
		// eight hours. A gift time in the past brings the wheel back with value "0" and resets the
		// flag to "no".
		Start (() => Gift (3));
		Assert.True (Play.Shown ("Timer"));
		Assert.False (Play.Shown ("Wheel"));
		Assert.StartsWith ("02:59:", Play.Text ("Timer/time"));
		Start (() => PlayerPrefs.SetString ("isspined", "yes"));
		Assert.StartsWith ("07:59:", Play.Text ("Timer/time"));
		Start (() => Gift (-1));
		Assert.False (Play.Shown ("Timer"));
		Assert.True (Play.Shown ("Wheel"));
		Assert.Equal ("0", Play.Text ("Wheel/value"));
		Assert.Equal ("no", PlayerPrefs.GetString ("isspined"));
	}

	[Fact]
	public void SmallOrOffWheelDragDoesNotSpin ()
	{
		Start ();
		// A drag that starts at x 1000 misses the wheel and leaves it at 0.
		Play.Do ("drag 1000 324 820 500");
		Assert.Equal (0f, Z (), 1);
		// A short drag turns the wheel without starting a spin, so no prize, popup or cash
		// follows.
		Play.Do ("drag 870 324 870 330", "wait 5");
		// follows the finger by its 6.8 degrees only
		Assert.Equal (353.2f, Z (), 1);
		Assert.Equal ("0", Play.Text ("Wheel/value"));
		Assert.Equal (500, PlayerPrefs.GetInt ("totalcash"));
		Assert.Equal (-100f, Play.Find ("popup_spincash").transform.localPosition.x, 1);
	}
}
