/*
 * Picks Urban Airship push credentials in Start and passes them to SetUrbanAirshipCredentials,
 * whose bodies here are empty. With devTest set, devPush is used. Otherwise Android takes
 * AndroidPush, any Windows Store player takes MetroPush, and other platforms keep the values in
 * the public appKey, appSecret and alias fields. A non-empty alias selects the three-argument
 * overload.
 */
using System;
using UnityEngine;

public class PushSetup : MonoBehaviour {
  /// <summary>
  /// Serializable lets each platform's key, secret and alias be edited together in the inspector.
  /// </summary>
  [Serializable]
  public class Push
  {
    public string appKey = String.Empty;
    public string appSecret = String.Empty;
    public string alias = String.Empty;
  }

  public bool devTest = false;

  public Push devPush;
  public Push iOSPush;
  public Push iOSiPadPush;
  public Push AndroidPush;
  public Push NookPush;
  public Push MetroPush;
  public Push WP8Push;
  
  public String appKey = String.Empty;
  public String appSecret = String.Empty;
  public String alias = String.Empty;
  
  private void Test()
  {
    //
    // Testing values
    //
    devPush.appKey = "YOUR_URBAN_AIRSHIP_APP_KEY";
    devPush.appSecret = "YOUR_URBAN_AIRSHIP_APP_SECRET";
    devPush.alias = String.Empty;
  }
	
  void Start () {

    if( devTest )
    {
      appKey     = devPush.appKey;
      appSecret  = devPush.appSecret;
      alias      = devPush.alias;
    }
    else
    {
      if( Application.platform == RuntimePlatform.Android )
      {
        appKey     = AndroidPush.appKey;
        appSecret  = AndroidPush.appSecret;
        alias      = AndroidPush.alias;
      }
      
      // The ARM check here and the x64 and x86 check below load the same MetroPush entry.
      if( Application.platform == RuntimePlatform.MetroPlayerARM )
      {
        appKey     = MetroPush.appKey;
        appSecret  = MetroPush.appSecret;
        alias      = MetroPush.alias;
      }
      if( Application.platform == RuntimePlatform.MetroPlayerX64 ||
          Application.platform == RuntimePlatform.MetroPlayerX86 )
      {
        appKey     = MetroPush.appKey;
        appSecret  = MetroPush.appSecret;
        alias      = MetroPush.alias;
      }
    }
    
    // Equals throws on a null alias, so alias must be non-null here. An empty alias uses the
    // two-argument overload.
    if( !alias.Equals( String.Empty ) )
    {
      // Both log lines print appKey and never appSecret.
      Debug.Log( "setUrbanAirshipCredentials - appKey: " + appKey + ", alias: " + alias );
      SetUrbanAirshipCredentials( appKey, appSecret, alias );
    }
    else
    {
      Debug.Log( "setUrbanAirshipCredentials - appKey: " + appKey );
      SetUrbanAirshipCredentials( appKey, appSecret );
    }
    
  }
	
  void Alert( string title, string message )
  {
  }
	
  void RegisterForRemoteNotifcations( int XRemoteNotificationType )
  {
  }
  
  void SetUrbanAirshipCredentials( string appKey, string appSecret, string alias )
  {
	}
	
  void SetUrbanAirshipCredentials( string appKey, string appSecret )
  {
  }

  // Update is called once per frame
  void Update () {
  }
}
