/*
 * xUnit facts for the main menu. They check the PlayerPrefs saved on first launch, the sound
 * toggle, the credits popup, the start message, links, leaderboard sign-in, the ad banner, scene
 * loading and quitting on Escape. Results are read from shown objects, saved prefs and the lines
 * the stubs print to Play.Output.
 */
using UnityEngine;
using Xunit;

public class MainMenuTests
{
	[Fact]
	public void FirstLaunchShows500Cash ()
	{
		Play.Start ("MainMenu");
		Assert.Equal ("500", Play.Text ("totalcash"));
		Assert.Equal (500, PlayerPrefs.GetInt ("totalcash"));
	}

	[Fact]
	public void FirstLaunchSavesDefaults ()
	{
		Play.Start ("MainMenu");
		foreach (string k in new[] { "fbcashdone", "tweetcashdone", "instacashdone" })
			Assert.Equal (0, PlayerPrefs.GetInt (k, 9));
		Assert.Equal ("no", PlayerPrefs.GetString ("removeads"));
		Assert.Equal ("no", PlayerPrefs.GetString ("unlimitedammos"));
		Assert.Equal (1, PlayerPrefs.GetInt ("GameSound"));
		Assert.Equal (1f, AudioListener.volume);
		// Only the first truck starts unlocked, and the other two start locked.
		Assert.Equal ("no", CommonFunctions.getGameDictionaryData ("playertruck_0locked"));
		Assert.Equal ("yes", CommonFunctions.getGameDictionaryData ("playertruck_1locked"));
		Assert.Equal ("yes", CommonFunctions.getGameDictionaryData ("playertruck_2locked"));
		Assert.True (Play.Find ("bgmusic").GetComponent<AudioSource> ().isPlaying);
		Assert.Contains ("Ad banner shown: banner", Play.Output.ToString ());
		Assert.Contains ("Google Play: signed in", Play.Output.ToString ());
		// A saved total of 700 must be shown and kept, not reset to the first-launch 500.
		Play.Start ("MainMenu", false, () => PlayerPrefs.SetInt ("totalcash", 700));
		Assert.Equal ("700", Play.Text ("totalcash"));
		Assert.Equal (700, PlayerPrefs.GetInt ("totalcash"));
	}

	[Fact]
	public void SoundMutesAndHolds ()
	{
		Play.Start ("MainMenu");
		Play.Do ("tap btnSound");
		// Tapping btnSound mutes the listener, saves 0 and swaps the visible button. A restart
		// with 0 saved stays muted until btnSoundMute is tapped, which restores volume 1 and saves
		// 1.
		Assert.Equal (0f, AudioListener.volume);
		Assert.Equal (0, PlayerPrefs.GetInt ("GameSound"));
		Assert.True (Play.Shown ("btnSoundMute"));
		Assert.False (Play.Shown ("btnSound"));
		Play.Start ("MainMenu", false, () => PlayerPrefs.SetInt ("GameSound", 0));
		Assert.Equal (0f, AudioListener.volume);
		Assert.True (Play.Shown ("btnSoundMute"));
		Play.Do ("tap btnSoundMute");
		Assert.Equal (1f, AudioListener.volume);
		Assert.Equal (1, PlayerPrefs.GetInt ("GameSound"));
		Assert.True (Play.Shown ("btnSound"));
		Assert.False (Play.Shown ("btnSoundMute"));
	}

	[Fact]
	public void CreditsSlideInAndBlockMenu ()
	{
		Play.Start ("MainMenu");
		Play.Do ("tap btnInfo", "wait 0.5");
		// The open popup sits at x 0. While it is open, tapping Play must not load TruckSelection.
		// After it closes and returns to x -30, the same tap does load it.
		Assert.Equal (0f, Play.Find ("CreditPopup").transform.position.x);
		Play.Do ("tap btnPlay", "wait 0.5");
		Assert.DoesNotContain ("Scene: TruckSelection", Play.Output.ToString ());
		Play.Do ("tap btnCreditClose", "wait 0.5");
		Assert.Equal (-30f, Play.Find ("CreditPopup").transform.position.x);
		Play.Do ("tap btnPlay", "wait 0.5");
		Assert.Contains ("Scene: TruckSelection", Play.Output.ToString ());
	}

	[Fact]
	public void StartMessageOkSlidesAwayAndSaves ()
	{
		Play.Start ("MainMenu");
		Play.Do ("tap btnOkStartMessage", "wait 1.2");
		// Within 1.2 s the OK tap moves the message up to y 25 and saves 1, which marks it as
		// seen.
		Assert.Equal (25f, Play.Find ("StartMessage").transform.position.y);
		Assert.Equal (1, PlayerPrefs.GetInt ("StartMessage"));
	}

	[Fact]
	public void LinksOpenTheirAddresses ()
	{
		Play.Start ("MainMenu");
		Play.Do ("tap btnMoreGames", "tap btnRate");
		Assert.Contains ("OpenURL: https://play.google.com/store/apps/developer?id=Northwind+Studio", Play.Output.ToString ());
		Assert.Contains ("OpenURL: https://play.google.com/store/apps/details?id=com.northwind.tankfighter", Play.Output.ToString ());
	}

	[Fact]
	public void LeaderboardShowsOnceConnected ()
	{
		Play.Start ("MainMenu");
		Play.Do ("tap btnGamecenter");
		Assert.Contains ("Google Play: leaderboard " + CommonFunctions.HighScoresId + " shown", Play.Output.ToString ());
	}

	[Fact]
	public void LeaderboardNeedsConnectionAndLogin ()
	{
		// There are three runs. The first, started with true, prints neither a sign-in nor a
		// leaderboard. The second, with only askedlogin set, prints no Google Play line at all.
		// The third also sets playerloggedin and signs in at start.
		Play.Start ("MainMenu", true);
		Play.Do ("tap btnGamecenter");
		Assert.DoesNotContain ("signed in", Play.Output.ToString ());
		Assert.DoesNotContain ("leaderboard", Play.Output.ToString ());
		Play.Start ("MainMenu", false, () => PlayerPrefs.SetInt ("askedlogin", 1));
		Play.Do ("tap btnGamecenter");
		Assert.DoesNotContain ("Google Play", Play.Output.ToString ());
		Play.Start ("MainMenu", false, () => { PlayerPrefs.SetInt ("askedlogin", 1); PlayerPrefs.SetInt ("playerloggedin", 1); });
		Assert.Contains ("Google Play: signed in", Play.Output.ToString ());
	}

	[Fact]
	public void RemovedAdsShowNoBanner ()
	{
		Play.Start ("MainMenu", false, () => PlayerPrefs.SetString ("removeads", "yes"));
		// With "removeads" set to "yes", no banner line is printed.
		Assert.DoesNotContain ("Ad banner", Play.Output.ToString ());
	}

	[Fact]
	public void PlayLoadsTruckSelectionKeepingMusic ()
	{
		Play.Start ("MainMenu");
		AudioSource click = Play.Find ("sounds/buttonclick").GetComponent<AudioSource> ();
		GameObject music = Play.Find ("bgmusic");
		Play.Do ("tap btnPlay");
		// The click sound starts on the tap. After 0.1 s the loading screen replaces the level
		// selection, and after another 0.1 s TruckSelection has loaded.
		Assert.True (click.isPlaying);
		Play.Do ("wait 0.1");
		Assert.True (Play.Shown ("Loading"));
		Assert.False (Play.Shown ("MainMenu/LevelSelection"));
		Play.Do ("wait 0.1");
		Assert.Contains ("Scene: TruckSelection", Play.Output.ToString ());
		Assert.NotNull (Play.Find ("TruckSelection"));
		// Assert.Same checks that the very bgmusic object survives the scene load and is still
		// active and playing.
		Assert.Same (music, Play.Find ("bgmusic"));
		Assert.True (music.active && music.GetComponent<AudioSource> ().isPlaying);
	}

	[Fact]
	public void EscapeQuits ()
	{
		Play.Start ("MainMenu");
		Play.Do ("key escape");
		// Application.Quit sets Host.QuitRequested, which is all that shows an Escape press quit.
		Assert.True (Host.QuitRequested);
	}
}
