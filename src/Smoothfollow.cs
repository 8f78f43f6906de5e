/*
 * Each frame until the game is over, it puts Main Camera at a fixed height and a set z-distance
 * ahead of the player truck, turned to face back at it with an 18-degree tilt.
 */
using UnityEngine;

public class Smoothfollow : MonoBehaviour 
{
	public ObserverCollider camColliders;
	public	static	Transform  mycontroller;
	float distance;
	private float camYPos ;
	private float smooth ;
	private Transform trCam;
	public static int cam;
	private Camera camMain ;

	void Start ()
	{
		camMain = GameObject.Find("Main Camera").GetComponent<Camera>();
		trCam = camMain.transform;
		// Truck3 gets a farther, higher camera, at 15 and 9 instead of 12 and 7.
		if(TruckSelection.selectedTruck==TruckSelection.Truck.Truck3)
		{
			distance = 15.0f;		
			camYPos = 9.0f;
		}
		else
		{
		    distance = 12.0f;
			camYPos = 7.0f;
		}
		
		mycontroller =	GameObject.Find("playertruck").transform; 
		
		cam=0;
		
	}
	
	
	// Update is called once per frame
	void Update () 
	{	
		if(carscript.isGameOver)
		{	
			return;
		}
		
			trCam.position = new Vector3(Mathf.Lerp(transform.position.x,0,2*Time.deltaTime) , camYPos, mycontroller.position.z + distance);
		trCam.rotation =  Quaternion.Euler (new Vector3(18,180,0));
	}
	
}
