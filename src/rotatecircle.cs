using UnityEngine;
using System.Collections.Generic;
using System.Collections;

public class rotatecircle : MonoBehaviour
{	
	#region Instance Variable Decalaration
	const int Size = 8;
	float angle = 0;
	bool isright = false;
	bool isleft = false;
	public TextMesh tmMsg;
	/// <summary>
	/// strSpine and isSpined are static, so they are shared by all instances and outlive this
	/// object.
	/// </summary>
	public static string strSpine;
	public TextMesh tmValue;
	RaycastHit2D hitInfo;
	public Transform trCheckpoint;
	public Transform trSpineWheel;
	Vector3 vTouchPos = Vector3.zero;
	public static bool isSpined = false;
	public Transform trTimer;
	Vector3 axis = new Vector3(0, 0, 1);
	int SpineValue = 0;
	/// <summary>
	/// This is the spin speed in degrees per frame. It is lowered while slowing and restored when
	/// a spin scores nothing.
	/// </summary>
	public float anglePerUpdate = 10;
	public bool isSwipe =false;
	MainMenuUI objMainMenu;
	/// <summary>
	/// These are shared scratch buffers for getBoundingRect, used by every instance.
	/// </summary>
	public static Vector3[] points = new Vector3[Size];
	public static Vector3[] pos = new Vector3[Size];
	int anglevalue;
	Quaternion target = Quaternion.Euler(Vector3.zero);
	public float angularValue = 0;
	float targetRotation = 360f;
	float distanceToSlow = 50f;
	float minDistance = 1f;
	public float wheelAngle = 0f;
	public float maximumAngle = 85f;
	public float wheelSize = 256f;
	public Vector2 deltaPivot = Vector2.zero;
	public float wheelFreeSpeed = 500f;
	Rect wheelPosition;
	public Camera camGUI;
	Vector2 wheelCenter;
	float wheelTempAngle;
	/// <summary>
	/// Start sets this to false through InitializeSteering before any input is read.
	/// </summary>
	bool wheelBeingHeld = true;	
	int touchId = -1;
	Vector2 touchPosition = Vector2.zero;
	Rect rectSteering;
	#endregion

	#region Awake Method 
	/// <summary>
	/// Call when A script(object) is being loaded.
	/// </summary>
	void Awake ()
	{
		
		// The wheel is offered only while this key reads "no". The first run creates it with that
		// value.
		if (!PlayerPrefs.HasKey ("isspined")) {
			PlayerPrefs.SetString ("isspined", "no");
		}
		if (PlayerPrefs.GetString ("isspined") == "no") {
			trTimer.gameObject.SetActive (false);	
			trSpineWheel.parent.gameObject.SetActive (true);	
		}
	}
	#endregion

	#region Start Method
	/// <summary>
	/// Start is called just before any of the
	/// Update methods is called the first time.
	/// </summary>
	void Start ()
	{//Method calling when the scenes are opening

		tmValue.text = "0";//set the value of tmValue as "0"
		objMainMenu = GameObject.Find ("scriptObject").GetComponent<MainMenuUI> ();//find the object using its name "scriptObject"
		InitializeSteering ();
	}
	#endregion

	#region Update Method
	/// <summary>
	/// Update is called once per frame.
	/// </summary>
	void Update ()
	{ //Method calling when the scenes are running  
		// Input is read only while the store is on the Deals page.
		if ( MainMenuUI.storelevel != MainMenuUI.StoreLevel.Deals){
			return;//prompt to eixt the function
		}
		if (PlayerPrefs.GetString ("isspined") == "no") {
			if (isSpined){ //check the wheel can spin (or) not
				return;//prompt to eixt the function
			}
			DetectRotation ();
		}
	}
	#endregion

	#region LateUpdate Method 
	/// <summary>
	/// LateUpdate is called every frame, if the
	/// Behaviour is enabled.
	/// </summary>
	void LateUpdate ()
	{ //Method calling after every update called the function
		if ( MainMenuUI.storelevel != MainMenuUI.StoreLevel.Deals){
			return;//prompt to eixt the function
		}
		// && binds tighter than ||, so this returns when no direction is set, or once a spin has
		// been paid out.
		if (isright == false && isleft == false || isSpined == true) {//if any conditions are true return the funtion
			return;
		}
		if (isright) {//if "isright" is true ExecuteStatements
			angularValue = Random.Range (1.0f, 3.0f);
			// The limit is rolled again every frame. The integer Random.Range excludes 6, so it is
			// one of 60, 120, 180, 240 or 300. Once angle reaches 300, slowing always begins;
			// before that, each frame has a random chance to start it.
			if (angle < (60 * Random.Range (1, 6))) {
				trSpineWheel.rotation = trSpineWheel.rotation * Quaternion.AngleAxis (anglePerUpdate, -axis);
				angle++;
			} else {
				// With anglePerUpdate at 10 and a cut of 1 to 3 per frame, the step falls below
				// 0.5 after about 4 to 10 frames (e.g. 10, 8, 6.5, 4, 2, 0.1). The last step can
				// be negative.
				anglePerUpdate-= angularValue;
				trSpineWheel.rotation = trSpineWheel.rotation * Quaternion.AngleAxis (anglePerUpdate,-axis );
				if (anglePerUpdate < 0.5f) {
					isright = false;
					angle = 0;
					GetSpineScoreValue ();
				}
			}
		}  else if (isleft) {//if "isleft" is true ExecuteStatement
			angularValue = Random.Range (1.0f, 3.0f);
			if (angle < (60 * Random.Range (1, 6))) {
				trSpineWheel.rotation = trSpineWheel.rotation * Quaternion.AngleAxis (anglePerUpdate, axis);
				angle++;
			} else {
				anglePerUpdate-= angularValue;
				trSpineWheel.rotation = trSpineWheel.rotation * Quaternion.AngleAxis (anglePerUpdate, axis);
				if (anglePerUpdate < 0.5f) {
					isleft = false;
					angle = 0;
					GetSpineScoreValue ();
				}
			}
		}
		// This raycast runs after GetSpineScoreValue in the same frame, so the segment that is
		// scored is the one found by the previous frame's raycast.
		hitInfo = Physics2D.Raycast (trCheckpoint.position, Vector3.right, 3);//cast a 2D ray to the right from the checkpoint over a distance of 3
		if (hitInfo) {//if the ray hit a segment, read the text of its first child
			tmValue.text = hitInfo.transform.GetChild (0).GetComponent<TextMesh> ().text;//gets the child objects of hitInfo.tranform  and assign the "TextMesh" value to tmValue.text 
			strSpine = hitInfo.collider.name;//assign the 'collider's name' into 'strSpine' string
		}
	}
	#endregion

	#region GetSpineScoreValue Method 
	/// <summary>
	/// GetSpineScoreValue sets the reward of the segment the wheel stopped on.
	/// </summary>
	void GetSpineScoreValue ()
	{  //Method declaration for rotatiion of spinWheel based on their rotation axes
		Debug.Log (strSpine);//this method shows the diagnostic messages
		switch (strSpine) {
		case "col0":
			SpineValue = 10;//assign the value to SpineValue
			// iTween calls showGetLifeMsg by name on this gameObject when the tween ends, so
			// renaming that method stops the payout. The six targets are 60 degrees apart.
			iTween.RotateTo (trSpineWheel.gameObject, iTween.Hash ("z", 270, "easetype", iTween.EaseType.easeInBack, "oncomplete", "showGetLifeMsg", "oncompletetarget", this.gameObject));//calling interpolation for rotating  the object from there current angle to setted angle in particular time
			break;
		case "col1":
			SpineValue = 50;//assign the value to SpineValue
			iTween.RotateTo (trSpineWheel.gameObject, iTween.Hash ("z", 330, "easetype", iTween.EaseType.easeInBack, "oncomplete", "showGetLifeMsg", "oncompletetarget", this.gameObject));//calling interpolation for rotating  the object from there current angle to setted angle in particular time
			break;
		case "col2":
			SpineValue = 75;//assign the value to SpineValue
			iTween.RotateTo (trSpineWheel.gameObject, iTween.Hash ("z", 30, "easetype", iTween.EaseType.easeInBack, "oncomplete", "showGetLifeMsg", "oncompletetarget", this.gameObject));//calling interpolation for rotating  the object from there current angle to setted angle in particular time
			break;
		case "col3":
			SpineValue = 10;//assign the value to SpineValue
			iTween.RotateTo (trSpineWheel.gameObject, iTween.Hash ("z", 90, "easetype", iTween.EaseType.easeInBack, "oncomplete", "showGetLifeMsg", "oncompletetarget", this.gameObject));//calling interpolation for rotating  the object from there current angle to setted angle in particular time
			break;
		case "col4":
			SpineValue = 50;//assign the value to SpineValue
			iTween.RotateTo (trSpineWheel.gameObject, iTween.Hash ("z", 150, "easetype", iTween.EaseType.easeInBack, "oncomplete", "showGetLifeMsg", "oncompletetarget", this.gameObject));//calling interpolation for rotating  the object from there current angle to setted angle in particular time
			break;
		case "col5":
			SpineValue = 999; //assign the value to SpineValue
			iTween.RotateTo (trSpineWheel.gameObject, iTween.Hash ("z", 210, "easetype", iTween.EaseType.easeInBack, "oncomplete", "showGetLifeMsg", "oncompletetarget", this.gameObject));//calling interpolation for rotating  the object from there current angle to setted angle in particular time
			break;
		// strSpine is static and stays null until a raycast hits a collider. Any name not listed
		// here changes nothing and starts no tween.
		case null://when the collideded string is null
			SpineValue = 0;//assign the value to SpineValue
			// Clearing isSpined lets another swipe start a spin. isright and isleft were already
			// cleared by LateUpdate.
			isSpined = false;//assign the value to isSpined
			anglePerUpdate = 10f;
			break;
		}
	}	
	#endregion

	#region showGetLifeMsg Method
	/// <summary>
	/// showGetLifeMsg method is to oppen the InApp popups
	/// </summary>
	IEnumerator showGetLifeMsg ()
	{  //Method declaration for Opening the InAppPopups
		// This is set before the first wait, so Update and LateUpdate stop reacting during the
		// popup delays.
		isSpined = true;//assign the value to isSpined
		if (SpineValue == 0) {
			tmMsg.text = "Sorry!!\nyou got \n" + SpineValue + " cash...";//set the value of tmMsg as "......"
		} else if (SpineValue == 1) {
			tmMsg.text = "Congratulations!!\nyou got \n" + SpineValue + " cash...";//set the value of tmMsg as "......"
		} else if (SpineValue > 1) {
			tmMsg.text = "Congratulations!!\nyou got \n" + SpineValue + " cash...";//set the value of tmMsg as "......"
		} 
		// The short wait lets the snap-back settle before the popup slides in.
		yield return new WaitForSeconds (0.5f);//pause the method declaration for 0.5 secconds
		objMainMenu.blnInAppPopup = true;//assign the value to objMainMenu.blnInAppPopup 
		// The popup slides to local x 0 over 0.3 s.
		iTween.MoveTo (objMainMenu.gopopup_spincash, iTween.Hash ("x", 0f, "time", 0.3f, "islocal", true, "easetype", iTween.EaseType.linear));//calling interpolation for moving the object from there current position to there setted position in particular time
		// GetInt gives 0 when the key is missing. For example, 120 saved plus a 999 segment stores
		// 1119.
		PlayerPrefs.SetInt ("totalcash", PlayerPrefs.GetInt ("totalcash") + SpineValue);//assign the value to totalcash
		objMainMenu.tmTotalCashValue.text = PlayerPrefs.GetInt ("totalcash").ToString ();//assign the value  to objMainMenu.tmTotalCashValue.text
		yield return new WaitForSeconds (0.1f);//pause the method declaration for 0.1 secconds
		// The wheel is hidden only after the total is saved and shown.
		trSpineWheel.parent.gameObject.SetActive (false);//this line shows the value to active is false (in this case the parent gameobject)
	}		
	#endregion

	#region InitializeSteering Method 
	/// <summary>
	/// InitializeSteering is used to for Intializing the Values
	/// </summary>
	public void InitializeSteering ()
	{ //Method calling when the scenes are opening

		// This replaces the inspector value, so this script must sit on the wheel object itself,
		// and that object needs a Renderer for getBoundingRect. Awake runs earlier and still uses
		// the inspector value.
		trSpineWheel = transform; //sets the spine wheel to this object's transform
		wheelBeingHeld = false;	//set the value for wheelBeingHeld
		rectSteering = getBoundingRect (trSpineWheel, camGUI);	//set the value for rectSteering 
		wheelPosition = rectSteering;	//set the value for wheelPosition  
		// wheelPosition has a top-left origin, while mouse and touch positions are bottom-left.
		// The centre is flipped back. Example: height 800, rect y 100, rect height 200 gives a
		// centre y of 800 - 100 - 100 = 600.
		wheelCenter = new Vector2 (wheelPosition.x + wheelPosition.width * 0.5f, Screen.height - wheelPosition.y - wheelPosition.height * 0.5f);	//set the value for wheelCenter
		wheelAngle = 0f;//set the value for wheelAngle
	}
	#endregion

	#region DetectRotation Method
	/// <summary>
	/// DetectRoation method is to move the SpineWheel on the basis of the touch position
	/// </summary>
	private void DetectRotation ()
	{//Method declaration to check the spin wheel is moving with there moving axes
		// Only the macOS editor uses the mouse; every other platform, other editors included,
		// reads touches.
		if (Application.platform == RuntimePlatform.OSXEditor) {//check the current platform is OSXEditor
			if (wheelBeingHeld) {//if the "wheelBeingHeld" is true then it execute the statements
				Vector2 touchPosition = Input.mousePosition;//assign the current mouse position(0 - Screenwidth) to touchPosition
				// Vector2.Angle returns unsigned degrees from 0 to 180. The side of the centre
				// decides whether the change is added or subtracted.
				float degrees = Vector2.Angle (Vector2.up, touchPosition - wheelCenter);	//find the angle between Vector2.up and touchPosition - wheelCenter and assign to degrees
				// Within 20 pixels of the centre the angle swings sharply, so drag there is
				// ignored. wheelTempAngle is still updated below, so no jump follows.
				if (Vector2.Distance (touchPosition, wheelCenter) > 20f) {//if the "Vector2.Distance" between touchPosition to wheelCenter is greater than 20 pixels, then it execute the statements
					if (touchPosition.x < wheelCenter.x)// if "touchPosition.x" is less than wheelCenter.x  then it execute the statements
						wheelAngle -= (degrees - wheelTempAngle);//subtract with wheelAngle
					else//if the "touchPosition.x" is not less than wheelCenter.x  then it execute the statements
						wheelAngle += (degrees - wheelTempAngle);//add with wheelAngle
					Debug.Log ("02");//this line shows the diagnostic messages
				}					
				wheelTempAngle = degrees;//assign the degrees value to wheelTempAngle
				if (Input.GetMouseButtonUp (0) ) {//if mouse button up then it execute the statements
					wheelBeingHeld = false;//set the value for wheelBeingHeld
					if (!Mathf.Approximately (0f, wheelAngle)) { //if the wheelAngle is not approximately equal to 0f then it execute the statements
						// This is a minimum drag. At 500 and a frame of 0.016 s, a total drag
						// under 8 degrees returns without starting a spin.
						float wheelFreeAmount = wheelFreeSpeed * Time.deltaTime;//find the value of wheelFreeSpeed * DeltaTime and assign to wheelFreeAmount
						if (Mathf.Abs (wheelFreeAmount) > Mathf.Abs (wheelAngle))
							return;
						if(!isright && !isleft) {//if the wheel is not spinning yet then it execute the statements
							// A positive drag spins about +z (isleft), and a zero or negative drag
							// spins about -z (isright).
							if (wheelAngle > 0)//if the wheelAngle greater than zero then it execute the statements
								isleft = true;//set the "isleft" value
							else//if the wheelAngle is less than(or) equal to zero then it execute the statements
								isright = true;//set the "isright" value
						}
					}
				}
			} else {//if the wheel is not held then it execute the statements
				if (Input.GetMouseButtonDown (0) ) {//if the mouse buttonDown then it execute the statements
					// The mouse y is flipped to match the top-left origin of wheelPosition.
					if (wheelPosition.Contains (new Vector2 (Input.mousePosition.x, Screen.height - Input.mousePosition.y))) {//if wheelPosition contains the mouse position then it execute the statements
						wheelBeingHeld = true;//set the value for wheelBeingHeld
						wheelTempAngle = Vector2.Angle (Vector2.up, new Vector2 (Input.mousePosition.x, Input.mousePosition.y) - wheelCenter);//assign the vector angle from vector2.up to "New Vector2 (Input.mousePosition.x, Input.mousePosition.y" - wheelCenter then calculate  and call with that angle in wheelTempAngle
						isSwipe = true;	//set the value for isSwipe					
						Debug.Log ("01");//this line shows the diagnostic messages
					}
				}
			}
		} else {//on other platforms the touch input is used
			if (wheelBeingHeld) {//if the "wheelBeingHeld" is true then it execute the statements
				foreach (Touch touch in Input.touches) {//we declare a "Touch" type variable which its name is "touch". then we assign the "Input.touches" to "touch"
					// Only the finger that grabbed the wheel is followed; other touches are
					// ignored.
					if (touch.fingerId == touchId) {//if "touch.fingerId" is equal to "touchId" then it execute the statements
						touchPosition = touch.position;//assign the "touch.position" to "touchPosition"
						if (touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled) {//if the "touch.phase" is equal to "TouchPhase.Ended" or "TouchPhase.Canceled" then it execute the statements 
							wheelBeingHeld = false;//set the value for wheelBeingHeld
							if (!Mathf.Approximately (0f, wheelAngle)) {//if the "wheelAngle" is not approximately equal to "0f" then it execute the statements
								float wheelFreeAmount = wheelFreeSpeed * Time.deltaTime;//find the value of wheelFreeSpeed * DeltaTime and assign to wheelFreeAmount
								if (Mathf.Abs (wheelFreeAmount) > Mathf.Abs (wheelAngle))
									return;
								if(!isright && !isleft) {//if the wheel is not spinning yet then it execute the statements
									if (wheelAngle > 0)//if the wheelAngle greater than zero then it execute the statements
										isleft = true;//set the "isleft" value
									else//if the wheelAngle is less than(or) equal to zero then it execute the statements
										isright= true;//set the "isright" value
								}
							}
						}
					}
				}
				float degrees = Vector2.Angle (Vector2.up, touchPosition - wheelCenter);//find the vector angle from vector2.up to touchPosition - wheelCenter then calculate  and call with that angle in degrees
				if (Vector2.Distance (touchPosition, wheelCenter) > 20f) { //if the "Vector2.Distance" between touchPosition to wheelCenter is greater than 20 pixels, then it execute the statements
					if (touchPosition.x < wheelCenter.x)// if "touchPosition.x" is less than wheelCenter.x  then it execute the statements
						wheelAngle -= (degrees - wheelTempAngle);//subtract with wheelAngle
					else//if the "touchPosition.x" is not less than wheelCenter.x  then it execute the statements
						wheelAngle += (degrees - wheelTempAngle);//add with wheelAngle
				}
				wheelTempAngle = degrees;//assign the degrees value to wheelTempAngle
			} else {//if the wheel is not held then it execute the statements
				foreach (Touch touch in Input.touches) {//we declare a "Touch" type variable which its name is "touch". then we assign the "Input.touches" to "touch"
					Debug.Log ("000");//this line shows the diagnostic messages
					if (touch.phase == TouchPhase.Began) {//if the "touch.phase" is equal to "TouchPhase.Began" then it execute the statements 
						// The touch y is flipped the same way as the mouse y above.
						if (wheelPosition.Contains (new Vector2 (touch.position.x, Screen.height - touch.position.y))) {//if wheelPosition contains the touch position then it execute the statements
							wheelBeingHeld = true;//set the value for wheelBeingHeld
							wheelTempAngle = Vector2.Angle (Vector2.up, touch.position - wheelCenter);//assign the vector angle from vector2.up to touch.position - wheelCenter then calculate  and call with that angle in wheelTempAngle
							touchId = touch.fingerId;//assign the fingerId of touch to new "touchId"
							isSwipe = true;	//set the value for isSwipe
						}
					}
				}
			}
		}
		// While no spin is running the wheel follows the drag directly. After that, LateUpdate
		// owns the rotation.
		if(!isleft && !isright)//if it not equal with left and right then 
		{
			trSpineWheel.localRotation = Quaternion.Euler (0f, -180f, wheelAngle);//rotate the spine wheel around its z axis by wheelAngle
		}
		return;//returning from the method
	}
	#endregion

	#region GetBoundingRect Method
	/// <summary>
	/// getBounds part is used to get the bounds of the Camera
	/// </summary>
	public static Rect getBoundingRect (Transform obj, Camera cam)
	{
		return getBoundingRect (obj, cam, new Rect (0f, 0f, 0f, 0f));//this line is used to return the screen area of the object on the basics of camera
	}

	/// <summary>
	/// getBounds part is used to get the bounds of the Camera
	/// </summary>
	public static Rect getBoundingRect (Transform obj, Camera cam, Rect buffer)
	{
		// The Renderer bounds are a world-space axis-aligned box; obj must carry a Renderer.
		Vector3 mypos = obj.GetComponent<Renderer>().bounds.center;//find the bounds of rendered object and assign the value(center of ther object) to mypos Vector3  
		Vector3 extents = obj.GetComponent<Renderer>().bounds.extents;//find the bounds of rendered object and assign the value(extends of ther object) to extents Vector3  
		
		// These are the eight corners of the box, each centre value plus or minus its extent.
		pos [0] = new Vector3 (mypos.x - extents.x, mypos.y - extents.y, mypos.z - extents.z);//from mypos subtract with extends of the object and assign the value to vector3 pos ([0] means the axis of the that object)
		pos [1] = new Vector3 (mypos.x - extents.x, mypos.y - extents.y, mypos.z + extents.z);//from mypos subtract with extends of the object and assign the value to vector3 pos ([1] means the axis of the that object)
		pos [2] = new Vector3 (mypos.x - extents.x, mypos.y + extents.y, mypos.z - extents.z);//from mypos subtract with extends of the object and assign the value to vector3 pos ([2] means the axis of the that object)
		pos [3] = new Vector3 (mypos.x - extents.x, mypos.y + extents.y, mypos.z + extents.z);//from mypos subtract with extends of the object and assign the value to vector3 pos ([3] means the axis of the that object)
		pos [4] = new Vector3 (mypos.x + extents.x, mypos.y - extents.y, mypos.z - extents.z);//from mypos subtract with extends of the object and assign the value to vector3 pos ([4] means the axis of the that object)
		pos [5] = new Vector3 (mypos.x + extents.x, mypos.y - extents.y, mypos.z + extents.z);//from mypos subtract with extends of the object and assign the value to vector3 pos ([5] means the axis of the that object)
		pos [6] = new Vector3 (mypos.x + extents.x, mypos.y + extents.y, mypos.z - extents.z);//from mypos subtract with extends of the object and assign the value to vector3 pos ([6] means the axis of the that object)
		pos [7] = new Vector3 (mypos.x + extents.x, mypos.y + extents.y, mypos.z + extents.z);//from mypos subtract with extends of the object and assign the value to vector3 pos ([7] means the axis of the that object)
		
		for (int i = 0; i < points.Length; i++) {//frame loop will execute utill (i is less than PointArray)
			points [i] = cam.WorldToScreenPoint (pos [i]);	//transform a point from world space into screen space. 
			// The y is flipped so the rect uses a top-left screen origin, as the Contains checks
			// expect.
			points [i].y = Screen.height - points [i].y;//subtract screen height - point Y axis 
		}
		
		float minX, maxX;	//we have to declare a float variable namely as "minX" and "maxX"
		minX = maxX = points [0].x;//assign to the "points" XAxis into "minX" and "maxX" 
		float minY, maxY;	//we have to declare a float variable namely as "minY" and "maxY"
		minY = maxY = points [0].y;//assign to the "points" YAxis into "minY" and "maxY"

		for (int i = 0; i < points.Length; i++) {//frame loop will execute utill (i is less than PointArray)
			// else-if is enough, because min never exceeds max, so a point cannot set both.
			if (points [i].x < minX)//if (points[i].x less than minX) then
				minX = points [i].x;//assign the points[i].x to new "minX"
			else if (points [i].x > maxX)//if (points[i].x greater than maxX) then
				maxX = points [i].x;//assign the points[i].x to new "maxX"
			
			if (points [i].y < minY)//if (points[i].y less than minY) then
				minY = points [i].y;//assign the points[i].y to new "minY"
			else if (points [i].y > maxY)//if (points[i].y greater than maxY) then
				maxY = points [i].y;//assign the points[i].y to new "maxY"
		}

		// buffer.xMin and buffer.yMin move the corner left and up, and buffer.xMax and buffer.yMax
		// add to the size. A zero Rect gives the exact screen box.
		return new Rect (minX - buffer.xMin, minY - buffer.yMin, maxX - minX + buffer.xMax, maxY - minY + buffer.yMax);//return parameters in x-- minX - buffer.xMin,y-- minY - buffer.yMin,z-- maxX - minX + buffer.xMax ,w-- maxY - minY + buffer.yMax
	}
	#endregion
}
