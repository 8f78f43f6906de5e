/*
 * Runs the truck selection screen, where three truck models drive forward or back along z as they
 * are chosen. The flags blnTruck1..3 and the static selectedTruck record which truck is chosen,
 * and the static value outlives this instance when a scene loads. Touches from the observer
 * colliders reach processButtonsDown, which handles only the popup's Ok and Cancel, and
 * processButtonsUp, which handles navigation, selection, unlock purchases and rewarded-video cash.
 * A purchase opens a popup and disables the other buttons; on Ok it deducts the price from the
 * cash in PlayerPrefs, grants the truck's starting ammo and records the truck as unlocked.
 */
using UnityEngine;
using System.Collections;

public class TruckSelection : MonoBehaviour
{

	/// <summary>
	/// Each value is also the index inside the "playertruck_N..." game-data keys, so Truck2 (1)
	/// reads "playertruck_1weapon1".
	/// </summary>
	public enum Truck
	{
		Truck1 = 0,
		Truck2 = 1,
		Truck3 = 2
	}


	/// <summary>
	/// These are slots in arrSounds, and length sets the array size; Start fills only the
	/// buttonclick slot.
	/// </summary>
	private enum sounds {
		buttonclick = 0,
		truckfall = 1,
		length = 2
	}

	/// <summary>
	/// Awake resets this to Truck1 each time the screen loads.
	/// </summary>
	public static Truck selectedTruck = Truck.Truck1;

	/// <summary>
	/// Start subscribes to the touch events of each of these, and DisableCollider/EnableCollider
	/// switch their colliders around the unlock popup.
	/// </summary>
	public ObserverCollider[] allColliders;

	private AudioSource[] arrSounds;
	private int i;
	public TextMesh tmTotalCash;
	public Transform trBackbtn,trGobtn;
	private Camera camGUI;
	private GameObject goPopupbg;
	private int totalCashValue;
	public GameObject Truck1,Truck2,Truck3,goInAppPopup,goLoading;
	
	/// <summary>
	/// A flag is true while that model sits in the forward position; the select methods read the
	/// flags to know which truck to reverse first.
	/// </summary>
	private bool blnTruck1,blnTruck2,blnTruck3,showingAds;
	/// <summary>
	/// Holds "yes" or "no"; "yes" makes processButtonsUp ignore taps on that truck.
	/// </summary>
	private string isTruck3Locked,isTruck2Locked;
	private TextMesh tmInAppTitle,tmInAppMsg;
	/// <summary>
	/// Set when the popup opens and read later in doneOk, so cash is compared with the price at
	/// open time.
	/// </summary>
	private bool isEnoughCash;
	/// <summary>
	/// doneOk maps 5000 to Truck2 and 10000 to Truck3, so these exact prices must match the ones
	/// passed from processButtonsUp.
	/// </summary>
	private int purchaseTruckUnlockedValue;
	private string strWeapon1,strWeapon2;
	private int ammo1,ammo2;
	private int totalbullets,totalmissiles,totalrockets;

	private void Awake ()
	{
		// Truck1 starts forward, so the flags and selectedTruck agree before any tap.
		blnTruck1 = true;
		MoveForwardTruck (Truck1);
		selectedTruck = Truck.Truck1;
		showingAds = false;
	}
	void OnEnable(){
		// The handler is added on enable and removed on disable, so the static Chartboost event
		// does not keep calling a disabled screen.
		ChartboostSDK.Chartboost.didCompleteRewardedVideo += didCompleteRewardedVideo;
	}

	void OnDisable(){
		ChartboostSDK.Chartboost.didCompleteRewardedVideo -= didCompleteRewardedVideo;
	}	
	
	void didCompleteRewardedVideo(ChartboostSDK.CBLocation location, int reward){			
		// The Chartboost reward amount comes from the SDK; the next video is then cached so
		// hasRewardedVideo can succeed on a later press.
		AddCash (reward);
		ChartboostSDK.Chartboost.cacheRewardedVideo (ChartboostSDK.CBLocation.Default);
	}
	// Use this for initialization
	void Start ()
	{
		CommonFunctions.showTurnAds ();
		goPopupbg = GameObject.Find ("Popup/_transperantBg");
		tmInAppMsg = goInAppPopup.transform.FindChild("msg").GetComponent<TextMesh> ();
		tmInAppTitle = goInAppPopup.transform.FindChild("title").GetComponent<TextMesh> ();
		// Only the buttonclick slot is assigned, so the truckfall slot stays null.
		arrSounds = new AudioSource[(int)sounds.length];
		arrSounds [(int)sounds.buttonclick] = GameObject.Find ("sounds/buttonclick").GetComponent<AudioSource> ();		
		
		// Both handlers go on every collider: press events serve the popup buttons and release
		// events serve the rest.
		foreach (ObserverCollider oc in this.allColliders) {
			oc.TouchDown += new ObserverColliderTouchEventHandler (processButtonsDown);
			oc.TouchUp += new ObserverColliderTouchEventHandler (this.processButtonsUp);	
		}
		tmTotalCash.text = PlayerPrefs.GetInt ("totalcash").ToString ();
		camGUI = GameObject.Find ("camGUI").GetComponent<Camera> ();

		// The aspect ratio is rounded to two decimals before the checks. For example, 4:3 gives
		// 1.33, which takes the first branch, and 16:9 gives 1.78, which takes the else branch.
		if (Mathf.Round (camGUI.aspect * 100) / 100f <= 1.5f) {
			trBackbtn.position = new Vector3 (-30, 16, 1);
			trGobtn.position = new Vector3 (30, 16, 1);
		} else if (Mathf.Round (camGUI.aspect * 100) / 100f >= 1.6f && Mathf.Round (camGUI.aspect * 100) / 100 <= 1.7f) {
			trBackbtn.position = new Vector3 (-32.87f, 16, 1);
			trGobtn.position = new Vector3 (32.87f, 16, 1);
		} else {
			trBackbtn.position = new Vector3 (-32.87f, 16, 1);
			trGobtn.position = new Vector3 (32.87f, 16, 1);
		}
		// The key playertruck_1locked refers to Truck2, since Truck2 has enum value 1. If the key
		// is absent, the lock state comes from game data and "yes" is written to PlayerPrefs.
		if(PlayerPrefs.HasKey("playertruck_1locked")){
			isTruck2Locked = PlayerPrefs.GetString("playertruck_1locked");
			if(isTruck2Locked =="no"){
				GameObject.Find("btnUnlocked_2000").SetActive(false);
			}
		}else{
			isTruck2Locked = CommonFunctions.getGameDictionaryData("playertruck_1locked");
			PlayerPrefs.SetString("playertruck_1locked","yes");
		}

		if(PlayerPrefs.HasKey("playertruck_2locked")){
			isTruck3Locked = PlayerPrefs.GetString("playertruck_2locked");
			if(isTruck3Locked =="no"){
				GameObject.Find("btnUnlocked_3000").SetActive(false);
			}
		}else{
			isTruck3Locked = CommonFunctions.getGameDictionaryData("playertruck_2locked");
			PlayerPrefs.SetString("playertruck_2locked","yes");
		}
	}

	/// <summary>
	/// This press handler punch-scales buttons tagged tagBtnColorChange. For Ok or Cancel it slides
	/// the popup to x=100, and the tween's oncomplete then calls doneOk or doneCancel on this
	/// object.
	/// </summary>
	public void processButtonsDown (ObserverTouch source)
	{
		
		string buttonName = source.TouchCollider.name;	
		if (source.TouchCollider.tag == "tagBtnColorChange") {
			iTween.PunchScale (source.TouchCollider.gameObject, iTween.Hash ("x", 1.2, "y", 1.2, "z", 1.2, "easetype", iTween.EaseType.linear, "looptype", iTween.LoopType.none));		
		}


		if (buttonName.Equals ("btnOk")) {
			
			arrSounds [(int)sounds.buttonclick].Play ();
			iTween.MoveTo (goInAppPopup, iTween.Hash ("x", 100f, "time", .3f, "easetype", iTween.EaseType.linear,
				"oncomplete", "doneOk", "oncompletetarget", gameObject));
		
		} else if (buttonName.Equals ("btnCancel")) {
			
			arrSounds [(int)sounds.buttonclick].Play ();
			iTween.MoveTo (goInAppPopup, iTween.Hash ("x", 100f, "time", .3f, "islocal", true, "easetype", iTween.EaseType.linear,
				"oncomplete", "doneCancel", "oncompletetarget", gameObject));
		
		}




	}

	//On ObserverColliderTouchEventHandler Up event call back function.
	public void processButtonsUp (ObserverTouch source)
	{
		
		string buttonName = source.TouchCollider.name;	
		if (source.TouchCollider.tag == "tagBtnColorChange") {
	
		}
		// Ok and Cancel already acted on press, so their release is ignored.
		if (source.TouchCollider.name.Equals ("btnOk") || source.TouchCollider.name.Equals ("btnCancel")) {
			return;
		}

		switch(buttonName)
		{
		case "btnBack":
			arrSounds [(int)sounds.buttonclick].Play ();
			Destroy (GameObject.Find ("bgmusic"));
			StartCoroutine (gotoScene ("MainMenu"));	
			break;
		case "btnGo":
			arrSounds [(int)sounds.buttonclick].Play ();
			Destroy (GameObject.Find ("bgmusic"));
			StartCoroutine (gotoScene ("GamePlay"));
			break;
		case "btnTruck1":
			// If the truck is already forward, the method returns so the truck is not driven
			// another 15 units.
			if(blnTruck1 == true){
				return;
			}
			arrSounds [(int)sounds.buttonclick].Play ();
			selectTruck1();
			break;
		case "btnTruck2":
			// The lock check runs before the already-selected check, and a locked truck gets no
			// click sound.
			if (isTruck2Locked == "yes") {
				return;	
			}
			if(blnTruck2 == true){
				return;
			}
			arrSounds [(int)sounds.buttonclick].Play ();
			selectTruck2();
			break;
		case "btnTruck3":
			if (isTruck3Locked == "yes") {
				return;
			}
			if(blnTruck3 == true){
				return;
			}
			arrSounds [(int)sounds.buttonclick].Play ();
			selectTruck3();
			break;
		case "btnUnlocked_2000":
			// The price is 5000 here and 10000 for the other unlock button; doneOk picks the truck
			// from these values.
			OpenPopupTruckUnlock(5000);
			break;
		case "btnUnlocked_3000":
			OpenPopupTruckUnlock(10000);
			break;
		case "btnFreeCash":
			arrSounds [(int)sounds.buttonclick].Play ();
			// Unity Ads is tried first, and it gives 100 cash only on Finished, so a skipped or
			// failed video gives nothing. Otherwise a cached Chartboost video is shown, and its
			// reward arrives through didCompleteRewardedVideo. If neither is ready, a Chartboost
			// video is requested for a later press.
			if (UnityEngine.Advertisements.Advertisement.IsReady ()) {
				UnityEngine.Advertisements.Advertisement.Show("rewardedVideo", new UnityEngine.Advertisements.ShowOptions(){
					resultCallback = delegate(UnityEngine.Advertisements.ShowResult result)
					{
						if (result == UnityEngine.Advertisements.ShowResult.Finished) {					
							AddCash(100);
						}
					}
				});
			}else if(ChartboostSDK.Chartboost.hasRewardedVideo(ChartboostSDK.CBLocation.Default)){
				ChartboostSDK.Chartboost.showRewardedVideo(ChartboostSDK.CBLocation.Default);
			}else{
				ChartboostSDK.Chartboost.cacheRewardedVideo (ChartboostSDK.CBLocation.Default);
			}
			break;
		}
	
		
	}

	/// <summary>
	/// Slides the popup to x=0 and picks the message by comparing stored cash with the price, then
	/// records the price and the result for doneOk. For example, 6000 cash against a 5000 price
	/// shows the purchase text, while against 10000 it shows the shortage text.
	/// </summary>
	private void OpenPopupTruckUnlock(int purchaseValue){
		arrSounds [(int)sounds.buttonclick].Play ();
			goPopupbg.GetComponent<Renderer> ().enabled = true;
			iTween.MoveTo (goInAppPopup, iTween.Hash ("x", 0f, "time", .3f, "islocal", false, "easetype", iTween.EaseType.linear));
			tmInAppTitle.text = "Purchase - Truck";
		if (PlayerPrefs.GetInt ("totalcash") >= purchaseValue) {
				isEnoughCash = true;
				tmInAppMsg.text = " You are going to purchase\n\n  tank with " + purchaseValue + " cash";
			} else {
				tmInAppMsg.text = "Ooops!!!\n\nYou don't have\n\nenough cash";
				isEnoughCash = false;
			}
			purchaseTruckUnlockedValue = purchaseValue;
			DisableCollider ();
	}
	/// <summary>
	/// Ok and Cancel stay active so that only the popup can take input.
	/// </summary>
	private void DisableCollider ()
	{
		foreach (ObserverCollider oc in allColliders) {
			if (oc.name == "btnOk" || oc.name == "btnCancel") {
				continue;
			}
			oc.transform.GetComponent<Collider>().enabled = false;
		}
		
	}
	
	private void EnableCollider ()
	{
		foreach (ObserverCollider oc in allColliders) {
			// btnOk is skipped here; DisableCollider never turned it off, so it is always enabled.
			if (oc.name == "btnOk") {
				continue;
			}
			oc.transform.GetComponent<Collider>().enabled = true;
		}
		
	}
	//Done with popup close from cancel button
	private void doneCancel ()
	{
		// Called through iTween's oncomplete after the popup has slid out.
		goPopupbg.GetComponent<Renderer>().enabled = false;
		EnableCollider ();
		
	}
	//Done with popup close from ok button
		
	private void doneOk ()
	{	
		EnableCollider ();
		goPopupbg.GetComponent<Renderer>().enabled = false;
		Vector3 pos=goInAppPopup.transform.position;
		// The popup is parked at x=-100, and the next OpenPopupTruckUnlock tween to x=0 starts
		// from there.
		pos.x=-100;
		goInAppPopup.transform.position=pos;

		Debug.Log ("1");

		// The price decides the truck, and selectedTruck is set before the keys below are built
		// from its int value. For example, 10000 selects Truck3 and reads "playertruck_2weapon1";
		// 12000 cash then drops to 2000.
		if (isEnoughCash && PlayerPrefs.GetInt ("totalcash") > 0) {
			if (purchaseTruckUnlockedValue == 5000) {
				selectedTruck = Truck.Truck2;
			} else if (purchaseTruckUnlockedValue == 10000) {
				selectedTruck = Truck.Truck3;
			}
				PlayerPrefs.SetInt ("totalcash", PlayerPrefs.GetInt ("totalcash") - purchaseTruckUnlockedValue);										
				tmTotalCash.text = PlayerPrefs.GetInt ("totalcash").ToString ();

				// The weapon code picks the ammo type; e.g. "MG" adds to "bullets".
				strWeapon1 = CommonFunctions.getGameDictionaryData("playertruck_" + (int)selectedTruck + "weapon1");
				ammo1 = int.Parse(CommonFunctions.getGameDictionaryData("playertruck_" + (int)selectedTruck + "ammos1"));
				// When "bullets" already exists, ammo1 is added only for MG, TG or SG. When the
				// key is missing, ammo1 is stored whatever the weapon.
				if (PlayerPrefs.HasKey ("bullets")) {
					totalbullets = PlayerPrefs.GetInt ("bullets");
					switch (strWeapon1) {
					case "MG":
					case "TG":
					case "SG":
						totalbullets += ammo1;
						PlayerPrefs.SetInt ("bullets", totalbullets);
						
						break;
					default:
						
						break;
						
					}
				} else {
					
					PlayerPrefs.SetInt ("bullets", ammo1);
				}
			// The game-data text "null" means there is no second weapon, so ammos2 is not parsed.
			// Otherwise RL adds to "rockets", ML adds to "missiles", and any other code grants
			// nothing.
			if(CommonFunctions.getGameDictionaryData ("playertruck_" + (int)selectedTruck + "weapon2") == "null"){
				strWeapon2 = CommonFunctions.getGameDictionaryData ("playertruck_" + (int)selectedTruck + "weapon2");
			}else{
				strWeapon2 = CommonFunctions.getGameDictionaryData ("playertruck_" + (int)selectedTruck + "weapon2");
				ammo2 = int.Parse(CommonFunctions.getGameDictionaryData ("playertruck_" + (int)selectedTruck + "ammos2"));
				switch (strWeapon2) {
				case "RL":
					if (PlayerPrefs.HasKey ("rockets")) {
						totalrockets = PlayerPrefs.GetInt ("rockets");
						totalrockets += ammo2;
						PlayerPrefs.SetInt ("rockets", totalrockets);
					} else {						
						PlayerPrefs.SetInt ("rockets", ammo2);
					}
					break;
				case "ML":
					if (PlayerPrefs.HasKey ("missiles")) {
						totalmissiles = PlayerPrefs.GetInt ("missiles");
						totalmissiles += ammo2;
						PlayerPrefs.SetInt ("missiles", totalmissiles);
					} else {						
						PlayerPrefs.SetInt ("missiles", ammo2);
					}
					break;
				}
				}
			// Updating the cached lock string lets processButtonsUp accept taps on the new truck;
			// selectTruck2 then drives it forward.
			if (selectedTruck == Truck.Truck2) {
					GameObject.Find ("btnUnlocked_2000").SetActive (false);
					PlayerPrefs.SetString ("playertruck_1locked", "no");
					isTruck2Locked = PlayerPrefs.GetString ("playertruck_1locked");
					selectTruck2 ();

			} else if (selectedTruck == Truck.Truck3) {
					GameObject.Find ("btnUnlocked_3000").SetActive (false);
					PlayerPrefs.SetString ("playertruck_2locked", "no");
					isTruck3Locked = PlayerPrefs.GetString ("playertruck_2locked");
					selectTruck3 ();
			}
		}
	}

	
	
	/// <summary>
	/// Reverses whichever other truck is flagged forward, then drives Truck1 forward; if no flag is
	/// set, Truck1 simply moves forward. The select methods for Truck2 and Truck3 below follow the
	/// same pattern.
	/// </summary>
	private void selectTruck1(){
		if (blnTruck2) {
			MoveBackwardTruck (Truck2);
			blnTruck2 = false;
			MoveForwardTruck (Truck1);
			blnTruck1 = true;
		} else if (blnTruck3) {
			MoveBackwardTruck (Truck3);
			blnTruck3 = false;
			MoveForwardTruck (Truck1);
			blnTruck1 = true;
		} else {
			MoveForwardTruck (Truck1);
			blnTruck1 = true;
		}
		selectedTruck = Truck.Truck1;
	}
	private void selectTruck2(){
		if (blnTruck1) {
						MoveBackwardTruck (Truck1);
						blnTruck1 = false;
						MoveForwardTruck (Truck2);
						blnTruck2 = true;
		} else if (blnTruck3) {
						MoveBackwardTruck (Truck3);
						blnTruck3 = false;
						MoveForwardTruck (Truck2);
						blnTruck2 = true;
		} else {
						MoveForwardTruck (Truck2);
						blnTruck2 = true;
		}
		selectedTruck = Truck.Truck2;
				
	}
	private void selectTruck3(){
		if (blnTruck1) {
						MoveBackwardTruck (Truck1);
						blnTruck1 = false;
						MoveForwardTruck (Truck3);
						blnTruck3 = true;
		} else if (blnTruck2) {
						MoveBackwardTruck (Truck2);
						blnTruck2 = false;
						MoveForwardTruck (Truck3);
						blnTruck3 = true;
		} else {
						MoveForwardTruck (Truck3);
						blnTruck3 = true;
		}	
		selectedTruck = Truck.Truck3;
	}
	
	/// <summary>
	/// Spins the four wheel children at -50 and tweens the truck 15 units toward lower z from its
	/// local z. StopTruck receives this truck through oncompleteparams when the tween ends.
	/// </summary>
	private void MoveForwardTruck(GameObject goTruck){
		goTruck.transform.FindChild ("FL").GetComponent<RotateObject> ().enabled = true;
		goTruck.transform.FindChild ("FR").GetComponent<RotateObject> ().enabled = true;
		goTruck.transform.FindChild ("RL").GetComponent<RotateObject> ().enabled = true;
		goTruck.transform.FindChild ("RR").GetComponent<RotateObject> ().enabled = true;
		goTruck.transform.FindChild ("FL").GetComponent<RotateObject> ().rotationSpeed = goTruck.transform.FindChild ("FR").GetComponent<RotateObject> ().rotationSpeed = goTruck.transform.FindChild ("RR").GetComponent<RotateObject> ().rotationSpeed = goTruck.transform.FindChild ("RL").GetComponent<RotateObject> ().rotationSpeed = -50;
		iTween.MoveTo (goTruck, 
			iTween.Hash ("z", goTruck.transform.localPosition.z - 15
			, "easetype", iTween.EaseType.linear, "looptype", iTween.LoopType.none, 
			"oncomplete", "StopTruck", "oncompleteparams", goTruck, "oncompletetarget",
			gameObject));
	}
	/// <summary>
	/// This mirrors MoveForwardTruck with a speed of +50 and a move of +15 z, so a forward then
	/// backward pair returns the truck to where it started.
	/// </summary>
	private void MoveBackwardTruck(GameObject goTruck){
		goTruck.transform.FindChild ("FL").GetComponent<RotateObject> ().enabled = true;
		goTruck.transform.FindChild ("FR").GetComponent<RotateObject> ().enabled = true;
		goTruck.transform.FindChild ("RL").GetComponent<RotateObject> ().enabled = true;
		goTruck.transform.FindChild ("RR").GetComponent<RotateObject> ().enabled = true;

		goTruck.transform.FindChild ("FL").GetComponent<RotateObject> ().rotationSpeed = goTruck.transform.FindChild ("FR").GetComponent<RotateObject> ().rotationSpeed = goTruck.transform.FindChild ("RR").GetComponent<RotateObject> ().rotationSpeed = goTruck.transform.FindChild ("RL").GetComponent<RotateObject> ().rotationSpeed = 50;
		iTween.MoveTo (goTruck, 
			               iTween.Hash ("z", goTruck.transform.localPosition.z + 15
				, "easetype", iTween.EaseType.linear, "looptype", iTween.LoopType.none,
			               			"oncomplete", "StopTruck", "oncompleteparams", goTruck, "oncompletetarget",
			               			gameObject));

	}
	/// <summary>
	/// Only the wheel spin is turned off; the position is left where the tween ended.
	/// </summary>
	private void StopTruck(GameObject goTruck){
		goTruck.transform.FindChild ("FL").GetComponent<RotateObject> ().enabled = false;
		goTruck.transform.FindChild ("FR").GetComponent<RotateObject> ().enabled = false;
		goTruck.transform.FindChild ("RL").GetComponent<RotateObject> ().enabled = false;
		goTruck.transform.FindChild ("RR").GetComponent<RotateObject> ().enabled = false;
	}
	private void setPlayerTruckData(){
	}

	
	
	/// <summary>
	/// Callers already play the click, and it plays again here. After a 0.1 s wait the coroutine
	/// shows the loading object and loads the scene.
	/// </summary>
	private IEnumerator gotoScene (string scenename)
	{
		arrSounds [(int)sounds.buttonclick].Play ();
		yield return new WaitForSeconds (.1f);
		CommonFunctions.ShowLoading (goLoading, null);
		UnityEngine.SceneManagement.SceneManager.LoadScene (scenename);
	}
	public void AddCash (int amount)
	{
		// The amount is added without bounds, and the label shows the value read back from
		// PlayerPrefs.
		PlayerPrefs.SetInt ("totalcash", PlayerPrefs.GetInt ("totalcash") + amount);	
		tmTotalCash.text = PlayerPrefs.GetInt ("totalcash").ToString ();
	}
}
