// The start: does the engine's part of starting the app. It builds the app's main screen as the
// engine loads a scene (objects inactive, fields set as the inspector would, then activated) and
// runs the frames, taking the device's input from standard input, a line at a time:
//   tap X Y | click NAME [METHOD] | back | wait SECONDS
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using UnityEngine;

public static class App
{
	// The scene's objects by name, and the objects whose button the scene wires to a method.
	public static Dictionary<string, GameObject> objects = new Dictionary<string, GameObject>();
	/// <summary>
	/// Maps the name of a clickable object to the object and method that a click on it reaches:
	/// "click HouseAd" sends OpenLink to HouseAd. A name with no entry gets OnClick sent to itself.
	/// </summary>
	static Dictionary<string, string[]> buttons = new Dictionary<string, string[]>();
	/// <summary>
	/// Root of what Load builds; Add puts each new top-level object under it, so Load sets it
	/// before its first Add.
	/// </summary>
	static GameObject scene;

	public static void Main(string[] args)
	{
		// Set before any script wakes, so scripts that branch on the platform take the Android
		// path; iPad.isiPad, for one, is then false.
		Application.platform = RuntimePlatform.Android;
		// A first argument, when given, replaces the default folder under the system's temp path.
		Host.Launch(args.Length > 0 ? args[0] : Path.Combine(Path.GetTempPath(), "days-calculator"));
		Application.RegisterLogCallback((condition, stackTrace, type) => Console.WriteLine("log: " + condition));
		// Load hands back the scene inactive with every field set, and activating it here wakes
		// all its scripts together, so no Awake or OnEnable sees a field still unset.
		Load().SetActive(true);
		// One second of frames runs, and the screen is printed, before any input is read.
		Input("wait 1");
		// Ends at the end of standard input or once the app has quit, and PlayerPrefs are saved
		// either way.
		for (string line; !Host.quit && (line = Console.ReadLine()) != null;) Input(line);
		PlayerPrefs.Save();
	}

	// The main screen, still inactive.
	public static GameObject Load()
	{
		// Clearing both maps lets Load run again, so names only reach the new scene's objects.
		objects.Clear();
		buttons.Clear();
		scene = new GameObject("Scene");
		scene.SetActive(false);

		// Several components share one object, such as Support, because Add reuses an object
		// already made under that name instead of making a second.
		EtceteraSupportManager support = Add<EtceteraSupportManager>("Support");
		Add<NookAndroidQuit>("Support");
		Add<FlurrySetup>("Support");
		PushSetup push = Add<PushSetup>("Support");
		push.devPush = new PushSetup.Push { appKey = "dev-key", appSecret = "dev-secret" };
		push.AndroidPush = new PushSetup.Push { appKey = "android-key", appSecret = "android-secret", alias = "player" };
		push.MetroPush = new PushSetup.Push { appKey = "metro-key", appSecret = "metro-secret" };
		support.etceteraIOS = Add<EtceteraManager>("EtceteraIOS");
		support.etceteraAndroid = Add<EtceteraAndroidManager>("Support");
		support.adManagerIOS = Add<AdManagerIOS>("AdManagerIOS");
		support.adManagerAndroid = Add<AdManagerAndroid>("Support");
		support.adManagerAndroid.duration = 10;
		support.adManagerAndroid.interval = 20;
		support.shareManagerAndroid = Add<ShareManagerAndroid>("Support");
		AdvertManagerAll adverts = Add<AdvertManagerAll>("Adverts");
		adverts.adManagerIOS = support.adManagerIOS;
		adverts.adManagerAndroid = support.adManagerAndroid;
		Add<DebugGUI>("Debug");

		// The calculator and its calendar; the setting and its checkbox.
		CalcManager calc = Add<CalcManager>("Calculator");
		// Calendar is made under Calculator here, so it is already in objects when CalendarOpen is
		// given it below.
		calc.calendarPrefab = Add<CalendarPrefab>("Calendar", "Calculator");
		Add<CalendarIOS>("Calendar");
		Add<CalendarOpen>("CalendarButton", "Calculator").calendarObject = objects["Calendar"];
		// A click on the calendar button sends Toggle to the button itself.
		buttons["CalendarButton"] = new[] { "CalendarButton", "Toggle" };
		// TextMeshManager requires a TextMesh, which AddComponent puts on first, so Input can
		// print each of these as a text line.
		calc.textMeshHeader = Add<TextMeshManager>("Header", "Calculator");
		calc.textMeshBgHeader = Add<TextMeshManager>("HeaderBg", "Calculator");
		calc.textMesh = Add<TextMeshManager>("Today", "Calculator");
		calc.textMeshBg = Add<TextMeshManager>("TodayBg", "Calculator");
		calc.textMeshEntry = Add<TextMeshManager>("Entry", "Calculator");
		calc.textMeshBgEntry = Add<TextMeshManager>("EntryBg", "Calculator");
		calc.textMeshResult = Add<TextMeshManager>("Days", "Calculator");
		calc.textMeshBgResult = Add<TextMeshManager>("DaysBg", "Calculator");
		calc.textYearsResult = Add<TextMeshManager>("Years", "Calculator");
		calc.textYearsBgResult = Add<TextMeshManager>("YearsBg", "Calculator");
		ItemsController settings = Add<ItemsController>("Settings");
		settings.calculator = objects["Calculator"];
		settings.checkbox = Add<UICheckbox>("Checkbox");
		// The checkbox sends Switch to Settings, with its checked state, each time that state is
		// set.
		settings.checkbox.eventReceiver = objects["Settings"];
		settings.checkbox.functionName = "Switch";
		Add<UILabel>("Title");
		Add<AddText>("Title").text = "Days since";

		// The house ads and the downloaded banner.
		AdsCustom house = Add<AdsCustom>("HouseAd", null, true);
		house.adManagerAndroid = support.adManagerAndroid;
		house.adMobPluginManager = Add<AdMobPluginManager>("AdMob");
		house.adsObjects = new AdsCustom.AdsObjects[3];
		// Three ads, each with its own link ending in its index (app0 to app2) and two textures,
		// 64 by 4 and 128 by 8.
		for (int i = 0; i < house.adsObjects.Length; ++i)
			house.adsObjects[i] = new AdsCustom.AdsObjects { link = "market://details?id=app" + i, textureIPhone = new Texture2D(64, 4), texturesIPad = new Texture2D(128, 8) };
		buttons["HouseAd"] = new[] { "HouseAd", "OpenLink" };
		AdsCustomDownload download = Add<AdsCustomDownload>("DownloadAd", null, true);
		// The AD_URL environment variable, when set, replaces the default download address;
		// POST_URL does the same below for the post address.
		download.url_android = Environment.GetEnvironmentVariable("AD_URL") ?? "http://127.0.0.1:9/ad.png";
		download.adsOffWhenNotfound = true;

		// The share panel and the menu's share.
		ShareManagerAll share = Add<ShareManagerAll>("SharePanel");
		share.msgLabel = Add<UILabel>("ShareText");
		share.msgLabel.text = "Counting the days since the date I picked.";
		// Collider is asked for as the component, so Add leaves out the extra collider, and each
		// of these objects has a renderer and a single collider.
		share.facebookButton = Add<Collider>("FacebookButton", null, true).gameObject;
		share.twitterButton = Add<Collider>("TwitterButton", null, true).gameObject;
		share.facebookLoading = Add<Collider>("FacebookLoading", null, true).gameObject;
		share.twitterLoading = Add<Collider>("TwitterLoading", null, true).gameObject;
		share.facebookError = Add<Collider>("FacebookError", null, true).gameObject;
		share.twitterError = Add<Collider>("TwitterError", null, true).gameObject;
		share.facebookSuccess = Add<Collider>("FacebookSuccess", null, true).gameObject;
		share.twitterSuccess = Add<Collider>("TwitterSuccess", null, true).gameObject;
		share.screenShots = Add<HiResScreenShots>("SharePanel");
		share.postURL = Add<PostURL>("SharePanel");
		share.postURL.url = Environment.GetEnvironmentVariable("POST_URL") ?? "http://127.0.0.1:8080/post";
		buttons["FacebookButton"] = new[] { "SharePanel", "PostImageToFacebookExternal" };
		buttons["TwitterButton"] = new[] { "SharePanel", "PostImageToTwitterExternal" };
		Add<GameManager>("Menu").message = "I count my days with the calculator.";
		// The GameManager added to Menu just above is the one MainShare gets.
		Add<MainShare>("Menu").gameManager = objects["Menu"].GetComponent<GameManager>();
		return scene;
	}

	// Adds the component to the object of that name, made under parent (or the scene) where it is
	// new; seen, it gets a renderer and a collider first.
	static T Add<T>(string name, string parent = null, bool seen = false) where T : Component
	{
		GameObject o;
		// An existing name is reused as it stands, and parent is only used when the object is new;
		// a parent name not yet in objects throws.
		if (!objects.TryGetValue(name, out o))
		{
			objects[name] = o = new GameObject(name);
			o.transform.parent = parent == null ? scene.transform : objects[parent].transform;
		}
		if (seen)
		{
			o.AddComponent<Renderer>();
			// Without this check, a Collider request would give the object two colliders.
			if (typeof(T) != typeof(Collider)) o.AddComponent<Collider>();
		}
		// The scene is inactive while Load runs, so the new component doesn't wake yet.
		return o.AddComponent<T>();
	}

	// One line of the device's input, then a second of frames, then what the screen shows.
	public static void Input(string line)
	{
		// Runs of spaces count as one, and leading or trailing spaces are dropped.
		string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		// Every input but wait runs one second of frames.
		float seconds = 1;
		if (w.Length == 3 && w[0] == "tap") Host.Tap(float.Parse(w[1]), float.Parse(w[2]));
		else if (w.Length > 1 && w[0] == "click" && objects.ContainsKey(w[1]))
		{
			// Worked cases: "click Checkbox Switch" sends Switch to Checkbox, "click HouseAd"
			// finds OpenLink in buttons, and "click Checkbox" falls back to OnClick. Words past
			// the third are ignored, and an unknown name gives the usage line.
			string[] to = w.Length > 2 ? new[] { w[1], w[2] } : buttons.ContainsKey(w[1]) ? buttons[w[1]] : new[] { w[1], "OnClick" };
			// With no receiver, SendMessage logs an error, which the log callback set in Main
			// prints.
			objects[to[0]].SendMessage(to[1], null, SendMessageOptions.RequireReceiver);
		}
		else if (w.Length == 1 && w[0] == "back") Host.Press(KeyCode.Escape);
		else if (w.Length == 2 && w[0] == "wait") seconds = float.Parse(w[1]);
		else Console.WriteLine("input: tap X Y | click NAME [METHOD] | back | wait SECONDS");
		// Frames run until Time.time reaches the end or the app quits, sleeping 10 ms of real time
		// after each; the 0.001 s taken off keeps a time a hair short of the end from costing one
		// more frame.
		for (float end = Time.time + seconds - 0.001f; Time.time < end && !Host.quit; Thread.Sleep(10)) Host.Frame();
		if (Host.quit)
		{
			// Nothing more is printed after quit, and Main's loop stops on Host.quit.
			Console.WriteLine("quit");
			return;
		}
		// Each opened URL is printed once, then cleared.
		foreach (string url in Host.opened) Console.WriteLine("opened: " + url);
		Host.opened.Clear();
		// Destroyed objects compare as false and are skipped, as are inactive ones and those under
		// an inactive parent.
		foreach (GameObject o in objects.Values.Where(o => o && o.activeInHierarchy))
		{
			if (o.GetComponent<TextMesh>()) Console.WriteLine("text " + o.name + ": " + o.GetComponent<TextMesh>().text);
			if (o.GetComponent<UILabel>()) Console.WriteLine("label " + o.name + ": " + o.GetComponent<UILabel>().text);
			Renderer r = o.GetComponent<Renderer>();
			// The alpha is printed only when the material is faded below full.
			if (r && r.enabled) Console.WriteLine("shown " + o.name + (r.material.color.a < 1 ? " faded to " + r.material.color.a : ""));
		}
		// GUI drawn with empty or null text is left out.
		foreach ((Rect place, string text) in Host.drawn.Where(d => d.text != "" && d.text != null)) Console.WriteLine("gui " + place + ": " + text);
	}
}
