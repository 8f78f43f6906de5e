/*
 * Sets up the player truck's weapon mounts from two stored weapon codes for the selected truck,
 * and routes touch buttons to firing. Start subscribes to each observer collider's touch events
 * and hides the colliders. It then activates the mount for weapon one and, unless weapon two is
 * the text "null", the mount for weapon two. A press lights the button and sends a fire message to
 * a child of the truck, and a release restores the unlit material.
 */
using UnityEngine;


public class	Shoot : MonoBehaviour {
	public ObserverCollider[]	allColliders;
	
	public Material matGlowOn,matGlowOff;
	
	public Transform trBulletLeft,trBulletRight,trGrnadeLeft, trRocketLeft, trMissileLeft;

	/// <summary>
	/// Becomes 2 only when a second weapon is stored; processButtonsDown uses it to pick which
	/// truck child fires.
	/// </summary>
	private int		NoOfWeapons=1;
	private	int 	tempCnt=1;
	
	private	string	strWeapon1,strWeapon2;
	
	private	Transform trWeapon1,trWeapon2,trPlayerTruck;
	
	public	Material	matTGBullet;
	public	Material	matSGBullet;
	public	Material	matMGBullet;
	
	
	void Start()
	{	
		trPlayerTruck	 = GameObject.Find ("playertruck").transform;
		foreach (ObserverCollider oc in allColliders){
			oc.TouchDown += new ObserverColliderTouchEventHandler(processButtonsDown);
			oc.TouchUp += new ObserverColliderTouchEventHandler(processButtonsUp);
			oc.gameObject.SetActive (false);
		}
		// Keys join the truck enum's integer value and the slot, for example playertruck_0weapon1
		// for the truck whose value is 0.
		strWeapon1	=CommonFunctions.getGameDictionaryData("playertruck_"+(int)TruckSelection.selectedTruck+"weapon1");
		strWeapon2	=CommonFunctions.getGameDictionaryData("playertruck_"+(int)TruckSelection.selectedTruck+"weapon2");
		
		if(strWeapon1=="MG")
		{
			trBulletRight.gameObject.SetActive (true);
			// For MG the material goes on the mount's first child, while SG and TG set it on the
			// mount itself.
			trBulletRight.GetChild(0).GetComponent<Renderer>().material = matMGBullet;
			trWeapon1=trBulletRight;
		}
		if(strWeapon1=="SG")
		{
			trBulletRight.gameObject.SetActive (true);
			trBulletRight.GetComponent<Renderer>().material = matSGBullet;
			trWeapon1=trBulletRight;
		}
		if(strWeapon1=="TG")
		{
			trBulletRight.gameObject.SetActive (true);
			trBulletRight.GetComponent<Renderer>().material = matTGBullet;
			trWeapon1=trBulletRight;
		}
		if(strWeapon1=="GL")
		{
			// Grenade, rocket and missile each have a single mount, so whichever slot names it
			// claims that same transform.
			trGrnadeLeft.gameObject.SetActive (true);
			trWeapon1=trGrnadeLeft;
		}
		if(strWeapon1=="RL")
		{
			trRocketLeft.gameObject.SetActive (true);
			trWeapon1=trRocketLeft;
		}
		if(strWeapon1 =="ML")
		{	
			trMissileLeft.gameObject.SetActive (true);
			trWeapon1 = trMissileLeft;
		}
		
		// The literal text "null", not a null reference, marks a truck with one weapon.
		if(strWeapon2 ==	"null"){
		}
		else
		{
			NoOfWeapons=2;
			
			if(strWeapon2=="MG")
			{
				trBulletLeft.gameObject.SetActive (true);
				trBulletLeft.GetComponent<Renderer>().material = matMGBullet;
				trWeapon2=trBulletLeft;
			}
			if(strWeapon2=="SG")
			{
				trBulletLeft.gameObject.SetActive (true);
				trBulletLeft.GetComponent<Renderer>().material = matSGBullet;
				trWeapon2=trBulletLeft;
			}
			if(strWeapon2=="TG")
			{
				trBulletLeft.gameObject.SetActive (true);
				trBulletLeft.GetComponent<Renderer>().material = matTGBullet;
				trWeapon2=trBulletLeft;
			}
			if(strWeapon2=="GL")
			
		{
				
			}
			if(strWeapon2=="GL")
			{
				
				trGrnadeLeft.gameObject.SetActive (true);
				trWeapon2=trGrnadeLeft;
			}
			if(strWeapon2=="RL")
			{
				trRocketLeft.gameObject.SetActive (true);
				trWeapon2=trRocketLeft;
			}
			if(strWeapon2 =="ML")
			{	
				trMissileLeft.gameObject.SetActive (true);
				trWeapon2 = trMissileLeft;
			}
			
			
		}
		
	}
	
	
	void Update(){
	}
	
	void Start_Machinegun_Left(){
		// Child 0 of the truck gets Fire_Secondary and child 1 gets Fire_Primary, so the truck's
		// child order must match.
		trPlayerTruck.GetChild(0).gameObject.SendMessage("Fire_Secondary");
	}
	
	void Start_Machinegun_Right(){
		trPlayerTruck.GetChild(1).gameObject.SendMessage("Fire_Primary");
	}
	
	public void processButtonsDown(ObserverTouch source){
		string strBtnClicked = source.TouchCollider.name;
		
		source.TouchCollider.GetComponent<Renderer>().material = matGlowOn;
		switch (strBtnClicked)
		{
		case "btnGrenadeLeft":
			{
				Start_Machinegun_Left();
				break;
			}
		case "btnRocketLeft":
			{
				Start_Machinegun_Left();
				break;
			}
		case "btnBulletLeft":
			{
				Start_Machinegun_Left();
				break;
			}
		case "btnMissileLeft":
			{
				Start_Machinegun_Left();
				break;
			}
		// With one weapon the right button falls back to child 0; with two it fires child 1.
		case "btnBulletRight":
			{
				if(NoOfWeapons==2)
				{	
					Start_Machinegun_Right();
				}
				else
				{	
					Start_Machinegun_Left();
				}
				break;
			}
		}
	}
	
	public void processButtonsUp(ObserverTouch source){
		source.TouchCollider.GetComponent<Renderer>().material = matGlowOff;
	}
}
