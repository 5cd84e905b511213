// Stand-in for the Prime31 plugins on Android (Etcetera, Facebook, Twitter): plain alert and sign-in
// stand-ins, not the services. What they would show goes to the log, and they answer on a later
// frame. A login dialog signs the player in; a post needs a session, a Facebook image the publish
// permissions, and an empty status is refused.
using System;
using System.Collections.Generic;
using UnityEngine;

public class EtceteraManager : MonoBehaviour { }
public class EtceteraAndroidManager : MonoBehaviour { }

public static class EtceteraAndroid
{
	public static void showAlert (string title, string message, string positiveButton)
	{
		Debug.Log("Alert: " + title + ": " + message + " [" + positiveButton + "]");
	}
}

public static class FacebookManager
{
	public static Action sessionOpenedEvent;
	public static Action<string> loginFailedEvent;
	public static Action reauthorizationSucceededEvent;
}

public static class FacebookAndroid
{
	static List<object> permissions;

	public static void login ()
	{
		Debug.Log("Facebook: login dialog");
		Host.Later(() => {
			permissions = new List<object> { "public_profile" };
			if (FacebookManager.sessionOpenedEvent != null) FacebookManager.sessionOpenedEvent();
		});
	}
	public static void logout () { permissions = null; }
	public static bool isSessionValid () { return permissions != null; }
	public static List<object> getSessionPermissions () { return permissions ?? new List<object>(); }

	public static void reauthorizeWithPublishPermissions (string[] publishPermissions)
	{
		Debug.Log("Facebook: asks for " + string.Join(", ", publishPermissions));
		Host.Later(() => {
			if (permissions == null) return;
			permissions.AddRange(publishPermissions);
			if (FacebookManager.reauthorizationSucceededEvent != null) FacebookManager.reauthorizationSucceededEvent();
		});
	}
}

namespace Prime31
{
	public enum HTTPVerb { GET }

	public class Facebook
	{
		public static readonly Facebook instance = new Facebook();

		public void graphRequest (string graphPath, HTTPVerb httpMethod, Action<string, object> completionHandler)
		{
			// graphPath and httpMethod are ignored, and the handler gets no result, where the
			// plugin sends the request to the Graph API and passes back its answer.
			Answer(null, null, completionHandler);
		}

		public void postImage (byte[] image, string caption, Action<string, object> completionHandler)
		{
			bool publish = FacebookAndroid.getSessionPermissions().Contains("publish_actions");
			Answer(publish ? null : "Publish permissions required", "image of " + image.Length + " bytes: " + caption, completionHandler);
		}

		public void postMessage (string message, Action<string, object> completionHandler)
		{
			Answer(string.IsNullOrEmpty(message) ? "Empty status" : null, message, completionHandler);
		}

		static void Answer (string error, string post, Action<string, object> completionHandler)
		{
			if (!FacebookAndroid.isSessionValid()) error = "No session";
			if (error == null && post != null) Debug.Log("Facebook: posted " + post);
			Host.Later(() => completionHandler(error, error == null ? "ok" : null));
		}
	}
}

public static class TwitterManager
{
	public static Action<string> loginSucceededEvent;
	public static Action<string> loginFailedEvent;
	public static Action<object> requestDidFinishEvent;
	public static Action<string> requestDidFailEvent;
}

public static class TwitterAndroid
{
	static bool loggedIn;
	static string lastStatus;

	public static bool isLoggedIn () { return loggedIn; }
	public static void logout () { loggedIn = false; lastStatus = null; }

	public static void showLoginDialog ()
	{
		Debug.Log("Twitter: login dialog");
		Host.Later(() => {
			loggedIn = true;
			if (TwitterManager.loginSucceededEvent != null) TwitterManager.loginSucceededEvent("player");
		});
	}

	// Refused as the service refuses it: without a login, empty, over 140 characters, or the same
	// as the last one.
	public static void postStatusUpdate (string status)
	{
		string error = !loggedIn ? "Not logged in" : string.IsNullOrEmpty(status) ? "Empty status"
			: status.Length > 140 ? "Status over 140 characters" : status == lastStatus ? "Status is a duplicate" : null;
		if (error == null)
		{
			lastStatus = status;
			Debug.Log("Twitter: posted " + status);
		}
		Host.Later(() => {
			if (error == null) { if (TwitterManager.requestDidFinishEvent != null) TwitterManager.requestDidFinishEvent(status); }
			else if (TwitterManager.requestDidFailEvent != null) TwitterManager.requestDidFailEvent(error);
		});
	}
}
