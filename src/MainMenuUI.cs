/*
 * Runs the main menu and its store screen from touch events raised by ObserverCollider buttons,
 * dispatching on the touched collider's name. Awake seeds persistent PlayerPrefs defaults and
 * caches per-truck settings; Start wires the touch handlers, sounds and the Store component, so
 * every handler relies on Start having run. Popups slide in and out with iTween, and iTween calls
 * their oncomplete callbacks (TimerStart, doneOk, doneCancel) by method name, so renaming those
 * methods breaks the flow. The blnpopup and blnInAppPopup flags, the static menulevel and
 * storelevel, and the pending purchase fields are shared state that decide which handler branches
 * run.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System.Collections.Generic;

using UnityEngine.Advertisements;

public class MainMenuUI : MonoBehaviour
{
	/// <summary>
	/// Main menu buttons; Start routes their touches to processButtonsDown and processButtonsUp,
	/// and the one-argument EnableAllCollider toggles them.
	/// </summary>
	public ObserverCollider[] allColliders;
	/// <summary>
	/// Store buttons; Start routes their releases to processStoreButtonsUp, and popups disable them
	/// through the two-argument EnableAllCollider.
	/// </summary>
	public ObserverCollider[] storeColliders;
	public Camera camMain;
	int levelno;

	/// <summary>
	/// Indexed by the sounds enum and filled in Start, so any handler that plays a click must not
	/// run before Start.
	/// </summary>
	AudioSource[] arrSounds;
	public GameObject goCreditPopup;
	public GameObject goStartMessagePopup;
	public GameObject gopopup_spincash;
	public GameObject goLoading;
	public GameObject goMainMenu;
	public GameObject goStore;
	public GameObject goStoreCash;
	public GameObject goStoreAmmo;
	public GameObject goStoreDeals;
	public GameObject gopopup_ingamestore;
	public GameObject gopopup_noads;

	public Transform trSound;
	public Transform trSoundMute;
	public Transform trCash_lbl;
	public Transform trAmmos_lbl;
	public Transform trDeals_lbl;
	public Transform trbtnFB;
	public Transform trbtnInsta;
	public Transform trbtnTwitter;
	/// <summary>
	/// True when audio is on; it mirrors the GameSound PlayerPrefs key (1 on, 0 off) and decides
	/// which of trSound and trSoundMute is shown.
	/// </summary>
	bool blnSound = false;

	public GameObject goPopupbg;
	public GameObject gobtnRemoveAds;
	public GameObject gobtnUnlimitedAmmos;

	public TextMesh tmTotalCashValue;
	public TextMesh tmStoreTitle;
	public TextMesh tmStoreMsg;
	/// <summary>
	/// One row per player truck, with columns name, resistance, locked, weapon1, weapon2, ammos1,
	/// ammos2 and unlockvalue, all kept as strings.
	/// </summary>
	string[,] getPlayerTruckData;

	public Material matBtnGrey;

	public Transform trbtnOk;
	public Transform trbtnCancel;

	float xPos = 10f, btnWidth = 80f;
	/// <summary>
	/// Cash rewards: a finished rewarded video gives 100, the first Facebook visit 1000, and the
	/// first Instagram or Twitter visit 500 each.
	/// </summary>
	int videocash = 100, socialfbcash = 1000, socialcash = 500;

	bool isSessionValid = false;
	
	
	
	bool isLoggedIn = false;
	
	bool isFacebookClicked = false;
	public SpineTimer objSpineTimer;

	public enum MenuLevel {
		MainMenu,
		Store}
	;

	public enum StoreLevel {
		InApp,
		Ammos,
		Deals}
	;
	
	/// <summary>
	/// Pending purchase set by OpenAmmosPopup and applied by doneOk once the confirm popup has slid
	/// away; the total fields are scratch values used only inside doneOk.
	/// </summary>
	int purchaseCashValue = 0, totalBullets = 0, addBullets = 0,
		totalGrenades = 0, addGrenades = 0, totalMissiles = 0, addMissiles = 0,
		totalRockets = 0, addRockets = 0;
	/// <summary>
	/// isEnoughCash is decided when the confirm popup opens and is checked again in doneOk.
	/// </summary>
	bool isEnoughCash = false, isInternetConnection = false;
	Store objStore;

	/// <summary>
	/// Static, so it keeps its value across scene loads; processStoreButtonsUp handles purchase and
	/// social buttons only while this is Store.
	/// </summary>
	public static MenuLevel menulevel = MenuLevel.MainMenu;
	public enum sounds 
	{
		bg,
		buttonclick,
		swipe,
		/// <summary>
		/// Not a sound: its integer value (3) sizes arrSounds.
		/// </summary>
		length
	}

	void Awake ()
	{
		CommonFunctions.initAds();

		Screen.autorotateToPortrait = false;
		Screen.autorotateToPortraitUpsideDown = false;

		// Only the first launch seeds these keys: 500 starting cash, all one-time social rewards
		// unclaimed, and no purchased ad removal or unlimited ammo.
		if (!PlayerPrefs.HasKey ("totalcash")) {
			PlayerPrefs.SetInt ("totalcash", 500);
		}
		// Shows the saved cash at once; every later change to totalcash rewrites this label right
		// after the PlayerPrefs update.
		tmTotalCashValue.text = PlayerPrefs.GetInt ("totalcash").ToString();
		if (!PlayerPrefs.HasKey ("fbcashdone")) {
			PlayerPrefs.SetInt ("fbcashdone", 0);
		}
		if (!PlayerPrefs.HasKey ("tweetcashdone")) {
			PlayerPrefs.SetInt ("tweetcashdone", 0);
		}
		if (!PlayerPrefs.HasKey ("instacashdone")) {
			PlayerPrefs.SetInt ("instacashdone", 0);
		}
		if (!PlayerPrefs.HasKey ("removeads")) {
			PlayerPrefs.SetString ("removeads", "no");
		}
		if (!PlayerPrefs.HasKey ("unlimitedammos")) {
			PlayerPrefs.SetString ("unlimitedammos", "no");
		}

		// Reads the truck table from the game dictionary; only the locked column prefers a value
		// already saved in PlayerPrefs.
		getPlayerTruckData = new string[CommonFunctions.totalPlayerTrucks, 8];
		for (int tk = 0; tk < CommonFunctions.totalPlayerTrucks; tk++) {
			getPlayerTruckData [tk, 0] = CommonFunctions.getGameDictionaryData ("playertruck_" + tk + "name");
			
			getPlayerTruckData [tk, 1] = CommonFunctions.getGameDictionaryData ("playertruck_" + tk + "resistance");
			if (PlayerPrefs.HasKey ("playertruck_" + tk.ToString () + "locked")) {
				getPlayerTruckData [tk, 2] = PlayerPrefs.GetString ("playertruck_" + tk.ToString () + "locked");
			} else {
				// Without a saved value, the dictionary's current locked flag is cached first and
				// then the dictionary is reset so truck 0 is unlocked and every other truck
				// locked; the cached cell keeps the value read before the reset.
				getPlayerTruckData [tk, 2] = CommonFunctions.getGameDictionaryData ("playertruck_" + tk + "locked");
				if(tk==0)
				{
					CommonFunctions.changeGameDictionary("playertruck_0locked","no");
				}
				else
				{
					CommonFunctions.changeGameDictionary("playertruck_"+tk+"locked","yes");
				}
				
			}

			getPlayerTruckData [tk, 3] = CommonFunctions.getGameDictionaryData ("playertruck_" + tk + "weapon1");
			getPlayerTruckData [tk, 4] = CommonFunctions.getGameDictionaryData ("playertruck_" + tk + "weapon2");
			getPlayerTruckData [tk, 5] = CommonFunctions.getGameDictionaryData ("playertruck_" + tk + "ammos1");
			getPlayerTruckData [tk, 6] = CommonFunctions.getGameDictionaryData ("playertruck_" + tk + "ammos2");
			getPlayerTruckData [tk, 7] = CommonFunctions.getGameDictionaryData ("playertruck_" + tk + "unlockvalue");

		}
	}

	// Use this for initialization
	void Start ()
	{
		// Google Play sign-in is attempted only online, and then only if login was never asked
		// (askedlogin 0) or was asked and the player is logged in (playerloggedin 1).
		if (CommonFunctions.CheckInternetConnection ()) {
						if (PlayerPrefs.GetInt ("askedlogin") == 0) {
								SA_Singleton<GooglePlayConnection>.Instance.Connect ();
						} else if (PlayerPrefs.GetInt ("askedlogin") == 1 && PlayerPrefs.GetInt ("playerloggedin") == 1) {
								SA_Singleton<GooglePlayConnection>.Instance.Connect ();
						}
				}

		arrSounds = new AudioSource[(int)sounds.length];
		// GameObject.Find returns null for a missing path, so these objects must exist in the
		// scene or GetComponent throws here.
		arrSounds [(int)sounds.bg] = GameObject.Find ("bgmusic").GetComponent<AudioSource> ();
		arrSounds [(int)sounds.buttonclick] = GameObject.Find ("sounds/buttonclick").GetComponent<AudioSource> ();
		arrSounds [(int)sounds.swipe] = GameObject.Find ("sounds/swipe").GetComponent<AudioSource> ();
		//Play background
		arrSounds [(int)sounds.bg].Play ();
		// Keeps the music object alive across scene loads so the background track continues into
		// the next scene.
		DontDestroyOnLoad (GameObject.Find ("bgmusic"));

		foreach (ObserverCollider oc in allColliders) {
				oc.TouchDown += new ObserverColliderTouchEventHandler (processButtonsDown);
				oc.TouchUp += new ObserverColliderTouchEventHandler (processButtonsUp);
		}

		foreach (ObserverCollider oc in storeColliders) {
			oc.TouchDown += new ObserverColliderTouchEventHandler (processStoreButtonsDown);
			oc.TouchUp += new ObserverColliderTouchEventHandler (processStoreButtonsUp);
		}

		// Sound defaults to on; the stored flag then picks which of the two sound buttons is
		// visible and sets the global listener volume.
		if (!PlayerPrefs.HasKey ("GameSound")) {
			PlayerPrefs.SetInt ("GameSound", 1);
		}
		blnSound = PlayerPrefs.GetInt ("GameSound") == 1;
		if (blnSound) {
			trSound.gameObject.active = true;
			trSoundMute.gameObject.active = false;
			AudioListener.volume = 1f;
		} else {
			trSoundMute.gameObject.active = true;
			trSound.gameObject.active = false;
			AudioListener.volume = 0f;
		}
		objStore = GameObject.Find ("scriptObjectStore").GetComponent<Store> ();
		CommonFunctions.showBannerAds ();
	}

	/// <summary>
	/// Enables or disables every main menu collider except the excluded ones; store buttons go
	/// through the overload below.
	/// </summary>
	void EnableAllCollider (bool enable)
	{
		// Popup close/ok buttons and anything tagged tagButtonClickable stay touchable, so an open
		// popup can still be dismissed.
		foreach (ObserverCollider of in allColliders) {
			if (of.name == "btnCreditClose"
			    || of.name == "btnspinecashok" || of.tag == "tagButtonClickable")
				continue;
			of.transform.GetComponent<Collider> ().enabled = enable;
		}
	}

	/// <summary>
	/// Same exclusion rule applied to any given array; the store popups pass storeColliders.
	/// </summary>
	public void EnableAllCollider (bool enable, ObserverCollider[] levelCollider)
	{
		foreach (ObserverCollider of in levelCollider) {
			if (of.name == "btnCreditClose"
			    || of.name == "btnspinecashok" || of.tag == "tagButtonClickable")
				continue;
			of.transform.GetComponent<Collider> ().enabled = enable;
		}
	}

	/// <summary>
	/// Called by name from the iTween oncomplete when the spin-cash popup has slid away; it records
	/// the spin in PlayerPrefs before starting the timer.
	/// </summary>
	void TimerStart ()
	{
		PlayerPrefs.SetString ("isspined", "yes");
		objSpineTimer.startTimer ();

	}

	public void processStoreButtonsDown (ObserverTouch source)
	{
	}
	/// <summary>
	/// blnpopup is set while the credits popup or the store covers the main menu and makes the main
	/// menu handlers ignore most buttons; blnInAppPopup is set when the cash tab opens.
	/// </summary>
	public bool blnpopup = false, blnInAppPopup = false;

	public void processStoreButtonsUp (ObserverTouch source)
	{
		string objname = source.TouchCollider.name;
		Debug.Log (objname);
		// The spin-cash OK is handled before the blnInAppPopup gate and clears it; it then falls
		// through the later checks because its name matches none of them.
		if (objname == "btnspinecashok") {
			blnInAppPopup = false;
			arrSounds [(int)sounds.buttonclick].Play ();
			iTween.MoveTo (gopopup_spincash, iTween.Hash ("x", -100f, "time", 0.3f,
			                                              "islocal", true, "easetype", iTween.EaseType.linear, "oncomplete", "TimerStart", "oncompletetarget", gameObject));
		}
		// While blnInAppPopup is set, which SetStore does on opening the cash tab, every other
		// store release stops here, including the tab buttons.
		if (blnInAppPopup)
			return;
		
		if (objname == "0_btn_Cash") {
			arrSounds [(int)sounds.buttonclick].Play ();
			storelevel = StoreLevel.InApp;
			SetStore ();
			// Hides the ad-removal and unlimited-ammo offers once their PlayerPrefs flags read
			// yes.
			if (PlayerPrefs.GetString ("removeads") == "yes") {
				gobtnRemoveAds.SetActive (false);
			}
			if (PlayerPrefs.GetString ("unlimitedammos") == "yes") {
				gobtnUnlimitedAmmos.SetActive (false);
			}
		} else if (objname == "1_btn_Ammos") {
			arrSounds [(int)sounds.buttonclick].Play ();
			storelevel = StoreLevel.Ammos;
			SetStore ();
		} else if (objname == "2_btn_Deals") {
			arrSounds [(int)sounds.buttonclick].Play ();
			storelevel = StoreLevel.Deals;
			SetStore ();
		} 
		else if (objname.Equals ("btnOk")) {
			arrSounds [(int)sounds.buttonclick].Play ();
			
			// Both confirm-popup buttons slide it away; only btnOk ends in doneOk, which applies
			// the pending purchase, while btnCancel ends in doneCancel, which only restores the
			// store.
			iTween.MoveTo (gopopup_ingamestore, iTween.Hash ("x", -100f, "time", 0.3f,
			                                                 "easetype", iTween.EaseType.linear, "oncomplete", "doneOk", "oncompletetarget", gameObject));
		} 
		else if (objname.Equals ("btnCancel")) {
			arrSounds [(int)sounds.buttonclick].Play ();
			iTween.MoveTo (gopopup_ingamestore, iTween.Hash ("x", -100f, "time", 0.3f,
			                                                 "islocal", true, "easetype", iTween.EaseType.linear, "oncomplete", "doneCancel", "oncompletetarget", gameObject));
		}
		else if (objname.Equals ("btnnoadsback")) {
			arrSounds [(int)sounds.buttonclick].Play ();
			iTween.MoveTo (gopopup_noads, iTween.Hash ("x", -100f, "time", 0.3f,
			                                                 "islocal", true, "easetype", iTween.EaseType.linear, "oncomplete", "doneCancel", "oncompletetarget", gameObject));
		}
		else if (objname.Equals ("btnBackStore")) {
			// Leaves the store: main menu buttons come back, blnpopup clears and both levels
			// reset, so the next btnStore starts on the cash tab.
			arrSounds [(int)sounds.buttonclick].Play ();
			EnableAllCollider (true);
			goPopupbg.GetComponent<Renderer> ().enabled = false;
			iTween.MoveTo (goStore, iTween.Hash ("x", -100f, "time", 0.3f,
			                                     "islocal", true, "easetype", iTween.EaseType.linear, "oncomplete", "doneCancel", "oncompletetarget", gameObject));
			blnpopup = false;
			menulevel = MenuLevel.MainMenu;
			storelevel = StoreLevel.InApp;
		}else if (menulevel == MenuLevel.Store) {
				arrSounds [(int)sounds.buttonclick].Play ();
				// Arguments are bullets, missiles, rockets and cash; the cash matches the number
				// in the button name and the amount given is larger, e.g. btn1000_missiles offers
				// 1300 missiles for 1000 cash.
				switch (objname) {
				case "btn100_bullets":
					OpenAmmosPopup (110, 0, 0, 100);
						break;
				case "btn500_bullets":
					OpenAmmosPopup (560, 0, 0, 500);
						break;
				case "btn1000_bullets":
					OpenAmmosPopup (1300, 0, 0, 1000);
						break;
				case "btn2000_bullets":
					OpenAmmosPopup (2600, 0, 0, 2000);
						break;
				case "btn4000_bullets":
					OpenAmmosPopup (5300, 0, 0, 4000);
						break;
				case "btn10000_bullets":
					OpenAmmosPopup (15500, 0, 0, 10000);
						break;
				case "btn100_missiles":
					OpenAmmosPopup (0, 110, 0, 100);
						break;
				case "btn500_missiles":
					OpenAmmosPopup (0, 560, 0, 500);
						break;
				case "btn1000_missiles":
					OpenAmmosPopup (0, 1300, 0, 1000);
						break;
				case "btn2000_missiles":
					OpenAmmosPopup (0, 2600, 0, 2000);
						break;
				case "btn4000_missiles":
					OpenAmmosPopup (0, 5300, 0, 4000);
						break;
				case "btn10000_missiles":
					OpenAmmosPopup (0, 15500, 0, 10000);
						break;
				case "btn100_rockets":
					OpenAmmosPopup (0, 0, 110, 100);
						break;
				case "btn500_rockets":
					OpenAmmosPopup (0, 0, 560, 500);
						break;
				case "btn1000_rockets":
					OpenAmmosPopup (0, 0, 1300, 1000);
						break;
				case "btn2000_rockets":
					OpenAmmosPopup (0, 0, 2600, 2000);
						break;
				case "btn4000_rockets":
					OpenAmmosPopup (0, 0, 5300, 4000);
						break;
				case "btn10000_rockets":
					OpenAmmosPopup (0, 0, 15500, 10000);
						break;

				// Each social button pays out once: its done flag goes to 1, the button is greyed
				// with matBtnGrey and the reward is added to totalcash; later presses do nothing.
				case "btnfacebook":
						if (PlayerPrefs.GetInt ("fbcashdone") == 0) {
								Application.OpenURL ("https://www.facebook.com/NorthwindStudio/");
								PlayerPrefs.SetInt ("fbcashdone", 1);
								source.TouchCollider.transform.GetComponent<Renderer> ().material = matBtnGrey;
								PlayerPrefs.SetInt ("totalcash", PlayerPrefs.GetInt ("totalcash") + socialfbcash);
								tmTotalCashValue.text = PlayerPrefs.GetInt ("totalcash").ToString();
						}
						break;
				case "btninstagram":
						if (PlayerPrefs.GetInt ("instacashdone") == 0) {
								Application.OpenURL ("https://www.instagram.com/northwind.studio");
								PlayerPrefs.SetInt ("instacashdone", 1);
								source.TouchCollider.transform.GetComponent<Renderer> ().material = matBtnGrey;
								PlayerPrefs.SetInt ("totalcash", PlayerPrefs.GetInt ("totalcash") + socialcash);
								tmTotalCashValue.text = PlayerPrefs.GetInt ("totalcash").ToString();
						}
						break;
				case "btntwitter":
						if (PlayerPrefs.GetInt ("tweetcashdone") == 0) {
								Application.OpenURL ("https://twitter.com/northwind_studio");
								PlayerPrefs.SetInt ("tweetcashdone", 1);
								source.TouchCollider.transform.GetComponent<Renderer> ().material = matBtnGrey;
								PlayerPrefs.SetInt ("totalcash", PlayerPrefs.GetInt ("totalcash") + socialcash);
								tmTotalCashValue.text = PlayerPrefs.GetInt ("totalcash").ToString();
						}
						break;
				case "btnvideo":
						// A ready rewarded video is shown with HandleShowResult as callback;
						// otherwise the store is hidden and the no-ads popup slides in until
						// btnnoadsback returns through doneCancel.
						if (Advertisement.IsReady ()) {
								var options = new ShowOptions 
										{ resultCallback = HandleShowResult };
								Advertisement.Show ("rewardedVideo", options);
						} else {
								//no video ad
								goStore.SetActive (false);
								goPopupbg.GetComponent<Renderer> ().enabled = true;
								EnableAllCollider (false, storeColliders);
								iTween.MoveTo (gopopup_noads, iTween.Hash ("x", 0f, "time", 0.5f, "easetype", iTween.EaseType.easeOutBack));
						}
						break;

				}

				
		}

			
	}
	/// <summary>
	/// Greys any social button whose reward was already claimed, so the Deals tab reflects flags
	/// saved in earlier sessions.
	/// </summary>
	void CheckSocialDone ()
	{
		if (PlayerPrefs.GetInt ("tweetcashdone") == 1) {
			trbtnTwitter.GetComponent<Renderer> ().material = matBtnGrey;
		}
		if (PlayerPrefs.GetInt ("instacashdone") == 1) {
			trbtnInsta.GetComponent<Renderer> ().material = matBtnGrey;
		}
		if (PlayerPrefs.GetInt ("fbcashdone") == 1) {
			trbtnFB.GetComponent<Renderer> ().material = matBtnGrey;
		}
	}

	/// <summary>
	/// Only a Finished result pays videocash; skipped or failed videos add nothing.
	/// </summary>
	void HandleShowResult (ShowResult result)
	{
		Debug.Log ("Done : " + result);
		if (result == ShowResult.Finished) {
			PlayerPrefs.SetInt ("totalcash", PlayerPrefs.GetInt ("totalcash") + videocash);
			tmTotalCashValue.text = PlayerPrefs.GetInt ("totalcash").ToString();
		}
	}

	/// <summary>
	/// Opens the purchase confirmation; nothing is bought here, the values are only stored for
	/// doneOk.
	/// </summary>
	void OpenAmmosPopup (int _addBullets, int _addMissiles, int _addRockets, int deductCash)
	{
		Debug.Log (_addBullets + "- > addbullets");
		trbtnOk.gameObject.SetActive (true);
		goStore.SetActive (false);
		iTween.MoveTo (gopopup_ingamestore, iTween.Hash ("x", 0f, "time", 0.3f,
		                                                 "islocal", true, "easetype", iTween.EaseType.linear));
		EnableAllCollider (false, storeColliders);
		string addVal = string.Empty;
		goPopupbg.GetComponent<Renderer> ().enabled = true;
		// The label uses the first nonzero amount in the order bullets, missiles, rockets; each
		// store button passes exactly one nonzero amount.
		if (_addBullets != 0) {
			addVal = _addBullets + " - BULLETS";
		} else if (_addMissiles != 0) {
			addVal = _addMissiles + " - MISSILES";
		} else if (_addRockets != 0) {
			addVal = _addRockets + " - ROCKETS";
		}
		// The check is inclusive: with 500 cash a 500 purchase is allowed, with 499 the message
		// changes and the OK button is hidden so only Cancel remains.
		if (PlayerPrefs.GetInt ("totalcash") >= deductCash) {
			tmStoreMsg.text = " You are going to purchase\n\n " + addVal + "\n\n with " + deductCash + " cash";
			isEnoughCash = true;
		} else {
			tmStoreMsg.text = "Ooops!!!\n\nYou don't have\n\nenough cash";
			trbtnOk.gameObject.SetActive (false);
			isEnoughCash = false;
		}
		purchaseCashValue = deductCash;
		addBullets = _addBullets;
		addMissiles = _addMissiles;
		addRockets = _addRockets;
	}

	public void processButtonsDown (ObserverTouch source)
	{
		string objname = source.TouchCollider.name;
		Debug.Log (objname);
		if (blnpopup)
			return;
		
		
		
		// Gives touch feedback by briefly punching the button's scale; the action itself happens
		// only on release.
		iTween.PunchScale (source.TouchCollider.gameObject, iTween.Hash ("x", 0.8, "y", 0.8, "z", 0.8, "easetype", iTween.EaseType.linear, "looptype", iTween.LoopType.none));
			
			

	}

	public void processButtonsUp (ObserverTouch source)
	{
		string objname = source.TouchCollider.name;
		Debug.Log (objname);
		// Credits close is checked before the blnpopup gate because opening the credits sets
		// blnpopup, which would otherwise block it.
		if(objname=="btnCreditClose")
		{
			arrSounds [(int)sounds.buttonclick].Play ();
			EnableAllCollider (true);
			goPopupbg.GetComponent<Renderer> ().enabled = false;
			iTween.MoveTo (goCreditPopup, iTween.Hash ("x", -30f, "time", 0.3f,
			                                                          "islocal", true, "easetype", iTween.EaseType.linear));
			blnpopup = false;
		}
		if (blnpopup)
			return;

		if (objname == "btnOkStartMessage") {
			arrSounds [(int)sounds.buttonclick].Play ();
			
			iTween.MoveTo (goStartMessagePopup, iTween.Hash ("y", 25,
			                                                                     "time", 1f, "easetype", iTween.EaseType.spring));
			goPopupbg.GetComponent<Renderer> ().enabled = false;
			PlayerPrefs.SetInt ("StartMessage", 1);
			EnableAllCollider (true);
		}
		else if (objname == "btnMoreGames") {
			arrSounds [(int)sounds.buttonclick].Play ();
			
			Application.OpenURL ("https://play.google.com/store/apps/developer?id=Northwind+Studio");

		} else if (objname == "btnSound") {
			arrSounds [(int)sounds.buttonclick].Play ();
			
			// trSound is the visible button while audio is on, so pressing it mutes and saves 0;
			// btnSoundMute below does the reverse and saves 1.
			if (blnSound) {
				blnSound = false;
				trSound.gameObject.active = false;
				trSoundMute.gameObject.active = true;
				AudioListener.volume = 0f;
				
				PlayerPrefs.SetInt ("GameSound", 0);
			}
		} else if (objname == "btnSoundMute") {
			if (!blnSound) {
				blnSound = true;
				trSoundMute.gameObject.active = false;
				trSound.gameObject.active = true;
				AudioListener.volume = 1f;
				PlayerPrefs.SetInt ("GameSound", 1);
			}			
		} 
		else if (objname == "btnGamecenter") {
			arrSounds [(int)sounds.buttonclick].Play ();

			// When not connected, a new sign-in is started only if login has never been asked.
			if (GooglePlayConnection.State == GPConnectionState.STATE_CONNECTED) {
								SA_Singleton<GooglePlayManager>.Instance.ShowLeaderBoardById (CommonFunctions.HighScoresId);
						} else if (PlayerPrefs.GetInt ("askedlogin") == 0) {
								SA_Singleton<GooglePlayConnection>.Instance.Connect ();
						}
			
		} 
		else if (objname == "btnInfo") {
			// Credits disable the main menu buttons except btnCreditClose and set blnpopup so
			// other releases are ignored until it closes.
			EnableAllCollider (false);
			arrSounds [(int)sounds.buttonclick].Play ();
			blnpopup = true;
			goPopupbg.GetComponent<Renderer> ().enabled = true;
			iTween.MoveTo (goCreditPopup, iTween.Hash ("x", 0f, "time", 0.3f,
			                                                          "islocal", true, "easetype", iTween.EaseType.linear));
		} else if (objname == "btnPlay") {
			StartCoroutine ("GoTruckSelection");
		} else if (objname == "btnRate") {
			Application.OpenURL ("https://play.google.com/store/apps/details?id=com.northwind.tankfighter");
		} else if (objname == "btnStore") {
			// Opening the store always starts on the cash tab and blocks main menu input through
			// blnpopup until btnBackStore clears it.
			EnableAllCollider (false);
			arrSounds [(int)sounds.buttonclick].Play ();
			blnpopup = true;
			storelevel = StoreLevel.InApp;
			menulevel = MenuLevel.Store;
			SetStore ();
			iTween.MoveTo (goStore, iTween.Hash ("x", 0f, "time", 0.3f,
			                                     "islocal", true, "easetype", iTween.EaseType.linear));
		}
		
		

	}

	/// <summary>
	/// Static like menulevel; selects the tab SetStore shows and limits doneOk to ammo purchases.
	/// </summary>
	public static StoreLevel storelevel;
	/// <summary>
	/// Shows the panel for the current tab and hides that tab's own label while showing the other
	/// two; the cash tab also fetches products from the Store component and the Deals tab regreys
	/// claimed social buttons.
	/// </summary>
	void SetStore ()
	{
		switch (storelevel) {
		case StoreLevel.InApp:
			blnInAppPopup = true;
			objStore.FetchProducts ();
			tmStoreTitle.text = "Purchase - Cash";
			goStoreCash.SetActive (true);
			goStoreAmmo.SetActive (false);
			goStoreDeals.SetActive (false);
			trCash_lbl.GetComponent<Renderer> ().enabled = false;
			trAmmos_lbl.GetComponent<Renderer> ().enabled = true;
			trDeals_lbl.GetComponent<Renderer> ().enabled = true;
			break;
		case StoreLevel.Ammos:
			tmStoreTitle.text = "Purchase - Ammos";
			goStoreCash.SetActive (false);
			goStoreAmmo.SetActive (true);
			goStoreDeals.SetActive (false);
			trCash_lbl.GetComponent<Renderer> ().enabled = true;
			trAmmos_lbl.GetComponent<Renderer> ().enabled = false;
			trDeals_lbl.GetComponent<Renderer> ().enabled = true;
			break;
		case StoreLevel.Deals:
			CheckSocialDone ();
			tmStoreTitle.text = "Purchase - Deals";
			goStoreCash.SetActive (false);
			goStoreAmmo.SetActive (false);
			goStoreDeals.SetActive (true);
			trCash_lbl.GetComponent<Renderer> ().enabled = true;
			trAmmos_lbl.GetComponent<Renderer> ().enabled = true;
			trDeals_lbl.GetComponent<Renderer> ().enabled = false;
			break;
		}
		tmTotalCashValue.text = PlayerPrefs.GetInt("totalcash").ToString();
	}

	/// <summary>
	/// iTween oncomplete for closing popups and the store: restores the store panel and its buttons
	/// and hides the backdrop.
	/// </summary>
	void doneCancel ()
	{
		goStore.SetActive (true);
		goPopupbg.GetComponent<Renderer> ().enabled = false;
		EnableAllCollider (true, storeColliders);
	}

	/// <summary>
	/// Applies the pending purchase after the confirm popup closes, only for the Ammos tab and only
	/// when cash was enough at popup time and is still above zero.
	/// </summary>
	void doneOk ()
	{
		goStore.SetActive (true);
		goPopupbg.GetComponent<Renderer> ().enabled = false;
		EnableAllCollider (true, storeColliders);
		switch (storelevel) {
		case StoreLevel.Ammos: 
						if (isEnoughCash && PlayerPrefs.GetInt ("totalcash") > 0) {
				
								// For example, after btn100_bullets (110 bullets for 100 cash)
								// with 200 bullets and 500 cash saved, totalexpense rises by 100,
								// bullets becomes 310, missiles and rockets gain 0, and totalcash
								// drops to 400.
								PlayerPrefs.SetInt ("totalexpense", PlayerPrefs.GetInt ("totalexpense") + purchaseCashValue);
								// Each ammo key is created with the pending amount on its first
								// purchase and otherwise increased by it.
								if (PlayerPrefs.HasKey ("bullets")) {
										Debug.Log (addBullets + "- > addbullets");
										Debug.Log (" -> " + PlayerPrefs.GetInt ("bullets"));
										totalBullets = PlayerPrefs.GetInt ("bullets");
												totalBullets += addBullets;
												PlayerPrefs.SetInt ("bullets", totalBullets);
												Debug.Log (" -> " + PlayerPrefs.GetInt ("bullets"));
								} else {
										PlayerPrefs.SetInt ("bullets", addBullets);
										Debug.Log (" -> " + PlayerPrefs.GetInt ("bullets"));
								}
								if (PlayerPrefs.HasKey ("rockets")) {
										totalRockets = PlayerPrefs.GetInt ("rockets");
										totalRockets += addRockets;
										PlayerPrefs.SetInt ("rockets", totalRockets);
								} else {
										PlayerPrefs.SetInt ("rockets", addRockets);
								}
								if (PlayerPrefs.HasKey ("missiles")) {
										totalMissiles = PlayerPrefs.GetInt ("missiles");
										totalMissiles += addMissiles;
										PlayerPrefs.SetInt ("missiles", totalMissiles);
								} else {
										PlayerPrefs.SetInt ("missiles", addMissiles);
								}
								PlayerPrefs.SetInt ("totalcash", PlayerPrefs.GetInt ("totalcash") - purchaseCashValue);
								tmTotalCashValue.text = PlayerPrefs.GetInt ("totalcash").ToString();
						}
						break;
				}
	}


	/// <summary>
	/// Plays the click, waits 0.1 seconds, shows the loading screen and then loads the truck
	/// selection scene.
	/// </summary>
	IEnumerator GoTruckSelection ()
	{
			arrSounds [(int)sounds.buttonclick].Play ();
			yield return new WaitForSeconds (0.1f);
			CommonFunctions.ShowLoading (goLoading, GameObject.Find ("MainMenu/LevelSelection"));
			SceneManager.LoadScene ("TruckSelection");
		
		
	}	

	// Update is called once per frame
	void Update ()
	{
		// Escape, which Unity also reports for the Android back button, quits from anywhere in the
		// menu.
		if (Input.GetKey (KeyCode.Escape))
			Application.Quit ();

		// Once the click sound is silent and audio is off, makes sure the listener is muted and
		// the stored flag says off.
		if (!arrSounds [(int)sounds.buttonclick].isPlaying && !blnSound) {
			if (PlayerPrefs.GetInt ("GameSound") == 1) {
				AudioListener.volume = 0f;
				PlayerPrefs.SetInt ("GameSound", 0);
			}
		}
	}
}
