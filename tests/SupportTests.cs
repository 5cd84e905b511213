/*
 * Tests the app's smaller support scripts one at a time, each in its own scene or in the loaded
 * app, stepping frames or sending messages and then checking Receiver lists, the log, drawn text,
 * camera values or files. Device.Install runs at the start of each test, and once per case in the
 * push test, so no log or platform setting carries over.
 */
using System.Collections.Generic;
using System.IO;
using System.Text;
using UnityEngine;
using Xunit;

public class SupportTests
{
	[Fact]
	public void BackKeyQuitsTheApp()
	{
		Device.Install();
		Device.Start();
		// A second of frames without the key must not quit.
		Host.Run(1);
		Assert.False(Host.quit);
		Host.Press(KeyCode.Escape);
		Host.Frame();
		Assert.True(Host.quit);
	}

	[Fact]
	public void TriggersAndCollisionsReachTheirTargets()
	{
		Device.Install();
		GameObject scene = Device.Scene(), target = Device.Child(scene, "target"), body = Device.Child(scene, "body");
		Receiver receiver = target.AddComponent<Receiver>();
		Collider other = Device.Child(scene, "other").AddComponent<Collider>();
		CollisionDetector detector = body.AddComponent<CollisionDetector>();
		// All three events go to one Receiver, so its list records them in order, each with the
		// name of the collider's object.
		detector.startTarget = detector.stayTarget = detector.exitTarget = target;
		detector.startCallback = "A";
		detector.stayCallback = "B";
		detector.exitCallback = "C";
		scene.SetActive(true);
		string[] kinds = { "Trigger", "Collision" }, events = { "Enter", "Stay", "Exit" };
		foreach (string kind in kinds)
			foreach (string e in events)
				body.SendMessage("On" + kind + e, kind == "Trigger" ? other : new Collision { collider = other }, SendMessageOptions.RequireReceiver);
		Assert.Equal(new[] { "A other", "B other", "C other", "A other", "B other", "C other" }, receiver.got);

		// A null start target and an empty stay callback must make Enter and Stay of both kinds
		// send nothing, so the count stays at 6.
		detector.startTarget = null;
		detector.stayCallback = "";
		foreach (string kind in kinds)
			foreach (string e in new[] { "Enter", "Stay" })
				body.SendMessage("On" + kind + e, kind == "Trigger" ? other : new Collision { collider = other }, SendMessageOptions.RequireReceiver);
		Assert.Equal(6, receiver.got.Count);
	}

	[Fact]
	public void VisibilityReachesTheReceiverWithTheObject()
	{
		Device.Install();
		GameObject scene = Device.Scene(), seen = Device.Child(scene, "seen");
		Receiver receiver = Device.Child(scene, "receiver").AddComponent<Receiver>();
		Renderer r = seen.AddComponent<Renderer>();
		VisibilityDetector detector = seen.AddComponent<VisibilityDetector>();
		detector.eventReceiver = receiver.gameObject;
		detector.eventCallbackVisible = "A";
		detector.eventCallbackInvisible = "B";
		scene.SetActive(true);
		// The first frame reports the enabled renderer as visible; after disabling it the next
		// frame reports it invisible.
		Host.Frame();
		r.enabled = false;
		Host.Frame();
		Assert.Equal(new[] { "A seen", "B seen" }, receiver.got);
	}

	[Fact]
	public void DebugTextIsDrawnUntilCleared()
	{
		Device.Install();
		Device.Start();
		DebugGUI debug = Device.Get<DebugGUI>("Debug");
		debug.Add("first");
		debug.Add("second");
		Host.Frame();
		// Each added text ends in a newline, and all of it is drawn as one block at 10,10 of size
		// 500.
		Assert.Contains((new Rect(10, 10, 500, 500), "first\nsecond\n"), Host.drawn);
		debug.Clear();
		Host.Frame();
		Assert.Contains((new Rect(10, 10, 500, 500), ""), Host.drawn);
	}

	[Fact]
	public void ViewportCameraFitsTheCorners()
	{
		Device.Install(width: 1000, height: 800);
		GameObject scene = Device.Scene(), topLeft = Device.Child(scene, "topLeft"), bottomRight = Device.Child(scene, "bottomRight");
		Device.Child(scene, "main").AddComponent<Camera>().orthographicSize = 4;
		topLeft.transform.position = new Vector3(-4, 2, 0);
		bottomRight.transform.position = new Vector3(0, -2, 0);
		UIViewport viewport = Device.Child(scene, "viewport").AddComponent<UIViewport>();
		viewport.topLeft = topLeft.transform;
		viewport.bottomRight = bottomRight.transform;
		viewport.fullSize = 3;
		scene.SetActive(true);
		Host.Frame();
		// On a 1000 by 800 screen with orthographic size 4 the view spans x from -5 to 5 and y
		// from -4 to 4. The corners at x -4 and 0 give 0.1 and width 0.4; y -2 and 2 give 0.25 and
		// height 0.5, and 3 times 0.5 gives the size 1.5.
		Assert.Equal(new Rect(0.1f, 0.25f, 0.4f, 0.5f), viewport.camera.rect);
		Assert.Equal(1.5f, viewport.camera.orthographicSize);
	}

	[Fact]
	public void PostSendsTheFormAndKeepsTheReply()
	{
		Device.Install();
		string form = null;
		string url = Device.Serve(r => { form = new StreamReader(r.InputStream).ReadToEnd(); return Encoding.UTF8.GetBytes("reply"); });
		GameObject scene = Device.Scene();
		PostURL post = Device.Child(scene, "post").AddComponent<PostURL>();
		post.url = url + "post";
		post.imagePath = "shot.png";
		scene.SetActive(true);
		post.PostMsg("hello there");
		// The response stays empty until the reply arrives.
		Assert.True(Host.Until(() => post.response != ""));
		Assert.Equal(url + "post/reply", post.response);
		// The form is url-encoded, with empty url and shorturl fields and the space in the text as
		// a plus.
		Assert.Equal("url=&shorturl=&text=hello+there&image=shot.png", form);

		post.url = Device.Serve(r => new byte[0], 500);
		post.response = "";
		post.Post();
		Assert.True(Host.Until(() => post.response != ""));
		// On failure the response holds the status line instead of a url.
		Assert.Equal("500 Internal Server Error", post.response);
	}

	[Fact]
	public void ScreenshotArrivesAFrameLaterAsAPngAndIsDeleted()
	{
		Device.Install();
		GameObject scene = Device.Scene();
		HiResScreenShots shots = Device.Child(scene, "shots").AddComponent<HiResScreenShots>();
		shots.resWidth = 40;
		shots.resHeight = 30;
		scene.SetActive(true);
		List<object> got = new List<object>();
		shots.TakeHiResShot((string path) => got.Add(path));
		shots.TakeHiResShot((byte[] png) => got.Add(png));
		// Nothing arrives after one frame; two more frames deliver the path and the bytes, in
		// request order.
		Host.Frame();
		Assert.Empty(got);
		Host.Frame();
		Host.Frame();
		string file = Host.root + "/Documents/tempScreenShot.png";
		Assert.Equal(2, got.Count);
		Assert.Equal(file, got[0]);
		Assert.Equal(File.ReadAllBytes(file), got[1]);
		// PngSize reads the width and height stored in the PNG header.
		Assert.Equal((40, 30), Device.PngSize(File.ReadAllBytes(file)));
		shots.DeleteFile();
		Assert.False(File.Exists(file));
	}

	[Fact]
	public void PushTakesThePlatformsCredentials()
	{
		// Each case gives the platform, the dev flag, the expected key and the expected plugin
		// call; only Android outside dev mode also sets the alias. The expected secret is the key
		// with "key" replaced by "secret".
		var cases = new[] {
			(RuntimePlatform.Android, false, "android-key", "setUrbanAirshipCredentials - appKey: android-key, alias: player"),
			(RuntimePlatform.MetroPlayerX86, false, "metro-key", "setUrbanAirshipCredentials - appKey: metro-key"),
			(RuntimePlatform.Android, true, "dev-key", "setUrbanAirshipCredentials - appKey: dev-key"),
		};
		foreach ((RuntimePlatform platform, bool dev, string key, string call) in cases)
		{
			Device.Install(platform);
			GameObject scene = App.Load();
			PushSetup push = Device.Get<PushSetup>("Support");
			push.devTest = dev;
			scene.SetActive(true);
			Host.Frame();
			Assert.Equal(key, push.appKey);
			Assert.Equal(key.Replace("key", "secret"), push.appSecret);
			Assert.Contains(call, Device.log);
		}
	}

	[Fact]
	public void EmptyErrorCountsAsConnected()
	{
		// Null and empty error strings both count as connected, and any status text counts as not
		// connected.
		Assert.True(Globals.IsConnected(null));
		Assert.True(Globals.IsConnected(""));
		Assert.False(Globals.IsConnected("404 Not Found"));
	}
}
