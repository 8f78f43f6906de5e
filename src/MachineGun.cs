/*
 * Fires pooled projectiles for a player or enemy weapon and counts down its ammo. Start takes the
 * projectile pools and the starting ammo from the object named "scriptObject". StartFiring calls
 * Fire_Primary on a timer. Fire_Primary records the muzzle point and runs the Weapon_Fire
 * coroutine, which fires a burst through FireOneShot. FireOneShot stamps the frame it fired on,
 * and LateUpdate uses that stamp to show or hide the muzzle flash.
 */
using UnityEngine;
using System.Collections;

public class MachineGun : MonoBehaviour
{
    public enum GunType
    {
        machinegun,
        turretgun,
        sentrygun,
        grenadelauncher,
        rocketlauncher,
        missilelauncher,
        enemymachinegun,
        enemyturretgun,
        enemysentrygun,
        enemygrenadelauncher,
        enemyrocketlauncher,
        enemymissilelauncher,
    }


    public float range = 1000.0f;
    public float fireRate = 0.05f;
    public float force = 10.0f;
    public float damage = 5.0f;
    public int bulletsPerClip = 5;
    public int clips = 5;
    /// <summary>
    /// For non-player guns OnEnable resets this to 20 on every enable. For the named Primary and
    /// Secondary guns, Start copies it from GameplayUI.
    /// </summary>
    public int bulletsLeft;

    private float nextFireTime;
    /// <summary>
    /// The frame number of the last FireOneShot call; -1 never equals Time.frameCount, so the flash
    /// starts hidden.
    /// </summary>
    float m_LastFrameShot = -1;
    public float lagBetweenShots = 0.5f;
    private ParticleEmitter hitParticles;
    public Renderer muzzleFlash;

    public Transform ejectPoint;
    public Rigidbody shell;

    public GameObject bullet;
    public Transform PrimaryShootPoint;
    public Transform SecondaryShootPoint;
    /// <summary>
    /// CheckRoundPerShots overwrites this and lagBetweenShots before every burst, except for both
    /// grenade launcher types, which have no case and keep their current values.
    /// </summary>
    public int roundsPerShot;
    public int shotsFired;
    public bool isPlayerBullet = true;
    public GunType guntype;
    public float reloadTime = 0.2f;
    Transform playerT;
    /// <summary>
    /// Projectiles are spawned here, and each FireOneShot call moves it further along world z.
    /// Fire_Primary resets it to the muzzle position, and every Weapon_Fire coroutine shares it.
    /// </summary>
    Vector3 vBulletPosition;
    private bool pauseFiring;
    GameObject objGamePlayUI;
    public float WaitBetweenBullets=1;
    Transform trSpoint;

    GameObjectPool bulletPool, shellPool, grenadesPool, missilesPool, rocketsPool;
        
    void OnEnable()
    {
        if (!isPlayerBullet)
        {
            bulletsLeft = 20;
        }
    }

    void Awake()
    {
        
    }

    void Start()
    {
        objGamePlayUI = GameObject.Find("scriptObject");
        bulletPool = objGamePlayUI.GetComponent<createtrack>().bulletPool;
        shellPool= objGamePlayUI.GetComponent<createtrack>().shellPool;
        grenadesPool= objGamePlayUI.GetComponent<createtrack>().grenadesPool;
        rocketsPool= objGamePlayUI.GetComponent<createtrack>().rocketsPool;
        missilesPool= objGamePlayUI.GetComponent<createtrack>().missilesPool;
       

        hitParticles = GetComponentInChildren<ParticleEmitter>();
        if (hitParticles)
        {
            hitParticles.emit = false;
        }
        // The name must have at least seven characters, and only the text from index 7 on is
        // compared. A name that matches neither suffix keeps its current ammo.
        if (gameObject.name.Substring(7).Equals("Primary"))
        {
            bulletsLeft=GameObject.Find("scriptObject").GetComponent<GameplayUI>().rightsideAmmos;
        }
        else if (gameObject.name.Substring(7).Equals("Secondary"))
        {
            bulletsLeft=GameObject.Find("scriptObject").GetComponent<GameplayUI>().leftsideAmmos;
        }
        CheckRoundPerShots();
    }

    void CheckRoundPerShots()
    {
        switch (guntype)
        {
            case GunType.machinegun:
            case GunType.enemymachinegun:
                roundsPerShot = 1;
                lagBetweenShots = 0.2f;
                break;
            case GunType.turretgun:
            case GunType.enemyturretgun:
                roundsPerShot = 2;
                lagBetweenShots = 0.2f;
                break;
            case GunType.sentrygun:
            case GunType.enemysentrygun:
                roundsPerShot = 4;
                lagBetweenShots = 0.2f;
                break;
            case GunType.missilelauncher:
                roundsPerShot = 1;
                lagBetweenShots = 0.2f;
                break;
            case GunType.rocketlauncher:
                roundsPerShot = 1;
                lagBetweenShots = 0.2f;
                break;
            case GunType.enemyrocketlauncher:
                roundsPerShot = 3;
                lagBetweenShots = 0.5f;
                break;
            case GunType.enemymissilelauncher:
                roundsPerShot = 3;
                lagBetweenShots = 0.5f;
                break;
        }
    }

    public void StartFiring()
    {
        // Fire_Primary first runs after 0.15 s and then every WaitBetweenBullets seconds until
        // StopFiring cancels it. If a burst lasts longer than that interval, a second Weapon_Fire
        // coroutine can start while the first is still firing.
        InvokeRepeating("Fire_Primary",0.15f, WaitBetweenBullets);
    }

    public void StopFiring()
    {
        CancelInvoke("Fire_Primary");
    }

    void PauseFiring()
    {
        // Weapon_Fire reads this flag only when it starts, so pausing does not stop a burst that
        // is already firing.
        pauseFiring = true;
    }

    void ResumeFiring()
    {
        pauseFiring = false;
    }

    void AddBullets(int bullets)
    {
        this.bulletsLeft = this.bulletsLeft + bullets;
    }

    void FixedUpdate()
    {

    }

    void LateUpdate()
    {
        if (carscript.isGameOver || carscript.blnPause)
        {
            return;
        }
        if (muzzleFlash)
        {

            // Disabling the component stops LateUpdate from running while the gun is idle;
            // FireOneShot sets enabled to true again. With no muzzleFlash assigned, the component
            // is never disabled here.
            if (m_LastFrameShot == Time.frameCount)
            {
                muzzleFlash.transform.localRotation = Quaternion.AngleAxis(Random.value * 360, Vector3.forward);
                muzzleFlash.enabled = true;
                if (GetComponent<AudioSource>())
                {
                    GetComponent<AudioSource>().Play();
                }
            }
            else
            {
                muzzleFlash.enabled = false;
                enabled = false;
            }
        }
    }


    void Fire()
    {
        StartCoroutine("Weapon_Fire");
    }
    void Fire_Primary()
    {
        if (carscript.blnPause)
        {
            return;
        }
        if (!gameObject.active)
        {
            return;
        }
        // FireOneShot aims with trSpoint and reads vBulletPosition, so both must be set before the
        // coroutine starts.
        trSpoint = PrimaryShootPoint;
        vBulletPosition = PrimaryShootPoint.position;
        StartCoroutine("Weapon_Fire");
    }
    void Fire_Secondary()
    {
             trSpoint = SecondaryShootPoint;
            vBulletPosition = SecondaryShootPoint.position;
            StartCoroutine("Weapon_Fire");
        
    }
    IEnumerator Weapon_Fire()
    {
        CheckRoundPerShots();
        int shotCounter = 0;
        // Ammo is checked only here, so a burst that starts with one round still fires all of
        // roundsPerShot. The count is clamped at 0 inside the loop.
        if (bulletsLeft <= 0)
        {
            bulletsLeft = 0;
            yield break;
        }
        if (carscript.isGameOver || pauseFiring)
        {
            yield break;
        }
        // When more than fireRate has passed since nextFireTime, it is moved to just before now,
        // so the loop below runs. Example: with fireRate 0.05 and nextFireTime 0 at Time.time 10,
        // it becomes 10 minus deltaTime.
        if (Time.time - fireRate > nextFireTime)
        {
            nextFireTime = Time.time - Time.deltaTime;
        }
        
        // shotCounter is never reset, so only the first pass fires. Later passes only add fireRate
        // until nextFireTime passes the current time. Example: a two-round burst at 0.2 s lag ends
        // about 0.4 s later, and nextFireTime then climbs in steps of 0.05 without firing.
        while (nextFireTime < Time.time)
        {
            while (shotCounter < roundsPerShot)
            {

                FireOneShot();
                shotCounter++;
                shotsFired++;
                // Rounds are spent only when the stored string is exactly "no"; any other value,
                // or no stored value, leaves the ammo unchanged.
                if (PlayerPrefs.GetString("unlimitedammos") == "no")
                {
                    bulletsLeft--;
                }
                if (bulletsLeft <= 0)
                {
                    bulletsLeft = 0;
                }
                objGamePlayUI.SendMessage("UpdateBulletCounter");
                if (ejectPoint)
                {
                    EjectShell();

                }

                // The wait also follows the last round, so a burst takes roundsPerShot ×
                // lagBetweenShots seconds.
                yield return new WaitForSeconds(lagBetweenShots);
            }
            nextFireTime += fireRate;
        }
    }

    void EjectShell()
    {
        Vector3 vShellPosition = ejectPoint.position;
        if (shell)
        {
            GameObject objShell;
            // The shell field only switches ejection on; the shell object itself comes from
            // shellPool.
            objShell=shellPool.Spawn(vShellPosition, Quaternion.identity, false);
            // The integer Random.Range excludes its maximum, so the local velocity is x in −5..−2,
            // y in 2..4 and z in 0..3, turned into world space by the gun's rotation.
            objShell.GetComponent<Rigidbody>().velocity=
                                transform.TransformDirection(Random.Range(-2, 2) - 3, Random.Range(-1, 2) + 3, -Random.Range(-2, 2) + 1);
        }
    }

    void FireOneShot()
    {
        GameObject objProjectile=null;


        // With isPlayerBullet set, guntype must be one of the four player types below, or
        // objProjectile stays null.
        if (isPlayerBullet)
        {
            // Player rounds spawn 2.5 units back along world z, and the position then moves
            // another 15.5. From muzzle z P, the shots land at P−2.5, P−20.5, P−38.5, and so on.
            vBulletPosition = vBulletPosition + new Vector3(0.0f, 0.0f,-2.5f);
            switch (guntype)
            {
                case GunType.machinegun:
                case GunType.turretgun:
                case GunType.sentrygun:
                    objProjectile = bulletPool.Spawn(vBulletPosition,  Quaternion.Euler(0,180, 0));
                    // Player and enemy guns draw from the same pools, so each reused object is
                    // renamed on spawn to mark who fired it.
                    objProjectile.name = "playerbullet";
                    break;
                case GunType.grenadelauncher:
                    objProjectile = grenadesPool.Spawn(vBulletPosition, Quaternion.Euler(0, 180, 0));
                    objProjectile.name = "playergrenade";
                    break;
                case GunType.rocketlauncher:
                    objProjectile = rocketsPool.Spawn(vBulletPosition, Quaternion.Euler(0, 180, 0));
                    objProjectile.name = "playerrocket";
                    break;
                case GunType.missilelauncher:
                    objProjectile = missilesPool.Spawn(vBulletPosition, Quaternion.Euler(0,180, 0));
                    objProjectile.name = "playermissile";
                    break;
            }
            objProjectile.GetComponent<Rigidbody>().freezeRotation = true;
            objProjectile.GetComponent<Rigidbody>().AddForce(trSpoint.forward * 15000);
            vBulletPosition = vBulletPosition + new Vector3(0.0f, 0.0f, -15.5f);
        }
        else
        {
            // Subtracting a negative offset moves enemy rounds forward along z. From muzzle z P,
            // the shots land at P+2.5, P+7.5, and so on.
            vBulletPosition = vBulletPosition - new Vector3(0.0f, 0.0f, -2.5f);
            switch (guntype)
            {
                case GunType.machinegun:
                case GunType.turretgun:
                case GunType.sentrygun:
                case GunType.enemymachinegun:
                case GunType.enemyturretgun:
                case GunType.enemysentrygun:
                    objProjectile = bulletPool.Spawn(vBulletPosition, Quaternion.Euler(0, 0, 0));
                    objProjectile.name = "enemybullet";
                    break;
                case GunType.grenadelauncher:
                case GunType.enemygrenadelauncher:
                    objProjectile = grenadesPool.Spawn(vBulletPosition, Quaternion.Euler(0, 0, 0));
                    objProjectile.name = "enemygrenade";
                    break;
                case GunType.rocketlauncher:
                case GunType.enemyrocketlauncher:
                    objProjectile = rocketsPool.Spawn(vBulletPosition, Quaternion.Euler(0,0, 0));
                    objProjectile.name = "enemyrocket";
                    break;
                case GunType.missilelauncher:
                case GunType.enemymissilelauncher:
                    objProjectile = missilesPool.Spawn(vBulletPosition, Quaternion.Euler(0,0, 0));
                    objProjectile.name = "enemymissile";
                    break;
            }
            objProjectile.GetComponent<Rigidbody>().freezeRotation = true;
            // Enemy rounds keep an unrotated spawn and are pushed opposite to the shoot point's
            // forward, with less force than player rounds.
            objProjectile.GetComponentInChildren<Rigidbody>().AddForce(-trSpoint.forward * 7000);
            vBulletPosition = vBulletPosition - new Vector3(0.0f, 0.0f, -2.5f);

        }
        // Marks this frame so that LateUpdate in the same frame shows the flash and plays the
        // sound.
        m_LastFrameShot = Time.frameCount;
        enabled = true;
    }
}
