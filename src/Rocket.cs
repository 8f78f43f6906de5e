/*
 * On first collision it sets the static carInitialSpeed to 50, spawns the explosion prefab at the
 * first contact point with its height fixed at 0.7, and then runs Kill.
 */
using UnityEngine;

[RequireComponent(typeof(Rigidbody))]
public class Rocket : MonoBehaviour
{
    public GameObject explosion;		// what to use as the rather plain explosion

    void OnCollisionEnter(Collision collision)
    {
        carscript.carInitialSpeed=50f;
        ContactPoint contact = collision.contacts[0];
        Instantiate(explosion, new Vector3(contact.point.x, 0.7f, contact.point.z), Quaternion.identity);

        Kill();
    }

    void Kill()
    {
	    ParticleEmitter emitter = GetComponentInChildren<ParticleEmitter>();
        if (emitter)
        {
            emitter.emit = false;
        }

	    // For objects not tagged tagBullet, the view switches from the object named Camera to Main
	    // Camera before destruction.
	    if (this.gameObject.tag != "tagBullet")
        {
		    GameObject.Find("Camera").GetComponent<Camera>().enabled = false;
		    GameObject.Find("Main Camera").GetComponent<Camera>().enabled = true;
	    }
	    Destroy(this.gameObject);
    }
}
