/*
 * Exercises the main menu's store through the example host, with every test starting from fresh
 * PlayerPrefs and the 500 cash that the tests assert. Each test taps buttons and waits with the
 * host's commands, then checks positions, label texts, what is shown, PlayerPrefs and the captured
 * console output. Tabs, billing, paid products, cash-bought ammo, social rewards and rewarded
 * video are covered.
 */
using System;
using UnityEngine;
using Xunit;

public class StoreTests
{
	/// <summary>
	/// The half-second wait lets the store slide in fully, so X("Store") is 0 afterwards. With no
	/// tab given, the cash tab stays open.
	/// </summary>
	static void Open (string tab = null, bool offline = false, Action setup = null)
	{
		Play.Start ("MainMenu", offline, setup);
		Play.Do ("tap btnStore", "wait 0.5");
		if (tab != null) Play.Do ("tap " + tab);
	}

	/// <summary>
	/// Tests read world x as on or off screen: 0 is shown and -100 hidden for Store and the popups,
	/// while CreditPopup sits at -30 when shown and 0 when hidden.
	/// </summary>
	static float X (string name) { return Play.Find (name).transform.position.x; }
	/// <summary>
	/// Claimed social buttons are recognised by their material being named "grey".
	/// </summary>
	static string Mat (string name) { return Play.Find (name).GetComponent<Renderer> ().material.name; }

	[Fact]
	public void StoreOpensAndCloses ()
	{
		Open ();
		Assert.Equal (0f, X ("Store"));
		Assert.Equal ("Purchase - Cash", Play.Text ("Store/title"));
		Assert.True (Play.Shown ("StoreCash"));
		Play.Do ("tap btnInfo", "wait 0.5");
		Assert.Equal (-30f, X ("CreditPopup"));
		// btnInfo toggles the credits: the second tap, made after going back, hides CreditPopup
		// again.
		Play.Do ("tap btnBackStore", "wait 0.5", "tap btnInfo", "wait 0.5");
		Assert.Equal (-100f, X ("Store"));
		Assert.Equal (0f, X ("CreditPopup"));
	}

	[Fact]
	public void TabsSwitchTitlePanelAndLabels ()
	{
		Open ();
		// Each tab name has a six-character prefix, so "1_btn_Ammos".Substring(6) gives "Ammos"
		// for both the title and the "lbl_Ammos" label.
		string[] tabs = { "1_btn_Ammos", "2_btn_Deals", "0_btn_Cash" }, panels = { "StoreAmmo", "StoreDeals", "StoreCash" };
		for (int i = 0; i < 3; i++) {
			Play.Do ("tap " + tabs [i], "wait 0.5");
			string name = tabs [i].Substring (6);
			Assert.Equal ("Purchase - " + name, Play.Text ("Store/title"));
			foreach (string p in panels)
				Assert.Equal (p == panels [i], Play.Shown (p));
			// The active tab's own label is hidden, and switching tabs never changes the cash
			// shown.
			Assert.False (Play.Find ("lbl_" + name).GetComponent<Renderer> ().enabled);
			Assert.Equal ("500", Play.Text ("totalcash"));
		}
	}

	[Fact]
	public void CashPacksThroughBilling ()
	{
		// Open is not used here because the state before the first wait is checked. While billing
		// starts up, the message reads "Please Wait..." and the ammo buttons' colliders are off.
		Play.Start ("MainMenu");
		Play.Do ("tap btnStore");
		Assert.StartsWith ("Please Wait...", Play.Text ("popupStoreMessage/msg"));
		Assert.False (Play.Find ("btn100_bullets").GetComponent<Collider> ().enabled);
		Play.Do ("wait 0.5");
		Assert.Equal ("0.99 USD", Play.Text ("cash1100/btn.cash1100/lbl_price"));
		Assert.True (Play.Find ("btn100_bullets").GetComponent<Collider> ().enabled);
		Play.Do ("tap btn.cash1100");
		// A purchase in progress says "Please wait..." with a lower-case w, unlike the start-up
		// message.
		Assert.StartsWith ("Please wait...", Play.Text ("popupStoreMessage/msg"));
		Play.Do ("wait 1");
		Assert.Equal ("Oops!\n Purchase failed", Play.Text ("popupStoreMessage/msg"));
		Assert.True (Play.Shown ("btnstoremsgdone"));
		Play.Do ("tap btnstoremsgdone", "wait 0.5");
		// Closing the failure message scales the store back to 1 and the message to 0, and no cash
		// is added.
		Assert.Equal (1f, Play.Find ("popupStore").transform.localScale.x);
		Assert.Equal (0f, Play.Find ("popupStoreMessage").transform.localScale.x);
		Assert.Equal (500, PlayerPrefs.GetInt ("totalcash"));
	}

	[Fact]
	public void PaidPurchasesAddCashOrUnlock ()
	{
		Open ();
		// Pay marks the product as paid, so the next purchase succeeds: 500 + 1100 = 1600.
		AndroidInAppPurchaseManager.Pay ("com.crazytank.cash1100");
		Play.Do ("tap btn.cash1100", "wait 1");
		Assert.StartsWith ("Congratulations!", Play.Text ("popupStoreMessage/msg"));
		Assert.Equal (1600, PlayerPrefs.GetInt ("totalcash"));
		Assert.Equal ("1600", Play.Text ("totalcash"));
		foreach (string p in new[] { "unlimitedammos", "removeads" }) {
			AndroidInAppPurchaseManager.Pay ("com.crazytank." + p);
			// The previous message is closed before each tap. Each bought product sets its pref to
			// "yes" and hides its own object.
			Play.Do ("tap btnstoremsgdone", "wait 0.5", "tap btn." + p, "wait 1");
			Assert.Equal ("yes", PlayerPrefs.GetString (p));
			Assert.False (Play.Shown (p));
		}
		Assert.Contains ("Ad banner hidden", Play.Output.ToString ());
	}

	[Fact]
	public void CashTabOfflineSaysNoConnection ()
	{
		Open (offline: true);
		// Offline, the message has no done button and billing never starts, but the other tabs
		// still open.
		Assert.Equal ("Internet connection\nis not available.\nTry later!", Play.Text ("popupStoreMessage/msg"));
		Assert.False (Play.Shown ("btnstoremsgdone"));
		Assert.DoesNotContain ("Billing", Play.Output.ToString ());
		Play.Do ("tap 1_btn_Ammos");
		Assert.Equal ("Purchase - Ammos", Play.Text ("Store/title"));
	}

	[Fact]
	public void AmmoBoughtWithCash ()
	{
		// bullets start at 10. Each 100-cash pack adds 110, so bullets end at 120 while missiles
		// and rockets end at 110.
		Open ("1_btn_Ammos", setup: () => PlayerPrefs.SetInt ("bullets", 10));
		foreach (string a in new[] { "bullets", "missiles", "rockets" }) {
			Play.Do ("tap btn100_" + a, "wait 0.5");
			Assert.Equal (" You are going to purchase\n\n 110 - " + a.ToUpper () + "\n\n with 100 cash", Play.Text ("popup_ingamestore/msg"));
			Play.Do ("tap btnOk", "wait 0.5");
			Assert.Equal (a == "bullets" ? 120 : 110, PlayerPrefs.GetInt (a));
		}
		// The three packs cost 300 in all: 500 - 300 = 200.
		Assert.Equal (200, PlayerPrefs.GetInt ("totalcash"));
		Assert.Equal ("200", Play.Text ("totalcash"));
		Assert.Equal (-100f, X ("popup_ingamestore"));
		Assert.True (Play.Shown ("Store"));
	}

	[Fact]
	public void AmmoWithoutEnoughCashCancelled ()
	{
		Open ("1_btn_Ammos");
		Play.Do ("tap btn10000_rockets", "wait 0.5");
		// 10000 rockets cost more than 500, so Ok is hidden and only cancelling is possible.
		Assert.Equal ("Ooops!!!\n\nYou don't have\n\nenough cash", Play.Text ("popup_ingamestore/msg"));
		Assert.False (Play.Shown ("btnOk"));
		Play.Do ("tap btnCancel", "wait 0.5");
		Assert.Equal (-100f, X ("popup_ingamestore"));
		Assert.Equal (500, PlayerPrefs.GetInt ("totalcash"));
		Assert.Equal (0, PlayerPrefs.GetInt ("rockets"));
		// An affordable pack shows Ok again after the refusal.
		Play.Do ("tap btn100_rockets", "wait 0.5");
		Assert.True (Play.Shown ("btnOk"));
	}

	[Fact]
	public void SocialRewardsPaidOnce ()
	{
		Open ("2_btn_Deals");
		// The second taps on facebook and twitter pay nothing. Facebook alone adds 1000 (see
		// NoVideoOfflineShowsNoAdsPopup), so instagram and twitter together add the other 1000.
		Play.Do ("tap btnfacebook", "tap btnfacebook", "tap btninstagram", "tap btntwitter", "tap btntwitter");
		Assert.Contains ("OpenURL: https://www.facebook.com/NorthwindStudio/", Play.Output.ToString ());
		Assert.Equal (2500, PlayerPrefs.GetInt ("totalcash"));
		Assert.Equal ("2500", Play.Text ("totalcash"));
		foreach (string k in new[] { "fbcashdone", "instacashdone", "tweetcashdone" })
			Assert.Equal (1, PlayerPrefs.GetInt (k));
		foreach (string b in new[] { "btnfacebook", "btninstagram", "btntwitter" })
			Assert.Equal ("grey", Mat (b));
	}

	[Fact]
	public void ClaimedSocialStaysGreyNextLaunch ()
	{
		// With all three flags already set, the buttons are grey on load, and tapping them neither
		// pays nor opens a page.
		Open ("2_btn_Deals", setup: () => {
			foreach (string k in new[] { "fbcashdone", "instacashdone", "tweetcashdone" })
				PlayerPrefs.SetInt (k, 1);
		});
		foreach (string b in new[] { "btnfacebook", "btninstagram", "btntwitter" })
			Assert.Equal ("grey", Mat (b));
		Play.Do ("tap btnfacebook", "tap btninstagram", "tap btntwitter");
		Assert.Equal (500, PlayerPrefs.GetInt ("totalcash"));
		Assert.DoesNotContain ("OpenURL", Play.Output.ToString ());
	}

	[Fact]
	public void RewardedVideoAdds100 ()
	{
		Open ("2_btn_Deals");
		// The reward is credited without any wait.
		Play.Do ("tap btnvideo");
		Assert.Contains ("Ad shown: rewardedVideo", Play.Output.ToString ());
		Assert.Equal (600, PlayerPrefs.GetInt ("totalcash"));
		Assert.Equal ("600", Play.Text ("totalcash"));
	}

	[Fact]
	public void NoVideoOfflineShowsNoAdsPopup ()
	{
		Open ("2_btn_Deals", offline: true);
		// Offline, the video tap brings up popup_noads after about 0.6 seconds and hides the
		// store. Going back restores the store, and social rewards still pay: 500 + 1000 = 1500.
		Play.Do ("tap btnvideo", "wait 0.6");
		Assert.Equal (0f, X ("popup_noads"));
		Assert.False (Play.Shown ("Store"));
		Play.Do ("tap btnnoadsback", "wait 0.5", "tap btnfacebook");
		Assert.Equal (-100f, X ("popup_noads"));
		Assert.True (Play.Shown ("Store"));
		Assert.Equal (1500, PlayerPrefs.GetInt ("totalcash"));
	}
}
