using System;
using UnityEngine;

/// <summary>
/// The device check for an iPad: an iPhone player whose screen's sides are about 4:3.
/// </summary>
public class iPad
{
	private static iPad instance;

	public static iPad Instance()
	{
		if (instance == null)
			instance = new iPad();
		return instance;
	}

	public bool isiPad
	{
		get
		{
			float ratio = (float)Math.Max(Screen.width, Screen.height) / Math.Min(Screen.width, Screen.height);
			return Application.platform == RuntimePlatform.IPhonePlayer && Math.Abs(ratio - 4f / 3f) < 0.05f;
		}
	}
}
