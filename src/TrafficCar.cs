/*
 * Moves this object along its local negative z at 60 units per second every frame until the game
 * is over.
 */
using UnityEngine;

public class TrafficCar : MonoBehaviour 
{
	
	Transform vehicleTrans;
	float fSpeedVehicle;
	private float translation;
	private float VehicleXPos;
	
	void Start () 
	{
		fSpeedVehicle = 60.0f;
		vehicleTrans = transform;
		
	}
	
	
	void Update () 
	{	
		if (carscript.isGameOver)
		{	
			return;
		}
		translation = Time.deltaTime * fSpeedVehicle;
		vehicleTrans.Translate(0, 0, -translation);
		
	}
	
	
}
