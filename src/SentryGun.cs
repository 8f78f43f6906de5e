/*
 * Turns toward a target, by default the object tagged Player, and sends Fire to its own object
 * when the target is in range, visible and inside the aim cone.
 */
using UnityEngine;

public class SentryGun : MonoBehaviour
{
    public Transform target;
    public float attackRange = 100.0f;
    public float shootAngleDistance = 10.0f;

    void Start()
    {
        if (target == null && GameObject.FindWithTag("Player"))
        {
            target = GameObject.FindWithTag("Player").transform;
        }
    }

    void Update()
    {
		if (target==null)
			return;

        // find the vector pointing from our position to the target
        Vector3 targetPos = target.position;
        Quaternion targetRot = Quaternion.LookRotation(targetPos - transform.position, Vector3.up);
        // The factor deltaTime×2 is about 0.033 at 60 frames a second, so each frame closes
        // roughly 3% of the remaining angle and the turn eases in.
        transform.rotation = Quaternion.Slerp(transform.rotation, targetRot, Time.deltaTime * 2.0f);

        if (!CanSeeTarget())
            return;
            // check to see if we are close to be aiming our target
            Vector3 forward = transform.TransformDirection(Vector3.forward);
            Vector3 targetDir = target.position - transform.position;
            if (Vector3.Angle(forward, targetDir) < shootAngleDistance)
            {
                // SendMessage reaches every component on this object that has a Fire method, such
                // as RocketLauncher.
                SendMessage("Fire");
            }
    }

    bool CanSeeTarget()
    {
        // Range is checked first, so targets that are too far skip the linecast.
        if (Vector3.Distance(transform.position, target.position) > attackRange)
            return false;

        Debug.DrawLine(transform.position, target.position);

        RaycastHit hit;
        if (Physics.Linecast(transform.position, target.position, out hit))
        {
            // The linecast reports the first collider hit, so anything lying between blocks sight.
            return hit.transform == target;
        }

        return false;
    }
}
