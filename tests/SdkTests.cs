/*
 * Drives the app SDK through its start call and checks what it reports about the device and what
 * it sends to the Android side. Each test reads the recorded Android calls through Calls, in the
 * order they were made, and compares their argument arrays. Some tests change the host's answers,
 * the screen size or the installer first, and then read the Native component's properties again.
 */
using System.Collections.Generic;
using System.Linq;
using MelreDor;
using UnityEngine;
using Xunit;

// The app SDK as the box game starts it (Facade.OnApplicationStart), answered by the host's Android stand-in.
public class SdkTests : BoxTest
{
	/// <summary>
	/// Runs the app start first and only then looks up the component on the object named Native, so
	/// each test works on the instance the start produced.
	/// </summary>
	static Native Start()
	{
		Facade.OnApplicationStart();
		return GameObject.Find("Native").GetComponent<Native>();
	}

	/// <summary>
	/// Keeps the recorded order of the calls, so Single() asserts exactly one matching call and
	/// Last() picks the newest.
	/// </summary>
	static object[][] Calls(string className, string method)
	{
		return EngineHost.AndroidCalls.Where(c => c.ClassName == className && c.Method == method).Select(c => c.Args).ToArray();
	}

	[Fact]
	public void B10_NativeGivesAppDeviceFactsPlaysSendsEventsAndDrivesTilesAndViews()
	{
		var native = Start();
		Assert.Equal(new[] { "com.example.characterbox", "GooglePlay", "1.4", "14", "en-US", "21", "Android" },
			new[] { native.BundleId, native.AppStoreName, native.BundleVersion, native.BundleVersionCode, native.Locale, native.OperatingSystemVersion, native.OperatingSystem });
		Assert.Equal(NorvoRa.Platform.GooglePlay, native.Platform);
		Assert.Equal("Character Box", native.AnalyticsName);
		Assert.Equal(DeviceAspectRatioType.Normal, native.AspectRatioType);
		Assert.Equal(new Rect(0, 0, 1280, 800), native.SafeAreaRect);
		Assert.Equal("device-1", native.MixpanelId);
		native.PlayIntroMovie("IntroMovie.mp4");
		// With the default answers the intro movie goes through the bridge, so nothing reaches
		// EngineHost.PlayedMovies; the test with the answers 16 and 21 checks the other route.
		Assert.Equal(new object[] { "IntroMovie.mp4" }, Calls(BoxExample.Bridge, "PlayIntroMovie").Single());
		Assert.Empty(EngineHost.PlayedMovies);
		native.MixpanelEvent("paint", new Dictionary<string, object> { { "part", "Head" } });
		// The properties reach Android as one JSON string, not as a dictionary.
		Assert.Equal(new object[] { "paint", "{\"part\":\"Head\"}" }, Calls(BoxExample.Mixpanel, "trackEventWithProperties").Single());
		native.MixpanelProperties = new Dictionary<string, object> { { "launches", 3 } };
		Assert.Equal(new object[] { "{\"launches\":3}" }, Calls(BoxExample.Mixpanel, "registerSuperProperties").Single());
		native.PlayMovie("Movies/Box.mp4", Color.white, 1.5f, VideoAspectMode.AspectFill, true);
		// Color.white is sent as its four channels 1, 1, 1, 1, followed by the duration 1.5,
		// AspectFill as the number 2, and the final flag.
		Assert.Equal(new object[] { "Movies/Box.mp4", 1f, 1f, 1f, 1f, 1.5f, 2, true }, Calls(BoxExample.Bridge, "PlayMovieAsView").Single());
		native.PreLoadSettingsTile();
		native.PreLoadPromoTile();
		Assert.True(native.SettingsTileReady && native.PromoTileReady && !native.ParentsWebViewReady);
		// The promo data is set before ShowGUI, so the TogglePromo call carries its image URL.
		Controller.Instance.Service.PromoData = new ServicePromoData { ImageUrl = "http://127.0.0.1/promo.png" };
		Facade.ShowGUI(true, true);
		Assert.True(native.isSettingsTileVisible && native.isParentsTileVisible && native.isPromoTileVisible);
		Assert.Equal(new object[] { true, "http://127.0.0.1/promo.png" }, Calls(BoxExample.Bridge, "TogglePromo").Single());
		Facade.HideGUI(true);
		Assert.False(native.isSettingsTileVisible || native.isParentsTileVisible || native.isPromoTileVisible);
		// Showing and hiding each send TogglePromo, so Last() takes the hide call, which has false
		// and an empty URL.
		Assert.Equal(new object[] { false, "" }, Calls(BoxExample.Bridge, "TogglePromo").Last());
		native.ShowSettings("{}");
		Assert.Equal(new object[] { "{}", Version.Current, "", "", "16/28", "box" }, Calls(BoxExample.Bridge, "ShowSettings").Single());
		native.OpenParentsWebView("http://127.0.0.1/for-parents/box");
		// Index 1 of the bridge call is the name Android calls back when the view appears.
		Assert.Equal("InvokeOnParentsWebViewWillAppear", Calls(BoxExample.Bridge, "OpenWebView").Single()[1]);
		var apps = native.CheckAppsAvailability(new List<App> { new App { BundleId = "com.example.paint" } });
		Assert.True(apps.Single().Installed && apps[0].BundleId == "com.example.paint");
		// The app list is passed to Android as a JSON array in the second argument.
		Assert.StartsWith("[{\"BundleId\":\"com.example.paint\"", (string)Calls(BoxExample.DeviceInfo, "getInstalledAppsWithPackageNames").Single()[1]);
		Assert.Empty(EngineHost.Exceptions);
	}

	[Fact]
	public void Sdk_IntroMovieBelowLevel17GoesToTheUnityPlayer()
	{
		BoxExample.AndroidAnswers(16, 21);
		// With these answers the movie plays through the engine's own player, and the bridge
		// receives no call.
		Start().PlayIntroMovie("IntroMovie_mid.mp4");
		Assert.Equal(new[] { "IntroMovie_mid.mp4" }, EngineHost.PlayedMovies);
		Assert.Empty(Calls(BoxExample.Bridge, "PlayIntroMovie"));
	}

	[Fact]
	public void Sdk_AppStoreNameMapsTheTwoKnownInstallersOnly()
	{
		var native = Start();
		var names = new List<string>();
		// The null installer checks that a missing answer gives a null name.
		foreach (string installer in new[] { "com.amazon.venezia", "com.sec.android.app.samsungapps", null })
		{
			EngineHost.SetAndroidAnswer(BoxExample.DeviceInfo, "getAppStoreName", installer);
			names.Add(native.AppStoreName);
		}
		// Only the Amazon installer gets a store name; the Samsung package name comes back
		// unchanged.
		Assert.Equal(new[] { "Amazon", "com.sec.android.app.samsungapps", null }, names);
	}

	[Fact]
	public void Sdk_AspectRatioTypeByShortOverLongSide()
	{
		var native = Start();
		var types = new List<DeviceAspectRatioType>();
		// Each row holds width, height and a Unity ScreenOrientation value (1 Portrait, 2
		// PortraitUpsideDown, 3 LandscapeLeft). A short-to-long ratio of 1080/2400 = 0.45 gives
		// ExtraTall or ExtraWide, depending on the orientation, while 1000/2000 = 0.5 and
		// 1536/2048 = 0.75 both give Normal.
		foreach (var screen in new[] { new[] { 1080, 2400, 1 }, new[] { 1080, 2400, 2 }, new[] { 2400, 1080, 3 }, new[] { 1000, 2000, 1 }, new[] { 2048, 1536, 3 } })
		{
			Screen.width = screen[0]; Screen.height = screen[1]; Screen.orientation = (ScreenOrientation)screen[2];
			types.Add(native.AspectRatioType);
		}
		Assert.Equal(new[] { DeviceAspectRatioType.ExtraTall, DeviceAspectRatioType.ExtraTall, DeviceAspectRatioType.ExtraWide, DeviceAspectRatioType.Normal, DeviceAspectRatioType.Normal }, types);
	}

	[Fact]
	public void Sdk_WebViewsBelowOs19UseThePluginViewsAndTheNativeViewAlwaysTheBridge()
	{
		BoxExample.AndroidAnswers(21, 18);
		var native = Start();
		native.OpenParentsWebView("http://127.0.0.1/for-parents/box");
		native.OpenWebView("http://127.0.0.1/promo");
		native.OpenNativeWebView("http://127.0.0.1/page");
		// With these answers the parents and promo views each build a plugin view with their own
		// name and show their URL there.
		Assert.Equal(new[] { "parentsDialogFragment", "promoDialogFragment" }, Calls("com.draletra.xwalk.WebView", "<init>").Select(a => a[0]));
		Assert.Equal(new[] { "http://127.0.0.1/for-parents/box", "http://127.0.0.1/promo" }, Calls("com.draletra.xwalk.WebView", "display").Select(a => a[0]));
		// The native web view still goes through the bridge and passes its appear and disappear
		// callback names.
		Assert.Equal(new object[] { "http://127.0.0.1/page", "InvokeOnWebViewWillAppear", "InvokeOnWebViewDidDisappear", false, true, true },
			Calls(BoxExample.Bridge, "OpenWebView").Single());
	}

	// Android calls the names it was handed back on the "Native" object with one string, as UnitySendMessage does.
	[Fact]
	public void Sdk_WebViewAppearAndDisappearCallbacksSetAndClearTheirFlags()
	{
		var native = Start();
		native.OpenParentsWebView("http://127.0.0.1/for-parents/box");
		native.OpenWebView("http://127.0.0.1/promo");
		native.OpenNativeWebView("http://127.0.0.1/page");
		var seen = new List<string>();
		// The calls arrive in the order parents, promo, native; index 1 holds the appear name and
		// index 2 the disappear name.
		foreach (object[] call in Calls(BoxExample.Bridge, "OpenWebView"))
			foreach (int name in new[] { 1, 2 })
			{
				GameObject.Find("Native").SendMessage((string)call[name], "");
				seen.Add(native.isParentsWebViewVisible + " " + native.isPromoWebViewVisible + " " + native.isWebViewVisible);
			}
		// Each appear sets only its own view's flag, and the matching disappear clears it again.
		Assert.Equal(new[] { "True False False", "False False False", "False True False", "False False False", "False False True", "False False False" }, seen);
	}

	[Fact]
	public void Sdk_MixpanelEventWithoutPropertiesSendsOnlyTheName()
	{
		var native = Start();
		// A null dictionary and an empty one both fall back to trackEvent, which gets only the
		// name.
		native.MixpanelEvent("start", null);
		native.MixpanelEvent("menu", new Dictionary<string, object>());
		Assert.Equal(new[] { "start", "menu" }, Calls(BoxExample.Mixpanel, "trackEvent").Select(a => (string)a[0]));
		Assert.Empty(Calls(BoxExample.Mixpanel, "trackEventWithProperties"));
	}
}
