/*
 * Registers a character-box game with EngineHost so it can run without a device, then drives one
 * scripted session through it. Register must run before any scene loads: it sets up the Android
 * plugin answers, the face-part and texture resources, the clip lengths, and one builder per build
 * index. Each builder makes its scene's objects from the small helpers Obj, Box, Anim, Clip and
 * Mat. Run then feeds mouse input with Touch and Zoom, steps frames with Follow and RunSeconds,
 * and reads results back, using Painted to count the pixels of one colour in a part's paint
 * texture.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;

// The character-box game's host: the scenes as the build holds them (intro 0, menu 1, empty 2, game 3, loading 4,
// empty before menu 5), the face-part prefabs, the Android answers for the app SDK, and a short run.
public static class BoxExample
{
	/// <summary>
	/// These class and instance names are the keys under which AndroidAnswers stores each method's
	/// reply, so they must match what the game's scripts call.
	/// </summary>
	public const string DeviceInfo = "com.draletra.plugin.AndroidDeviceInfo", Bridge = "com.draletra.NativeBridge.INSTANCE",
		Mixpanel = "com.draletra.plugin.Mixpanel.INSTANCE", Logging = "com.draletra.Logging";
	public static readonly string[] Parts = { "Head", "Body", "ArmL", "ArmR", "LegL", "LegR" };
	/// <summary>
	/// Index-aligned with Parts, as PartPositions is: Head is on layer 11 at (0, 0.5), ArmL on
	/// layer 8 at (-0.3, 0.15), and so on.
	/// </summary>
	public static readonly int[] PartLayers = { 11, 10, 8, 9, 12, 13 };
	public static readonly Vector3[] PartPositions = { new Vector3(0, 0.5f, 0), new Vector3(0, 0.15f, 0), new Vector3(-0.3f, 0.15f, 0),
		new Vector3(0.3f, 0.15f, 0), new Vector3(-0.1f, -0.3f, 0), new Vector3(0.1f, -0.3f, 0) };
	/// <summary>
	/// The text before the underscore becomes each prefab's tag, so "Eye_1" to "Eye_3" all share
	/// the tag Eye; Run counts objects per distinct tag (Eye, Eyebrow, Nose, Mouth).
	/// </summary>
	public static readonly string[] FaceParts = { "Eye_1", "Eye_2", "Eye_3", "Eyebrow_1", "Nose_1", "Nose_2", "Mouth_1", "Mouth_2", "Mouth_3" };
	/// <summary>
	/// Each entry becomes a "Button_&lt;name&gt;" stamp button whose prefabName is the same string.
	/// </summary>
	public static readonly string[] StampButtons = { "Eye_1", "Eye_2", "Nose_1", "Mouth_1" };
	public static readonly string[] BoxClips = { "Intro_BowHandLap", "Intro_BowHandSide", "Intro_Namaste", "Intro_StretchArms", "Intro_StretchBody",
		"Intro_StretchLegs", "Intro_WaveFinger", "Intro_WaveHand", "Ending_DoubleHandWave", "Ending_GrumpyHand", "Ending_Hand",
		"Ending_HandWave", "Ending_SadWave", "Ending_Salute" };
	/// <summary>
	/// Every body part gets its own 64x64 texture, so Painted returns at most 4096. The palette has
	/// 20 arms of 3 buttons (60 buttons) and the wheel has 12 arms.
	/// </summary>
	public const int TextureSize = 64, PaletteArms = 20, WheelArms = 12;
	/// <summary>
	/// The UIRoot is scaled by this, so 400 NGUI pixels make one world unit: the stamp menu's x of
	/// -560 px lands at -1.4 units.
	/// </summary>
	public const float PixelsToWorld = 1 / 400f;

	public static void Register()
	{
		// The SDK level and the OS version are both answered as 21.
		AndroidAnswers(21, 21);
		Prefabs();
		// Each animation name is prefixed "Box_" and given a length of 3 seconds before any scene
		// plays it.
		foreach (string clip in BoxClips)
			EngineHost.SetClipLength("Box_" + clip, 3f);
		EngineHost.RegisterScene("IntroScene", 0, BuildIntro);
		EngineHost.RegisterScene("MenuScene", 1, BuildMenu);
		EngineHost.RegisterScene("EmptySceneBeforeLoader", 2, () => Obj("Loader").AddComponent<EmptySceneBeforeLoader>());
		EngineHost.RegisterScene("GameScene", 3, BuildGame);
		EngineHost.RegisterScene("LoadingScene", 4, () => Obj("Loading").AddComponent<LoadingScene>());
		EngineHost.RegisterScene("EmptySceneBeforeMenu", 5, () => Obj("Loader").AddComponent<EmptySceneBeforeMenu>());
	}

	// What the device plugin, the bridge and the analytics singleton answer on an Android device.
	public static void AndroidAnswers(int sdkLevel, int osVersion)
	{
		EngineHost.SetAndroidAnswer(DeviceInfo, "getAppBundleId", "com.example.characterbox");
		EngineHost.SetAndroidAnswer(DeviceInfo, "getAppStoreName", "com.android.vending");
		EngineHost.SetAndroidAnswer(DeviceInfo, "getAppVersionName", "1.4");
		EngineHost.SetAndroidAnswer(DeviceInfo, "getAppVersionCode", 14);
		EngineHost.SetAndroidAnswer(DeviceInfo, "getAppDisplayName", "Character Box");
		EngineHost.SetAndroidAnswer(DeviceInfo, "getLanguage", "en");
		EngineHost.SetAndroidAnswer(DeviceInfo, "getCountry", "US");
		EngineHost.SetAndroidAnswer(DeviceInfo, "getOSVersion", osVersion);
		EngineHost.SetAndroidAnswer(DeviceInfo, "getInstalledAppsWithPackageNames", "[{\"BundleId\":\"com.example.paint\",\"Installed\":true}]");
		EngineHost.SetAndroidAnswer(Bridge, "GetSdkLevel", sdkLevel);
		EngineHost.SetAndroidAnswer(Mixpanel, "getDistinctID", "device-1");
		EngineHost.SetAndroidAnswer(Logging, "isDebuggingEnabled", false);
	}

	/// <summary>
	/// Parenting with worldPositionStays false and then setting localPosition means x, y, z are
	/// relative to the parent, or world coordinates when parent is null.
	/// </summary>
	public static GameObject Obj(string name, Transform parent = null, float x = 0, float y = 0, float z = 0)
	{
		var go = new GameObject(name);
		go.transform.SetParent(parent, false);
		go.transform.localPosition = new Vector3(x, y, z);
		return go;
	}

	public static Material Mat(string name)
	{
		return new Material(Shader.Find("Diffuse")) { name = name };
	}

	/// <summary>
	/// The collider is added before T and sized in the object's local units; that is NGUI pixels
	/// under the UIRoot, where 100 px is 0.25 units.
	/// </summary>
	public static T Box<T>(GameObject go, float sx, float sy, float sz = 0.1f) where T : Component
	{
		go.AddComponent<BoxCollider>().size = new Vector3(sx, sy, sz);
		return go.AddComponent<T>();
	}

	/// <summary>
	/// With a null clip the component gets no default clip.
	/// </summary>
	public static Animation Anim(GameObject go, string clip)
	{
		var anim = go.AddComponent<Animation>();
		if (clip != null)
			anim.clip = new AnimationClip { name = clip };
		return anim;
	}

	public static AudioClip Clip(string name, float seconds)
	{
		// A mono clip at 44100 Hz with the sample count truncated from seconds: 0.3 s gives 13230
		// samples.
		return AudioClip.Create(name, (int)(seconds * 44100), 1, 44100, false);
	}

	/// <summary>
	/// An orthographic size of 1 shows 2 world units vertically; the camera sits at z = -5 looking
	/// toward +z.
	/// </summary>
	public static GameObject Camera(float z)
	{
		var go = Obj("Main Camera", null, 0, 0, z);
		go.tag = "MainCamera";
		var cam = go.AddComponent<Camera>();
		cam.orthographic = true;
		cam.orthographicSize = 1;
		return go;
	}

	public static GameObject Prefab(string name, Action<GameObject> build)
	{
		GameObject go = null;
		// go is only assigned inside the callback, and MakePrefab runs after build so the prefab
		// already holds every component build added.
		EngineHost.Build(() => { go = Obj(name); build(go); EngineHost.MakePrefab(go); });
		return go;
	}

	// The face parts under Prefabs/, the preset characters' and box patterns' textures, and the atlases the menu and game swap in.
	public static void Prefabs()
	{
		foreach (string name in FaceParts)
			EngineHost.RegisterResource("Prefabs/" + name, Prefab(name, g =>
			{
				// The tag is taken from the name's prefix, so Nose_1 and Nose_2 are tagged Nose.
				g.tag = name.Split('_')[0];
				g.AddComponent<MeshFilter>();
				g.AddComponent<MeshRenderer>().material = Mat(name);
				g.AddComponent<BoxCollider>().size = new Vector3(0.05f, 0.05f, 0.01f);
				g.AddComponent<Rigidbody>();
				// Nose prefabs are the only face parts built without an Animation.
				if (g.tag != "Nose")
					g.AddComponent<Animation>();
				g.AddComponent<FaceStampPaint>().decalScale = 0.06f;
			}));
		// 21 box patterns plus 6 character ids × 6 parts × 2 kinds gives 72 character textures, 93
		// in all. Each texture is named after the first slash, so "Characters/Char1_Head_paint"
		// becomes "Char1_Head_paint".
		foreach (string path in Enumerable.Range(0, 21).Select(i => "BoxPatterns/Pattern_" + i).Concat(
			from id in new[] { 1, 2, 3, 101, 102, 103 } from part in Parts from kind in new[] { "_paint", "_stamps" } select "Characters/Char" + id + "_" + part + kind))
			EngineHost.RegisterResource("Textures/" + path, new Texture2D(2, 2) { name = path.Substring(path.IndexOf('/') + 1) });
		foreach (string atlas in new[] { "GUI_StartMenu", "GUI_Paint" })
			EngineHost.RegisterResource("Textures/GUI/" + atlas, Prefab(atlas, g => g.AddComponent<UIAtlas>()));
	}

	public static void BuildIntro()
	{
		var go = Camera(-5);
		go.AddComponent<IntroScene>();
		go.AddComponent<MoviePlayer>();
	}

	public static void BuildMenu()
	{
		var cam = Camera(-5);
		Anim(cam, null);
		cam.AddComponent<MenuScene>().guiPanelAtlas = Obj("Atlas").AddComponent<UIAtlas>();
		cam.GetComponent<MenuScene>().buttonClip = Clip("button", 0.3f);
		cam.AddComponent<StartCharacters>();
		cam.AddComponent<LoadCharacter_StartMenu>();
		Obj("background", null, 0, 0, 5);
		Anim(Obj("Anchor"), "guiIn");
		var play = Obj("PlayButton", null, 0, -0.6f, -1);
		play.AddComponent<UIButtonScale>();
		Box<UIButtonMessage>(play, 0.3f, 0.3f);
		Anim(Obj("PlayButtonBackground", play.transform), "playIdle");
		var music = Obj("Music").AddComponent<AudioSource>();
		music.clip = Clip("menuMusic", 30);
		music.loop = true;
		music.playOnAwake = false;
		var white = Obj("WhitePlane", null, 0, 0, -4);
		white.AddComponent<MeshRenderer>().material = Mat("white");
		white.GetComponent<Renderer>().enabled = false;
		white.AddComponent<FadeIn>();
		for (int i = 1; i <= 3; i++)
		{
			// The three rigs stand at x = -0.8, 0 and 0.8.
			var rig = Obj("friends_rig_low_" + i, null, (i - 2) * 0.8f, 0, 0);
			Anim(rig, null);
			rig.AddComponent<AnimControl>();
			rig.AddComponent<AnimateCharacterStartMenu>();
			var low = Obj("LOW", Obj("GEO", rig.transform).transform);
			for (int p = 0; p < Parts.Length; p++)
				BodyPart(Parts[p] + "_LOW", low.transform, p, p == 0);
			Transform t = rig.transform;
			// Each joint is made a child of the previous one, so t ends on head_JNT, which is then
			// placed at the rig's head offset.
			foreach (string joint in new[] { "RIG", "BIND", "spine1_JNT", "spine2_JNT", "spine3_JNT", "head_JNT" })
				t = Obj(joint, t).transform;
			t.position = rig.transform.position + PartPositions[0];
		}
	}

	// One body part: a renderer with its own paint texture, on the part's layer.
	public static GameObject BodyPart(string name, Transform parent, int index, bool collider)
	{
		var go = Obj(name, parent, PartPositions[index].x, PartPositions[index].y, 0);
		go.layer = PartLayers[index];
		go.AddComponent<MeshRenderer>().material = Mat(name);
		// Each part's material gets its own 64x64 texture; Painted later reads this same _MainTex
		// back.
		go.GetComponent<Renderer>().material.SetTexture("_MainTex", new Texture2D(TextureSize, TextureSize) { name = name + "_paint" });
		if (collider)
			go.AddComponent<BoxCollider>().size = new Vector3(0.25f, 0.25f, 0.25f);
		return go;
	}

	public static void BuildGame()
	{
		var cam = Camera(-5);
		cam.AddComponent<InputManager>();
		cam.AddComponent<AudioSource>();
		var game = Obj("GameState");
		game.AddComponent<Game>();
		// NGUI's UI, drawn by its own camera: it stays on screen while the main camera zooms
		var uiRoot = Obj("UIRoot", cam.transform, 0, 0, 2);
		// The layout numbers below are in pixels and shrink to world units through this scale.
		uiRoot.transform.localScale = Vector3.one * PixelsToWorld;
		var root = Obj("root_box");
		Anim(root, null);
		root.AddComponent<AnimateBox>();
		var ui = Obj("UI");
		var interaction = ui.AddComponent<UserInteraction>();
		var pattern = Obj("Button_Pattern", null, 1.4f, 0.8f, -3);
		var tap = Box<TFButtonMessage>(pattern, 0.2f, 0.2f);
		tap.target = ui;
		tap.functionName = "SwitchToNextBoxTexture";
		interaction.buttons = new[] { pattern };
		interaction.faceStampsMenu = Obj("FaceStampsMenu", uiRoot.transform, -560, 0);
		for (int i = 0; i < StampButtons.Length; i++)
			Box<FaceStampButton>(Obj("Button_" + StampButtons[i], interaction.faceStampsMenu.transform, 0, 180 - 120 * i), 100, 100, 1).prefabName = StampButtons[i];
		var back = Box<TFButtonMessage>(Obj("Button_Back", uiRoot.transform, -560, 330), 100, 100, 1);
		back.target = game;
		back.functionName = "ZoomOut";
		Obj("CameraFade").AddComponent<CameraFade>().fadePlane = Obj("FadePlane", uiRoot.transform).AddComponent<UISprite>();
		ui.AddComponent<SaveCharacter>();
		// delayedAtlases and delayedAtlasPaths pair up by index: the PaintAtlas goes with the
		// GUI_Paint resource registered in Prefabs.
		interaction.delayedAtlases = new[] { Obj("PaintAtlas").AddComponent<UIAtlas>() };
		interaction.delayedAtlasPaths = new[] { "Textures/GUI/GUI_Paint" };
		ui.AddComponent<ClearCharacter>();
		ui.AddComponent<ChangeBackgroundPattern>();
		ui.AddComponent<FaceStamps>();
		ui.AddComponent<AudioSource>().clip = Clip("swoosh", 0.5f);
		var anchor = Obj("Anchor_Buttons", ui.transform);
		anchor.AddComponent<UIAnchor>().relativeOffset = new Vector2(0.1f, 0.05f);
		anchor.AddComponent<AnchorAddon>();
		Obj("box").AddComponent<MeshRenderer>().materials = new[] { Mat("boxOutsideColour"), Mat("boxOutsideWhite"), Mat("doorLogo"), Mat("boxInside") };
		var dish = Obj("cylinder", null, 0, -0.5f, 0);
		dish.AddComponent<MeshRenderer>().material = Mat("dish");
		dish.AddComponent<RotateDish>();
		BuildCharacter();
		BuildPalette(uiRoot.transform);
		BuildWheel(uiRoot.transform);
	}

	public static void BuildCharacter()
	{
		var ch = Obj("Character");
		var anim = ch.AddComponent<CharacterAnimation>();
		anim.happyClips = new[] { Clip("happy", 1) };
		anim.surprisedClips = new[] { Clip("surprised", 1) };
		anim.pleasedClips = new[] { Clip("pleased", 1) };
		var rig = Obj("friends_rig", ch.transform);
		Anim(rig, null);
		Obj("head_JNT", rig.transform, 0, 0.5f, 0);
		var parts = new GameObject[Parts.Length];
		for (int p = 0; p < Parts.Length; p++)
		{
			parts[p] = BodyPart(Parts[p], ch.transform, p, true);
			// The collider objects are unparented, sit at z = -1 in front of the parts, and carry
			// LinePaint; Zoom and Touch hit them by name and position, e.g. "HeadCollider" at (0,
			// 0.5, -1).
			Box<LinePaint>(Obj(Parts[p] + "Collider", null, PartPositions[p].x, PartPositions[p].y, -1), 0.25f, 0.25f);
		}
		ch.AddComponent<AnimControl>();
		var setup = ch.AddComponent<SetupCharacterTextures>();
		// The order follows Parts: index 2 (ArmL) is leftArm and index 4 (LegL) is leftFoot.
		setup.head = parts[0]; setup.body = parts[1]; setup.leftArm = parts[2]; setup.rightArm = parts[3]; setup.leftFoot = parts[4]; setup.rightFoot = parts[5];
		ch.AddComponent<LoadCharacter>();
	}

	public static Color PaletteColor(int arm, int button)
	{
		// Red rises and blue falls with the arm, and green steps 0, 0.5, 1 with the button. Arm 1,
		// button 1 is the only black one. Arm 2, button 3 gives (0.1, 1, 0.9).
		return arm == 1 && button == 1 ? Color.black : new Color(arm / (float)PaletteArms, (button - 1) / 2f, 1 - arm / (float)PaletteArms);
	}

	// The palette along the bottom: arms of three colour buttons in a draggable panel, NGUI pixels scaled into the world.
	public static void BuildPalette(Transform uiRoot)
	{
		var panel = Obj("Panel_ColorPicker", uiRoot);
		var drag = Obj("Panel_DraggableColorPicker", panel.transform);
		// The clip rectangle is 1280x200 NGUI pixels, the width of the bottom strip.
		drag.AddComponent<UIPanel>().clipRange = new Vector4(0, 0, 1280, 200);
		var picker = Obj("ColorPicker", drag.transform);
		for (int i = 1; i <= 3; i++)
			Obj("ColorShadow_" + i, picker.transform);
		Obj("Check_Black", picker.transform);
		Obj("Check_White", picker.transform);
		for (int a = 0; a < PaletteArms; a++)
		{
			var arm = Obj("ColorArm_" + a, picker.transform, 0, -330);
			Obj("Background", arm.transform).transform.localScale = new Vector3(287.5f, 1, 1);
			arm.AddComponent<ColorPickerArmPositioning>();
			for (int b = 1; b <= 3; b++)
			{
				// The three buttons of an arm sit at x = -75, 0 and 75 px, each with a 70 px
				// square collider.
				var button = Obj("ColorPickerButton_" + b, arm.transform, (b - 2) * 75, 0);
				Box<ColorPicker>(button, 70, 70, 1);
				Obj("Background", button.transform).AddComponent<UISprite>().color = PaletteColor(a, b);
			}
		}
		picker.AddComponent<ColorPickerMain>();
	}

	// The colour wheel on the right: pivot -> arm -> button, each with its coloured background.
	public static void BuildWheel(Transform uiRoot)
	{
		var wheel = Obj("ColorWheel", uiRoot, 480, 0);
		for (int i = 0; i < WheelArms; i++)
		{
			var pivot = Obj("Wheel_Pivot_" + i, wheel.transform);
			pivot.transform.eulerAngles = new Vector3(0, 0, 90);
			// Each arm lies 100 px out from its pivot, and its button lies 60 px further along the
			// arm.
			var arm = Obj("Wheel_Arm_" + i, pivot.transform, 100, 0);
			arm.AddComponent<ColorSelectWheelArm>();
			Obj("Background", arm.transform);
			var button = Obj("WheelButton_" + i, arm.transform, 60, 0);
			Box<ColorSelectWheelButton>(button, 50, 50, 1);
			Obj("Background", button.transform).AddComponent<UISprite>().color = new Color(i / (float)WheelArms, 0.2f, 0.6f);
		}
		wheel.AddComponent<ColorSelectWheelMain>();
		var hub = Box<TFButtonMessage>(Obj("Button_Wheel", wheel.transform), 80, 80, 1);
		// Tapping the hub sends OpenClose to the wheel object that holds ColorSelectWheelMain.
		hub.target = wheel; hub.functionName = "OpenClose";
	}

	// Mouse input as a finger gives it: press on a world point, move through the others, let go.
	public static void Touch(params Vector3[] worldPoints)
	{
		// Every point goes through Camera.main when it is used, so the touch follows a camera that
		// moves between frames. It steps one frame per point plus one for the release, and at
		// least one point is required.
		EngineHost.SetMousePosition(UnityEngine.Camera.main.WorldToScreenPoint(worldPoints[0]));
		EngineHost.SetMouseButton(0, true);
		EngineHost.Step();
		foreach (Vector3 p in worldPoints.Skip(1))
		{
			EngineHost.SetMousePosition(UnityEngine.Camera.main.WorldToScreenPoint(p));
			EngineHost.Step();
		}
		EngineHost.SetMouseButton(0, false);
		EngineHost.Step();
	}

	// A tap on a body part's collider to zoom in, or on the back button to zoom out, then the frames of the zoom.
	public static void Zoom(string tapped)
	{
		Touch(GameObject.Find(tapped).transform.position);
		// Six tenths of a second of frames lets the camera zoom finish before Run reads its
		// position.
		EngineHost.RunSeconds(0.6f);
	}

	public static int Painted(string part, Color32 color)
	{
		var tex = (Texture2D)GameObject.Find(part).GetComponent<Renderer>().material.GetTexture("_MainTex");
		// Only exact RGB matches count and alpha is ignored, so a blended edge pixel is not
		// counted.
		return tex.GetPixels32().Count(p => p.r == color.r && p.g == color.g && p.b == color.b);
	}

	public static void Run()
	{
		// CreateDirectory does nothing when the folder already exists.
		Directory.CreateDirectory(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), "Documents"));
		EngineHost.Reset();
		Register();
		Application.LoadLevel("IntroScene");
		// Three frames let the intro scene start the SDK and request the movie before the first
		// printout.
		EngineHost.Step(3);
		Console.WriteLine("intro: anti-aliasing " + QualitySettings.antiAliasing + ", SDK " + (GameObject.Find("Native") != null ? "started" : "missing")
			+ ", movie " + string.Join(" ", EngineHost.AndroidCalls.Where(c => c.Method == "PlayIntroMovie").Select(c => c.Args[0])) + ", scene " + Application.loadedLevelName);
		var native = GameObject.Find("Native").GetComponent<MelreDor.Native>();
		Console.WriteLine("SDK: " + native.BundleId + " " + native.BundleVersion + " from " + native.AppStoreName + ", locale " + native.Locale
			+ ", Android " + native.OperatingSystemVersion + ", " + native.ScreenWidth + "x" + native.ScreenHeight + " " + native.AspectRatioType);
		EngineHost.RunSeconds(4.2f);
		Console.WriteLine("menu: music " + GameObject.Find("Music").GetComponent<AudioSource>().isPlaying + ", characters with "
			+ string.Join(", ", FaceParts.Select(n => n.Split('_')[0]).Distinct().Select(t => GameObject.FindGameObjectsWithTag(t).Length + " " + t))
			+ "; SDK GUI " + (native.isSettingsTileVisible && native.isParentsTileVisible ? "shown" : "hidden"));
		var play = GameObject.Find("PlayButton");
		// ButtonPlay receives the play button as its argument, as a UIButtonMessage would send it.
		UnityEngine.Camera.main.SendMessage("ButtonPlay", play);
		Console.WriteLine("Play: " + Follow(() => Application.loadedLevel == 3));
		EngineHost.RunSeconds(3.5f);
		Console.WriteLine("box: slid in with " + AnimateBox.currAnim + ", buttons " + (GameObject.Find("Button_Pattern") != null ? "shown" : "hidden"));
		Zoom("HeadCollider");
		Console.WriteLine("zoom: " + Game.gameState + ", camera at " + UnityEngine.Camera.main.transform.position + ", pose " + string.Join(" ", CharacterAnimation.anim.Cast<AnimationState>().Where(a => a.enabled).Select(a => a.name)));
		// Arm 2, button 3 has the colour (0.1, 1, 0.9) from PaletteColor; the tap makes it the
		// LinePaint colour read next.
		var button = GameObject.Find("ColorArm_2").transform.Find("ColorPickerButton_3");
		Touch(button.position);
		Color32 chosen = UnityEngine.Object.FindObjectOfType<LinePaint>().color;
		// A vertical stroke from y 0.42 to 0.58 through the head's collider at (0, 0.5, -1).
		Touch(new Vector3(0, 0.42f, -1), new Vector3(0, 0.5f, -1), new Vector3(0, 0.58f, -1));
		Console.WriteLine("paint: tapped " + button.parent.name + "/" + button.name + ", the stroke painted " + Painted("Head", chosen) + " head pixels of " + chosen
			+ ", then the character reacts with " + string.Join(" ", CharacterAnimation.anim.Cast<AnimationState>().Where(a => a.enabled).Select(a => a.name)));
		var menuEye = GameObject.Find("Button_Eye_1").transform.position;
		// A press on the eye stamp button, a small move right, then a drop onto the body area at
		// (0.05, 0.2); FaceStamps then lists each placed part with its parent.
		Touch(menuEye, menuEye + new Vector3(0.1f, 0, 0), new Vector3(0.05f, 0.2f, -1));
		Console.WriteLine("face part: " + string.Join(", ", FaceStamps.faceStamps.Cast<GameObject>().Select(f => f.name + " on " + f.transform.parent.name)));
		Zoom("Button_Back");
		Zoom("ArmLCollider");
		// A vertical stroke through ArmLCollider at (-0.3, 0.15, -1), made after zooming onto the
		// arm.
		Touch(new Vector3(-0.3f, 0.08f, -1), new Vector3(-0.3f, 0.15f, -1), new Vector3(-0.3f, 0.22f, -1));
		Console.WriteLine("arm: " + Game.gameState + ", the stroke painted " + Painted("ArmL", chosen) + " pixels");
		Zoom("Button_Back");
		Console.WriteLine("back: " + Game.gameState + ", saved " + string.Join(", ", Directory.GetFiles(Environment.GetFolderPath(Environment.SpecialFolder.Personal)).Select(Path.GetFileName).OrderBy(f => f)));
		// A horizontal drag across the body at y 0.15 from x 0 to 0.2, after which the character's
		// and the dish's y rotations are printed.
		Touch(new Vector3(0, 0.15f, -1), new Vector3(0.1f, 0.15f, -1), new Vector3(0.2f, 0.15f, -1));
		Console.WriteLine("turn: character at " + GameObject.Find("Character").transform.eulerAngles.y + " degrees, dish at " + GameObject.Find("cylinder").transform.eulerAngles.y);
		// Fading out to EmptySceneBeforeMenu (build index 5) is the path Follow traces back to
		// MenuScene.
		GameObject.Find("CameraFade").GetComponent<CameraFade>().FadeOut("EmptySceneBeforeMenu", false);
		Console.WriteLine("home: " + Follow(() => Application.loadedLevelName == "MenuScene"));
		UnityEngine.Camera.main.SendMessage("ButtonPlay", GameObject.Find("PlayButton"));
		Console.WriteLine("Play: " + Follow(() => Application.loadedLevel == 3));
		EngineHost.RunSeconds(3.5f);
		// The same chosen colour is counted again after reloading GameScene, to compare the
		// painted pixels with the counts before leaving.
		Console.WriteLine("loaded: " + Painted("Head", chosen) + " head and " + Painted("ArmL", chosen) + " arm pixels of " + chosen + ", face parts " + string.Join(", ", FaceStamps.faceStamps.Cast<GameObject>().Select(f => f.name)));
		Console.WriteLine("script exceptions: " + EngineHost.Exceptions.Count);
		foreach (Exception e in EngineHost.Exceptions)
			Console.WriteLine("  " + e.GetType().Name + ": " + e.Message);
	}

	// Runs frames until done, giving the scenes loaded on the way.
	static string Follow(Func<bool> done)
	{
		// The result starts with the current scene, e.g. "GameScene", and each change is appended
		// as " -> Name".
		string scenes = Application.loadedLevelName;
		// At most 300 frames are stepped, and none at all if done is already true.
		for (int i = 0; i < 300 && !done(); i++)
		{
			EngineHost.Step();
			// EndsWith stops the same scene from being appended again on every frame it stays
			// loaded.
			if (!scenes.EndsWith(Application.loadedLevelName))
				scenes += " -> " + Application.loadedLevelName;
		}
		return scenes;
	}
}
