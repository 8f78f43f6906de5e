/*
 * Plays the intro movie full screen, where any input cancels it, then loads the Splash scene.
 */
using UnityEngine;

public class VideoPlay : MonoBehaviour
{



	void Awake ()
	{
	
	}

	// Use this for initialization
	void Start ()
	{
		Handheld.PlayFullScreenMovie ("fighter.m4v", Color.black, FullScreenMovieControlMode.CancelOnInput);
		Application.LoadLevel ("Splash");   
	}
	

	

}
