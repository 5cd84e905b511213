/*
 * Posts gameManager.message to Facebook or Twitter through ShareManager.instance, logging in first
 * when needed. Handlers are added to the share manager's delegates in OnEnable and removed in
 * OnDisable, so ShareManager.instance must exist before this component is enabled. One busy flag,
 * shared by both networks, blocks a new request until a result handler clears it. A login success
 * then retries the share, and results are shown with NativeAlert.
 */
using UnityEngine;

public class MainShare : MonoBehaviour {
  public GameManager gameManager;
  public string textOnFacebook;
  public string textOnTwitter;
  private bool busy = false;
  void OnEnable()
  {
    // Listen to all share events
    ShareManager.instance.onFacebookLoginSuccess += OnFacebookLoginSuccess;
    ShareManager.instance.onFacebookLoginFailed += OnFacebookLoginFailed;
    
    ShareManager.instance.onFacebookPostSuccess += OnFacebookPostSuccess;
    ShareManager.instance.onFacebookPostFailed += OnFacebookPostFailed;
    
    // Twitter
    ShareManager.instance.onTwitterLoginSuccess += OnTwitterLoginSuccess;
    ShareManager.instance.onTwitterLoginFailed += OnTwitterLoginFailed;
    
    ShareManager.instance.onTwitterPostSuccess += OnTwitterPostSuccess;
    ShareManager.instance.onTwitterPostFailed += OnTwitterPostFailed;
  }	

  void OnDisable()
  {
    // Stop listening to all share events
    ShareManager.instance.onFacebookLoginSuccess -= OnFacebookLoginSuccess;
    ShareManager.instance.onFacebookLoginFailed -= OnFacebookLoginFailed;
    
    ShareManager.instance.onFacebookPostSuccess -= OnFacebookPostSuccess;
    ShareManager.instance.onFacebookPostFailed -= OnFacebookPostFailed;
    
    // Twitter
    ShareManager.instance.onTwitterLoginSuccess -= OnTwitterLoginSuccess;
    ShareManager.instance.onTwitterLoginFailed -= OnTwitterLoginFailed;
    
    ShareManager.instance.onTwitterPostSuccess -= OnTwitterPostSuccess;
    ShareManager.instance.onTwitterPostFailed -= OnTwitterPostFailed;
  }
  
  
  /// <summary>
  /// Prints the text to the console and returns it unchanged.
  /// </summary>
  private string GetShareText(string text)
  {
    print( text );
    return text;
  }
  #region Facebook

  // Success
  private void OnFacebookLoginSuccess()
  {
    // busy must be cleared before this call, or ShareFacebook would still see it set and do
    // nothing.
    busy = false;
    ShareFacebook();
  }
  // Failed
  private void OnFacebookLoginFailed(string error)
  {
    busy = false;
  }

  // Post
  private void OnFacebookPostSuccess()
  {
    busy = false;
    NativeAlert.Alert("Facebook", "Your status has successfully been sent.");
  }

  private void OnFacebookPostFailed(string error)
  {
    busy = false;
    // After this logout and login, OnFacebookLoginSuccess calls ShareFacebook, which posts the
    // message again.
    if (error == "458") {
      ShareManager.instance.LogoutFacebook();
      ShareManager.instance.LoginFacebook();
      return;
    }
    NativeAlert.Alert("Facebook", "An error occurred during the operation, please retry later.");
  }
  
  
  
  private void ShareFacebook()
  {
    if(!busy)
    {
      // busy stays set until a ShareManager result arrives. Until then, calls to this method and
      // to ShareTwitter are ignored.
      busy = true;
      if(!ShareManager.instance.HasFacebook())
      {
        ShareManager.instance.LoginFacebook();
      }
      else
      {
        // The text is read from gameManager on every share, replacing any value set on
        // textOnFacebook in the inspector.
        textOnFacebook = gameManager.message;
        ShareManager.instance.ShareFacebook(GetShareText(textOnFacebook));
      }
    }
  }
  #endregion

  #region Twitter
  
  // Success
  private void OnTwitterLoginSuccess()
  {
    busy = false;
    ShareTwitter();
  }
  // Failed
  private void OnTwitterLoginFailed(string error)
  {
    busy = false;
  }
  
  // Post
  private void OnTwitterPostSuccess()
  {
    busy = false;
    NativeAlert.Alert("Twitter", "Your status has successfully been sent.");
  }
  
  private void OnTwitterPostFailed(string error)
  {
    busy = false;
    NativeAlert.Alert("Twitter", "An error occurred during the operation, please retry later.");
  }
  
  
  private void ShareTwitter()
  {
    if(!busy)
    {
      busy = true;
      if(!ShareManager.instance.HasTwitter())
      {
        ShareManager.instance.LoginTwitter();
      }
      else
      {
        // As with Facebook, gameManager's message replaces textOnTwitter each time.
        textOnTwitter = gameManager.message;
        ShareManager.instance.ShareTwitter(GetShareText(textOnTwitter));
      }
    }
  }
  #endregion
  
}
