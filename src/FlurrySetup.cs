/*
 * Starts a Flurry analytics session in Start, choosing the key from devTest or from the running
 * platform. With devTest set, only keyDev is printed and used. Otherwise Android and iOS use their
 * own keys, and Windows Store players use keyW8. Every session is started through FlurryAndroid,
 * whatever the platform.
 */
using System;
using UnityEngine;

public class FlurrySetup : MonoBehaviour {
  public bool devTest = false;
  public string appName = String.Empty;
  public String keyDev = String.Empty;
  public String keyAndroid = "YOUR_FLURRY_ANDROID_KEY";
  public String keyNook = "YOUR_FLURRY_NOOK_KEY";
  public String keyIOS = "YOUR_FLURRY_IOS_KEY";
  public String keyMacOS = "YOUR_FLURRY_MACOS_KEY";
  public String keyW8 = "YOUR_FLURRY_W8_KEY";
  public String keyW8ARM = "YOUR_FLURRY_W8_KEY";
  public String keyW8Phone = String.Empty;
  public String keyBlackberryPlaybook = String.Empty;
  public String keyBlackberryPhone = String.Empty;
  public String keySamsung = String.Empty;
  public String keyIntel = String.Empty;
	
  private void Flurry( string key)
  {
    // An empty key starts no session. Equals throws on a null key, so key fields must hold
    // String.Empty rather than null.
    if( !key.Equals( String.Empty ) )
    {
      FlurryAndroid.onStartSession( key, false, false );
    }
  }

  void Start () {
    if( devTest )
    {
      //
      // Do not log information during testing on the development machine.
      //
      print( "FlurrySetup: Dev Key: " + keyDev );
      Flurry( keyDev );
    }
    else
    {
      if( Application.platform == RuntimePlatform.Android )
		  {
        Flurry( keyAndroid );
		  }
	  
      if( Application.platform == RuntimePlatform.IPhonePlayer )
		  {
        Flurry( keyIOS );
		  }
	  
      // On an ARM Windows Store player both this block and the next one run, so a keyW8ARM session
      // is started and then a keyW8 session.
      if( Application.platform == RuntimePlatform.MetroPlayerARM )
      {
        Flurry( keyW8ARM );
      }
      
      if( Application.platform == RuntimePlatform.MetroPlayerARM ||
          Application.platform == RuntimePlatform.MetroPlayerX64 ||
          Application.platform == RuntimePlatform.MetroPlayerX86 )
      {
        Flurry( keyW8 );
      }
	  
    }
  }

  // Update is called once per frame
  void Update () {
  }
}
