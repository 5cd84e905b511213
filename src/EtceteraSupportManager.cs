/*
 * Persistent singleton. The first instance survives scene loads, keeps a per-install GUID in
 * PlayerPrefs, destroys the iOS managers' objects and initializes AdManager and ShareManager with
 * the Android managers.
 */
using UnityEngine;
using System;

public class EtceteraSupportManager : MonoBehaviour
{

	#region app store urls	   
	public bool fullVersion;
	public string urlAppStore;
	public string urlPlayStore;
	public string urlNook;
	public string urlWindows8;
	public string urlWindows8Arm;
	public string urlWindows8Phone;
	#endregion	
	public EtceteraManager etceteraIOS;
	public EtceteraAndroidManager etceteraAndroid;
	public ShareManagerIOS shareManagerIOS;
	public ShareManagerAndroid shareManagerAndroid;
	public AdManagerIOS adManagerIOS;
	public AdManagerAndroid adManagerAndroid;

	[HideInInspector]
	public string GUID = string.Empty;
	[HideInInspector]
	public bool mainMenuShared;

	public static EtceteraSupportManager instance;
	
	void Awake()
	{
		if (EtceteraSupportManager.instance != null)
		{
			// Later copies remove only this component, not their GameObject.
			DestroyImmediate(this);
			return;
		}

		DontDestroyOnLoad(this.gameObject);

		// A GUID is generated and saved only when none is stored, so it stays the same across
		// launches.
		GUID = PlayerPrefs.GetString("GUID", string.Empty);
		if (string.IsNullOrEmpty(GUID))
		{
			GUID = System.Guid.NewGuid().ToString();
			PlayerPrefs.SetString("GUID", GUID);
			PlayerPrefs.Save();
		}
		
		EtceteraSupportManager.instance = this;

		Destroy (etceteraIOS.gameObject);
		Destroy (adManagerIOS.gameObject);

		AdManager.Initialize (adManagerAndroid);
		ShareManager.Initialize (shareManagerAndroid);
	}
	
	// Use this for initialization
	void Start ()
	{
	}
}
