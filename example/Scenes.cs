/*
 * Builds every scene from code, keyed by the scene name that Host.LoadScene is given. Each builder
 * composes a few helpers: Make places an object at a local position under an optional parent, Art
 * adds a renderer, Label adds text, and Button adds a collider plus an ObserverCollider and
 * records it in a list. Each builder writes the new objects straight into the inspector fields of
 * the game scripts it adds. At its end it copies its button lists into the scripts' collider
 * arrays. Scripts that look things up by name, tag or child index find them only because the
 * names, tags and child order here match.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// One builder a scene: the objects, names, tags and inspector fields that the game's scripts look
/// up or use, in place of the Unity scenes. Art is a blank placeholder; a button is a unit-size
/// object with BoxCollider, Renderer and ObserverCollider. A GUI camera of orthographic size 20
/// sees x -35.5 to 35.5 and y -20 to 20 at 1280x720.
/// </summary>
public static class Scenes
{
	/// <summary>
	/// One material instance is shared by every Art object; named materials such as "grey" or "Red"
	/// are separate instances made where they are needed.
	/// </summary>
	static readonly Material blank = new Material ("blank");

	/// <summary>
	/// Program loads "MainMenu" unless a non-flag argument names another scene, so any scene name
	/// given on the command line must match one registered here.
	/// </summary>
	public static void Register ()
	{
		Host.Register ("Video", () => Make ("VideoPlay", null, 0, 0).AddComponent<VideoPlay> ());
		Host.Register ("Splash", () => Make ("Splash", null, 0, 0).AddComponent<Renderer> ().material = blank);
		Host.Register ("MainMenu", MainMenu);
		Host.Register ("TruckSelection", TruckSelection);
		Host.Register ("GamePlay", GamePlay);
	}

	/// <summary>
	/// The parent is set before localPosition, so coordinates are relative to the parent, or world
	/// coordinates when there is none. For example, "btnOkStartMessage" at (0,-6) under
	/// StartMessage at (0,0,-2) ends at world (0,-6,-2).
	/// </summary>
	static GameObject Make (string name, Transform parent, float x, float y, float z = 0)
	{
		var go = new GameObject (name);
		if (parent != null) go.transform.parent = parent;
		go.transform.localPosition = new Vector3 (x, y, z);
		return go;
	}

	static GameObject Art (string name, Transform parent, float x, float y, float z = 0)
	{
		GameObject go = Make (name, parent, x, y, z);
		go.AddComponent<Renderer> ().material = blank;
		return go;
	}

	static TextMesh Label (string name, Transform parent, float x, float y, string text = "")
	{
		TextMesh tm = Art (name, parent, x, y).AddComponent<TextMesh> ();
		tm.text = text;
		return tm;
	}

	/// <summary>
	/// The ObserverCollider goes into the caller's list, so the button counts only in the collider
	/// array that list later becomes; the BoxCollider is what ObserverCollider's ray must meet.
	/// </summary>
	static GameObject Button (string name, Transform parent, float x, float y, List<ObserverCollider> list, string tag = "Untagged")
	{
		GameObject go = Art (name, parent, x, y);
		go.tag = tag;
		go.AddComponent<BoxCollider> ();
		list.Add (go.AddComponent<ObserverCollider> ());
		return go;
	}

	/// <summary>
	/// The camera sits at z -10 looking along +z, so a collider at a lower z is nearer and is met
	/// first by ObserverCollider's ray when two colliders overlap.
	/// </summary>
	static Camera Cam (string name, float x)
	{
		Camera cam = Make (name, null, x, 0, -10).AddComponent<Camera> ();
		cam.orthographicSize = 20;
		return cam;
	}

	static AudioSource Sound (string name, Transform parent)
	{
		return Make (name, parent, 0, 0).AddComponent<AudioSource> ();
	}

	/// <summary>
	/// There are three input groups: menuButtons becomes ui.allColliders, storeButtons becomes
	/// ui.storeColliders and productButtons becomes store.allColliders. The lists are copied at the
	/// end, so every Button call must come before that.
	/// </summary>
	static void MainMenu ()
	{
		var menuButtons = new List<ObserverCollider> ();
		var storeButtons = new List<ObserverCollider> ();
		var productButtons = new List<ObserverCollider> ();
		const string clickable = "tagButtonClickable";
		MainMenuUI ui = Make ("scriptObject", null, 0, 0).AddComponent<MainMenuUI> ();
		Store store = Make ("scriptObjectStore", null, 0, 0).AddComponent<Store> ();
		Sound ("bgmusic", null);
		Transform sounds = Make ("sounds", null, 0, 0).transform;
		store.auButton = Sound ("buttonclick", sounds);
		Sound ("swipe", sounds);
		ui.camMain = Cam ("camGUI", 0);

		Transform menu = Make ("MainMenu", null, 0, 0).transform;
		ui.goMainMenu = menu.gameObject;
		ui.tmTotalCashValue = Label ("totalcash", menu, -30, 18);
		Transform levels = Make ("LevelSelection", menu, 0, 0).transform;
		Button ("btnPlay", levels, 0, -5, menuButtons);
		Button ("btnStore", levels, -10, -10, menuButtons);
		Button ("btnInfo", levels, -20, -15, menuButtons);
		// btnSound and btnSoundMute share the spot (25,15), and both are in menuButtons.
		ui.trSound = Button ("btnSound", levels, 25, 15, menuButtons).transform;
		ui.trSoundMute = Button ("btnSoundMute", levels, 25, 15, menuButtons).transform;
		Button ("btnGamecenter", levels, 10, -10, menuButtons);
		Button ("btnMoreGames", levels, 20, -15, menuButtons);
		Button ("btnRate", levels, 30, -15, menuButtons);
		ui.goStartMessagePopup = Art ("StartMessage", menu, 0, 0, -2);
		Button ("btnOkStartMessage", ui.goStartMessagePopup.transform, 0, -6, menuButtons);
		ui.goCreditPopup = Art ("CreditPopup", menu, -30, 0, -2);
		Button ("btnCreditClose", ui.goCreditPopup.transform, -8, 8, menuButtons);
		ui.goPopupbg = Art ("popupbg", menu, 0, 0, -1);
		ui.goLoading = Art ("Loading", menu, 0, 0, -6);
		ui.goLoading.SetActive (false);
		ui.objSpineTimer = Make ("SpineTimer", menu, 0, 0).AddComponent<SpineTimer> ();

		// The store slides in from local x -100; its three panels start hidden until a tab opens.
		ui.goStore = Make ("Store", menu, -100, 0, -3);
		Transform st = ui.goStore.transform;
		string[] tabs = { "Cash", "Ammos", "Deals" };
		for (int i = 0; i < 3; i++) {
			// The tabs are named "0_btn_Cash", "1_btn_Ammos" and "2_btn_Deals", at x -20, -10 and
			// 0; each label sits 2 units above its tab.
			Button (i + "_btn_" + tabs [i], st, -20 + 10 * i, 15, storeButtons, clickable);
			Art ("lbl_" + tabs [i], st, -20 + 10 * i, 17);
		}
		// These lookups use the "lbl_" + tab names made in the loop above, so they must run after
		// it and the names must stay in step.
		ui.trCash_lbl = st.FindChild ("lbl_Cash");
		ui.trAmmos_lbl = st.FindChild ("lbl_Ammos");
		ui.trDeals_lbl = st.FindChild ("lbl_Deals");
		ui.tmStoreTitle = Label ("title", st, 10, 17);
		Button ("btnBackStore", st, 30, 15, storeButtons, clickable);

		ui.goStoreCash = Make ("StoreCash", st, 0, 0);
		store.popupStore = Make ("popupStore", ui.goStoreCash.transform, 0, 0);
		string[] products = { "cash1100", "cash5600", "cash13000", "cash26000", "cash53000", "cash155000", "unlimitedammos", "removeads" };
		for (int i = 0; i < products.Length; i++) {
			// Products go in two rows: x is -25 + 10·(i % 6), y is 5 for the first six and -5
			// after that. So "unlimitedammos" (i 6) lands at (-25,-5) and "removeads" (i 7) at
			// (-15,-5). Each product holds a "btn." + name button tagged "tagstore" with its
			// "lbl_price" one unit below.
			Transform product = Make (products [i], store.popupStore.transform, -25 + 10 * (i % 6), i < 6 ? 5 : -5).transform;
			Label ("lbl_price", Button ("btn." + products [i], product, 0, 0, productButtons, "tagstore").transform, 0, -1);
		}
		// These two fields hold the product parents, not the buttons inside them.
		ui.gobtnUnlimitedAmmos = store.popupStore.transform.FindChild ("unlimitedammos").gameObject;
		ui.gobtnRemoveAds = store.popupStore.transform.FindChild ("removeads").gameObject;
		store.popupStoreMessage = Art ("popupStoreMessage", ui.goStoreCash.transform, 0, 0, -1);
		store.tmStoreMsg = Label ("msg", store.popupStoreMessage.transform, 0, 2);
		store.btnStoreMessageDone = Button ("btnstoremsgdone", store.popupStoreMessage.transform, 0, -8, productButtons);
		// A zero scale hides the message popup, with its label and done button, while it stays
		// active.
		store.popupStoreMessage.transform.localScale = Vector3.zero;

		ui.goStoreAmmo = Make ("StoreAmmo", st, 0, 0);
		string[] ammos = { "bullets", "missiles", "rockets" };
		int[] packs = { 100, 500, 1000, 2000, 4000, 10000 };
		// This makes 18 buttons named "btn" + pack + "_" + ammo. For example, "btn500_missiles" (p
		// 1, a 1) sits at x -15, y 0.
		for (int a = 0; a < 3; a++)
			for (int p = 0; p < packs.Length; p++)
				Button ("btn" + packs [p] + "_" + ammos [a], ui.goStoreAmmo.transform, -25 + 10 * p, 5 - 5 * a, storeButtons);

		ui.goStoreDeals = Make ("StoreDeals", st, 0, 0);
		Transform deals = ui.goStoreDeals.transform;
		ui.trbtnFB = Button ("btnfacebook", deals, -25, 5, storeButtons).transform;
		ui.trbtnInsta = Button ("btninstagram", deals, -25, 0, storeButtons).transform;
		ui.trbtnTwitter = Button ("btntwitter", deals, -25, -5, storeButtons).transform;
		Button ("btnvideo", deals, -25, -10, storeButtons, clickable);
		ui.matBtnGrey = new Material ("grey");

		// The wheel: six segments 60 degrees apart at radius 2.4, each settle angle of
		// GetSpineScoreValue (z 270 + 60 k for col k) bringing col k to the top, under the
		// checkpoint, whose ray of length 3 always meets one of them.
		Transform wheelParent = Make ("Wheel", deals, 10, -2).transform;
		GameObject wheel = Art ("SpineWheel", wheelParent, 0, 0);
		// A wheel scale of 10 turns the columns' 0.24 offsets into a radius of 2.4 and their 0.1
		// scale into a size of 1.
		wheel.transform.localScale = new Vector3 (10, 10, 1);
		wheel.transform.localRotation = Quaternion.Euler (0, -180, 0);
		string[] values = { "10", "50", "75", "10", "50", "999" };
		for (int k = 0; k < 6; k++) {
			// Take k 1: phi is 120 degrees, so col1 sits at local (-0.12, 0.208).
			float phi = (180 - 60 * k) * Mathf.Deg2Rad;
			GameObject col = Make ("col" + k, wheel.transform, 0.24f * (float)System.Math.Cos (phi), 0.24f * (float)System.Math.Sin (phi));
			col.transform.localScale = new Vector3 (0.1f, 0.1f, 1);
			// These are 2D colliders, so the 3D Physics.Raycast used by ObserverCollider never
			// meets them.
			col.AddComponent<BoxCollider2D> ();
			Label ("value", col.transform, 0, 0, values [k]);
		}
		rotatecircle circle = wheel.AddComponent<rotatecircle> ();
		circle.trSpineWheel = wheel.transform;
		circle.trCheckpoint = Make ("checkpoint", wheelParent, -1.5f, 2.4f).transform;
		circle.tmValue = Label ("value", wheelParent, 0, 6, "0");
		circle.camGUI = ui.camMain;
		// The Timer sits at the Wheel's own spot (10,-2); rotatecircle and SpineTimer share this
		// one transform.
		circle.trTimer = Make ("Timer", deals, 10, -2).transform;
		ui.objSpineTimer.trTimer = circle.trTimer;
		ui.objSpineTimer.time = Label ("time", circle.trTimer, 0, 0);
		ui.objSpineTimer.objRotateCircle = circle;

		// Popups wait at x -100 for the code to slide them in.
		ui.gopopup_ingamestore = Art ("popup_ingamestore", menu, -100, 0, -4);
		// This is the in-game store popup's label, separate from store.tmStoreMsg in the product
		// message popup.
		ui.tmStoreMsg = Label ("msg", ui.gopopup_ingamestore.transform, 0, 2);
		ui.trbtnOk = Button ("btnOk", ui.gopopup_ingamestore.transform, -5, -8, storeButtons, clickable).transform;
		ui.trbtnCancel = Button ("btnCancel", ui.gopopup_ingamestore.transform, 5, -8, storeButtons, clickable).transform;
		ui.gopopup_noads = Art ("popup_noads", menu, -100, 0, -4);
		Button ("btnnoadsback", ui.gopopup_noads.transform, 0, -8, storeButtons, clickable);
		ui.gopopup_spincash = Art ("popup_spincash", menu, -100, 0, -4);
		circle.tmMsg = Label ("msg", ui.gopopup_spincash.transform, 0, 2);
		Button ("btnspinecashok", ui.gopopup_spincash.transform, 0, -8, storeButtons);
		// Hiding comes last, after the children are built and looked up; the ui fields still hold
		// the hidden panels.
		foreach (GameObject panel in new[] { ui.goStoreCash, ui.goStoreAmmo, ui.goStoreDeals })
			panel.SetActive (false);

		// ToArray copies the lists, so a button added to a list after this would not reach the
		// scripts.
		ui.allColliders = menuButtons.ToArray ();
		ui.storeColliders = storeButtons.ToArray ();
		store.allColliders = productButtons.ToArray ();
	}

	static void TruckSelection ()
	{
		var buttons = new List<ObserverCollider> ();
		TruckSelection ts = Make ("TruckSelection", null, 0, 0).AddComponent<TruckSelection> ();
		Cam ("camGUI", 0);
		Sound ("buttonclick", Make ("sounds", null, 0, 0).transform);
		var trucks = new GameObject[3];
		for (int i = 0; i < 3; i++) {
			// The trucks stand at x -12, 0 and 12 (y -5, z 20), each with its button 7 units lower
			// at y -12.
			trucks [i] = Make ("Truck" + (i + 1), null, -12 + 12 * i, -5, 20);
			Art ("body", trucks [i].transform, 0, 0);
			foreach (string w in new[] { "FL", "FR", "RL", "RR" }) {
				// The offsets come from the two-letter name: a second letter L gives x -1,
				// otherwise 1, and a first letter F gives z -1, otherwise 1. So "RL" sits at
				// (-1,0,1). The wheels start disabled.
				RotateObject wheel = Art (w, trucks [i].transform, w [1] == 'L' ? -1 : 1, 0, w [0] == 'F' ? -1 : 1).AddComponent<RotateObject> ();
				wheel.rotaionAxis = "X";
				wheel.enabled = false;
			}
			Button ("btnTruck" + (i + 1), null, -12 + 12 * i, -12, buttons);
		}
		ts.Truck1 = trucks [0];
		ts.Truck2 = trucks [1];
		ts.Truck3 = trucks [2];
		// Only Truck1 carries RotateModel, with the three colour materials.
		RotateModel model = trucks [0].AddComponent<RotateModel> ();
		model.matColor = new[] { new Material ("Red"), new Material ("Yellow"), new Material ("Blue") };
		Button ("btnUnlocked_2000", null, 0, -16, buttons);
		Button ("btnUnlocked_3000", null, 12, -16, buttons);
		Button ("btnFreeCash", null, -25, 12, buttons);
		ts.trBackbtn = Button ("btnBack", null, -30, 16, buttons).transform;
		ts.trGobtn = Button ("btnGo", null, 30, 16, buttons).transform;
		ts.tmTotalCash = Label ("totalcash", null, 0, 18);
		// The popup waits at x -100. Its buttons go into the same list as the screen's, so
		// ts.allColliders includes them.
		ts.goInAppPopup = Art ("Popup", null, -100, 0, -2);
		Transform popup = ts.goInAppPopup.transform;
		Label ("msg", popup, 0, 2);
		Label ("title", popup, 0, 6);
		Button ("btnOk", popup, -5, -8, buttons);
		Button ("btnCancel", popup, 5, -8, buttons);
		// This background sits at local z 1, behind the popup, with its renderer off and no
		// collider.
		Art ("_transperantBg", popup, 0, 0, 1).GetComponent<Renderer> ().enabled = false;
		ts.goLoading = Art ("Loading", null, 0, 0, -6);
		ts.goLoading.SetActive (false);
		ts.allColliders = buttons.ToArray ();
	}

	/// <summary>
	/// Prefabs are Art objects with a Rigidbody, registered through Host.MarkPrefab; they get a
	/// BoxCollider only when asked, as the enemy rocket is.
	/// </summary>
	static GameObject Prefab (string name, bool collider = false)
	{
		GameObject go = Art (name, null, 0, 0);
		go.AddComponent<Rigidbody> ();
		if (collider) go.AddComponent<BoxCollider> ();
		Host.MarkPrefab (go);
		return go;
	}

	/// <summary>
	/// The gun sits at (x, 0.5, -1). A single shootpoint half a unit further along -z, turned 180
	/// degrees about y, serves as both the Primary and the Secondary shoot point.
	/// </summary>
	static MachineGun Gun (string name, Transform parent, float x, MachineGun.GunType type, bool eject)
	{
		GameObject go = Make (name, parent, x, 0.5f, -1);
		MachineGun gun = go.AddComponent<MachineGun> ();
		gun.guntype = type;
		gun.PrimaryShootPoint = gun.SecondaryShootPoint = Make ("shootpoint", go.transform, 0, 0, -0.5f).transform;
		gun.PrimaryShootPoint.localRotation = Quaternion.Euler (0, 180, 0);
		if (eject) gun.ejectPoint = Make ("ejectpoint", go.transform, 0.5f, 0, 0).transform;
		return gun;
	}

	/// <summary>
	/// The codes are those in the truck table; "MG" and any unknown code give the machine gun.
	/// </summary>
	static MachineGun.GunType GunFor (string weapon)
	{
		switch (weapon) {
		case "TG": return MachineGun.GunType.turretgun;
		case "SG": return MachineGun.GunType.sentrygun;
		case "GL": return MachineGun.GunType.grenadelauncher;
		case "RL": return MachineGun.GunType.rocketlauncher;
		case "ML": return MachineGun.GunType.missilelauncher;
		default: return MachineGun.GunType.machinegun;
		}
	}

	static void GamePlay ()
	{
		GameObject script = Make ("scriptObject", null, 0, 0);
		createtrack pools = script.AddComponent<createtrack> ();
		pools.bullet = Prefab ("bullet");
		pools.shell = Prefab ("shell");
		pools.grenade = Prefab ("grenade");
		pools.rocket = Prefab ("rocket");
		pools.missile = Prefab ("missile");
		GameplayUI ui = script.AddComponent<GameplayUI> ();

		// The player truck faces -z. Child 0 is the Secondary gun, child 1 the Primary one; a
		// truck with one weapon carries it as the Secondary gun.
		GameObject truck = Art ("playertruck", null, 0, 0);
		truck.tag = "Player";
		truck.AddComponent<BoxCollider> ();
		// The key uses selectedTruck as an int, matching table rows "playertruck_0" to
		// "playertruck_2".
		string key = "playertruck_" + (int)global::TruckSelection.selectedTruck;
		string weapon1 = CommonFunctions.getGameDictionaryData (key + "weapon1"), weapon2 = CommonFunctions.getGameDictionaryData (key + "weapon2");
		// For a row with TG and RL, the Secondary gun is RL and the Primary TG. For a row with MG
		// and "null", both guns are MG.
		string secondary = weapon2 == "null" ? weapon1 : weapon2;
		// This call must come before the Primary one so the Secondary gun becomes child 0, as
		// GameplayUI expects. A second letter 'G' (MG, TG, SG) gives an eject point; GL, RL and ML
		// get none.
		Gun ("weapon_Secondary", truck.transform, -0.3f, GunFor (secondary), secondary [1] == 'G').shell = pools.shell.GetComponent<Rigidbody> ();
		Gun ("weapon_Primary", truck.transform, 0.3f, GunFor (weapon1), true).shell = pools.shell.GetComponent<Rigidbody> ();

		// camGUI at x 1000 sees about x 964.5 to 1035.5, so it shows only the HUD placed between
		// 975 and 1025 and not the world near x 0.
		Camera gui = Cam ("camGUI", 1000);
		var buttons = new List<ObserverCollider> ();
		Shoot shoot = Make ("Shoot", null, 1000, 0).AddComponent<Shoot> ();
		shoot.trBulletRight = Button ("btnBulletRight", null, 1025, -12, buttons).transform;
		// The icon has no collider, so the ray still meets btnBulletRight behind it.
		Art ("icon", shoot.trBulletRight, 0, 0, -0.1f);
		shoot.trBulletLeft = Button ("btnBulletLeft", null, 975, -12, buttons).transform;
		// All four left buttons are stacked at (975,-12).
		shoot.trGrnadeLeft = Button ("btnGrenadeLeft", null, 975, -12, buttons).transform;
		shoot.trRocketLeft = Button ("btnRocketLeft", null, 975, -12, buttons).transform;
		shoot.trMissileLeft = Button ("btnMissileLeft", null, 975, -12, buttons).transform;
		shoot.allColliders = buttons.ToArray ();
		shoot.matGlowOn = new Material ("glowOn");
		shoot.matGlowOff = new Material ("glowOff");
		shoot.matMGBullet = new Material ("MGBullet");
		shoot.matSGBullet = new Material ("SGBullet");
		shoot.matTGBullet = new Material ("TGBullet");
		ui.tmRightAmmos = Label ("ammoRight", null, 1025, -16);
		ui.tmLeftAmmos = Label ("ammoLeft", null, 975, -16);

		GameObject mainCamera = Make ("Main Camera", null, 0, 7, 12);
		// Camera.allCameras holds only enabled cameras, so ObserverCollider casts rays only from
		// camGUI and "Camera".
		mainCamera.AddComponent<Camera> ().enabled = false;
		mainCamera.AddComponent<Smoothfollow> ();
		Make ("Camera", null, 0, 20, -20).AddComponent<Camera> ();
		Art ("wall", null, 0, 0, -300).AddComponent<WallSmoothfollow> ();
		Art ("trafficcar", null, 10, 0, 200).AddComponent<TrafficCar> ();

		// The enemy turret behind the truck turns to it and fires rockets from "shoot_point".
		GameObject explosion = Art ("explosion", null, 0, 0);
		// The explosion is marked as a prefab without a Rigidbody, unlike those made by Prefab;
		// the enemy rocket refers to it.
		Host.MarkPrefab (explosion);
		GameObject enemyRocket = Prefab ("enemyrocket", true);
		enemyRocket.AddComponent<Rocket> ().explosion = explosion;
		GameObject turret = Art ("turret", null, 0, 0, 60);
		turret.AddComponent<BoxCollider> ();
		turret.AddComponent<SentryGun> ();
		turret.AddComponent<RocketLauncher> ().projectile = enemyRocket.GetComponent<Rigidbody> ();
		Make ("shoot_point", turret.transform, 0, 0, 2).AddComponent<AudioSource> ();
		MachineGun enemy = Gun ("enemygun", null, -10, MachineGun.GunType.enemymachinegun, false);
		// Gun placed the enemy gun at (-10,0.5,-1); with no parent, this line moves it to world
		// (-10,0,40).
		enemy.transform.localPosition = new Vector3 (-10, 0, 40);
		enemy.isPlayerBullet = false;

		Points_Number points = Label ("points", null, 5, 2).gameObject.AddComponent<Points_Number> ();
		points.speed = 5;
		points.destroyTime = 2;
		RotateObject rotator = Art ("rotator", null, -5, 0, 20).AddComponent<RotateObject> ();
		rotator.rotationSpeed = 90;
		rotator.rotaionAxis = "Y";
		Make ("halo", null, 0, 0).AddComponent<ZoomInZoomOut> ();
	}
}
