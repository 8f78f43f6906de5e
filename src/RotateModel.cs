/*
 * Spins four wheel objects, found by name in Awake, around their negative local forward axis every
 * frame, and draws three on-screen buttons that swap the material on the first child.
 */
using UnityEngine;

public class RotateModel : MonoBehaviour {
	public Material[] matColor;
	
	GameObject goWheelFL, goWheelFR, goWheelRL, goWheelRR;
	/// <summary>
	/// Degrees per second; at 60 frames a second each wheel turns 5 degrees per frame.
	/// </summary>
	float wheelSpeed = 300.0f;
	
	// Use this for initialization
	void Awake() {
		goWheelFL = GameObject.Find("FL");
		goWheelFR = GameObject.Find("FR");
		goWheelRL = GameObject.Find("RL");
		goWheelRR = GameObject.Find("RR");
	}
	
	void Start () {
	}
	
	
	// Update is called once per frame
	void Update () {
		goWheelFL.transform.Rotate( -Vector3.forward * wheelSpeed * Time.deltaTime );
		goWheelFR.transform.Rotate( -Vector3.forward * wheelSpeed * Time.deltaTime );
		goWheelRL.transform.Rotate( -Vector3.forward* wheelSpeed * Time.deltaTime );
		goWheelRR.transform.Rotate( -Vector3.forward* wheelSpeed * Time.deltaTime );
	}
	
	void FixedUpdate(){
	}
	
	// TEST COLORS //
	void OnGUI(){
		// Buttons are 100 pixels square and stacked down the right edge at 110-pixel steps, so
		// matColor needs at least three entries.
		if (GUI.Button (new Rect (Screen.width- 100, 0, 100, 100), "Red")){
			transform.GetChild(0).GetComponent<Renderer>().material = matColor[0];
		}
		if (GUI.Button (new Rect (Screen.width- 100, 110, 100, 100), "Yellow")){
			transform.GetChild(0).GetComponent<Renderer>().material = matColor[1];
		}	
		if (GUI.Button (new Rect (Screen.width- 100, 220, 100, 100), "Blue")){
			transform.GetChild(0).GetComponent<Renderer>().material = matColor[2];
		}	
	}
	
}
