using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using UnityEngine;
using Xunit;

public class AdsTests
{
	/// <summary>
	/// Counts exact matches only, so a line logged repeatedly, for example once per banner attempt,
	/// can be checked by number.
	/// </summary>
	static int Count(string line) { return Device.log.Count(l => l == line); }

	[Fact]
	public void SupportKeepsOneInstallIdAndSetsTheAndroidManagersGoing()
	{
		Device.Install();
		GameObject scene = App.Load();
		// A second support manager is added on a child, so the first frame shows which one
		// survives: the component goes but its GameObject stays.
		GameObject second = Device.Child(scene, "Support2");
		second.AddComponent<EtceteraSupportManager>();
		scene.SetActive(true);
		Host.Frame();
		string guid = EtceteraSupportManager.instance.GUID;
		Assert.True(Guid.TryParse(guid, out _));
		Assert.Same(Device.Get<EtceteraSupportManager>("Support"), EtceteraSupportManager.instance);
		Assert.True(second && !second.GetComponent<EtceteraSupportManager>());
		Assert.False(Device.Get("EtceteraIOS") || Device.Get("AdManagerIOS"));
		Assert.Same(Device.Get<AdManagerAndroid>("Support"), AdManager.instance);

		// Launch saves PlayerPrefs before clearing every object and reads them back from the same
		// folder, so only what was saved carries the GUID into the next launch.
		Host.Launch(Host.root);
		Device.Start();
		Assert.Equal(guid, EtceteraSupportManager.instance.GUID);
	}

	[Fact]
	public void NetworkBannerIsHiddenAfterItsDurationAndShownAgainAfterTheInterval()
	{
		Device.Install();
		Device.Start();
		AdManagerAndroid ads = Device.Get<AdManagerAndroid>("Support");
		Host.Frame();
		Assert.True(ads.loaded);
		// At 0.05 s a frame, Run(9.9f) is about 198 frames, so the banner is still up just short
		// of ten seconds and gone after the next two frames; the later 19.9 s and 0.2 s runs
		// bracket when it comes back.
		Host.Run(9.9f);
		Assert.True(ads.displayed);
		Host.Run(0.1f);
		Assert.False(ads.displayed || ads.loaded);
		Assert.Equal(1, Count("MoPub: banner removed"));
		Host.Run(19.9f);
		Assert.False(ads.displayed);
		Assert.True(Device.Get<AdsCustom>("HouseAd").renderer.enabled);
		Host.Run(0.2f);
		Assert.True(ads.displayed);
		Assert.Equal(2, Count("MoPub: blank banner shown at BottomCenter"));

		// The removal count expected here is zero even though a removal was logged above, so each
		// install starts the log over.
		foreach (float duration in new[] { 10f, 0f })
		{
			Device.Install();
			GameObject scene = App.Load();
			ads = Device.Get<AdManagerAndroid>("Support");
			ads.AD_UNIT_ID = duration > 0 ? "" : ads.AD_UNIT_ID;
			ads.duration = duration;
			scene.SetActive(true);
			Host.Run(3);
			Assert.Equal(duration > 0 ? 1 : 0, Count("MoPub: no banner for an empty ad unit id"));
			Host.Run(60);
			// Twenty-one attempts in 3 + 60 s fit one attempt every 3 s, starting at the first
			// frame; with a duration of 0 no attempt is logged at all.
			Assert.Equal(duration > 0 ? 21 : 0, Count("MoPub: no banner for an empty ad unit id"));
			Assert.Equal(0, Count("MoPub: banner removed"));
			ads.AD_UNIT_ID = "unit";
			Host.Run(3);
			// After many retries, exactly one handler on the loaded event targets this manager, so
			// retrying does not subscribe again.
			Assert.Single(MoPubAndroidManager.onAdLoadedEvent.GetInvocationList(), d => d.Target == ads);
		}
	}

	[Fact]
	public void HouseAdsCycleAndOpenTheShownLinkWhileNoNetworkAdIsLoaded()
	{
		Device.Install(width: 1080, height: 1920);
		GameObject scene = App.Load();
		AdsCustom house = Device.Get<AdsCustom>("HouseAd");
		AdManagerAndroid network = Device.Get<AdManagerAndroid>("Support");
		network.AD_UNIT_ID = "";
		// With index 1 to be avoided, the textures go 0, 2, 0, changing every 0.15 s, which is
		// three frames.
		house.avoidIndex = 1;
		scene.SetActive(true);
		Host.Frame();
		Material m = house.renderer.material;
		Assert.Same(house.adsObjects[0].textureIPhone, m.mainTexture);
		// On a 1080 by 1920 screen, 34 / 1920 × 1080 gives an x scale of 19.125.
		Assert.Equal(34f / 1920 * 1080, house.transform.localScale.x, 4);
		Assert.Equal(12.5f, house.transform.localPosition.y);
		Host.Run(0.15f);
		Assert.Same(house.adsObjects[2].textureIPhone, m.mainTexture);
		Host.Run(0.15f);
		Assert.Same(house.adsObjects[0].textureIPhone, m.mainTexture);
		house.gameObject.Send("OpenLink");
		Assert.Equal(new[] { "market://details?id=app0" }, Host.opened);

		network.AD_UNIT_ID = "unit";
		Host.Run(3);
		Assert.True(network.loaded);
		Assert.False(house.renderer.enabled || house.collider.enabled);
		house.gameObject.Send("OpenLink");
		Assert.Single(Host.opened);

		// With no house ads at all, the link, the position and the frame must still go through
		// without a logged failure.
		Device.Install(width: 1080, height: 1920);
		scene = App.Load();
		house = Device.Get<AdsCustom>("HouseAd");
		house.adsObjects = new AdsCustom.AdsObjects[0];
		Device.Get<AdManagerAndroid>("Support").AD_UNIT_ID = "";
		scene.SetActive(true);
		Host.Frame();
		house.gameObject.Send("OpenLink");
		Assert.Equal(12.5f, house.transform.localPosition.y);
		Assert.False(Device.Failed());
		Assert.Empty(Host.opened);
	}

	[Fact]
	public void DownloadedBannerIsShownSavedAndReadBack()
	{
		Device.Install();
		byte[] png = new Texture2D(3, 2).EncodeToPNG();
		GameObject scene = App.Load();
		AdsCustomDownload download = Device.Get<AdsCustomDownload>("DownloadAd");
		download.url_android = Device.Serve(r => png) + "ad.png";
		scene.SetActive(true);
		// Until stops on success or after ten seconds of real time, which covers the real HTTP
		// fetch from the local server.
		Assert.True(Host.Until(() => download.renderer.material.mainTexture != null));
		Assert.Equal((3, 2), Device.PngSize(File.ReadAllBytes(Application.persistentDataPath + "/ad.png")));
		Assert.True(download.GetLocalImage("ad.png"));
		Assert.False(download.GetLocalImage("other.png"));

		foreach (bool off in new[] { true, false })
		{
			Device.Install();
			scene = App.Load();
			download = Device.Get<AdsCustomDownload>("DownloadAd");
			bool asked = false;
			download.url_android = Device.Serve(r => { asked = true; return Encoding.UTF8.GetBytes("no image"); });
			download.adsOffWhenNotfound = off;
			scene.SetActive(true);
			Assert.True(Host.Until(() => asked));
			// The server has seen the request, but the WWW task may not have finished; the pause
			// lets it complete before one more frame handles the answer.
			Thread.Sleep(500);
			Host.Frame();
			Assert.Equal(!off, download.renderer.enabled);
		}
	}

	[Fact]
	public void AnalyticsStartsASessionForEachKeyOfThePlatform()
	{
		// Each row gives the platform, the devTest flag, the Android key and the keys expected to
		// start sessions. Metro ARM starts both the w8arm and w8 keys, dev mode uses only the dev
		// key, and an empty Android key starts none.
		var cases = new[] {
			(RuntimePlatform.Android, false, "android", new[] { "android" }),
			(RuntimePlatform.MetroPlayerARM, false, "android", new[] { "w8arm", "w8" }),
			(RuntimePlatform.Android, true, "android", new[] { "dev" }),
			(RuntimePlatform.Android, false, "", new string[0]),
		};
		foreach ((RuntimePlatform platform, bool dev, string androidKey, string[] keys) in cases)
		{
			Device.Install(platform);
			GameObject scene = App.Load();
			FlurrySetup flurry = Device.Get<FlurrySetup>("Support");
			flurry.devTest = dev;
			flurry.keyDev = "dev";
			flurry.keyAndroid = androidKey;
			flurry.keyW8ARM = "w8arm";
			flurry.keyW8 = "w8";
			scene.SetActive(true);
			Host.Frame();
			Assert.Equal(keys.Select(k => "Flurry: session started with key " + k), Device.log.Where(l => l.StartsWith("Flurry: ")));
		}
	}
}
