using UnityEngine;

public class AdvertManagerAll : MonoBehaviour {

	public AdManagerIOS adManagerIOS;
	public AdManagerAndroid adManagerAndroid;

	// Use this for initialization
	void Start () {
		// Only the Android manager is shown, so it must be assigned in the inspector.
		adManagerAndroid.ShowAd ();
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
