/*
 * Posts the text of msgLabel to Facebook or Twitter through the Prime31 Android plugins, showing
 * loading, success and error sprites for each network. The Facebook path logs in if needed,
 * requests publish permissions if any are missing, takes a screenshot and uploads it with the
 * message and url. The Twitter path flattens the label text. Text over 140 characters goes to
 * postURL, which is polled until it answers. A message that fits within 140 characters is then
 * built and posted after any needed login. A success disables that network's button and deletes
 * the screenshot file.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using Prime31;

public class ShareManagerAll : MonoBehaviour
{
  public HiResScreenShots screenShots;
  
  public UILabel msgLabel;
  
  public GameObject facebookButton;
  public GameObject twitterButton;

  public GameObject facebookLoading;
  public GameObject twitterLoading;
  
  public GameObject facebookError;
  public GameObject twitterError;
  
  public GameObject facebookSuccess;
  public GameObject twitterSuccess;
  
  public PostURL postURL;
  
  //
  // Some vars
  //
  public static string screenshotFilename = "someScreenshot.png";
  
  public string AppName = string.Empty;

  public string twitterConsumerKey = string.Empty;
  public string twitterConsumerSecret = string.Empty;
  
  private string msgTextOrig;
  private string msgText;
  
  private string _userId;
  private bool _canUserUseFacebookComposer;
  private bool _hasPublishPermission;
  private bool _hasPublishActions;
  private string errorMsg;
  
  // Twitter
  public bool postTwitterImage = true;
  /// <summary>
  /// Extra characters held back in MsgTwitter when postTwitterImage is set.
  /// </summary>
  private int twitterImageChar = 26;
  public string twitSign = "@NelsonMandela";
  public string url = "http://twit.mx";
  public string appUrl = "<a href='NelsonMandelaQuotes'>NelsonMandelaQuotes</a>";
  
  void Awake()
  {
    SocialStatusHideAll();
  }

  // Use this for initialization
  void Start ()
  {
  }

  /// <summary>
  /// Removes itself from both events first, so a later session open or reauthorization does not
  /// post a second time. It is re-added to reauthorizationSucceededEvent only when permissions are
  /// missing.
  /// </summary>
  private void PostImageToFacebook() {
    FacebookManager.sessionOpenedEvent -= PostImageToFacebook;
    FacebookManager.reauthorizationSucceededEvent -= PostImageToFacebook;

    Debug.Log( "Session is valid" );
    List<object> permissions = FacebookAndroid.getSessionPermissions();
    // Both publish_actions and publish_stream must be granted. Missing either one leads to a
    // reauthorization, after which this method runs again.
    if( !permissions.Contains( "publish_actions" ) || !permissions.Contains( "publish_stream" ) ) {
      Debug.Log( "Permissions required" );
      // We need to re-authorize
      FacebookManager.reauthorizationSucceededEvent += PostImageToFacebook;
      FacebookAndroid.reauthorizeWithPublishPermissions( new string[] { "publish_actions", "publish_stream" } );
    }
    else {
      Debug.Log( "Has required permissions" );
      // The graph request's error and result are not checked. The screenshot starts once any reply
      // arrives.
      Facebook.instance.graphRequest( "me", HTTPVerb.GET, delegate( string error, object result ) {
        screenShots.TakeHiResShot( OnFacebookImageReady );
      } );
    }
  }

  /// <summary>
  /// filepath is the PNG written by HiResScreenShots, and msgText was set by MsgFacebook in
  /// PostImageToFacebookExternal.
  /// </summary>
  private void OnFacebookImageReady( string filepath ) {
    // New Picture upload to your profile like a regular image
    Facebook.instance.postImage( File.ReadAllBytes( filepath ), msgText, OnFacebookPostComplete );
  }
  
  private void OnFacebookPostComplete(string error, object result) {
    if(string.IsNullOrEmpty(error)) {
      Debug.Log( "Post to facebook complete with no error" );
      FacebookSuccess();
    }
    else {
      Debug.Log( "Post to facebook failed with error: " + error );
      FacebookFailed();
      return;
    }
  }

  private void PostImageToTwitter( string username ) {
    PostImageToTwitter();
  }

  /// <summary>
  /// Entry point for Facebook posting. It shows the loading sprite and builds msgText, then posts
  /// at once or after login through sessionOpenedEvent.
  /// </summary>
  public void PostImageToFacebookExternal()
  {
    FacebookLoading();
    MsgFacebook();
    Debug.Log("PostImageToFacebookExternal: "+msgText);
    if( !FacebookAndroid.isSessionValid() ) {
      FacebookManager.sessionOpenedEvent += PostImageToFacebook;
      FacebookAndroid.login();
    }
    else {
      PostImageToFacebook();
    }
  }
  
  /// <summary>
  /// Also stores the raw label text in msgTextOrig, which MsgTwitter reads. The result is the label
  /// text, a space, then url.
  /// </summary>
  public string MsgFacebook()
  {
    msgTextOrig = msgLabel.text;
    msgText = msgLabel.text;
    
    msgText = msgText + " " + url;
    return msgText;
  }
  
  /// <summary>
  /// Worked example with the default url and twitSign of 14 characters each: twitterURLChar is 14 +
  /// 14 + 8 = 36, or 62 with postTwitterImage. A 200-character message is then cut to 140 - 62 = 78
  /// characters, and "...", the sign and the url bring it to 78 + 3 + 15 + 15 = 111.
  /// </summary>
  public string MsgTwitter()
  {
    //
    // Primary message limited to 140 chars
    //
    msgText = msgTextOrig;

    int msgLength = msgText.Length;
    Debug.Log ("MsgTwitter: " + msgText + ", len: " + msgLength);
		
    int twitterURLChar = url.Length + twitSign.Length + 8;
    if (postTwitterImage)
    {
      twitterURLChar = twitterURLChar + twitterImageChar;
    }

    int msgCharMinusURL = msgLength - twitterURLChar;
    
    // Short messages keep every character. Either way the result stays within 140, because
    // twitterURLChar covers more than the sign, url, spaces and periods added below.
    if ((msgLength + twitterURLChar) >= 140)
    {
      //
      // Characters in the message not including the URL.
      //
      msgCharMinusURL = 140 - twitterURLChar;
    }
    else {
      msgCharMinusURL = msgLength;
    }

    //
    // adjust the message by urlChar
    //
    msgText = msgText.Substring (0, msgCharMinusURL);
    
    //
    // The three periods truncate the string.
    //
    msgText = msgText + "...";
    
    //
    // URL is appended to it after the final truncated period.
    //
    if (twitSign.Length > 0)
    {
      msgText = twitSign + " " + msgText;
    }
    if (url.Length > 0)
    {
      msgText = msgText + " " + url;
    }

    Debug.Log ("MsgTwitter after: " + msgText + ", len: " + msgText.Length);
    return msgText;
  }

  /// <summary>
  /// Each blank-line break becomes " - " before the length is measured, so paragraphs are joined
  /// into one line.
  /// </summary>
  public void PostImageToTwitterExternal()
  {
    TwitterLoading();
		
    // Twitter
    msgTextOrig = msgLabel.text.Replace("\n\n", " - ");
    if (msgTextOrig.Length <= 140)
    {
      PostImageToTwitterAfter();
    }
    else
    {
      // Clearing response first lets the timer tell a new reply from an earlier one.
      postURL.response = string.Empty;
      postURL.PostMsg (msgTextOrig);
      //wait a couple of seconds for something to be recieved in the response
      StartCoroutine(PostImageToTwitterTimer());
    }
  }
	
  /// <summary>
  /// Polls every two seconds by starting a fresh copy of itself, with no limit, until
  /// postURL.response is non-empty.
  /// </summary>
  IEnumerator PostImageToTwitterTimer()
  {
    if(postURL.response.Length == 0)
    {
      print ("faild to connect to internet, trying after 2 seconds.");
      yield return new WaitForSeconds(2);
      StartCoroutine(PostImageToTwitterTimer());
    }
    else
    {
      print("connected to internet");
      PostImageToTwitterAfter();
    }
  }
	
  public void PostImageToTwitterAfter()
  {
    // The link that postURL got for a long message stands in for url in this post only.
    string defaultUrl = url;
    // Only a response starting with postURL.url replaces url. Otherwise long text is posted with
    // the default url.
    if (msgTextOrig.Length > 140 && postURL.response.StartsWith(postURL.url))
    {
      url = postURL.response;
    }
    msgText = MsgTwitter();
    url = defaultUrl;

    iTween.FadeTo(twitterLoading, 0.5f, 0.5f);
    PostImageToTwitter();
  }

  private void PostImageToTwitter() {
    Debug.Log("PostImageToTwitter: "+msgText +", len: "+msgText.Length);
      
    // In the editor, a screenshot is taken and OnTwitterImageReady posts the raw label text. On a
    // device, msgText is posted as a status update with no image.
    if( Application.isEditor ) {
      screenShots.TakeHiResShot( OnTwitterImageReady );
    }
    else {
      // Removed first so that after a login this handler runs once. It is added again only when a
      // login dialog is shown.
      TwitterManager.loginSucceededEvent -= PostImageToTwitter;
      //
      // Android, or iOS and not the editor
      //
      if(TwitterAndroid.isLoggedIn()) {
        TwitterAndroid.postStatusUpdate( msgText );
        // OnTwitterPostSucceeded and OnTwitterPostFailed each remove only their own handler.
        TwitterManager.requestDidFinishEvent += OnTwitterPostSucceeded;
        TwitterManager.requestDidFailEvent += OnTwitterPostFailed;
      }
      else {
        TwitterAndroid.showLoginDialog();
        TwitterManager.loginSucceededEvent += PostImageToTwitter;
      }
    }
  }

  private void OnTwitterImageReady( byte[] bytes ) {
    msgText = msgLabel.text;
    TwitterAndroid.postStatusUpdate( msgText );
    
    Debug.Log( "Twitter post submitted" );
    TwitterManager.requestDidFinishEvent += OnTwitterPostSucceeded;
    TwitterManager.requestDidFailEvent += OnTwitterPostFailed;
  }
  
  private void OnTwitterPostSucceeded( object result ) {
    TwitterManager.requestDidFinishEvent -= OnTwitterPostSucceeded;
    TwitterSuccess();
  }
  
  private void OnTwitterPostFailed( string error ) {
    TwitterManager.requestDidFailEvent -= OnTwitterPostFailed;
    TwitterFailed();
  }
  
  /// <summary>
  /// Hides every status sprite and restores both buttons to full opacity with their colliders on.
  /// It runs from Awake, so all the referenced objects must be assigned by then.
  /// </summary>
  public void SocialStatusHideAll()
  {
    twitterSuccess.renderer.enabled = false;
    twitterError.renderer.enabled = false;
    
    facebookSuccess.renderer.enabled = false;
    facebookError.renderer.enabled = false;

    twitterLoading.renderer.enabled = false;
    facebookLoading.renderer.enabled = false;
 
        
    iTween.FadeTo(facebookButton, 1, 0f);
    facebookButton.renderer.collider.enabled = true;
    
    iTween.FadeTo(twitterButton, 1, 0f);
    twitterButton.renderer.collider.enabled = true;
  }
	
  private void TwitterSuccess()
  {
    twitterSuccess.renderer.enabled = true;
    twitterError.renderer.enabled = false;
    twitterLoading.renderer.enabled = false;
    // The button is faded to half opacity and its collider turned off, so it cannot be pressed
    // again until SocialStatusHideAll runs. The success sprite then fades out over one second.
    iTween.FadeTo(twitterButton, 0.5f, 0.5f);
    twitterButton.renderer.collider.enabled = false;
    iTween.FadeTo (twitterSuccess, 0f, 1.0f);
    screenShots.DeleteFile();
  }
	
  private void TwitterFailed()
  {
    twitterLoading.renderer.enabled = false;
    twitterSuccess.renderer.enabled = false;
    twitterError.renderer.enabled = true;
  }
  
  private void TwitterLoading()
  {
    // Only the loading object is null-checked. The success and error objects must be assigned.
    if(twitterLoading) {
      twitterLoading.renderer.enabled = true;
    }
    twitterSuccess.renderer.enabled = false;
    twitterError.renderer.enabled = false;
  }
	
  private void FacebookSuccess()
  {
    facebookSuccess.renderer.enabled = true;
    facebookError.renderer.enabled = false;
    facebookLoading.renderer.enabled = false;
    iTween.FadeTo(facebookButton, 0.5f, 0.5f);
    facebookButton.renderer.collider.enabled = false;
    iTween.FadeTo (facebookSuccess, 0f, 1.0f);
    screenShots.DeleteFile();
  }
	
  private void FacebookFailed()
  {
    facebookLoading.renderer.enabled = false;
    facebookSuccess.renderer.enabled = false;
    facebookError.renderer.enabled = true;
  }
	
  private void FacebookLoading()
  {
    if(facebookLoading) {
      facebookLoading.renderer.enabled = true;
    }
    facebookSuccess.renderer.enabled = false;
    facebookError.renderer.enabled = false;
  }

}
