// Stand-in for the MoPub ad network's Android plugin, not the network: a blank banner loads on a
// later frame for a non-empty ad unit id and fails for an empty one. What it shows goes to the log.
using System;
using UnityEngine;

public enum MoPubAdPlacement { BottomCenter }

public static class MoPubAndroidManager
{
	public static Action onAdLoadedEvent;
	public static Action onAdFailedEvent;
}

public static class MoPubAndroid
{
	public static void createBanner (string adUnitId, MoPubAdPlacement position)
	{
		Host.Later(() => {
			bool ok = !string.IsNullOrEmpty(adUnitId);
			Debug.Log(ok ? "MoPub: blank banner shown at " + position : "MoPub: no banner for an empty ad unit id");
			Action answer = ok ? MoPubAndroidManager.onAdLoadedEvent : MoPubAndroidManager.onAdFailedEvent;
			if (answer != null) answer();
		});
	}

	public static void destroyBanner () { Debug.Log("MoPub: banner removed"); }
}
