/*
 * xUnit facts that start a scene through Play, sometimes with a lambda that first sets the truck
 * choice or PlayerPrefs, then drive it with scripted taps, key presses and waits through Play.Do.
 * They check object counts by name, renderer material names, world positions, on-screen texts,
 * printed output and the saved PlayerPrefs. Count, Mat and At are shared helpers that look objects
 * up through Host and Play.
 */
using UnityEngine;
using Xunit;
using System.Linq;

public class GamePlayTests
{
	static int Count (string n) { return Host.Objects.Count (o => o.name == n); }
	static string Mat (string n) { return Play.Find (n).GetComponent<Renderer> ().material.name; }
	static Vector3 At (string n) { return Play.Find (n).transform.position; }

	[Fact]
	public void WeaponsFollowTheChosenTruck ()
	{
		// Each array is indexed by truck. left[0] is empty, so for truck 0 no left button name
		// matches and all four left buttons must be hidden.
		string[] mat = { "MGBullet", "TGBullet", "SGBullet" }, left = { "", "btnRocketLeft", "btnMissileLeft" };
		for (int t = 0; t < 3; t++) {
			Play.Start ("GamePlay", false, () => TruckSelection.selectedTruck = (TruckSelection.Truck)t);
			Assert.True (Play.Shown ("btnBulletRight"));
			// Truck 0 carries its bullet material on the child "icon", and the other trucks carry
			// it on the button itself.
			Assert.Equal (mat [t], Mat (t == 0 ? "btnBulletRight/icon" : "btnBulletRight"));
			foreach (string b in new[] { "btnBulletLeft", "btnGrenadeLeft", "btnRocketLeft", "btnMissileLeft" })
				Assert.Equal (b == left [t], Play.Shown (b));
		}
	}

	[Fact]
	public void FireButtonFiresOneBurst ()
	{
		Play.Start ("GamePlay", false, () => PlayerPrefs.SetString ("unlimitedammos", "no"));
		Play.Do ("tap btnBulletRight", "wait 0.5");
		// After the burst the fire button shows the glowOff material. Ammo starts at 500, so one
		// round leaves "499" both on screen and in the "bullets" pref.
		Assert.Equal ("glowOff", Mat ("btnBulletRight"));
		Assert.Equal (1, Count ("playerbullet"));
		Assert.Equal (1, Count ("shell(Clone)"));
		Assert.True (At ("playerbullet").z < -10);
		Assert.Equal ("499", Play.Text ("ammoLeft"));
		Assert.Equal (499, PlayerPrefs.GetInt ("bullets"));
	}

	[Fact]
	public void BurstSizeFollowsGunType ()
	{
		// Truck 1 fires 2 rounds per tap, so the right counter reads 498. Truck 2 fires 4, so it
		// reads 496. One tap on the left weapon drops its 50 to 49.
		foreach (var (truck, rounds, btn, round) in new[] { (1, 2, "btnRocketLeft", "playerrocket"), (2, 4, "btnMissileLeft", "playermissile") }) {
			Play.Start ("GamePlay", false, () => {
				TruckSelection.selectedTruck = (TruckSelection.Truck)truck;
				PlayerPrefs.SetString ("unlimitedammos", "no");
			});
			Play.Do ("tap btnBulletRight", "tap " + btn, "wait 1");
			Assert.Equal (rounds, Count ("playerbullet"));
			Assert.Equal (rounds, Count ("shell(Clone)"));
			Assert.Equal (1, Count (round));
			Assert.Equal ((500 - rounds).ToString (), Play.Text ("ammoRight"));
			Assert.Equal ("49", Play.Text ("ammoLeft"));
			Assert.Equal (500 - rounds, PlayerPrefs.GetInt ("bullets"));
			// Substring(6) strips "player", so "playerrocket" gives the pref key "rockets" and
			// "playermissile" gives "missiles".
			Assert.Equal (49, PlayerPrefs.GetInt (round.Substring (6) + "s"));
		}
	}

	[Fact]
	public void AmmoDropsOnlyWhenUnlimitedIsNo ()
	{
		// A null value leaves "unlimitedammos" unset. Neither the unset key nor "yes" may lower
		// the 500 count.
		foreach (string v in new[] { null, "yes" }) {
			Play.Start ("GamePlay", false, () => { if (v != null) PlayerPrefs.SetString ("unlimitedammos", v); });
			Play.Do ("tap btnBulletRight", "wait 0.5");
			Assert.Equal (1, Count ("playerbullet"));
			Assert.Equal ("500", Play.Text ("ammoLeft"));
		}
	}

	[Fact]
	public void EmptyAmmoFiresNothing ()
	{
		// With zero bullets saved, the tap must spawn no round, and the counter must stay at "0".
		Play.Start ("GamePlay", false, () => PlayerPrefs.SetInt ("bullets", 0));
		Play.Do ("tap btnBulletRight", "wait 0.5");
		Assert.Equal (0, Count ("playerbullet"));
		Assert.Equal ("0", Play.Text ("ammoLeft"));
	}

	[Fact]
	public void EnemyGunFiresUntilStopped ()
	{
		Play.Start ("GamePlay", false, () => PlayerPrefs.SetString ("unlimitedammos", "no"));
		MachineGun gun = Play.Find ("enemygun").GetComponent<MachineGun> ();
		gun.StartFiring ();
		Play.Do ("wait 2.5");
		// Three bullets are alive after 2.5 s of firing. The count must hold at 3 for the 2 s the
		// gun is stopped, and must reach 20 once firing has resumed for 25 s.
		Assert.Equal (3, Count ("enemybullet"));
		gun.StopFiring ();
		Play.Do ("wait 2");
		Assert.Equal (3, Count ("enemybullet"));
		gun.StartFiring ();
		Play.Do ("wait 25");
		Assert.Equal (20, Count ("enemybullet"));
	}

	[Fact]
	public void SentryRocketHitsTheTruck ()
	{
		Play.Start ("GamePlay");
		Play.Do ("wait 1.2");
		Assert.Equal (0, Count ("enemyrocket(Clone)"));
		Play.Do ("wait 1.6");
		// No rocket exists at 1.2 s, and three exist by 2.8 s.
		Assert.Equal (3, Count ("enemyrocket(Clone)"));
		// A rocket flies at the launcher's initialSpeed (10), toward the truck.
		Transform rocket = Play.Find ("enemyrocket(Clone)").transform;
		Vector3 from = rocket.position;
		Play.Do ("wait 1");
		// The precision of 2 compares the distances rounded to two decimals.
		Assert.Equal (10f, Vector3.Distance (from, rocket.position), 2);
		Assert.True (rocket.position.z < from.z);
		Play.Do ("wait 4.8");
		Assert.Equal (0.7f, At ("explosion(Clone)").y, 3);
		Assert.InRange (At ("explosion(Clone)").z, -1f, 1f);
		Assert.Equal (50f, carscript.carInitialSpeed);
		Assert.False (Play.Find ("Camera").GetComponent<Camera> ().enabled);
		Assert.True (Play.Find ("Main Camera").GetComponent<Camera> ().enabled);
		// Every rocket taken from the turret's 100 must still be flying or have become an
		// explosion.
		Assert.Equal (100 - Play.Find ("turret").GetComponent<RocketLauncher> ().ammoCount, Count ("enemyrocket(Clone)") + Count ("explosion(Clone)"));
		// Beyond attackRange the turret turns to the truck but holds its fire.
		Play.Start ("GamePlay");
		Play.Find ("playertruck").transform.position = new Vector3 (0, 0, -100);
		Play.Do ("wait 3");
		Assert.Equal (0, Count ("enemyrocket(Clone)"));
	}

	[Fact]
	public void FollowersFollowTheTruck ()
	{
		Play.Start ("GamePlay");
		float car = At ("trafficcar").z;
		Play.Find ("playertruck").transform.position = new Vector3 (0, 0, -100);
		Play.Do ("wait 1");
		// With the truck at z -100, the camera is expected 7 up and 12 ahead at z -88, the wall at
		// -400, and the traffic car 60 farther along after 1 s.
		Assert.Equal ("(0.00, 7.00, -88.00)", At ("Main Camera").ToString ());
		Assert.Equal ("(18.00, 180.00, 0.00)", Play.Find ("Main Camera").transform.eulerAngles.ToString ());
		Assert.Equal (-400f, At ("wall").z);
		Assert.Equal (car - 60, At ("trafficcar").z, 2);
	}

	[Fact]
	public void CameraSitsFartherForTruck3 ()
	{
		Play.Start ("GamePlay", false, () => TruckSelection.selectedTruck = TruckSelection.Truck.Truck3);
		// The default camera sits at y 7 and z 12. Truck 3 moves it to y 9 and z 15.
		Assert.Equal ("(0.00, 9.00, 15.00)", At ("Main Camera").ToString ());
	}

	[Fact]
	public void FollowersStopAtGameOver ()
	{
		Play.Start ("GamePlay");
		carscript.isGameOver = true;
		float car = At ("trafficcar").z;
		Play.Find ("playertruck").transform.position = new Vector3 (0, 0, -100);
		Play.Do ("wait 1");
		// Once isGameOver is set, the camera keeps its start z of 12 and the traffic car stays put
		// even though the truck has moved.
		Assert.Equal (12f, At ("Main Camera").z);
		Assert.Equal (car, At ("trafficcar").z);
	}

	[Fact]
	public void PointsRiseRotatorTurnsHaloHolds ()
	{
		Play.Start ("GamePlay");
		float y = At ("points").y, r = Play.Find ("rotator").transform.eulerAngles.y;
		Play.Do ("wait 1");
		// Over 1 s the points rise 5 units and the rotator turns 90 degrees. By 2.1 s the points
		// object is gone.
		Assert.Equal (y + 5, At ("points").y, 2);
		Assert.Equal (r + 90, Play.Find ("rotator").transform.eulerAngles.y, 2);
		Assert.Equal (0.5f, RenderSettings.haloStrength);
		Play.Do ("wait 1.1");
		Assert.Null (Play.Find ("points"));
	}

	[Fact]
	public void RotateModelTurnsWheelsAndPaintsBody ()
	{
		Play.Start ("TruckSelection");
		Play.Do ("wait 2");
		string[] wheels = { "Truck1/FL", "Truck1/FR", "Truck1/RL", "Truck1/RR" };
		float[] z = wheels.Select (w => Play.Find (w).transform.eulerAngles.z).ToArray ();
		Play.Do ("wait 0.1");
		for (int i = 0; i < 4; i++)
			Assert.Equal (30, (z [i] - Play.Find (wheels [i]).transform.eulerAngles.z + 360) % 360, 1);
		string[] y = { "670", "560", "450" }, colors = { "Red", "Yellow", "Blue" };
		for (int i = 0; i < 3; i++) {
			// Taps at x 1230 and y 670, 560 and 450 paint the body red, yellow and blue, in that
			// order.
			Play.Do ("tap 1230 " + y [i]);
			Assert.Equal (colors [i], Mat ("Truck1/body"));
		}
	}

	[Fact]
	public void IntroPlaysVideoThenSplash ()
	{
		Play.Start ("Video");
		Play.Do ("wait 0.1");
		// (?s) lets "." cross line breaks, so the movie line only has to come somewhere before the
		// scene-change line.
		Assert.Matches ("(?s)fighter\\.m4v.*Scene: Splash", Play.Output.ToString ());
		Assert.NotNull (Play.Find ("Splash"));
	}
}
