/*
 * Drains a countdown bar while the object is enabled and closes the popup when it runs out;
 * disabling refills it.
 */
using UnityEngine;
using UnityEngine.UI;
using static Notification;

public class Revival : MonoBehaviour {

	public Image full;
	bool isOpened = false;
	float fillAmount = 1;

	void OnEnable ()
	{
		isOpened = true;
	}

	void Update ()
	{
		// Losing one fifth per second, the fill drops from 1 below 0 after about five seconds.
		if (isOpened)
			fillAmount -= Time.deltaTime/5;

		full.fillAmount = fillAmount;

		if (fillAmount<0 && isOpened) {
			isOpened = false;
			Notify.ClosePopUp ();
		}
	}

	void OnDisable ()
	{
		isOpened = false;
		full.fillAmount = 1;
		fillAmount = 1;
	}
}
