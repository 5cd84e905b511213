/*
 * Base for a platform share manager. It declares delegates that report Facebook and Twitter login,
 * post and logout results. Its virtual login, logout, share and status methods do nothing by
 * default, with HasFacebook and HasTwitter returning false. Initialize makes the given object the
 * single shared instance: it destroys the game object of any earlier instance, keeps the new one
 * across scene loads, then calls InitFacebook and InitTwitter. Subclasses override the virtual
 * methods and invoke the delegates to report results.
 */
using System;
using Prime31;
using UnityEngine;

/// <summary>
/// Holds a Twitter consumer key and secret. Serializable lets it be edited in the inspector through
/// the twitter field.
/// </summary>
[Serializable]
public class TwitterShareNetwork {
  public string consumerKey;
  public string consumerSecret;
}


public class ShareManager : MonoBehaviour
{
  #region Actions

  #region Facebook
  public delegate void FacebookLoginSuccess();
  /// <summary>
  /// The on fields are plain delegate fields, not events, so any code with the instance can invoke
  /// or replace them. Listeners add with += and remove with -=.
  /// </summary>
  public FacebookLoginSuccess onFacebookLoginSuccess;
    
  public delegate void FacebookLoginFailed(string error);
  public FacebookLoginFailed onFacebookLoginFailed;

  public delegate void FacebookPostSuccess();
  public FacebookPostSuccess onFacebookPostSuccess;
    
  public delegate void FacebookPostFailed(string error);
  public FacebookPostFailed onFacebookPostFailed;

  public delegate void FacebookLogout();
  public FacebookLogout onFacebookLogout;
  #endregion
  
  #region Twitter
  
  public TwitterShareNetwork twitter;
  
  public delegate void TwitterLoginSuccess();
  public TwitterLoginSuccess onTwitterLoginSuccess;
    
  public delegate void TwitterLoginFailed(string error);
  public TwitterLoginFailed onTwitterLoginFailed;

  public delegate void TwitterPostSuccess();
  public TwitterPostSuccess onTwitterPostSuccess;
    
  public delegate void TwitterPostFailed(string error);
  public TwitterPostFailed onTwitterPostFailed;

  public delegate void TwitterLogout();
  public TwitterLogout onTwitterLogout;
  #endregion
  #endregion
  
  #region singleton
  public static ShareManager instance;
  #endregion

  public static void Initialize(ShareManager shareManager)
  {
    if(instance != null) {
      // Destroy takes effect later in the frame, so the old object may still run briefly after the
      // new instance is set.
      Destroy(instance.gameObject);
    }
    instance = shareManager;
    // Do not allow the application to destroy this object on scene load
    DontDestroyOnLoad(instance.gameObject);
    instance.InitFacebook();
    instance.InitTwitter();
  }
  
  protected virtual void InitFacebook()
  {
  }
  
  public virtual void LoginFacebook()
  {
  }
  
  public virtual void LogoutFacebook()
  {
  }
  
  public virtual bool HasFacebook()
  {
    return false;
  }
  
  public virtual string UsernameFacebook()
  {
    return string.Empty;
  }
  
  public virtual void ShareFacebook()
  {
  }
  
  public virtual void ShareFacebook(string message)
  {
  }
  
  public virtual void ShareFacebookImage(byte[] image, string message) {
  }
  
  protected virtual void InitTwitter()
  {

  }
  
  public virtual void LoginTwitter()
  {
  }
  
  public virtual void LogoutTwitter()
  {
  }
  
  public virtual bool HasTwitter() {
    return false;
  }
  
  public virtual string UsernameTwitter()
  {
    return string.Empty;
  }
  
  public virtual void ShareTwitter(string message)
  {
  }
  
  public virtual void ShareTwitterImage(string message, string pathToImage)
  {
  }
}
