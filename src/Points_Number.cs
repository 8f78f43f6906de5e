using UnityEngine;
using System.Collections;

/// <summary>
/// A floating score label that rises at speed units per second, then destroys itself after
/// destroyTime seconds.
/// </summary>
public class Points_Number : MonoBehaviour {
	
	public float speed; 
	public float destroyTime;
	
	// Use this for initialization
	void Start () {
		StartCoroutine("DestroyGO");
	}
	
	// Update is called once per frame
	void Update () {
		// simple way to move
		transform.Translate(Vector3.up * speed* Time.smoothDeltaTime);
	}
	
	IEnumerator DestroyGO()
	{
		yield return new WaitForSeconds(destroyTime);
		Destroy(gameObject);

	}
}
