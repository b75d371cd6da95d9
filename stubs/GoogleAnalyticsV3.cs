// Stand-in for the Google Analytics plug-in: prints each screen reported.
using System;
using UnityEngine;

public class GoogleAnalyticsV3 : MonoBehaviour
{
	public static GoogleAnalyticsV3 instance;
	public string bundleIdentifier;

	void Awake ()
	{
		if (instance == null)
			instance = this;
	}

	public void LogScreen (string title) => Console.WriteLine ("analytics " + title);
}
