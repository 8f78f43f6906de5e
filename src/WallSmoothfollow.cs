/*
 * Every frame after movement, keeps this object's x and y but holds it 300 units behind
 * "playertruck" along z.
 */
using UnityEngine;

public class WallSmoothfollow : MonoBehaviour {
	// Use this for initialization
	
	private Transform mycontroller;
	private Transform trWall;
	void Start () {
		trWall = this.transform;
		mycontroller = GameObject.Find ("playertruck").transform;
	}
	void LateUpdate () {
		trWall.position=new Vector3(trWall.position.x,trWall.position.y,mycontroller.position.z-300);
	}
}
