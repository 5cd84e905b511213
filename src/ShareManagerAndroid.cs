/*
 * Connects the ShareManager hooks to the Prime31 Android Facebook and Twitter calls. The Init
 * methods subscribe to the plugins' static events, and the login and share calls then answer later
 * through those events or a completion handler. Each answer is passed on to the matching on…
 * delegate when one is set. Each Init call adds another handler, so calling one twice passes each
 * event on twice.
 */
using Prime31;

/// <summary>
/// The ShareManager on Android: logs in and posts through the Prime31 Facebook and Twitter plugins,
/// and hands their events on to the on… delegates.
/// </summary>
public class ShareManagerAndroid : ShareManager
{
  protected override void InitFacebook()
  {
    FacebookManager.sessionOpenedEvent += delegate { if(onFacebookLoginSuccess != null) onFacebookLoginSuccess(); };
    FacebookManager.loginFailedEvent += delegate( string error ) { if(onFacebookLoginFailed != null) onFacebookLoginFailed( error ); };
  }
  
  public override void LoginFacebook()
  {
    FacebookAndroid.login();
  }
  
  public override void LogoutFacebook()
  {
    FacebookAndroid.logout();
  }
  
  public override bool HasFacebook()
  {
    return FacebookAndroid.isSessionValid();
  }
  
  public override void ShareFacebook(string message)
  {
    // Facebook posts answer through this handler, not an event, and a null error counts as
    // success.
    Facebook.instance.postMessage( message, delegate( string error, object result ) {
      if(error == null) {
        if(onFacebookPostSuccess != null) onFacebookPostSuccess();
      }
      else if(onFacebookPostFailed != null) {
        onFacebookPostFailed( error );
      }
    } );
  }
  
  protected override void InitTwitter()
  {
    // The username is dropped, since onTwitterLoginSuccess takes none.
    TwitterManager.loginSucceededEvent += delegate( string username ) { if(onTwitterLoginSuccess != null) onTwitterLoginSuccess(); };
    TwitterManager.loginFailedEvent += delegate( string error ) { if(onTwitterLoginFailed != null) onTwitterLoginFailed( error ); };
    // Any finished Twitter request is reported as a post success, whatever the request was.
    TwitterManager.requestDidFinishEvent += delegate( object result ) { if(onTwitterPostSuccess != null) onTwitterPostSuccess(); };
    TwitterManager.requestDidFailEvent += delegate( string error ) { if(onTwitterPostFailed != null) onTwitterPostFailed( error ); };
  }
  
  public override void LoginTwitter()
  {
    TwitterAndroid.showLoginDialog();
  }
  
  public override bool HasTwitter()
  {
    return TwitterAndroid.isLoggedIn();
  }
  
  public override void ShareTwitter(string message)
  {
    TwitterAndroid.postStatusUpdate( message );
  }
}
