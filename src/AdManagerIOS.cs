/*
 * Adds nothing to AdManager, so ShowAd and HideAd do nothing here.
 */
using UnityEngine;

public class AdManagerIOS : AdManager
{
}
