using UnityEngine;

public class ZoomInZoomOut : MonoBehaviour {

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {

		// Clamp of a constant always yields 0.5, so the halo strength stays fixed every frame.
		RenderSettings.haloStrength = Mathf.Clamp ( 0.5f,0.2f, 0.7f);

	}
}
