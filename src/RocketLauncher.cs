using UnityEngine;

public class RocketLauncher : MonoBehaviour
{
	public Rigidbody projectile;
	public float initialSpeed = 10f;		// the intial speed of the projectile
	public float reloadTime = 0.5f;			// the reload time in seconds
	public float ammoCount = 100f;			// the ammo count for the kinematic gun
	private float lastShot = -10f;			// when the gun is fired
	private Transform trSpawnPoint;
	
	void Start()
	{
		trSpawnPoint = GameObject.Find ("shoot_point").transform;
	}

    public void Fire()
    {
        // Fires only after reloadTime seconds since lastShot and while ammo remains; lastShot
        // starts at -10, so with reloadTime 0.5 the first shot is not delayed.
        if (Time.time > reloadTime + lastShot && ammoCount > 0)
        {
			// instantiate the projectile
			Rigidbody instantiatedProjectile = Instantiate(projectile, new Vector3(trSpawnPoint.position.x,trSpawnPoint.position.y,trSpawnPoint.position.z+0.1f), trSpawnPoint.rotation) as Rigidbody;
			
			// change the velocity of the projectile
			instantiatedProjectile.velocity = transform.TransformDirection(new Vector3(0, 0, initialSpeed));
			
			trSpawnPoint.GetComponent<AudioSource> ().Play ();
		
			// Stops the new projectile from hitting the shooter's own root collider.
			Physics.IgnoreCollision(instantiatedProjectile.GetComponent<Collider>(), transform.root.GetComponent<Collider>());
			
			// reset the last shot time
			lastShot = Time.time;
			--ammoCount;
        }
    }
}
