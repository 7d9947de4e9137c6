// The hotel game's host part: builds what the hotel scene holds, runs frames, feeds input, prints what the game does.
// Public builder API (all static in HotelExample):
//   Hotel Start(int frames = 5, string gamesListUrl = null)
//                                     as a launch: clears the game's statics (EventsManager), registers "Hotel" (build index 1), loads it,
//                                     steps frames; returns Current. With a games list url the scene also holds the main canvas.
//   Hotel Current                     the objects of the last built hotel scene (set again on every reload/Reset).
//   void BuildScene()                 the scene builder (run by the scene load; fills Current).
//   UICanvasMainScene BuildMainCanvas(gamesListUrl)   the main canvas (banner, promo screen with its icon prefab, parental gate
//                                     with its maths board) and the menu's "more games" button (Current.MainCanvas/MoreGames);
//                                     ParseManager loads the games list from gamesListUrl. Call Initialize() before the first frame.
//   PickController MakeItem(name, worldPos, sortingOrder, params TagName[] targets)
//                                     item on layer L_PICK with a 1x1 sprite child and its colliders (not yet awake
//                                     when made inside EngineHost.Build / a scene build).
//   Container MakeSlot(name, parent, localPos, TagName tag)   container on layer L_INTERACT (1x1 BoxCollider2D).
//   T Add<T>(name, parent) / RectTransform UI(name, parent, anchor, pos, size) / AudioClip Clip(name) / Sprite Square()
//   void DragItemTo(item, worldTarget, frames = 12)   drags an item so that it (not the pointer) ends over target.
//   Vector3 Screen(worldPos)          world -> screen point of the main camera.
//   void Press(screen) / Move(screen) / Release(screen)   one frame each of mouse button 0.
//   void Drag(fromScreen, toScreen, frames = 10) / DragWorld(fromWorld, toWorld, frames) / Tap(screen) / TapWorld(world)
//   List<string> Sounds()             names of the sound objects playing now ("eff_<clip>", "v_<clip>", "bg_<clip>").
// Layout: areas MainMenu x 0..30, Hallway 100..130, StandardRoom 200..230, Lobby 300..330; the camera (the managers
// object, orthographic size 5 on 1280x800: 16x10 units) sits at y 7.68 in the middle of an area (Lobby: right end).
// The main menu's Door leads to the Hallway, where the character Mom (115,6; body sorting order 30, slots Hair, Mouth,
// Left/RightHand, Outfit, Feet), Hat/Cup/Shoe (order 40) and the gift box (120,3.5) stand. Every area holds three hidden
// hearts at y 11, x 16/19/22 from its left end (GameManager.heartsList). Effect clips of every name the scripts play are
// in SoundManager.audioEffs (1 s long), so Sounds() shows them while they play.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using Zalmera;

public class Hotel
{
	public GameObject Managers;
	public GameManager Game;
	public SaveManager Save;
	public ScreenManager Screens;
	public Zalmera.InputManager Input;
	public SoundManager Sound;
	public Dictionary<Zalmera.Scene.Type, Zalmera.Scene> Areas = new Dictionary<Zalmera.Scene.Type, Zalmera.Scene>();
	public Camera Camera;
	public Camera2D Camera2D;
	public EventSystem Events;
	public MenuCanvas Menu;
	public Dictionary<MenuButton.ButtonType, MenuButton> Buttons = new Dictionary<MenuButton.ButtonType, MenuButton>();
	public EmotionManager Emotions;
	public Giftbar Giftbar;
	public BubbleManager Bubbles;
	public GiftPlace Place;
	public List<GameObject> Gifts;
	public CharController Character;
	public Container Hair, Feet, LeftHand, RightHand, Mouth, Outfit;
	public ButtonGoToScene Door;
	public PickController Hat, Cup, Shoe;
	public UICanvasMainScene MainCanvas;
	public UIButtonCrossPromoInGame MoreGames;
}

public static class HotelExample
{
	public const string SceneName = "Hotel";
	public static Hotel Current;

	// The effect clips the scripts ask for by name.
	static readonly string[] Effects = ("Button Press;Get Heart;Reset;canon shoot ball;car door close;car door open;changing canon's angle - loop;" +
		"coffee_glass_breaking;collect all hearts;daily bonus - collect button;daily bonus - select gift;" +
		"daily bonus pop up window;drink milk with straw;drinking from bottle;drop pillow;eat 4;elevator door close;" +
		"elevator door open;feather dust brush;hit target with canon ball;jump in water;mop_the_floor_loop;" +
		"perfume spray;piano_squirt_loop;pick up clothes - generic op1;pick up food with fork;police toy car loop;" +
		"pour drink;put outfit hanger back to closet;recliner sofa fold back;recliner sofa open;safe button click;" +
		"safe door close;safe door open;shower water running - loop;star_added_to_menu;take outfit hanger from closet;" +
		"this is my town voice;throw garbage in cart garbage bag;trash_can_-_throw_tissue_paper;unwrap_gift;" +
		"General Pickup Sound 1;Win Gift Effect;pick up heart;drop;hover;emotion show").Split(';');

	public static T Add<T>(string name, Transform parent = null) where T : Component
	{
		var go = new GameObject(name);
		if (parent != null) go.transform.SetParent(parent, false);
		return go.GetComponent<T>() ?? go.AddComponent<T>();
	}

	// A UI rect anchored at anchor (0..1 of its parent) with that position and size.
	public static RectTransform UI(string name, Transform parent, Vector2 anchor, Vector2 pos, Vector2 size)
	{
		var rt = new GameObject(name, typeof(RectTransform)).GetComponent<RectTransform>();
		rt.SetParent(parent, false);
		rt.anchorMin = rt.anchorMax = anchor;
		rt.anchoredPosition = pos;
		rt.sizeDelta = size;
		return rt;
	}

	public static AudioClip Clip(string name) { return AudioClip.Create(name, 44100, 1, 44100, false); }

	public static Sprite Square()
	{
		return Sprite.Create(new Texture2D(100, 100), new Rect(0, 0, 100, 100), new Vector2(0.5f, 0.5f), 100f);
	}

	public static PickController MakeItem(string name, Vector3 pos, int sortingOrder, params TagName[] targets)
	{
		var go = new GameObject(name);
		go.layer = LayerMask.NameToLayer("L_PICK");
		go.transform.position = pos;
		var sr = Add<SpriteRenderer>("sprite", go.transform);
		sr.sprite = Square();
		sr.sortingOrder = sortingOrder;
		var pc = go.AddComponent<PickController>();
		pc.MainSprite = sr;
		pc.targetContainers = targets.Select(t => new PickController.TargetContainer { tagName = t }).ToList();
		return pc;
	}

	public static Container MakeSlot(string name, Transform parent, Vector3 localPos, TagName tag)
	{
		var go = new GameObject(name);
		go.layer = LayerMask.NameToLayer("L_INTERACT");
		go.transform.SetParent(parent, false);
		go.transform.localPosition = localPos;
		var c = go.AddComponent<Container>();
		c.tagName = tag;
		return c;
	}

	// The app's launch: a fresh process has the game's statics unset.
	public static Hotel Start(int frames = 5, string gamesListUrl = null)
	{
		EventsManager.Instance = null;
		CharController.HoldingCharacter = false;
		EngineHost.RegisterScene(SceneName, 1, () => { BuildScene(); if (gamesListUrl != null) BuildMainCanvas(gamesListUrl); });
		Application.LoadLevel(SceneName);
		if (gamesListUrl != null) UICanvasMainScene.Instance.Initialize();
		EngineHost.Step(frames);
		return Current;
	}

	public static void BuildScene()
	{
		var h = Current = new Hotel();
		h.Managers = new GameObject("Managers");
		h.Game = h.Managers.AddComponent<GameManager>();
		h.Game.heartsList = new List<HeartItem>();
		h.Game.lockedItems = new List<MenuLockItem>();
		h.Save = h.Managers.AddComponent<SaveManager>();
		h.Screens = h.Managers.AddComponent<ScreenManager>();
		h.Input = h.Managers.AddComponent<Zalmera.InputManager>();
		h.Input.pickLayer = LayerMask.GetMask("L_PICK");
		h.Sound = h.Managers.AddComponent<SoundManager>();
		// The emotions menu plays the voices as effects.
		h.Sound.audioVoices = Enumerable.Range(0, 6).Select(i => Clip("mom emotion " + i)).ToArray();
		h.Sound.audioEffs = Effects.Select(Clip).Concat(h.Sound.audioVoices).ToArray();
		h.Sound.audioMusic = new[] { Clip("hotel music"), Clip("hallway music") };
		h.Game.audioStartMusic = h.Sound.audioMusic[0];
		// Areas side by side, 30 units wide. The managers object is the main camera: ScreenManager and InputManager move it
		// as the camera, GiftPlace and the elevator move the main camera as the view.
		var areas = new[] { Zalmera.Scene.Type.MainMenu, Zalmera.Scene.Type.Hallway, Zalmera.Scene.Type.StandardRoom, Zalmera.Scene.Type.Lobby };
		h.Screens.Scenes = areas.Select((t, i) =>
		{
			var s = new Zalmera.Scene { currentScene = t, Left = new GameObject(t + " Left").transform, Right = new GameObject(t + " Right").transform, Navigator = new GameObject(t + " Navigator").transform };
			s.Left.position = new Vector3(i * 100, 7.68f, 0);
			s.Right.position = new Vector3(i * 100 + 30, 7.68f, 0);
			if (t == Zalmera.Scene.Type.Hallway) s.sceneClip = h.Sound.audioMusic[1];
			h.Areas[t] = s;
			return s;
		}).ToArray();
		h.Screens.SelectedScene = Zalmera.Scene.Type.MainMenu;
		h.Camera = h.Managers.AddComponent<Camera>();
		h.Managers.tag = "MainCamera";
		h.Camera.orthographic = true;
		h.Camera.orthographicSize = 5;
		h.Camera2D = h.Managers.AddComponent<Camera2D>();

		BuildMenu(h);
		BuildGifts(h);
		BuildCharacter(h);
		BuildHearts(h);
		// The main menu's door into the hallway, and a few items in the hallway.
		var door = MakeItem("Door", new Vector3(15, 6, 0), 5);
		door.disableMove = true;
		h.Door = door.gameObject.AddComponent<ButtonGoToScene>();
		h.Door.GoToScene = Zalmera.Scene.Type.Hallway;
		h.Hat = MakeItem("Hat", new Vector3(112, 5, 0), 40, TagName.CharHat);
		h.Hat.gameObject.AddComponent<MenuLockItem>();
		h.Cup = MakeItem("Cup", new Vector3(110, 5, 0), 40, TagName.CharHandL, TagName.CharHandR);
		// Worn things are drawn over the body (30).
		h.Shoe = MakeItem("Shoe", new Vector3(108, 5, 0), 40, TagName.CharFeet);
	}

	static void BuildMenu(Hotel h)
	{
		h.Events = Add<EventSystem>("EventSystem");
		var mc = h.Menu = new GameObject("MenuCanvas", typeof(RectTransform), typeof(Canvas), typeof(CanvasScaler)).AddComponent<MenuCanvas>();
		mc.menuHeight = 2;
		mc.SwapSpeed = 2;
		var starsParent = UI("Stars", mc.transform, new Vector2(1, 1), new Vector2(-80, -50), new Vector2(100, 60));
		starsParent.gameObject.AddComponent<Animator>();
		mc.StarsImage = Add<Image>("StarsImage", starsParent);
		mc.StarsAmmount = Add<Text>("StarsAmmount", starsParent);
		mc.ScreenshotCamera = Add<Camera>("ScreenshotCamera");
		mc.ScreenshotCamera.gameObject.SetActive(false);
		var layouts = new List<MenuLayout>();
		foreach (MenuLayout.LayoutType t in Enum.GetValues(typeof(MenuLayout.LayoutType)))
		{
			var l = UI(t.ToString(), mc.transform, new Vector2(0.5f, 0), new Vector2(0, -100), new Vector2(1280, 200));
			l.gameObject.AddComponent<Image>();
			var ml = l.gameObject.AddComponent<MenuLayout>();
			ml.layoutType = t;
			ml.Distance = 200;
			UI("Scroll", l, new Vector2(0.5f, 0.5f), Vector2.zero, new Vector2(1280, 200)).gameObject.AddComponent<MenuLayoutScroll>();
			layouts.Add(ml);
		}
		h.Input.menuLayouts = layouts.ToArray();
		var buttons = UI("Buttons", mc.transform, new Vector2(0, 0), new Vector2(60, 60), new Vector2(100, 100));
		foreach (MenuButton.ButtonType bt in new[] { MenuButton.ButtonType.Characters, MenuButton.ButtonType.Clothes, MenuButton.ButtonType.Games, MenuButton.ButtonType.GoHome, MenuButton.ButtonType.Reset })
		{
			// Reset shows in the main menu, where the menu hides the row of buttons: it has its own place, bottom right.
			var b = (bt == MenuButton.ButtonType.Reset ? UI(bt.ToString(), mc.transform, new Vector2(1, 0), new Vector2(-60, 60), new Vector2(100, 100))
				: UI(bt.ToString(), buttons, new Vector2(0.5f, 0.5f), Vector2.zero, new Vector2(100, 100))).gameObject.AddComponent<MenuButton>();
			b.buttonType = bt;
			h.Buttons[bt] = b;
		}
		var gb = UI("Giftbar", mc.transform, new Vector2(0, 1), new Vector2(150, -50), new Vector2(300, 60));
		gb.gameObject.AddComponent<Animator>();
		h.Giftbar = gb.gameObject.AddComponent<Giftbar>();
		h.Giftbar.Distance = 100;
		h.Giftbar.img = Add<Image>("GiftImage", gb);
		h.Giftbar.Animations = new[] { Square(), Square() };
		UI("Button", gb, new Vector2(0, 0.5f), Vector2.zero, new Vector2(60, 60)).gameObject.AddComponent<Button>();
		h.Giftbar.heartsTransform = UI("Hearts", gb, new Vector2(0.5f, 0.5f), Vector2.zero, new Vector2(280, 40));
		for (int i = 0; i < 7; i++) UI("heart" + i, h.Giftbar.heartsTransform, new Vector2(0, 0.5f), new Vector2(20 + 40 * i, 0), new Vector2(36, 36)).gameObject.AddComponent<Image>();
		// The emotions menu: six faces, each a head, a face and a hair sprite.
		h.Emotions = Add<EmotionManager>("EmotionManager");
		h.Emotions.gameObject.AddComponent<Animator>();
		h.Emotions.audioShow = h.Sound.audioEffs.First(c => c.name == "emotion show");
		h.Emotions.maleSound = new List<EmotionManager.EmotionSound>();
		h.Emotions.femaleSound = new List<EmotionManager.EmotionSound>();
		for (int i = 0; i < 6; i++)
		{
			var face = MakeItem("face" + i, new Vector3(i - 2.5f, 0, 0), 900);
			face.disableMove = true;
			face.transform.SetParent(h.Emotions.transform, false);
			face.transform.GetChild(0).name = "head";
			Add<SpriteRenderer>("face", face.transform);
			Add<SpriteRenderer>("hair", face.transform);
			var snd = new EmotionManager.EmotionSound { Adult = h.Sound.audioVoices[i], Teen = h.Sound.audioVoices[i], Kid = h.Sound.audioVoices[i] };
			h.Emotions.maleSound.Add(snd);
			h.Emotions.femaleSound.Add(snd);
		}
	}

	static void BuildGifts(Hotel h)
	{
		var bm = h.Bubbles = Add<BubbleManager>("BubbleManager");
		h.Game.bubbleManager = bm;
		h.Giftbar.bubbles = bm;
		bm.Particles = new GameObject("Particles");
		EngineHost.MakePrefab(bm.Particles);
		var wg = new GameObject("WrappedGift");
		wg.layer = LayerMask.NameToLayer("L_PICK");
		Add<SpriteRenderer>("sprite", wg.transform).sprite = Square();
		wg.AddComponent<PickController>().targetContainers = new List<PickController.TargetContainer>();
		bm.wrappedGift = wg.AddComponent<WrappedGift>();
		EngineHost.MakePrefab(wg);
		var box = new GameObject("GiftBox");
		box.transform.position = new Vector3(120, 3.5f, 0);
		for (int i = 0; i < 3; i++) Add<BoxCollider2D>("slot" + i, box.transform).transform.localPosition = new Vector3(i - 1, 0, 0);
		bm.giftBox = box.AddComponent<GiftBox>();
		// Gift 0 is wrapped into the box when given; gift 1 stands hidden at its place in the lobby.
		var teddy = MakeItem("Teddy", new Vector3(305, 5, 0), 20, TagName.CharHandL, TagName.CharHandR);
		teddy.gameObject.SetActive(false);
		h.Place = Add<GiftPlace>("PianoPlace");
		h.Place.transform.position = new Vector3(310, 5, 0);
		Add<SpriteRenderer>("placeSprite", h.Place.transform).sprite = Square();
		var piano = new GameObject("Piano");
		piano.transform.SetParent(h.Place.transform, false);
		piano.AddComponent<GiftItem>();
		Add<SpriteRenderer>("pianoSprite", piano.transform).sprite = Square();
		h.Place.ob = piano;
		bm.objects = new List<GameObject> { teddy.gameObject, piano };
		h.Gifts = new List<GameObject>(bm.objects);
	}

	// Hidden hearts, three in each area, more than the seven that GenerateHearts shows at once; a tap collects one
	// (its Clicked calls StarGo).
	static void BuildHearts(Hotel h)
	{
		foreach (var area in h.Screens.Scenes)
			for (int i = 0; i < 3; i++)
			{
				var pc = MakeItem(area.currentScene + "Heart" + i, new Vector3(area.Left.position.x + 16 + 3 * i, 11, 0), 50);
				pc.disableMove = true;
				var heart = pc.gameObject.AddComponent<HeartItem>();
				var clicked = pc.gameObject.AddComponent<Clicked>();
				clicked.onClick = new UnityEngine.Events.UnityEvent();
				clicked.onClick.AddListener(heart.StarGo);
			}
	}

	static void BuildCharacter(Hotel h)
	{
		var pc = MakeItem("Mom", new Vector3(115, 6, 0), 30);
		pc.IsCharacter = true;
		pc.gameObject.AddComponent<MenuLockItem>();     // her lock state: the bottom menu stores only unlocked items
		pc.GetComponent<PolygonCollider2D>().points = new[] { new Vector2(-0.5f, -1.5f), new Vector2(0.5f, -1.5f), new Vector2(0.5f, 1.5f), new Vector2(-0.5f, 1.5f) };
		pc.transform.GetChild(0).localScale = new Vector3(1, 3, 1);
		var ch = h.Character = pc.gameObject.AddComponent<CharController>();
		ch.CharType = CharController.CharacterType.MOM;
		h.Hair = MakeSlot("HairSlot", pc.transform, new Vector3(0, 1.3f, 0), TagName.CharHat);
		Add<SpriteRenderer>("hair", h.Hair.transform).sprite = Square();
		h.Feet = MakeSlot("FeetSlot", pc.transform, new Vector3(0, -1.3f, 0), TagName.CharFeet);
		h.Feet.gameObject.AddComponent<Feet>();
		h.Outfit = MakeSlot("OutfitSlot", pc.transform, new Vector3(0, -0.3f, 0), TagName.CharOutfit);
		h.LeftHand = MakeSlot("LeftHandSlot", pc.transform, new Vector3(-0.8f, 0, 0), TagName.CharHandL);
		h.RightHand = MakeSlot("RightHandSlot", pc.transform, new Vector3(0.8f, 0, 0), TagName.CharHandR);
		h.Mouth = MakeSlot("MouthSlot", pc.transform, new Vector3(0, 0.9f, 0), TagName.CharMouth);
		ch.Hair = new CharController.BodySlot { container = h.Hair };
		ch.Feet = new CharController.BodySlot { container = h.Feet };
		ch.LeftHand = new CharController.BodySlot { container = h.LeftHand };
		ch.RightHand = new CharController.BodySlot { container = h.RightHand };
		var emo = pc.gameObject.AddComponent<Emotion>();
		emo.characterHead = pc.transform.GetChild(0).GetComponent<SpriteRenderer>();
		emo.characterFace = Add<SpriteRenderer>("face", pc.transform);
		emo.faces = Enumerable.Range(0, 6).Select(i => Square()).ToArray();
		emo.hairContainer = h.Hair;
		Add<SpriteRenderer>("eyes", pc.transform).gameObject.AddComponent<EyeBlinking>();
	}

	public static UICanvasMainScene BuildMainCanvas(string gamesListUrl)
	{
		var canvas = Current.MainCanvas = Add<UICanvasMainScene>("MainCanvas");
		canvas.popUpBanner = Add<UIPopUpBanner>("Banner", canvas.transform);
		canvas.screenCrossPromo = Add<UIScreenCrossPromo>("CrossPromo", canvas.transform);
		canvas.screenCrossPromo.bottomContent = Add<Transform>("Icons", canvas.screenCrossPromo.transform).gameObject;
		var gate = canvas.screenParentalControl = Add<UIScreenParentalControl>("ParentalControl", canvas.transform);
		var board = gate.mathBoard = Add<UIMathBoard>("MathBoard", gate.transform);
		board.txtQuestion = Add<Text>("Question", board.transform);
		board.txtTryAgain = Add<Text>("TryAgain", board.transform);
		board.txtBtnAnswers = Enumerable.Range(0, 3).Select(i =>
		{
			var b = Add<UITextButton>("Answer" + i, board.transform);
			b.uniqueID = "answer" + i;
			b.txt = Add<Text>("Label", b.transform);
			return b;
		}).ToArray();
		var icon = Add<UIIconCrossPromo>("Icon");
		icon.image = icon.gameObject.AddComponent<Image>();
		icon.txtName = Add<Text>("Name", icon.transform);
		EngineHost.MakePrefab(icon.gameObject);
		canvas.crossPromoIconPrefab = icon;
		Current.MoreGames = Add<UIButtonCrossPromoInGame>("MoreGames", Current.Menu.transform);
		Singleton<ParseManager>.instance.gamesListUrl = gamesListUrl;
		return canvas;
	}

	public static Vector3 Screen(Vector3 world) { return Camera.main.WorldToScreenPoint(world); }

	public static void Press(Vector3 screen) { EngineHost.SetMousePosition(screen); EngineHost.SetMouseButton(0, true); EngineHost.Step(); }
	public static void Move(Vector3 screen) { EngineHost.SetMousePosition(screen); EngineHost.Step(); }
	public static void Release(Vector3 screen) { EngineHost.SetMousePosition(screen); EngineHost.SetMouseButton(0, false); EngineHost.Step(); }

	public static void Drag(Vector3 from, Vector3 to, int frames = 10)
	{
		Press(from);
		for (int i = 1; i <= frames; i++) Move(Vector3.Lerp(from, to, (float)i / frames));
		Release(to);
	}

	// World points are turned into screen points frame by frame, as the camera may move meanwhile.
	public static void DragWorld(Vector3 from, Vector3 to, int frames = 10)
	{
		Press(Screen(from));
		for (int i = 1; i <= frames; i++) Move(Screen(Vector3.Lerp(from, to, (float)i / frames)));
		Release(Screen(to));
	}

	// Drags an item by its middle so that it ends over target: a held item rides pickupOffset above the pointer.
	public static void DragItemTo(PickController item, Vector3 target, int frames = 12)
	{
		DragWorld(item.transform.position, target - new Vector3(0, item.pickupOffset, 0), frames);
	}

	public static void Tap(Vector3 screen) { Press(screen); Release(screen); }
	public static void TapWorld(Vector3 world) { Tap(Screen(world)); }

	public static List<string> Sounds()
	{
		return UnityEngine.Object.FindObjectsOfType<AudioController>().Where(a => a.IsPlaying).Select(a => a.name).ToList();
	}

	static void Show(string what)
	{
		var gm = GameManager.Instance;
		Console.WriteLine(what + ": area " + ScreenManager.Instance.SelectedScene + ", camera x " + Camera.main.transform.position.x.ToString("0.00") +
			", sounds [" + string.Join(", ", Sounds()) + "]");
		Console.WriteLine("  hearts " + gm.HeartsCollected + ", stars " + gm.StarsColected + ", IAP " + gm.IAPCollected + ", day " + gm.CurrentDay +
			", unlocked [" + string.Join(",", gm.UnlockedItemsID) + "]");
		var save = Utils.Deserialize<Save>(PlayerPrefs.GetString("SAVE"));
		Console.WriteLine("  saved: " + string.Join(", ", save.intDictionary.Select(p => p.Key + "=" + p.Value)) + ", " +
			string.Join(", ", save.stringDictionary.Select(p => p.Key + "=\"" + p.Value + "\"")));
	}

	public static void Run()
	{
		Environment.SetEnvironmentVariable("PLAYERPREFS_DIR", System.IO.Path.Combine(System.IO.Path.GetTempPath(), "hotel-example-" + Guid.NewGuid().ToString("N")));
		EngineHost.Reset();
		var backend = new CrossPromoBackend.CrossPromoServer(port: 0, gamesFile: null);
		backend.Start();
		try
		{
			var h = Start(10, backend.Url);
			Show("start");
			Console.WriteLine("main canvas: games list from the backend [" + string.Join(", ", Singleton<ParseManager>.instance.GetGamesList.Select(g => g.name)) +
				"], banner shown " + h.MainCanvas.popUpBanner.gameObject.activeSelf + ", icons " + h.MainCanvas.screenCrossPromo.bottomContent.transform.childCount);
			TapWorld(h.Door.transform.position);
			Show("tapped the main menu's door");
			EngineHost.Step(30);
			DragItemTo(h.Hat, h.Hair.transform.position);
			Console.WriteLine("hat dropped on the character: in " + (h.Hat.transform.parent != null ? h.Hat.transform.parent.name : "the room") +
				", sounds [" + string.Join(", ", Sounds()) + "]");
			DragItemTo(h.Cup, h.RightHand.transform.position);
			Console.WriteLine("cup dropped on the right hand: in " + (h.Cup.transform.parent != null ? h.Cup.transform.parent.name : "the room"));
			float x = Camera.main.transform.position.x;
			DragWorld(new Vector3(105, 10, 0), new Vector3(100, 10, 0), 10);
			EngineHost.Step(20);
			Console.WriteLine("scrolled the room: camera x " + x.ToString("0.00") + " -> " + Camera.main.transform.position.x.ToString("0.00"));
			h.Buttons[MenuButton.ButtonType.Clothes].OnPointerClick(null);
			EngineHost.RunSeconds(1.5f);
			var clothes = h.Menu.GetLayout(MenuLayout.LayoutType.ClothesLayout);
			Console.WriteLine("clothes menu: visible " + clothes.IsVisible + ", camera y " + Camera.main.transform.position.y.ToString("0.00") +
				", sounds [" + string.Join(", ", Sounds()) + "]");
			h.Game.HeartsCollected += 3;
			h.Save.SaveGame();
			Show("three hearts saved");
			EngineHost.Reset();
			h = Start();
			Show("restarted");
			foreach (var e in EngineHost.Exceptions) Console.WriteLine("script exception: " + e.GetType().Name + ": " + e.Message);
		}
		finally
		{
			backend.Stop();
		}
	}
}
