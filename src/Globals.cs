/*
 * Contains globals that are used throughout the app.
 */
public static class Globals {
	//
	// Preferences.
	//
	//     GAME SAVE STATES:
	public const string PREF_LASTLIBRARY          = "FromLibrary";
		
	//
	//     USER SETTINGS STATES
	//
	public const string PREF_REGISTERED           = "UserRegistered";
	
	/// <summary>
	/// These constants are preference key names; renaming one makes any value saved under the old
	/// name unreachable.
	/// </summary>
	public const string PREF_USER_NAME            = "UserName";
	public const string PREF_USER_EMAIL           = "UserEmail";
			
	//     TEXTURE SETTINGS
	public const string PREF_LAST_TEXTURE         = "LastTexture";
	public const string PREF_LAST_SIZE            = "LastSize";

  /// <summary>
  /// A null or empty WWW error string counts as connected.
  /// </summary>
  public static bool IsConnected( string wwwError )
  {
    return string.IsNullOrEmpty( wwwError );
  }
}
