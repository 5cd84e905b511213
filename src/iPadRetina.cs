using System;
using UnityEngine;

/// <summary>
/// The device check for a retina iPad: an iPad whose short side is at least 1536 pixels.
/// </summary>
public class iPadRetina
{
	public static bool isiRetina
	{
		get { return iPad.Instance().isiPad && Math.Min(Screen.width, Screen.height) >= 1536; }
	}
}
