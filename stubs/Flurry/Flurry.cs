// Stand-in for the Flurry analytics plugin on Android, not the service: a session goes to the log.
using UnityEngine;

public static class FlurryAndroid
{
	public static void onStartSession (string apiKey, bool crashReporting, bool locationReporting)
	{
		Debug.Log("Flurry: session started with key " + apiKey);
	}
}
