/*
 * Drives the share panel of the loaded app by sending its post messages, then waits with
 * Host.Until on the log or on the loading, success and error renderers. Each test logs the
 * networks out first, so a login dialog must appear in the log before posting. The log lines of
 * the Facebook and Twitter plugins are what show which text, image or link was posted.
 */
using System.IO;
using System.Linq;
using System.Text;
using UnityEngine;
using Xunit;

public class ShareTests
{
	[Fact]
	public void FacebookImagePostLogsInGetsPublishingAndPostsTheScreenshot()
	{
		Device.Install();
		FacebookAndroid.logout();
		GameObject scene = App.Load();
		ShareManagerAll share = Device.Get<ShareManagerAll>("SharePanel");
		// A small capture keeps the posted image small.
		share.screenShots.resWidth = 20;
		share.screenShots.resHeight = 10;
		scene.SetActive(true);
		Host.Frame();
		share.gameObject.Send("PostImageToFacebookExternal");
		Assert.True(share.facebookLoading.renderer.enabled);
		Assert.True(Host.Until(() => share.facebookSuccess.renderer.enabled));
		Assert.Contains("Facebook: login dialog", Device.log);
		Assert.Contains("Facebook: asks for publish_actions, publish_stream", Device.log);
		// The post line gives the image's byte count, then the message and the share url.
		Assert.Contains(Device.log, l => l.StartsWith("Facebook: posted image of ") && l.EndsWith(" bytes: " + share.msgLabel.text + " " + share.url));
		Assert.False(share.facebookLoading.renderer.enabled || share.facebookButton.collider.enabled);
		// Half a second later the button is expected at half alpha, and the temporary screenshot
		// has been removed.
		Host.Run(0.5f);
		Assert.Equal(0.5f, share.facebookButton.renderer.material.color.a, 4);
		Assert.False(File.Exists(Host.root + "/Documents/tempScreenShot.png"));
	}

	[Fact]
	public void TwitterPostFitsTheStatusAndShowsTheResult()
	{
		Device.Install();
		TwitterAndroid.logout();
		GameObject scene = App.Load();
		ShareManagerAll share = Device.Get<ShareManagerAll>("SharePanel");
		// The local server answers each request with the next path, s/1 then s/2, so the link
		// shows which request it came from.
		int links = 0;
		share.postURL.url = Device.Serve(r => Encoding.UTF8.GetBytes("s/" + ++links)) + "post";
		scene.SetActive(true);
		Host.Frame();
		share.msgLabel.text = "A short one";
		share.gameObject.Send("PostImageToTwitterExternal");
		Assert.True(Host.Until(() => share.twitterSuccess.renderer.enabled));
		Assert.Contains("Twitter: login dialog", Device.log);
		// A short message goes out with the app's fixed link.
		Assert.Contains("Twitter: posted " + share.twitSign + " A short one... http://twit.mx", Device.log);

		// At 150 characters the message can't fit, so the status is cut to end in "x... " plus a
		// link from the server, and stays within 140 characters.
		share.msgLabel.text = new string('x', 150);
		share.gameObject.Send("PostImageToTwitterExternal");
		Assert.True(share.twitterLoading.renderer.enabled);
		Assert.True(Host.Until(() => Device.log.Any(l => l.StartsWith("Twitter: posted " + share.twitSign + " xx"))));
		// Substring(16) drops the "Twitter: posted " prefix, which is 16 characters long.
		string status = Device.log.Last(l => l.StartsWith("Twitter: posted ")).Substring(16);
		Assert.StartsWith(share.twitSign + " xxx", status);
		Assert.EndsWith("x... " + share.postURL.url + "/s/1", status);
		Assert.True(status.Length <= 140);
		Host.Frame();
		Assert.False(share.twitterLoading.renderer.enabled);

		// The same message again gets a new link, and a short one the app's link again.
		share.gameObject.Send("PostImageToTwitterExternal");
		Assert.True(Host.Until(() => Device.log.Any(l => l.EndsWith("x... " + share.postURL.url + "/s/2"))));
		share.msgLabel.text = "A short one";
		share.gameObject.Send("PostImageToTwitterExternal");
		Assert.True(Host.Until(() => Device.log.Count(l => l == "Twitter: posted " + share.twitSign + " A short one... http://twit.mx") == 2));
		// This third post repeats the short message right after itself and must show the error
		// instead.
		share.gameObject.Send("PostImageToTwitterExternal");
		Assert.True(Host.Until(() => share.twitterError.renderer.enabled));

		// With the server answering 500, the long status falls back to the app's fixed link.
		share.postURL.url = Device.Serve(r => new byte[0], 500);
		share.msgLabel.text = new string('z', 150);
		share.gameObject.Send("PostImageToTwitterExternal");
		Assert.True(Host.Until(() => Device.log.Any(l => l.StartsWith("Twitter: posted " + share.twitSign + " zz"))));
		Assert.EndsWith("z... http://twit.mx", Device.log.Last(l => l.StartsWith("Twitter: posted ")));

		// In the editor the status is the bare message, without sign or link.
		Application.isEditor = true;
		share.msgLabel.text = "From the editor";
		share.gameObject.Send("PostImageToTwitterExternal");
		Assert.True(Host.Until(() => Device.log.Contains("Twitter: posted From the editor")));
	}

	[Fact]
	public void MenuShareSignsInPostsTheMessageAndAlerts()
	{
		Device.Install();
		TwitterAndroid.logout();
		FacebookAndroid.logout();
		Device.Start();
		GameObject menu = Device.Get("Menu");
		string message = Device.Get<GameManager>("Menu").message;
		foreach (string network in new[] { "Twitter", "Facebook" })
		{
			menu.Send("Share" + network);
			Assert.True(Host.Until(() => Device.log.Contains("Alert: " + network + ": Your status has successfully been sent. [OK]")));
			Assert.Contains(network + ": login dialog", Device.log);
			Assert.Contains(network + ": posted " + message, Device.log);
		}
		// An empty message makes the Facebook share end in the error alert.
		Device.Get<GameManager>("Menu").message = "";
		menu.Send("ShareFacebook");
		Assert.True(Host.Until(() => Device.log.Contains("Alert: Facebook: An error occurred during the operation, please retry later. [OK]")));
	}
}
