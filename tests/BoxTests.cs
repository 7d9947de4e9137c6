using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

// The character-box game's tests start with its host's scenes registered (BoxExample) and put back the statics they touch.
public abstract class BoxTest : StandInTest, IDisposable
{
	/// <summary>
	/// Paint colour the paint tests choose with SetColorFromPaletteA and count back with
	/// BoxExample.Painted on each body part.
	/// </summary>
	protected static readonly Color32 Red = new Color32(230, 40, 40, 255);

	/// <summary>
	/// xUnit makes a new instance for every test, and the StandInTest constructor runs before this
	/// body, so each test starts with the default statics, random seed 7 and freshly registered
	/// scenes.
	/// </summary>
	protected BoxTest()
	{
		Defaults();
		UnityEngine.Random.InitState(7);
		BoxExample.Register();
	}

	/// <summary>
	/// Shared by the constructor and Dispose, so the screen, device, quality, game-state, menu,
	/// wheel, promo and parental-lock statics a test changes never leak into the next test,
	/// whatever order xUnit runs them in.
	/// </summary>
	static void Defaults()
	{
		// B4 relies on this size: its button anchor offset is expected to be 0.1 * 800 / 1280 =
		// 0.0625. Tests that need another screen set it before loading their scene.
		Screen.width = 1280; Screen.height = 800; Screen.orientation = ScreenOrientation.LandscapeLeft;
		// With 2048 MB a big screen gets anti-aliasing 2 in the intro, while the intro test shows
		// 188 MB gives 0; B8 lowers this to 100 before its game.
		SystemInfo.deviceModel = "Stand-in Device"; SystemInfo.graphicsMemorySize = 512; SystemInfo.systemMemorySize = 2048;
		QualitySettings.antiAliasing = 0;
		// Every test starts editing the character with no menu open, and MenuScene.activeScene
		// reads Menu until the game scene sets InGame, as B3 checks.
		Game.gameState = GameState.EditCharacter; Game.menuState = MenuState.None; MenuScene.activeScene = "Menu";
		AnimateBox.currAnim = "Box_Intro_WaveFinger";
		ColorSelectWheelMain.rotation = ColorSelectWheelMain.rotateSpeed = 0;
		ColorSelectWheelMain.isOpening = ColorSelectWheelMain.isClosing = false;
		MelreDor.Controller.Instance.Service.PromoData = null;
		ParentalLock.visible = false;
		// B9 points this variable at its own Assets folder; clearing it keeps that path from
		// reaching later tests.
		Environment.SetEnvironmentVariable("UNITY_DATA_PATH", null);
	}

	/// <summary>
	/// BoxTest lists IDisposable itself, so xUnit's call through the interface reaches this method
	/// rather than the base one; the base teardown runs first, then the statics go back to their
	/// defaults.
	/// </summary>
	public new void Dispose()
	{
		base.Dispose();
		Defaults();
	}

	// The game scene as LoadingScene opens it, run until the box has slid in.
	protected static void ToGame()
	{
		// Scene index 3 is GameScene, as the scene list in B3 shows; loading it by index goes to
		// the game without passing through the menu.
		Application.LoadLevel(3);
		// 3.5 seconds is past the slide-in: B4 sees the box still animating 7 frames in and
		// stopped 3.2 seconds later.
		EngineHost.RunSeconds(3.5f);
	}

	/// <summary>
	/// GameObject.Find gives null for a missing name, so this throws a NullReferenceException
	/// instead of returning null.
	/// </summary>
	protected static T Find<T>(string name) { return GameObject.Find(name).GetComponent<T>(); }

	/// <summary>
	/// An AnimationState is enabled while its clip plays, so this lists the clips now playing;
	/// several tests compare the array exactly, so any extra clip fails them.
	/// </summary>
	protected static string[] Playing(Animation anim)
	{
		return anim.Cast<AnimationState>().Where(s => s.enabled).Select(s => s.name).ToArray();
	}

	// Steps until the condition holds, noting each scene loaded on the way.
	protected static List<string> Scenes(Func<bool> done, int frames = 300)
	{
		// The list starts with the scene already loaded and gains a name only when the loaded
		// scene differs from the last one noted, so it records changes, not frames; it stops once
		// done holds or after frames steps.
		var scenes = new List<string> { Application.loadedLevelName };
		for (int i = 0; i < frames && !done(); i++)
		{
			EngineHost.Step();
			if (scenes.LastOrDefault() != Application.loadedLevelName)
				scenes.Add(Application.loadedLevelName);
		}
		return scenes;
	}

	protected static bool StepUntil(Func<bool> done, int frames)
	{
		for (int i = 0; i < frames && !done(); i++)
			EngineHost.Step();
		// done is checked once more after the loop, so the result tells whether the condition was
		// met within the frame budget, not merely that the loop ended.
		return done();
	}

	// A face part dragged out of its button in the face-part menu to start, then up onto the head.
	protected static GameObject PlaceStamp(string name, Vector3 start, float up = 0.1f)
	{
		// One touch through three points: down on the part's menu button, then to start, then up
		// by the given height, dropping the part there; the placed part is then looked up under
		// its own name, as B6 and B8 rely on.
		BoxExample.Touch(GameObject.Find("Button_" + name).transform.position, start, start + new Vector3(0, up, 0));
		return GameObject.Find(name);
	}

	protected static Texture PartTexture(string path, string property)
	{
		// The texture under a shader property of the part's material, such as _MainTex for paint
		// and _Current for stamps in the menu and save tests.
		return GameObject.Find(path).GetComponent<Renderer>().material.GetTexture(property);
	}
}

public class BoxTests : BoxTest
{
	[Fact]
	public void B1_IntroChoosesAntiAliasingStartsSdkPlaysMovieAndLoadsMenu()
	{
		// 2048 x 1536 with the default model and 2048 MB gives anti-aliasing 2, and a height of
		// 1536 is above the 1200 limit the movie test finds, so the full IntroMovie.mp4 is asked
		// for.
		Screen.width = 2048; Screen.height = 1536;
		Application.LoadLevel("IntroScene");
		// Three frames are enough for the intro to make the movie call and move on to MenuScene.
		EngineHost.Step(3);
		Assert.Equal(2, QualitySettings.antiAliasing);
		Assert.NotNull(GameObject.Find("Native").GetComponent<MelreDor.Native>());
		// The movie is asked for through the Android bridge class; the host records the call with
		// its arguments.
		Assert.Contains(EngineHost.AndroidCalls, c => c.ClassName == BoxExample.Bridge && c.Method == "PlayIntroMovie" && (string)c.Args[0] == "IntroMovie.mp4");
		Assert.Equal("MenuScene", Application.loadedLevelName);
		Assert.Empty(EngineHost.Exceptions);
	}

	[Fact]
	public void Intro_AntiAliasingOnlyOnBigScreensWithMemoryAndNotOnKindleHdx()
	{
		// Each case clears anti-aliasing and builds a scene holding only IntroScene, so a result
		// of 2 comes from that script alone under the given model, screen and memory.
		Func<string, int, int, int, int> aa = (model, width, height, memory) =>
		{
			SystemInfo.deviceModel = model; Screen.width = width; Screen.height = height; SystemInfo.systemMemorySize = memory;
			QualitySettings.antiAliasing = 0;
			EngineHost.Build(() => BoxExample.Obj("Intro").AddComponent<IntroScene>());
			return QualitySettings.antiAliasing;
		};
		// The first case gets 2 on an 800 x 1280 screen. The second keeps 2048 MB on a 2048 x 1536
		// screen, which gives 2 in B1, so its model alone brings 0; the third gets 0 from the 960
		// x 640 screen, the fourth from 188 MB.
		Assert.Equal(2, aa("Nexus 7", 800, 1280, 2048));
		Assert.Equal(0, aa("KFTT", 2048, 1536, 2048));
		Assert.Equal(0, aa("Nexus 7", 960, 640, 2048));
		Assert.Equal(0, aa("Nexus 7", 2048, 1536, 188));
	}

	[Fact]
	public void Intro_MovieByScreenHeightAndAmazonDevices()
	{
		Func<int, string, string> movie = (height, model) =>
		{
			// Reset drops the Android calls recorded so far, so Single sees only this load's movie
			// call; the scenes are then registered again before loading.
			EngineHost.Reset();
			BoxExample.Register();
			Screen.height = height; SystemInfo.deviceModel = model;
			Application.LoadLevel("IntroScene");
			EngineHost.Step(2);
			return (string)EngineHost.AndroidCalls.Single(c => c.Method == "PlayIntroMovie").Args[0];
		};
		// The limits traced: 800 gives the low movie, 1200 still the mid one, 1201 the full one;
		// the last model string gets the mid movie even at 1536.
		Assert.Equal("IntroMovie_low.mp4", movie(800, "Nexus"));
		Assert.Equal("IntroMovie_mid.mp4", movie(1200, "Nexus"));
		Assert.Equal("IntroMovie.mp4", movie(1201, "Nexus"));
		Assert.Equal("IntroMovie_mid.mp4", movie(1536, "Amazon KFSOWI"));
	}

	/// <summary>
	/// Preset id to the number of face parts its menu character wears; ids 101 to 103 are the other
	/// preset set B2 expects when its date check holds.
	/// </summary>
	static readonly Dictionary<int, int> PresetParts = new Dictionary<int, int> { { 1, 4 }, { 2, 5 }, { 3, 3 }, { 101, 4 }, { 102, 3 }, { 103, 4 } };

	// The preset id each menu character wears, checked over all six parts' paint and stamp textures, and its face parts.
	static int[] MenuCharacters()
	{
		// The id comes from the head paint texture name: a name such as Char101_Head_paint splits
		// to Char101, and Substring(4) leaves 101. Every part's paint and stamp textures must then
		// carry the same id, and the count of FaceStampPaint components under the rig must match
		// PresetParts.
		return Enumerable.Range(1, 3).Select(i =>
		{
			string rig = "friends_rig_low_" + i;
			string id = PartTexture(rig + "/GEO/LOW/Head_LOW", "_MainTex").name.Split('_')[0].Substring(4);
			foreach (string part in BoxExample.Parts)
			{
				Assert.Equal("Char" + id + "_" + part + "_paint", PartTexture(rig + "/GEO/LOW/" + part + "_LOW", "_MainTex").name);
				Assert.Equal("Char" + id + "_" + part + "_stamps", PartTexture(rig + "/GEO/LOW/" + part + "_LOW", "_Current").name);
			}
			Assert.Equal(PresetParts[int.Parse(id)], GameObject.Find(rig).GetComponentsInChildren<FaceStampPaint>().Length);
			// Ids come back in rig order 1 to 3, so a caller can check which rig wears which
			// preset.
			return int.Parse(id);
		}).ToArray();
	}

	[Fact]
	public void B2_MenuPlaysMusicAnimatesAndShowsThreePresetCharacters()
	{
		// Set before loading; the music-off test keeps 0 from the defaults and sees no camera
		// animation playing.
		QualitySettings.antiAliasing = 2;
		MelreDor.Facade.OnApplicationStart();
		Application.LoadLevel("MenuScene");
		EngineHost.Step();
		var cam = Camera.main.GetComponent<Animation>();
		Assert.True(cam.IsPlaying("cameraStartSlideDown"));
		Assert.True(GameObject.Find("Music").GetComponent<AudioSource>().isPlaying);
		Assert.Null(GameObject.Find("Anchor"));
		// Which presets appear follows the machine's current date, so this assertion checks a
		// different set late in the year; the ids are sorted because only the set is checked here,
		// not which rig wears which.
		bool christmas = DateTime.Now.Month == 12 && DateTime.Now.Day >= 24;
		Assert.Equal(christmas ? new[] { 101, 102, 103 } : new[] { 1, 2, 3 }, MenuCharacters().OrderBy(id => id));
		EngineHost.RunSeconds(1.5f);
		Assert.True(cam.IsPlaying("cameraStartIdle"));
		Assert.True(GameObject.Find("Anchor").GetComponent<Animation>().isPlaying);
		// After 1.5 seconds the idle pool has lost at least three entries and each rig carries a
		// state named after one of the original idles.
		Assert.True(LoadCharacter_StartMenu.idleAnimations.Count <= LoadCharacter_StartMenu.orgIdleAnimations.Count - 3);
		var idles = LoadCharacter_StartMenu.orgIdleAnimations.Select(a => a.anim3D).ToList();
		for (int i = 1; i <= 3; i++)
			Assert.Contains(GameObject.Find("friends_rig_low_" + i).GetComponent<Animation>().Cast<AnimationState>(), s => idles.Contains(s.name));
		EngineHost.RunSeconds(0.6f);
		Assert.True(GameObject.Find("PlayButtonBackground").GetComponent<Animation>().isPlaying);
		var native = GameObject.Find("Native").GetComponent<MelreDor.Native>();
		// The settings tile is still hidden 2.1 seconds in, and both tiles show two seconds later.
		Assert.False(native.isSettingsTileVisible);
		EngineHost.RunSeconds(2f);
		Assert.True(native.isSettingsTileVisible && native.isParentsTileVisible);
		// After the hidden button message the rigs wear presets 1, 2 and 3 in rig order, whatever
		// the date.
		Camera.main.SendMessage("HiddenButtonClicked");
		Assert.Equal(new[] { 1, 2, 3 }, MenuCharacters());
		Assert.Empty(EngineHost.Exceptions);
	}

	[Fact]
	public void Menu_EscapeQuitsUnlessTheParentalLockShows()
	{
		Application.LoadLevel("MenuScene");
		EngineHost.Step();
		// A press and a release over two frames; with the parental lock visible the same key does
		// not quit.
		Action escape = () => { EngineHost.SetKey(KeyCode.Escape, true); EngineHost.Step(); EngineHost.SetKey(KeyCode.Escape, false); EngineHost.Step(); };
		ParentalLock.visible = true;
		escape();
		Assert.False(EngineHost.QuitRequested);
		ParentalLock.visible = false;
		escape();
		Assert.True(EngineHost.QuitRequested);
	}

	[Fact]
	public void Menu_MusicSettingOffAndNoAntiAliasingSkipTheMusicAndCameraIdle()
	{
		// Music off is stored before the menu loads; the source then stays silent with volume 0.
		PlayerPrefs.SetInt("music_enabled", 0);
		Application.LoadLevel("MenuScene");
		EngineHost.RunSeconds(1.5f);
		var music = GameObject.Find("Music").GetComponent<AudioSource>();
		Assert.False(music.isPlaying);
		Assert.Equal(0, music.volume);
		Assert.Empty(Playing(Camera.main.GetComponent<Animation>()));
		Assert.True(GameObject.Find("Anchor").GetComponent<Animation>().isPlaying);
	}

	[Fact]
	public void B3_PlayFadesToWhiteGoesThroughTheLoaderToTheGameAndBack()
	{
		Application.LoadLevel("MenuScene");
		EngineHost.RunSeconds(1.2f);
		var play = GameObject.Find("PlayButton");
		// The play message disarms the button at once: its scale effect and collider are removed
		// and its message script is disabled.
		Camera.main.SendMessage("ButtonPlay", play);
		Assert.Null(play.GetComponent<UIButtonScale>());
		Assert.Null(play.GetComponent<Collider>());
		Assert.False(play.GetComponent<UIButtonMessage>().enabled);
		var white = GameObject.Find("WhitePlane").GetComponent<Renderer>();
		float camX = 0, alpha = 0, bgX = 1;
		Vector3 scale = Vector3.one;
		// Samples the camera, background, fade plane and button on every menu frame and stops at
		// the first frame in another scene, so the values asserted below are those of the menu's
		// last frame: button scale (0, 0, 1), camera and background x between -1.81 and -1.6, and
		// the white plane fully opaque.
		Scenes(() =>
		{
			if (Application.loadedLevelName != "MenuScene") return true;
			camX = Camera.main.transform.position.x; alpha = white.material.color.a; bgX = GameObject.Find("background").transform.position.x;
			scale = play.transform.localScale;
			return false;
		});
		Assert.Equal(new Vector3(0, 0, 1), scale);
		Assert.InRange(camX, -1.81f, -1.6f);
		Assert.InRange(bgX, -1.81f, -1.6f);
		Assert.True(white.enabled);
		Assert.Equal(1f, alpha);
		// The first Scenes call stopped on the first frame outside the menu, so this list starts
		// at EmptySceneBeforeLoader and ends once index 3, GameScene, is loaded.
		Assert.Equal(new List<string> { "EmptySceneBeforeLoader", "LoadingScene", "GameScene" }, Scenes(() => Application.loadedLevel == 3));
		EngineHost.Step();
		Assert.Equal("InGame", MenuScene.activeScene);
		var fade = Find<CameraFade>("CameraFade");
		EngineHost.RunSeconds(0.5f);
		// Half a second into the game the fade has finished and its plane is switched off; FadeOut
		// then leads back to the menu through EmptySceneBeforeMenu and the loader.
		Assert.True(fade.done && !fade.fadePlane.gameObject.activeSelf);
		fade.FadeOut("EmptySceneBeforeMenu", false);
		Assert.Equal(new List<string> { "GameScene", "EmptySceneBeforeMenu", "LoadingScene", "MenuScene" }, Scenes(() => Application.loadedLevelName == "MenuScene"));
		Assert.Empty(EngineHost.Exceptions);
	}

	[Fact]
	public void B4_BoxSlidesInWithButtonsSwitchesPatternsAndSlidesOutForANewCharacter()
	{
		Application.LoadLevel(3);
		// Seven frames in, the box and the character play the same intro.
		EngineHost.Step(7);
		var box = Find<Animation>("root_box");
		string intro = AnimateBox.currAnim;
		Assert.StartsWith("Box_Intro_", intro);
		// The rig's clip is the box clip without its Box_ prefix: Box_Intro_WaveFinger gives
		// Intro_WaveFinger.
		Assert.True(box.IsPlaying(intro) && CharacterAnimation.anim.IsPlaying(intro.Substring(4)));
		Material[] boxMats = GameObject.Find("box").GetComponent<Renderer>().materials;
		// The pattern number is read from a box texture name of the form Pattern_<n>, taking the
		// part after the underscore.
		int pattern = int.Parse(boxMats[3].GetTexture("_MainTex").name.Split('_')[1]);
		EngineHost.RunSeconds(3.2f);
		Assert.False(box.isPlaying);
		Assert.Null(boxMats[0].shader);
		Assert.True(GameObject.Find("Button_Pattern").activeSelf);
		Assert.NotNull(Find<UIAtlas>("PaintAtlas").replacement);
		// With the default 1280 x 800 screen this is 0.0625, compared to four decimal places.
		Assert.Equal(0.1f * 800 / 1280, Find<UIAnchor>("Anchor_Buttons").relativeOffset.x, 4);
		BoxExample.Touch(GameObject.Find("Button_Pattern").transform.position);
		// The button stays disabled while the pattern changes and is enabled again a second later.
		Assert.False(Find<TFButtonMessage>("Button_Pattern").enabled);
		EngineHost.RunSeconds(1f);
		// Patterns wrap after 20: (20 + 1) % 21 = 0.
		int next = (pattern + 1) % 21;
		Assert.Equal("Pattern_" + next, boxMats[3].GetTexture("_MainTex").name);
		Assert.True(Find<TFButtonMessage>("Button_Pattern").enabled);
		// Reads the private instance field colorForTexture by reflection, so renaming it or making
		// it static makes GetField return null and the test fail with a null reference.
		var colours = (Dictionary<int, Color32>)typeof(ChangeBackgroundPattern).GetField("colorForTexture", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(Find<ChangeBackgroundPattern>("UI"));
		Assert.Equal(colours[next], (Color32)GameObject.Find("cylinder").GetComponent<Renderer>().material.GetColor("_LightColor"));
		var head = (Texture2D)PartTexture("Head", "_MainTex");
		// A pixel marked on the head texture shows whether sliding out with true clears the
		// character: it must read white again once the next intro has started.
		head.SetPixel(3, 3, Color.red);
		Find<AnimateBox>("root_box").SlideOut(true);
		EngineHost.Step(2);
		// Two frames after the slide-out starts the pattern button is gone, and it is back 0.6
		// seconds after the next intro begins.
		Assert.Null(GameObject.Find("Button_Pattern"));
		Assert.StartsWith("Box_Ending_", AnimateBox.currAnim);
		Assert.True(box.IsPlaying(AnimateBox.currAnim));
		EngineHost.RunSeconds(3.2f);
		Assert.StartsWith("Box_Intro_", AnimateBox.currAnim);
		Assert.Equal(Color.white, head.GetPixel(3, 3));
		EngineHost.RunSeconds(0.6f);
		Assert.NotNull(GameObject.Find("Button_Pattern"));
		Assert.Empty(EngineHost.Exceptions);
	}

	[Fact]
	public void Box_InputWaitsForTheSlideInFromTheThirdLaunchAndStopsWhenSlidOut()
	{
		// Reports whether a tap on the pattern button was taken, seen by the button disabling
		// itself.
		Func<bool> tapPattern = () =>
		{
			BoxExample.Touch(GameObject.Find("Button_Pattern").transform.position);
			return !Find<TFButtonMessage>("Button_Pattern").enabled;
		};
		Application.LoadLevel(3);
		EngineHost.RunSeconds(2.7f);
		// On the first load the button answers 2.7 seconds in; with a launch count of 3 stored it
		// waits until 3.3 seconds, and the count reads 4 after that load.
		Assert.True(tapPattern());
		PlayerPrefs.SetInt("launchCount", 3);
		Application.LoadLevel(3);
		EngineHost.RunSeconds(2.7f);
		Assert.False(tapPattern());
		EngineHost.RunSeconds(0.6f);
		Assert.True(tapPattern());
		Assert.Equal(4, PlayerPrefs.GetInt("launchCount"));
		EngineHost.RunSeconds(1f);
		// After sliding out without clearing and hiding all buttons, taps are ignored and the box
		// no longer animates.
		Find<AnimateBox>("root_box").SlideOut(false);
		EngineHost.RunSeconds(3.5f);
		Find<UserInteraction>("UI").StartCoroutine(Find<UserInteraction>("UI").HideAllButtons(false, 0));
		EngineHost.Step();
		Assert.False(tapPattern());
		Assert.False(Find<Animation>("root_box").isPlaying);
	}

	static string[] Reactions(string part, int times)
	{
		// The rig is stopped before each try so Playing sees only the reaction just started; the
		// union over many tries collects the random choices.
		var played = new HashSet<string>();
		for (int i = 0; i < times; i++)
		{
			CharacterAnimation.anim.Stop();
			Find<CharacterAnimation>("Character").PlayReaction(part);
			played.UnionWith(Playing(CharacterAnimation.anim));
		}
		return played.ToArray();
	}

	[Fact]
	public void B5_CharacterIdlesReactsRotatesPosesFreezesAndResumes()
	{
		ToGame();
		var character = Find<CharacterAnimation>("Character");
		var rig = CharacterAnimation.anim;
		Assert.False(character.isFrozen);
		// Waits up to 400 frames for the intro pointing clip to play on the rig.
		Assert.True(StepUntil(() => Playing(rig).Any(n => n.StartsWith("Intro_Pointing")), 400));
		var full = new[] { "PoseReactionRunDMC_1", "PoseReactionRunDMC_2", "PoseReactionApplause" };
		// Twelve right-leg reactions may only come from the three full-body ones and the two leg
		// ones; Subset does not require all of them to show up.
		Assert.Subset(new HashSet<string>(full.Concat(new[] { "PoseRightLegReaction", "CharacterIdle4LegScratch" })), new HashSet<string>(Reactions("LegR", 12)));
		// The instantiated mouth and eye are the face parts the face reaction and the blink play
		// on.
		var mouth = (GameObject)Object.Instantiate(Resources.Load("Prefabs/Mouth_1"));
		var eye = (GameObject)Object.Instantiate(Resources.Load("Prefabs/Eye_1"));
		character.PlayFaceReaction("Mouth");
		string expression = Playing(mouth.GetComponent<Animation>()).Single();
		Assert.Contains(expression, new[] { "Happy_1", "Surprised_1", "Pleased_1" });
		Assert.True(Camera.main.GetComponent<AudioSource>().isPlaying);
		EngineHost.RunSeconds(0.5f);
		Assert.Equal(new[] { "Blink_1" }, Playing(eye.GetComponent<Animation>()));
		EngineHost.RunSeconds(0.4f);
		// 0.9 seconds after the reaction the mouth plays the reverse of its expression: Happy_1
		// becomes HappyReverse_1 by the Replace.
		Assert.Equal(new[] { expression.Replace("_", "Reverse_") }, Playing(mouth.GetComponent<Animation>()));
		// Moves the mouse to where the world point (x, 0.15, -1) shows on screen and runs one
		// frame; a press at x 0 followed by a move to 0.1 starts a rotation.
		Action<float> pointer = x => { EngineHost.SetMousePosition(Camera.main.WorldToScreenPoint(new Vector3(x, 0.15f, -1))); EngineHost.Step(); };
		pointer(0);
		EngineHost.SetMouseButton(0, true);
		pointer(0);
		pointer(0.1f);
		Assert.True(character.isRotating);
		string start = Playing(rig).Single(n => n.StartsWith("Rotate"));
		// Each rotation start clip comes with its own mouth expression, so the mouth shows which
		// one was picked.
		string face = new Dictionary<string, string> { { "Rotate1Start", "Disappointed_1" }, { "Rotate2Start", "Proud_1" }, { "Rotate3Start", "Pleased_1" } }[start];
		Assert.Equal(new[] { face }, Playing(mouth.GetComponent<Animation>()));
		EngineHost.RunSeconds(1.1f);
		Assert.Contains(start.Replace("Start", "Loop"), Playing(rig));
		EngineHost.SetMouseButton(0, false);
		pointer(0.1f);
		Assert.False(character.isRotating);
		Assert.Contains(Playing(rig), n => n.StartsWith("RotateReaction"));
		// Release ends the rotation with a reaction clip, and the drag leaves the character and
		// the cylinder both at 340 degrees, so they turn together.
		Assert.Equal(340, character.transform.eulerAngles.y, 2);
		Assert.Equal(340, GameObject.Find("cylinder").transform.eulerAngles.y, 2);
		// A touch on the body collider zooms in at once; 0.6 seconds later the camera rests at (0,
		// 0.15, -4) with the chest pose starting.
		BoxExample.Touch(GameObject.Find("BodyCollider").transform.position);
		Assert.True(character.isZooming && Game.gameState == GameState.ZoomedInBody);
		EngineHost.RunSeconds(0.6f);
		Assert.False(character.isZooming);
		Assert.Equal(new Vector3(0, 0.15f, -4), Camera.main.transform.position);
		Assert.Equal(new[] { "PoseChestStart" }, Playing(rig));
		character.FreezeAnimationInPose("Chest");
		Assert.True(character.isFrozen && rig.IsPlaying("PoseChestFreeze"));
		// Resume clears the freeze and leaves the rig stopped; going back plays the chest pose
		// stop and returns the camera to (0, 0, -5).
		character.ResumeAnimation();
		Assert.False(character.isFrozen || rig.isPlaying);
		BoxExample.Zoom("Button_Back");
		Assert.Contains("PoseChestStop", Playing(rig));
		Assert.Equal(new Vector3(0, 0, -5), Camera.main.transform.position);
		BoxExample.Zoom("LegRCollider");
		Assert.Equal(GameState.ZoomedInLegs, Game.gameState);
		Assert.Equal(new[] { "PoseLegsLoop" }, Playing(rig));
		Assert.Empty(EngineHost.Exceptions);
	}

	[Fact]
	public void Character_ReactionsLeaveOutTheEyeOnesWhileTheFaceHasNoEyes()
	{
		ToGame();
		// Thirty body reactions without eyes never include the chest reaction; once an eye and a
		// mouth exist it shows up within thirty tries.
		Assert.DoesNotContain("PoseChestReaction", Reactions("Body", 30));
		Object.Instantiate(Resources.Load("Prefabs/Eye_1"));
		Object.Instantiate(Resources.Load("Prefabs/Mouth_1"));
		Assert.Contains("PoseChestReaction", Reactions("Body", 30));
	}

	[Fact]
	public void B6_DragPaintsTheZoomedPartAndFacePartsLandOnTheHeadInOrder()
	{
		ToGame();
		BoxExample.Zoom("HeadCollider");
		Find<UserInteraction>("UI").SetColorFromPaletteA(Red);
		// An upward drag at z -1 across the zoomed head paints it; the count must fall between 64
		// * 30 and 64 * 50 red pixels, and the body gets none.
		BoxExample.Touch(new Vector3(0, 0.42f, -1), new Vector3(0, 0.5f, -1), new Vector3(0, 0.58f, -1));
		Assert.InRange(BoxExample.Painted("Head", Red), 64 * 30, 64 * 50);
		Assert.Equal(0, BoxExample.Painted("Body", Red));
		Assert.Equal("Head", Game.editedBodyPart);
		Assert.False(Find<CharacterAnimation>("Character").isFrozen);
		Assert.Contains(Playing(CharacterAnimation.anim), n => n.StartsWith("PoseHeadReaction") || n.StartsWith("PoseReaction"));
		var eye = PlaceStamp("Eye_1", new Vector3(0.05f, 0.1f, -2));
		var mouth = PlaceStamp("Mouth_1", new Vector3(0, 0.05f, -2));
		// Face parts join FaceStamps.faceStamps in the order placed and hang under the head joint.
		Assert.Equal(new object[] { eye, mouth }, FaceStamps.faceStamps.ToArray());
		Assert.Same(GameObject.Find("head_JNT").transform, eye.transform.parent);
		Assert.InRange(eye.transform.position.y, 0.375f, 0.625f);
		Assert.NotEmpty(eye.GetComponent<MeshFilter>().mesh.vertices);
		EngineHost.Step();
		// A frame later their render queues step by ten from 3010 in that order, so the later part
		// draws over the earlier one.
		Assert.Equal(new[] { 3010, 3020 }, new[] { eye, mouth }.Select(s => s.GetComponent<Renderer>().material.renderQueue));
		Assert.Empty(EngineHost.Exceptions);
	}

	[Fact]
	public void FaceParts_OfOneKindAreDrawnInTheOrderPlaced()
	{
		ToGame();
		BoxExample.Zoom("HeadCollider");
		PlaceStamp("Eye_2", new Vector3(0.05f, 0.1f, -2));
		PlaceStamp("Eye_2", new Vector3(-0.05f, 0.1f, -2));
		EngineHost.Step();
		// Two parts of the same kind get their queues in placing order as well.
		Assert.Equal(new[] { 3010, 3020 }, FaceStamps.faceStamps.Cast<GameObject>().Select(s => s.GetComponent<Renderer>().material.renderQueue));
	}

	[Fact]
	public void Paint_OnlyOnTheZoomedPartAndNotWhileEditingZoomingOrInAMenu()
	{
		ToGame();
		Find<UserInteraction>("UI").SetColorFromPaletteA(Red);
		Action paintHead = () => BoxExample.Touch(new Vector3(0, 0.42f, -1), new Vector3(0, 0.5f, -1), new Vector3(0, 0.58f, -1));
		// Paint is tried with the body zoomed, while the head zoom runs, with a tap during the
		// zoom, and with a menu open; none of it may reach the head or body.
		BoxExample.Zoom("BodyCollider");
		paintHead();
		BoxExample.Zoom("Button_Back");
		BoxExample.Touch(GameObject.Find("HeadCollider").transform.position);
		paintHead();
		BoxExample.Touch(new Vector3(0, 0.5f, -1));
		EngineHost.RunSeconds(0.6f);
		Game.menuState = MenuState.Top;
		paintHead();
		Game.menuState = MenuState.None;
		Assert.Equal(0, BoxExample.Painted("Head", Red) + BoxExample.Painted("Body", Red));
		// With the head zoomed and no menu, a single tap paints exactly 2 * 64 pixels, the count
		// B8 also expects for one tap.
		BoxExample.Touch(new Vector3(0, 0.5f, -1));
		Assert.Equal(2 * 64, BoxExample.Painted("Head", Red));
		Assert.Empty(EngineHost.Exceptions);
	}

	[Fact]
	public void Paint_LegsStayOnTheLegTheDragStartedOn()
	{
		ToGame();
		BoxExample.Zoom("LegLCollider");
		Find<UserInteraction>("UI").SetColorFromPaletteA(Red);
		// The drag starts on the left leg at x -0.1 and crosses to x 0.1; only the left leg takes
		// paint.
		BoxExample.Touch(new Vector3(-0.1f, -0.35f, -1), new Vector3(-0.1f, -0.3f, -1), new Vector3(0.1f, -0.3f, -1), new Vector3(0.1f, -0.25f, -1));
		Assert.True(BoxExample.Painted("LegL", Red) > 0);
		Assert.Equal(0, BoxExample.Painted("LegR", Red));
	}

	[Fact]
	public void FaceParts_OffTheFaceAreThrownAwayAndTheMenuHidesAtTheMost()
	{
		ToGame();
		BoxExample.Zoom("HeadCollider");
		// With at most two face parts the menu stays after the first and hides once the second is
		// placed; a nose dropped far off the face is gone a frame later and never joins the list.
		Find<UserInteraction>("UI").maxFaceparts = 2;
		var lost = PlaceStamp("Nose_1", new Vector3(-1.2f, -0.5f, -2));
		EngineHost.Step();
		Assert.True(lost == null);
		Assert.Empty(FaceStamps.faceStamps);
		PlaceStamp("Eye_2", new Vector3(0.05f, 0.1f, -2));
		Assert.True(GameObject.Find("FaceStampsMenu") != null);
		PlaceStamp("Eye_2", new Vector3(-0.05f, 0.1f, -2));
		Assert.Null(GameObject.Find("FaceStampsMenu"));
		// Clearing removes the placed eyes and brings the face-part menu back after a frame.
		Find<ClearCharacter>("UI").Clear();
		EngineHost.Step();
		Assert.Empty(GameObject.FindGameObjectsWithTag("Eye"));
		Assert.NotNull(GameObject.Find("FaceStampsMenu"));
	}

	[Fact]
	public void B7_PaletteAndWheelSelectColoursWithCheckMarkCentringAndRotation()
	{
		ToGame();
		var paint = Object.FindObjectOfType<LinePaint>();
		var start = GameObject.Find("ColorArm_6").transform.Find("ColorPickerButton_2");
		// The game starts on arm 6, button 2 of the palette, which holds the black check mark and
		// shadow 2.
		Assert.Equal((Color32)BoxExample.PaletteColor(6, 2), paint.color);
		Assert.Same(start, GameObject.Find("Check_Black").transform.parent);
		Assert.Same(start, GameObject.Find("ColorShadow_2").transform.parent);
		var dark = GameObject.Find("ColorArm_1").transform.Find("ColorPickerButton_1");
		// Choosing the dark button on arm 1 selects black; the check becomes the white one at
		// scale 280 and shadow 1 moves there.
		BoxExample.Touch(dark.position);
		EngineHost.RunSeconds(0.3f);
		Assert.Equal((Color32)Color.black, paint.color);
		Assert.Same(dark, GameObject.Find("Check_White").transform.parent);
		Assert.Equal(new Vector3(280, 280, 1), GameObject.Find("Check_White").transform.localScale);
		Assert.Null(GameObject.Find("Check_Black"));
		Assert.Same(dark, GameObject.Find("ColorShadow_1").transform.parent);
		Assert.Null(GameObject.Find("ColorShadow_2"));
		// Centring on arm 1 gives a clip range x of 20, as arm 0 does in the palette test.
		ColorPickerMain.CenterSelectedColor();
		Assert.Equal(20, Find<UIPanel>("Panel_DraggableColorPicker").clipRange.x);
		var hub = GameObject.Find("Button_Wheel").transform.position;
		BoxExample.Touch(hub);
		EngineHost.RunSeconds(1f);
		Assert.False(ColorSelectWheelMain.isOpening);
		// One second after opening the wheel, pivots 0, 9, 10 and 11 stand at 90, 120, 150 and 180
		// degrees, rounded.
		Assert.Equal(new[] { 90f, 120f, 150f, 180f }, new[] { 0, 9, 10, 11 }.Select(i => Mathf.Round(GameObject.Find("Wheel_Pivot_" + i).transform.eulerAngles.z)));
		var button = GameObject.Find("WheelButton_10").transform;
		// An upward drag on a wheel button spins the wheel; two seconds later the spin has
		// stopped.
		BoxExample.Touch(button.position, button.position + new Vector3(0, 0.05f, 0), button.position + new Vector3(0, 0.1f, 0));
		Assert.NotEqual(0, ColorSelectWheelMain.rotation);
		EngineHost.RunSeconds(2f);
		Assert.Equal(0, ColorSelectWheelMain.rotateSpeed);
		// Picks the button whose arm angle z is nearest 270: z 270 gives |0 - 180| = 180, the most
		// negative key, while z 90 gives 0. Tapping it paints with its background colour.
		var shown = Enumerable.Range(0, BoxExample.WheelArms).Select(i => GameObject.Find("WheelButton_" + i))
			.OrderBy(b => -Mathf.Abs((b.transform.parent.parent.eulerAngles.z + 90) % 360 - 180)).First();
		BoxExample.Touch(shown.transform.position);
		Assert.Equal((Color32)shown.transform.Find("Background").GetComponent<UISprite>().color, paint.color);
		BoxExample.Touch(hub);
		EngineHost.RunSeconds(1f);
		Assert.False(ColorSelectWheelMain.isClosing);
		// Closing turns every arm's pivot back to 90 degrees.
		Assert.All(Object.FindObjectsOfType<ColorSelectWheelArm>(), a => Assert.Equal(90, a.transform.parent.eulerAngles.z, 2));
		Assert.Empty(EngineHost.Exceptions);
	}

	[Fact]
	public void Palette_CentresTheFirstMiddleAndLastArmsAlsoWhileHidden()
	{
		ToGame();
		var panel = Find<UIPanel>("Panel_DraggableColorPicker");
		var arms = Enumerable.Range(0, BoxExample.PaletteArms).Select(i => GameObject.Find("ColorArm_" + i).transform).ToArray();
		// Selects button 2 on an arm, centres it and checks that the panel moves by the negated
		// clip offset.
		Func<int, float> centre = arm =>
		{
			ColorPickerMain.SelectColor(arms[arm].Find("ColorPickerButton_2").gameObject);
			ColorPickerMain.CenterSelectedColor();
			Assert.Equal(-panel.clipRange.x, panel.transform.localPosition.x);
			return panel.clipRange.x;
		};
		// The middle results fit 20 + (arm - 3) * 230, arm 6 giving 710 and arm 4 giving 250; arm
		// 0 gives 20 and arm 18 gives 20 + 13 * 230 + 56 = 3066.
		Assert.Equal(20, centre(0));
		Assert.Equal(20 + 3 * 230, centre(6));
		Assert.Equal(20 + 15 * 230 - 2 * 230 + 56, centre(18));
		// Centring still works with the palette panel hidden and does not show it again.
		GameObject.Find("Panel_ColorPicker").SetActive(false);
		Assert.Equal(20 + 230, centre(4));
		Assert.False(panel.transform.parent.gameObject.activeSelf);
	}

	[Fact]
	public void B8_SavedCharacterIsWrittenAndLoadedOnTheNextGameStart()
	{
		// Set before the game loads; the steps below paint the head, place a flipped eye and write
		// blue stamps straight into the right leg's stamp texture.
		SystemInfo.systemMemorySize = 100;
		ToGame();
		BoxExample.Zoom("HeadCollider");
		Find<UserInteraction>("UI").SetColorFromPaletteA(Red);
		BoxExample.Touch(new Vector3(0, 0.42f, -1), new Vector3(0, 0.5f, -1), new Vector3(0, 0.58f, -1));
		int painted = BoxExample.Painted("Head", Red);
		var eye = PlaceStamp("Eye_1", new Vector3(0.05f, 0.1f, -2));
		eye.GetComponent<FaceStampPaint>().flipX = true;
		Vector3 eyeAt = eye.transform.localPosition;
		var stamps = new Texture2D(8, 8);
		stamps.SetPixels(Enumerable.Repeat(new Color(0, 0, 1, 1), 64).ToArray());
		Graphics.Blit(stamps, (RenderTexture)PartTexture("LegR", "_Current"));
		// Zooming out, into the right leg and out again leaves the files asserted below in Home's
		// Documents folder: the face parts as text, and per part a paint PNG and an lzf stamps
		// file.
		BoxExample.Zoom("Button_Back");
		BoxExample.Zoom("LegRCollider");
		BoxExample.Zoom("Button_Back");
		string docs = Path.Combine(Home, "Documents");
		Assert.Equal(new[] { "Char_Faceparts.txt", "Head_paint.png", "Head_stamps.lzf", "LegL_paint.png", "LegL_stamps.lzf", "LegR_paint.png", "LegR_stamps.lzf" },
			Directory.GetFiles(docs).Select(Path.GetFileName).OrderBy(f => f, StringComparer.Ordinal));
		Assert.Contains("character.partNames[0] = \"Eye_1\";", File.ReadAllText(Path.Combine(docs, "Char_Faceparts.txt")));
		// Reset and Register stand for the next game start; the paint count, the flipped eye with
		// its local position and head parent, and the blue stamp pixel at row 5, column 7 must all
		// come back.
		EngineHost.Reset();
		BoxExample.Register();
		ToGame();
		Assert.Equal(painted, BoxExample.Painted("Head", Red));
		var loaded = (GameObject)FaceStamps.faceStamps.Cast<GameObject>().Single();
		Assert.Equal("Eye_1", loaded.name);
		Assert.True(loaded.GetComponent<FaceStampPaint>().flipX);
		Assert.Equal(eyeAt, loaded.transform.localPosition);
		Assert.Same(GameObject.Find("head_JNT").transform, loaded.transform.parent);
		var rt = (RenderTexture)PartTexture("LegR", "_Current");
		RenderTexture.active = rt;
		var back = new Texture2D(rt.width, rt.height);
		back.ReadPixels(new Rect(0, 0, rt.width, rt.height), 0, 0);
		// GetPixels32 runs row by row from the bottom, so row 5, column 7 sits at index width * 5
		// + 7.
		Assert.Equal(new Color32(0, 0, 255, 255), back.GetPixels32()[rt.width * 5 + 7]);
		// The loaded character can still be edited: a blue tap paints 2 * 64 pixels and a mouth
		// joins the loaded eye.
		BoxExample.Zoom("HeadCollider");
		Find<UserInteraction>("UI").SetColorFromPaletteA(Color.blue);
		BoxExample.Touch(new Vector3(0, 0.45f, -1));
		Assert.Equal(2 * 64, BoxExample.Painted("Head", Color.blue));
		PlaceStamp("Mouth_1", new Vector3(0, 0.05f, -2));
		Assert.Equal(2, FaceStamps.faceStamps.Count);
		Assert.Empty(EngineHost.Exceptions);
	}

	[Fact]
	public void B9_TextureToolsHalveEveryPngUnderAssetsTextures()
	{
		string textures = Path.Combine(Home, "Assets", "Textures");
		Directory.CreateDirectory(Path.Combine(textures, "Characters"));
		// Points UNITY_DATA_PATH at the Assets folder made here; Defaults clears it after the
		// test.
		Environment.SetEnvironmentVariable("UNITY_DATA_PATH", Path.Combine(Home, "Assets"));
		Action<string, int, int> png = (name, w, h) => File.WriteAllBytes(Path.Combine(textures, name), new Texture2D(w, h).EncodeToPNG());
		Func<string, string> size = name => { var t = new Texture2D(1, 1); t.LoadImage(File.ReadAllBytes(Path.Combine(textures, name))); return t.width + "x" + t.height; };
		png("Pattern_0.png", 16, 10);
		png("Characters/Char1_Head_paint.png", 8, 5);
		File.WriteAllText(Path.Combine(textures, "notes.txt"), "keep");
		// RescalingProcess halves both PNGs, rounding down: 16 x 10 to 8 x 5 and 8 x 5 to 4 x 2;
		// ResizeTextures then halves again to 4 x 2 and 2 x 1, and the text file is left as it
		// was.
		EngineHost.Build(() => BoxExample.Obj("Tool").AddComponent<RescalingProcess>());
		EngineHost.Step(5);
		Assert.Equal(new[] { "8x5", "4x2" }, new[] { size("Pattern_0.png"), size("Characters/Char1_Head_paint.png") });
		EngineHost.Build(() => BoxExample.Obj("Tool2").AddComponent<ResizeTextures>());
		EngineHost.Step(5);
		Assert.Equal(new[] { "4x2", "2x1" }, new[] { size("Pattern_0.png"), size("Characters/Char1_Head_paint.png") });
		Assert.Equal("keep", File.ReadAllText(Path.Combine(textures, "notes.txt")));
		Assert.Empty(EngineHost.Exceptions);
	}
}
