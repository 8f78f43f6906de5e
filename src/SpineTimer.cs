/*
 * Runs an eight-hour countdown after a spin and stores its target time in PlayerPrefs as six
 * integer keys. Awake restores that target, or creates it if none is stored, when "isspined" is
 * "yes". Update then shows the remaining time each frame until the target passes, and
 * ActivateObject re-enables the wheel and clears the flag.
 */
using System;
using UnityEngine;
using DG.Tweening;

public class SpineTimer : MonoBehaviour {

	public TextMesh time;
	private DateTime giftTime;
	private TimeSpan deltaGiftTime = new TimeSpan(8,0,0);
	const string strTIME = "{0:D2}:{1:D2}:{2:D2}";
	public rotatecircle objRotateCircle;
	public Transform trTimer;

	void Awake() {
		if (PlayerPrefs.GetString("isspined") == "yes") {
			trTimer.gameObject.SetActive (true);
			objRotateCircle.trSpineWheel.parent.gameObject.SetActive (false);
			// A GiftYear of -1 means no target is stored.
			if (PlayerPrefs.GetInt ("GiftYear", -1) == -1) {
				Debug.Log("No time set");
				SetNewGiftTime();
			}
			else
				giftTime = new DateTime(PlayerPrefs.GetInt ("GiftYear"),
				                        PlayerPrefs.GetInt ("GiftMonth"),
				                        PlayerPrefs.GetInt ("GiftDay"),
				                        PlayerPrefs.GetInt ("GiftHour"),
				                        PlayerPrefs.GetInt ("GiftMinute"),
				                        PlayerPrefs.GetInt ("GiftSecond"));
		}
	}

	void Start () {
	}

	// Update is called once per frame
	void Update () {
		if (PlayerPrefs.GetString("isspined") == "yes") {
			TimeSpan delta = giftTime.Subtract (System.DateTime.Now);
			// Only components are summed, so a delta of -0.5s sums to 0 and shows 00:00:00 until a
			// full second has passed.
			if (delta.Hours + delta.Minutes + delta.Seconds < 0) {
				ActivateObject();
			} else {
				time.text = string.Format(strTIME, delta.Hours, delta.Minutes, delta.Seconds);
			}
		}
	}

	/// <summary>
	/// This does not set "isspined", so Update only counts down once that flag is "yes".
	/// </summary>
	public void startTimer() {
		trTimer.gameObject.SetActive (true);
		SetNewGiftTime ();
	}
	private void SetNewGiftTime() {
		giftTime = System.DateTime.Now.Add(deltaGiftTime);
		PlayerPrefs.SetInt ("GiftYear", giftTime.Year);
		PlayerPrefs.SetInt ("GiftMonth", giftTime.Month);
		PlayerPrefs.SetInt ("GiftDay", giftTime.Day);
		PlayerPrefs.SetInt ("GiftHour", giftTime.Hour);
		PlayerPrefs.SetInt ("GiftMinute", giftTime.Minute);
		PlayerPrefs.SetInt ("GiftSecond", giftTime.Second);
	}

	private void ActivateObject() {
		objRotateCircle.tmValue.text = "0";
		objRotateCircle.isSwipe = false;
		objRotateCircle.anglePerUpdate = 10f;
		rotatecircle.isSpined = false;
		trTimer.gameObject.SetActive (false);
		objRotateCircle.trSpineWheel.parent.gameObject.SetActive(true);
		// Setting the flag to "no" stops the countdown in Update, and Awake no longer hides the
		// wheel.
		PlayerPrefs.SetString ("isspined", "no");
	}
}
