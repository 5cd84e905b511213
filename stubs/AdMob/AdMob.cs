// Stand-in for the AdMob plugin's manager: there is no ad network here, so no ad is ever loaded.
using UnityEngine;

public class AdMobPluginManager : MonoBehaviour
{
	public bool loaded;
}
