using UnityEngine;

/// <summary>
/// The ammo of the selected truck's guns: loaded from the saved counts, shown on the counters and
/// saved back after every round. Child 1 of "playertruck" is the Primary gun (right side) and
/// child 0 the Secondary gun (left side); a truck with one weapon fires it from the Secondary gun,
/// as Shoot does.
/// </summary>
public class GameplayUI : MonoBehaviour
{
	public TextMesh tmRightAmmos, tmLeftAmmos;
	public int rightsideAmmos, leftsideAmmos;
	private string rightAmmoKey, leftAmmoKey;
	private Transform trPlayerTruck;

	void Awake ()
	{
		string truck = "playertruck_" + (int)TruckSelection.selectedTruck;
		trPlayerTruck = GameObject.Find ("playertruck").transform;
		if (CommonFunctions.getGameDictionaryData (truck + "weapon2") == "null") {
			leftAmmoKey = AmmoKey (CommonFunctions.getGameDictionaryData (truck + "weapon1"));
			leftsideAmmos = SavedAmmos (leftAmmoKey, CommonFunctions.getGameDictionaryData (truck + "ammos1"));
		} else {
			rightAmmoKey = AmmoKey (CommonFunctions.getGameDictionaryData (truck + "weapon1"));
			rightsideAmmos = SavedAmmos (rightAmmoKey, CommonFunctions.getGameDictionaryData (truck + "ammos1"));
			leftAmmoKey = AmmoKey (CommonFunctions.getGameDictionaryData (truck + "weapon2"));
			leftsideAmmos = SavedAmmos (leftAmmoKey, CommonFunctions.getGameDictionaryData (truck + "ammos2"));
		}
		tmRightAmmos.text = rightAmmoKey == null ? "" : rightsideAmmos.ToString ();
		tmLeftAmmos.text = leftsideAmmos.ToString ();
	}

	// A count never saved yet starts at the truck's own ammo from the truck table.
	private static int SavedAmmos (string key, string truckAmmos)
	{
		return PlayerPrefs.GetInt (key, int.Parse (truckAmmos));
	}

	private static string AmmoKey (string weapon)
	{
		switch (weapon) {
		case "GL":
			return "grenades";
		case "RL":
			return "rockets";
		case "ML":
			return "missiles";
		default:
			return "bullets";
		}
	}

	void UpdateBulletCounter ()
	{
		if (rightAmmoKey != null) {
			int primary = trPlayerTruck.GetChild (1).GetComponent<MachineGun> ().bulletsLeft;
			tmRightAmmos.text = primary.ToString ();
			PlayerPrefs.SetInt (rightAmmoKey, primary);
		}
		int secondary = trPlayerTruck.GetChild (0).GetComponent<MachineGun> ().bulletsLeft;
		tmLeftAmmos.text = secondary.ToString ();
		PlayerPrefs.SetInt (leftAmmoKey, secondary);
	}
}
