/*
 * Drives the hotel game end to end on the scene that HotelExample.Start builds, through simulated
 * pointer input, menu button clicks and engine frames. Its assertions cover game counters, the
 * serialized SAVE entry in PlayerPrefs, camera position, parenting and the sounds that are
 * playing. Objects a test needs beyond the scene are created inside EngineHost.Build, and the host
 * is stepped once before they are used. Persistence is checked with Restart, which resets the host
 * and starts the scene again before reading values back. Most tests end by asserting that
 * EngineHost recorded no exceptions.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Zalmera;
using static HotelExample;
using Area = Zalmera.Scene.Type;

// The hotel game's jobs H1-H8 and the rules they rest on, on the scene the hotel example builds.
public class HotelTests : StandInTest
{
	/// <summary>
	/// Switches the screen manager to the given area and runs two engine frames, so the change has
	/// taken effect before the caller taps or asserts anything.
	/// </summary>
	static void To(Area area) { ScreenManager.Instance.GoToScene(area); EngineHost.Step(2); }
	/// <summary>
	/// True when any listed sound, with everything up to and including its first underscore cut
	/// off, equals the clip name; "eff_drop" matches "drop". A name without an underscore gives
	/// IndexOf -1, so the whole name is compared.
	/// </summary>
	static bool Playing(string clip) { return Sounds().Any(s => s.Substring(s.IndexOf('_') + 1) == clip); }
	/// <summary>
	/// Looks up an effect clip by name among SoundManager's audioEffs. First throws when no clip
	/// has that name, so a misspelt name fails the test during setup.
	/// </summary>
	static AudioClip Effect(string name) { return SoundManager.Instance.audioEffs.First(c => c.name == name); }
	/// <summary>
	/// Resets the engine host and starts the hotel again, returning the new Hotel. The tests that
	/// call it rely on PlayerPrefs surviving the reset: both the SAVE string and the lock keys
	/// stored under item names.
	/// </summary>
	static Hotel Restart() { EngineHost.Reset(); return HotelExample.Start(); }
	/// <summary>
	/// Deserializes the "SAVE" entry of PlayerPrefs, so an assert sees what reached storage rather
	/// than the live GameManager fields.
	/// </summary>
	static Save Saved() { return Utils.Deserialize<Save>(PlayerPrefs.GetString("SAVE")); }
	/// <summary>
	/// Reads the main camera's world x and y again on each access, so a check made after frames
	/// have run sees the current position.
	/// </summary>
	static float CamX { get { return Camera.main.transform.position.x; } }
	static float CamY { get { return Camera.main.transform.position.y; } }

	/// <summary>
	/// Returns the screen point lying pickupOffset below the given world point. Tests move the
	/// pointer there when the held item, rather than the pointer itself, is meant to reach that
	/// world point.
	/// </summary>
	static Vector3 Hold(PickController pc, Vector3 world) { return Screen(world - new Vector3(0, pc.pickupOffset, 0)); }

	/// <summary>
	/// Saves counters and an unlock, restarts, checks that everything is read back, then presses
	/// Reset and checks that the level reloads without losing progress.
	/// </summary>
	[Fact]
	public void H1_FirstStartWritesTheSave_ValuesReadBackOnRestart_ResetReloads()
	{
		var h = HotelExample.Start();
		// The SAVE entry is already there right after the first start and holds zero hearts,
		// before any explicit SaveGame call.
		Assert.Equal(0, Saved().intDictionary["KEY_HEARTS"]);
		// Four distinct values (4, 3, 2, 5), so a field read back into the wrong counter shows up
		// after the restart.
		h.Game.HeartsCollected = 4; h.Game.StarsColected = 3; h.Game.IAPCollected = 2; h.Game.CurrentDay = 5;
		h.Game.UnlockedItemsID.Add(1);
		h.Save.SaveGame();
		// The lock state is set through SetLockState after SaveGame, and it still survives the
		// restart. It therefore persists separately from the SaveGame call.
		h.Hat.GetComponent<MenuLockItem>().SetLockState(true);

		h = Restart();
		// Ten frames let the restarted scene load its save and apply it to gifts and places before
		// the checks.
		EngineHost.Step(10);
		Assert.Equal(new[] { 4, 3, 2, 5 }, new[] { h.Game.HeartsCollected, h.Game.StarsColected, h.Game.IAPCollected, h.Game.CurrentDay });
		Assert.Equal(new[] { 1 }, h.Game.UnlockedItemsID);
		Assert.True(h.Hat.GetComponent<MenuLockItem>().IsLocked);
		Assert.True(h.Place.gameObject.activeSelf);         // gift 1 was given: its place shows
		// The gift bubbles hold exactly one object after the restart.
		Assert.Single(h.Bubbles.objects);

		// The old GameManager is kept, so the reset can be shown to replace it with a new
		// instance.
		var before = h.Game;
		// The click passes null event data; the reset button has to complete without reading it.
		h.Buttons[MenuButton.ButtonType.Reset].OnPointerClick(null);
		EngineHost.Step(2);
		Assert.NotSame(before, GameManager.Instance);       // the level was loaded again
		// Right after the reload WasReseted is set and the Reset sound is playing. Once 0.3 s have
		// passed the flag is cleared again.
		Assert.True(GameManager.Instance.WasReseted);
		Assert.True(Playing("Reset"));
		EngineHost.RunSeconds(0.3f);
		Assert.False(GameManager.Instance.WasReseted);
		// Progress survives the reset: the four hearts saved before it are still there.
		Assert.Equal(4, GameManager.Instance.HeartsCollected);
		Assert.Empty(EngineHost.Exceptions);
	}

	/// <summary>
	/// Picks the top item of two that overlap, keeps it inside the view while dragging, plays and
	/// cuts the hover sound, and drops the item into the hair slot.
	/// </summary>
	[Fact]
	public void H2_TopmostItemIsPicked_FollowsInsideTheView_HoversAndDropsIntoItsSlot()
	{
		var h = HotelExample.Start();
		To(Area.Hallway);
		PickController low = null, top = null;
		var picked = new List<string>(); var released = new List<string>();
		EngineHost.Build(() =>
		{
			// Two hat items overlap, Low at x 110 and Top at x 110.3, with 10 and 40 as their
			// third argument. The press at 110.15 falls on both, and Top must win.
			low = MakeItem("Low", new Vector3(110, 9, 0), 10, TagName.CharHat);
			top = MakeItem("Top", new Vector3(110.3f, 9, 0), 40, TagName.CharHat);
			// Top plays the "hover" effect while it is over a CharHat container.
			var hover = top.gameObject.AddComponent<AudioHelper>();
			hover.clip = Effect("hover"); hover.PlayOnHover = true; hover.ContainerTag = TagName.CharHat;
			// The hair slot plays "drop" whenever it receives an item.
			h.Hair.gameObject.AddComponent<SoundOnRecieved>().sound = Effect("drop");
		});
		EngineHost.Step();
		// The listeners are attached after the build frame, so only this test's press and release
		// are recorded.
		EventsManager.Instance.OnCurrentPickedObj += pc => picked.Add(pc.name);
		EventsManager.Instance.OnCurrentReleasedObj += pc => released.Add(pc.name);

		Press(Screen(new Vector3(110.15f, 9, 0)));
		Assert.Same(top, h.Input.TopMost);
		Assert.True(Playing("General Pickup Sound 1"));
		// While held, the item draws on the S_DRAG sorting layer. After the drop it is back on
		// S_PICK.
		Assert.Equal("S_DRAG", top.GetComponentInChildren<SpriteRenderer>().sortingLayerName);
		// Five moves far past the top-left corner of the screen. The item must stay clamped to the
		// camera's view rectangle on both axes.
		for (int i = 0; i < 5; i++) Move(new Vector3(-500, 2000, 0));
		Assert.InRange(top.transform.position.x, Camera2D.Instance.TopLeft.x, Camera2D.Instance.TopRight.x);
		Assert.InRange(top.transform.position.y, Camera2D.Instance.BottomLeft.y, Camera2D.Instance.TopLeft.y);
		// Twelve moves over the hair slot give the hover sound time to start.
		for (int i = 0; i < 12; i++) Move(Hold(top, h.Hair.transform.position));
		Assert.True(Playing("hover"));
		Move(Hold(top, new Vector3(112, 10, 0)));
		Assert.False(Playing("hover"));                    // no hover any more: the sound is cut
		Move(Hold(top, h.Hair.transform.position));
		// The position just before release. After the drop the item is parented to the hair but
		// keeps this x and y instead of jumping to the slot's centre.
		var dropped = top.transform.position;
		Release(Hold(top, h.Hair.transform.position));

		Assert.Same(h.Hair.transform, top.transform.parent);
		Assert.True((Vector2)dropped == (Vector2)top.transform.position && dropped != h.Hair.transform.position);   // kept where it was dropped
		Assert.True(Playing("drop"));
		Assert.Equal("S_PICK", top.GetComponentInChildren<SpriteRenderer>().sortingLayerName);
		// The lower item was never touched and still sits exactly where it was built.
		Assert.Equal(new Vector3(110, 9, 0), low.transform.position);
		// The release event fired exactly once, for Top; the pick list only has to contain Top.
		Assert.Contains("Top", picked);
		Assert.Equal(new[] { "Top" }, released);
		Assert.Empty(EngineHost.Exceptions);
	}

	// Dropped, an item lands on the floor (physics reports the collision): its drop sound plays once, none when muted.
	[Fact]
	public void H2_LandingPlaysTheDropSoundOnce_NotWhenSoundsAreIgnored()
	{
		HotelExample.Start();
		To(Area.Hallway);
		PickController cup = null, mute = null;
		Collider2D floor = null;
		EngineHost.Build(() =>
		{
			cup = MakeItem("Cup", new Vector3(110, 9, 0), 10);
			mute = MakeItem("Mute", new Vector3(113, 9, 0), 10);
			// Both items share the "drop" effect, but Mute ignores sounds, so only the cup may
			// make it play.
			cup.DropSound = mute.DropSound = Effect("drop");
			mute.IgnoreSounds = true;
			// A floor collider tagged "Collider". The landing is delivered by SendMessage with a
			// hand-made Collision2D whose collider is this floor.
			floor = new GameObject("Floor") { tag = "Collider" }.AddComponent<BoxCollider2D>();
		});
		EngineHost.Step();
		foreach (var pc in new[] { cup, mute })
		{
			// Each item is tapped first, so it has been picked and released before it is told it
			// hit the floor.
			TapWorld(pc.transform.position);
			pc.SendMessage("OnCollisionEnter2D", new Collision2D { collider = floor });
			// After the cup lands, exactly one "eff_drop" is listed. After the muted item lands
			// the count is still one, so Mute added none.
			Assert.Single(Sounds(), s => s == "eff_drop");
		}
		Assert.Empty(EngineHost.Exceptions);
	}

	[Fact]
	public void H3_DoorLeadsToTheHallway_DraggingEmptySpaceScrollsWithInertiaInsideTheArea()
	{
		var h = HotelExample.Start();
		// Tapping the door from the start screen opens the hallway, with the camera at x 115.
		TapWorld(h.Door.transform.position);
		Assert.Equal(Area.Hallway, h.Screens.SelectedScene);
		Assert.Equal(115f, CamX, 2);

		// A 200 px drag to the left moves the camera right. At 2.5 units that is 117.5, which is
		// past the 117 checked.
		Drag(new Vector3(900, 600, 0), new Vector3(700, 600, 0), 10);
		float released = CamX;
		Assert.True(released > 117f);                     // 200 px = 2.5 units, the other way
		// Five frames without input and the camera is still moving past the point where the finger
		// let go.
		EngineHost.Step(5);
		Assert.True(CamX > released);                      // inertia
		// Four drags of 1100 px each, far more than the area allows, followed by 30 frames to
		// settle against the edge.
		for (int i = 0; i < 4; i++) Drag(new Vector3(1200, 600, 0), new Vector3(100, 600, 0), 5);
		EngineHost.Step(30);
		// The edge limit works out as 130 − 8 = 122; the range allows 0.1 below it.
		Assert.InRange(CamX, 121.9f, 122f);                // right edge 130 less half the view (8)
		// The hallway's Navigator follows the camera to the same x.
		Assert.Equal(CamX, h.Areas[Area.Hallway].Navigator.position.x);
		Assert.Empty(EngineHost.Exceptions);
	}

	[Fact]
	public void H4_LayoutsOpenAndCloseShiftingTheCamera_ItemsInAndOut_HomeAndRestore()
	{
		var h = HotelExample.Start();
		To(Area.Hallway);
		var clothes = h.Menu.GetLayout(MenuLayout.LayoutType.ClothesLayout);
		var chars = h.Menu.GetLayout(MenuLayout.LayoutType.CharactersLayout);
		// The click passes null event data. After 1.5 s of animation the clothes layout is up,
		// anchored at y 100. The camera sits at y 5.68, two units below its 7.68 rest height.
		h.Buttons[MenuButton.ButtonType.Clothes].OnPointerClick(null);
		EngineHost.RunSeconds(1.5f);
		Assert.True(clothes.IsVisible);
		Assert.Equal(100f, clothes.GetComponent<RectTransform>().anchoredPosition.y, 3);
		Assert.Equal(5.68f, CamY, 3);
		// Switching to the characters layout closes the clothes one. The camera stays down because
		// a layout is still open.
		h.Buttons[MenuButton.ButtonType.Characters].OnPointerClick(null);
		EngineHost.RunSeconds(1.5f);
		Assert.True(chars.IsVisible);
		Assert.False(clothes.IsVisible);
		Assert.Equal(5.68f, CamY, 3);

		// The screen point (640, 60) lies over the open layout. Dropping the character there
		// stores it in the layout and deactivates it; RemoveFromLayout undoes both.
		Drag(Screen(h.Character.transform.position), new Vector3(640, 60, 0));   // dropped on the open layout
		EngineHost.RunSeconds(0.3f);
		Assert.True(chars.ItemExists(h.Character.gameObject));
		Assert.False(h.Character.gameObject.activeSelf);
		h.Menu.RemoveFromLayout(h.Character.gameObject, MenuLayout.LayoutType.CharactersLayout);
		Assert.False(chars.ItemExists(h.Character.gameObject));
		Assert.True(h.Character.gameObject.activeSelf);

		// A second click on Characters closes its open layout. With no layout visible the camera
		// returns to y 7.68.
		h.Buttons[MenuButton.ButtonType.Characters].OnPointerClick(null);
		EngineHost.RunSeconds(1.5f);
		Assert.False(h.Menu.IsAnyLayoutVisible());
		Assert.Equal(7.68f, CamY, 3);

		UICharactersPanel panel = null;
		EngineHost.Build(() =>
		{
			// The panel is given an Animator, a child camera and both events. After the build
			// frame the child camera is inactive.
			panel = Add<UICharactersPanel>("CharactersPanel", h.Menu.transform);
			panel.anim = panel.gameObject.AddComponent<Animator>();
			panel.Camera = Add<Transform>("PanelCamera", panel.transform);
			panel.onShow = new UnityEngine.Events.UnityEvent(); panel.onHide = new UnityEngine.Events.UnityEvent();
		});
		EngineHost.Step();
		Assert.False(panel.Camera.gameObject.activeSelf);
		int shows = 0, hides = 0;
		panel.onShow.AddListener(() => shows++); panel.onHide.AddListener(() => hides++);
		// Showing sets the animator's isVisible bool and activates the panel camera.
		panel.ShowOrHide();
		Assert.True(panel.anim.GetBool("isVisible") && panel.Camera.gameObject.activeSelf);
		// The panel hides about 5 s after the last interaction. A Drag at 4.9 s restarts the wait,
		// so at 9.8 s it has been shown once and never hidden. At 10.0 s, which is 5.1 s after the
		// drag, it has hidden once.
		EngineHost.RunSeconds(4.9f);
		panel.Drag();                                        // dragging keeps it open 5 s more
		EngineHost.RunSeconds(4.9f);
		Assert.Equal((1, 0), (shows, hides));
		EngineHost.RunSeconds(0.2f);
		Assert.Equal(1, hides);
		Assert.False(panel.anim.GetBool("isVisible") || panel.Camera.gameObject.activeSelf);

		// Going home lands on the main menu, where the Reset button is active in the hierarchy.
		h.Buttons[MenuButton.ButtonType.GoHome].OnPointerClick(null);
		EngineHost.RunSeconds(1f);
		Assert.Equal(Area.MainMenu, h.Screens.SelectedScene);
		Assert.True(h.Buttons[MenuButton.ButtonType.Reset].gameObject.activeInHierarchy);   // it can be pressed
		// Restore returns to the hallway that was left and reports true. A second call reports
		// false.
		Assert.True(h.Menu.Restore());
		Assert.Equal(Area.Hallway, h.Screens.SelectedScene);
		Assert.False(h.Menu.Restore());
		Assert.Empty(EngineHost.Exceptions);
	}

	// The unlock prompt and the parental maths board, as the scene holds them.
	static (CharacterUnlocker, MaturityTest) Unlocker()
	{
		CharacterUnlocker cu = null; MaturityTest mt = null;
		// Builds the prompt and the maths board under MenuCanvas. The prompt has a picture and a
		// price text; the board has a formula text and three answer texts. A single frame is run
		// before they are returned.
		EngineHost.Build(() =>
		{
			cu = Add<CharacterUnlocker>("Unlocker", MenuCanvas.Instance.transform);
			cu.raw = Add<RawImage>("Picture", cu.transform);
			cu.Price = Add<Text>("Price", cu.transform);
			mt = Add<MaturityTest>("MaturityTest", MenuCanvas.Instance.transform);
			mt.Formula = Add<Text>("Formula", mt.transform);
			mt.text_A = Add<Text>("A", mt.transform); mt.text_B = Add<Text>("B", mt.transform); mt.text_C = Add<Text>("C", mt.transform);
		});
		EngineHost.Step();
		return (cu, mt);
	}

	static MenuLockItem Locked(string name, MenuLockItem.CurrencyType currency, int price)
	{
		MenuLockItem item = null;
		// Builds an item at (106, 9) carrying a MenuLockItem that is locked, with the given
		// currency and price.
		EngineHost.Build(() =>
		{
			item = MakeItem(name, new Vector3(106, 9, 0), 20).gameObject.AddComponent<MenuLockItem>();
			// IsLocked is forced true here. After a restart, though, the item comes up unlocked
			// once its frame runs, because the state stored under its name in PlayerPrefs takes
			// over.
			item.IsLocked = true; item.currency = currency; item.Price = price;
		});
		EngineHost.Step();
		return item;
	}

	// The answer buttons of the board: the right one and a wrong one.
	static (Action, Action) Answers(MaturityTest mt)
	{
		// The formula reads "a + b =", so splitting on spaces puts the operands at indexes 0 and
		// 2. For example "3 + 4 =" gives 7.
		var f = mt.Formula.text.Split(' ');
		int result = int.Parse(f[0]) + int.Parse(f[2]);
		var buttons = new (Text, Action)[] { (mt.text_A, mt.ChoseA), (mt.text_B, mt.ChoseB), (mt.text_C, mt.ChoseC) };
		// Returns the handler of the button showing the sum and the first one showing anything
		// else. First throws when no button shows the sum. When all three show it, FirstOrDefault
		// yields the default pair, whose handler is null.
		return (buttons.First(b => b.Item1.text == result.ToString()).Item2, buttons.FirstOrDefault(b => b.Item1.text != result.ToString()).Item2);
	}

	[Fact]
	public void H5_LockPersists_PricePaidInStars_PromptLeadsToTheMathsTest_NoPurchaseCompletes()
	{
		var h = HotelExample.Start();
		var (cu, mt) = Unlocker();
		var crown = Locked("Crown", MenuLockItem.CurrencyType.Stars, 3);
		// The default of -1 is only returned for a missing key, so 0 shows that a key under the
		// item's name was written during the build frame.
		Assert.Equal(0, PlayerPrefs.GetInt("Crown", -1));

		h.Game.StarsColected = 5;
		// With 5 stars and a price of 3, paying succeeds and leaves 2. The new count is already in
		// the SAVE entry.
		Assert.True(MenuLockItem.CheckIfCurrencyIsEnough(crown.currency, crown.Price, true));
		Assert.Equal(2, h.Game.StarsColected);
		Assert.Equal(2, Saved().intDictionary["KEY_STARS"]);
		// Storing the unlocked state here is what the restart later reads back.
		crown.SetLockState(false);

		var picture = new Texture2D(4, 4);
		// The prompt opens at scale 1, showing the given texture and the price written as "1.99$".
		cu.TryToUnlock(crown.gameObject, picture, 1.99f);
		Assert.Equal(Vector3.one, cu.transform.localScale);
		Assert.Same(picture, cu.raw.texture);
		Assert.Equal("1.99$", cu.Price.text);
		// Buying hides the prompt and opens the maths board with a formula of two single digits.
		cu.BuyThis();
		Assert.Equal(Vector3.zero, cu.transform.localScale);
		Assert.Equal(Vector3.one, mt.transform.localScale);
		Assert.Matches(@"^\d \+ \d =$", mt.Formula.text);
		var results = new List<bool>();
		mt.TestCompleted += results.Add;
		// The right answer raises TestCompleted with true and hides the board, yet IAPCollected
		// stays 0.
		Answers(mt).Item1();
		Assert.Equal(new[] { true }, results);
		Assert.Equal(Vector3.zero, mt.transform.localScale);
		Assert.Equal(0, h.Game.IAPCollected);              // the gate passed, but nothing was bought

		h = Restart();
		// A crown built again after the restart comes up unlocked, and the 2 stars left after
		// paying are still there.
		Assert.False(Locked("Crown", MenuLockItem.CurrencyType.Stars, 3).IsLocked);   // kept over the restart
		Assert.Equal(2, h.Game.StarsColected);
		Assert.Empty(EngineHost.Exceptions);
	}

	[Fact]
	public void H6_HeartsAppearAndFlyToTheBar_SevenBuyAGift_UnwrappedByHolding()
	{
		var h = HotelExample.Start();
		var hearts = h.Game.heartsList;
		To(Area.Hallway);
		// No heart is active on entering the hallway. After 60.2 s exactly one is.
		Assert.All(hearts, x => Assert.False(x.Active));
		EngineHost.RunSeconds(60.2f);
		var shown = hearts.Single(x => x.Active);
		// Picks the first area, in h.Areas order, whose Right edge lies past the heart's x, and
		// goes there, because the tap has to land in the area on screen.
		To(h.Areas.First(a => shown.transform.position.x < a.Value.Right.position.x).Key);   // a tap in its area collects it
		TapWorld(shown.transform.position);
		// After 1.2 s for the heart to fly to the bar, the count is 1 and saved, the heart is
		// gone, and one heart image is lit in the gift bar.
		EngineHost.RunSeconds(1.2f);
		Assert.Equal(1, h.Game.HeartsCollected);
		Assert.Equal(1, Saved().intDictionary["KEY_HEARTS"]);
		Assert.False(shown.Active);
		Assert.Equal(1, h.Giftbar.heartsTransform.GetComponentsInChildren<Image>().Count(i => i.enabled));

		To(Area.Hallway);
		// Seven hearts are saved. After 0.6 s the gift bar's animator is in the
		// "GiftBarBoxAnimation" state.
		h.Game.HeartsCollected = 7;
		h.Save.SaveGame();
		EngineHost.RunSeconds(0.6f);
		Assert.True(h.Giftbar.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("GiftBarBoxAnimation"));
		// Pressing the bar spends all seven hearts and unlocks item 0. Its wrapped gift waits in
		// the first container of the gift box and points back at Gifts[0].
		h.Giftbar.Pressed();
		EngineHost.Step(2);
		Assert.Equal(0, h.Game.HeartsCollected);
		Assert.Equal(new[] { 0 }, h.Game.UnlockedItemsID);
		var wrapped = h.Bubbles.giftBox.contList[0].GetComponentInChildren<WrappedGift>();
		Assert.Same(h.Gifts[0], wrapped.original);

		// The press stays on the same point through eighty moves and is only then released. That
		// hold unwraps the gift: the original shows, the wrapper hides, and "unwrap_gift" plays.
		var at = Screen(wrapped.transform.position);
		Press(at);
		for (int i = 0; i < 80; i++) Move(at);
		Release(at);
		EngineHost.Step(2);
		Assert.True(h.Gifts[0].activeSelf);
		Assert.False(wrapped.gameObject.activeSelf);
		Assert.True(Playing("unwrap_gift"));
		// Input is not left disabled after unwrapping.
		Assert.False(h.Input.Disable);
		Assert.Empty(EngineHost.Exceptions);
	}

	// The daily reward window as the scene holds it: seven days, the locked character of the last day.
	static DayReward Reward(Hotel h, out CharController locked)
	{
		DayReward r = null; CharController ch = null;
		EngineHost.Build(() =>
		{
			// The reward window has seven day images and six covers, prizes and checks; the prizes
			// and checks start inactive. The particle and the heart are registered as prefabs. The
			// locked character at x 400 is the window's chUnlock.
			var rt = UI("DayReward", h.Menu.transform, new Vector2(0.5f, 0.5f), Vector2.zero, new Vector2(600, 400));
			r = rt.gameObject.AddComponent<DayReward>();
			r.menuLayouts = h.Input.menuLayouts;
			r.bubbles = h.Bubbles;
			r.Day = Square(); r.Today = Square();
			Func<string, GameObject> go = n => new GameObject(n);
			r.coverToHide = Enumerable.Range(0, 6).Select(i => go("cover" + i)).ToArray();
			r.prizeToShow = Enumerable.Range(0, 6).Select(i => { var g = go("prize" + i); g.SetActive(false); return g; }).ToArray();
			r.Checked = Enumerable.Range(0, 6).Select(i => { var g = go("check" + i); g.SetActive(false); return g; }).ToArray();
			r.DayImages = Enumerable.Range(0, 7).Select(i => Add<Image>("day" + i, rt)).ToArray();
			r.ThisDayImages = Enumerable.Range(0, 7).Select(i => Add<Image>("this" + i, rt)).ToArray();
			r.particle = go("RewardParticle"); r.particle.AddComponent<ParticleSystem>(); EngineHost.MakePrefab(r.particle);
			var heart = MakeItem("RewardHeart", Vector3.zero, 0); EngineHost.MakePrefab(heart.gameObject);
			r.Heart = heart.gameObject;
			r.collectBtn = Add<Button>("Collect", rt); r.collectBtn.gameObject.AddComponent<Animator>();
			ch = MakeItem("Dad", new Vector3(400, 5, 0), 30).gameObject.AddComponent<CharController>();
			ch.gameObject.AddComponent<MenuLockItem>().IsLocked = true;
			ch.visibilityObject = Add<Visibiliti>("visibility", ch.transform);
			r.chUnlock = ch;
		});
		EngineHost.Step();
		locked = ch;
		return r;
	}

	[Fact]
	public void H7_NewDayShowsTheRewardWindow_CollectHandsOutTheDaysHearts()
	{
		var h = HotelExample.Start();
		var reward = Reward(h, out _);
		// The window starts at scale 0. Entering the hallway brings it up at scale 1 within 2.5 s,
		// with the first prize shown, the first cover hidden and the first day marked with the
		// Today sprite.
		Assert.Equal(Vector3.zero, reward.transform.localScale);
		To(Area.Hallway);
		EngineHost.RunSeconds(2.5f);
		Assert.Equal(Vector3.one, reward.transform.localScale);
		Assert.True(reward.prizeToShow[0].activeSelf);
		Assert.False(reward.coverToHide[0].activeSelf);
		Assert.Same(reward.Today, reward.ThisDayImages[0].sprite);

		// Collecting the first day gives 5 hearts and moves CurrentDay to 1. It also stores
		// today's day of the month as LastDay, saves KEY_LASTRECV 1 and hides the window.
		reward.GetDayReward();
		EngineHost.RunSeconds(4f);
		Assert.Equal(5, h.Game.HeartsCollected);
		Assert.Equal(1, h.Game.CurrentDay);
		Assert.Equal(DateTime.Now.Day, h.Game.LastDay);
		Assert.Equal(1, Saved().intDictionary["KEY_LASTRECV"]);
		Assert.Equal(5, Saved().intDictionary["KEY_HEARTS"]);
		Assert.Equal(Vector3.zero, reward.transform.localScale);
		Assert.Empty(EngineHost.Exceptions);
	}

	// A cloth with its standing, sitting, sleeping, folded and hanged looks (made inside a build).
	static ClothSetup Cloth(string name, Vector3 pos)
	{
		var pc = MakeItem(name, pos, 35, TagName.CharOutfit);   // drawn over the body
		// Each look is a child SpriteRenderer wrapped in a ClothState. The Add calls create
		// objects, so this must run inside EngineHost.Build.
		var cloth = pc.gameObject.AddComponent<ClothSetup>();
		Func<string, ClothSetup.ClothState> look = n => new ClothSetup.ClothState { obj = Add<SpriteRenderer>(n, pc.transform).gameObject };
		cloth.standingObject = look("standing"); cloth.sittingObject = look("sitting");
		cloth.sleepingObject = look("sleeping"); cloth.foldedObject = look("folded"); cloth.hangedObject = look("hanged");
		return cloth;
	}

	static ClothSetup Dress(string name, Vector3 pos)
	{
		ClothSetup cloth = null;
		// Runs Cloth inside a build and steps once, so the cloth is ready to use when it is
		// returned.
		EngineHost.Build(() => cloth = Cloth(name, pos));
		EngineHost.Step();
		return cloth;
	}

	static string Look(ClothSetup c)
	{
		// Joins the names of the active looks with commas. It gives "standing" when only that look
		// is active and an empty string when none is.
		return string.Join(",", new[] { c.standingObject, c.sittingObject, c.sleepingObject, c.foldedObject, c.hangedObject }.Where(s => s.obj.activeSelf).Select(s => s.obj.name));
	}

	[Fact]
	public void H8_ClothesFollowTheStance_TapOpensEmotions_FaceAndVoiceChange_WornItemsMoveWithTheCharacter()
	{
		// An offset of 0.6 above the character's origin lands on the body, between the dress and
		// the hat.
		var up = new Vector3(0, 0.6f, 0);
		var h = HotelExample.Start();
		To(Area.Hallway);
		var dress = Dress("Dress", new Vector3(106, 9, 0));
		// Worn on the outfit slot, the dress is parented there and shows its standing look. Each
		// stance change switches the look to match.
		DragItemTo(dress.GetComponent<PickController>(), h.Outfit.transform.position);
		Assert.Same(h.Outfit.transform, dress.transform.parent);
		Assert.Equal("standing", Look(dress));
		h.Character.ChangeStance(CharController.StanceTypes.SITTING);
		Assert.Equal("sitting", Look(dress));
		h.Character.ChangeStance(CharController.StanceTypes.SLEEPING);
		Assert.Equal("sleeping", Look(dress));
		h.Character.ChangeStance(CharController.StanceTypes.STANDING);
		// The hat goes onto the hair slot, so both slots hold items before the body is tapped.
		DragItemTo(h.Hat, h.Hair.transform.position);
		Assert.Same(h.Hair.transform, h.Hat.transform.parent);

		TapWorld(h.Character.transform.position + up);   // on the body, between dress and hat
		// Tapping the body opens the emotions panel for this character and plays "emotion show".
		Assert.True(h.Emotions.gameObject.activeSelf);
		Assert.Same(h.Character, h.Emotions.selectedCharacter);
		Assert.True(Playing("emotion show"));
		// Tapping the panel's fourth child copies that child's second SpriteRenderer sprite onto
		// the character's face, plays "mom emotion 3" and closes the panel.
		var face = h.Emotions.transform.GetChild(3);
		TapWorld(face.position);
		var emo = h.Character.GetComponent<Emotion>();
		Assert.Same(face.GetChild(1).GetComponent<SpriteRenderer>().sprite, emo.characterFace.sprite);
		Assert.True(Playing("mom emotion 3"));
		Assert.False(h.Emotions.gameObject.activeSelf);

		var from = h.Character.transform.position;
		var (hatAt, dressAt) = (h.Hat.transform.position, dress.transform.position);
		// Dragging the body three units right moves the character more than two. The hat and the
		// dress shift by exactly the same offset.
		DragWorld(from + up, from + up + new Vector3(3, 0, 0));
		var moved = h.Character.transform.position - from;
		Assert.True(moved.x > 2);
		Assert.True(hatAt + moved == h.Hat.transform.position && dressAt + moved == dress.transform.position);
		Assert.False(h.Emotions.gameObject.activeSelf);    // a drag is no tap
		Assert.Empty(EngineHost.Exceptions);
	}

	// ---- the rules the jobs rest on ----

	[Fact]
	public void Slots_RefuseOtherTags_DoNotAcceptAnythingDiscards_HoverOnlyTargetsKeepTheItem()
	{
		var h = HotelExample.Start();
		To(Area.Hallway);
		// Pressing the cup disables the hair collider, because hair is not a cup slot. Released
		// over the hair, the cup stays unparented and the collider comes back on.
		var hairCollider = h.Hair.GetComponent<BoxCollider2D>();
		Press(Screen(h.Cup.transform.position));
		Assert.False(hairCollider.enabled);                 // not a cup's slot: out of the way while it is held
		for (int i = 0; i < 12; i++) Move(Hold(h.Cup, h.Hair.transform.position));
		Release(Hold(h.Cup, h.Hair.transform.position));
		Assert.Null(h.Cup.transform.parent);
		Assert.True(hairCollider.enabled);

		PickController sip = null; Container full = null;
		EngineHost.Build(() =>
		{
			sip = MakeItem("Straw", new Vector3(108, 9, 0), 20, TagName.CharMouth);
			// A target set to only detect hover is still reported on release through
			// OnMouseUpCollHit. The straw is not parented, though, and the mouth stays empty.
			sip.targetContainers[0].onlyDetectHover = true;
			full = MakeSlot("FullShelf", null, new Vector3(112, 9, 0), TagName.CharHandL);
			// A slot that accepts nothing raises OnDiscardObject for the dropped cup and leaves it
			// unparented.
			full.DoNotAcceptAnything = true;
		});
		EngineHost.Step();
		var upHits = new List<TagName>(); var discarded = new List<string>();
		sip.OnMouseUpCollHit += c => upHits.Add(c.tagName);
		full.OnDiscardObject += pc => discarded.Add(pc.name);
		DragItemTo(sip, h.Mouth.transform.position);
		Assert.Equal(new[] { TagName.CharMouth }, upHits);
		Assert.Null(sip.transform.parent);
		Assert.True(h.Mouth.IsEmpty);
		// The cup is moved back to (110, 9) first, so the drag starts from a known spot.
		h.Cup.transform.position = new Vector3(110, 9, 0);
		DragItemTo(h.Cup, full.transform.position);
		Assert.Equal(new[] { "Cup" }, discarded);
		Assert.Null(h.Cup.transform.parent);
		Assert.Empty(EngineHost.Exceptions);
	}

	[Fact]
	public void Menu_PressOverTheOpenLayoutPicksNothing_PressOnTheSceneClosesIt_ItemTakenOutIsHeld()
	{
		var h = HotelExample.Start();
		To(Area.Hallway);
		// Opens the clothes layout, then builds an item under its screen point (640, 60). A tap
		// there picks nothing and leaves the layout open.
		h.Menu.PressedClothes();
		EngineHost.RunSeconds(1.5f);
		PickController under = null;
		EngineHost.Build(() => under = MakeItem("Under", Camera.main.ScreenToWorldPoint(new Vector3(640, 60, 0)), 20));
		EngineHost.Step();
		Tap(new Vector3(640, 60, 0));
		Assert.Null(h.Input.TopMost);
		Assert.True(h.Menu.IsAnyLayoutVisible());

		var clothes = h.Menu.GetLayout(MenuLayout.LayoutType.ClothesLayout);
		var dress = Dress("Dress", new Vector3(106, 9, 0));
		dress.gameObject.AddComponent<MenuLockItem>();
		// The dress is added to the layout, and its picture is the RawImage in the layout's
		// children.
		h.Menu.AddItemToLayout(dress.gameObject, MenuLayout.LayoutType.ClothesLayout, false, 0, null);
		var picture = clothes.GetComponentInChildren<RawImage>().gameObject;
		// The pointer goes down at (500, 100) and the layout receives OnPointerDown with its
		// raycast on the dress's picture. The dress is reactivated, held as TopMost and taken out
		// of the layout, and its world x and y sit under the pointer.
		Press(new Vector3(500, 100, 0));
		var ev = new UnityEngine.EventSystems.PointerEventData(h.Events);
		ev.pointerCurrentRaycast = new UnityEngine.EventSystems.RaycastResult { gameObject = picture };
		clothes.OnPointerDown(ev);
		Assert.True(dress.gameObject.activeSelf);
		Assert.Same(dress.GetComponent<PickController>(), h.Input.TopMost);
		Assert.False(clothes.ItemExists(dress.gameObject));
		Assert.Equal((Vector2)Camera.main.ScreenToWorldPoint(new Vector3(500, 100, 0)), (Vector2)dress.transform.position);
		// Released over the layout at the same point, the dress is stored again.
		Release(new Vector3(500, 100, 0));
		Assert.True(clothes.ItemExists(dress.gameObject));   // dropped back on the layout: stored again

		// A tap high on the scene at (640, 600) closes the layout, and the camera returns to y
		// 7.68.
		Tap(new Vector3(640, 600, 0));
		EngineHost.RunSeconds(1.5f);
		Assert.False(h.Menu.IsAnyLayoutVisible());
		Assert.Equal(7.68f, CamY, 3);
		Assert.Empty(EngineHost.Exceptions);
	}

	[Fact]
	public void Doors_IgnoredWhileTheMenuIsOpen_OpenedByACharacterHeldOverThem()
	{
		var h = HotelExample.Start();
		To(Area.Hallway);
		ButtonGoToScene door = null;
		EngineHost.Build(() =>
		{
			// A fixed item at x 109 that leads to StandardRoom.
			var pc = MakeItem("RoomDoor", new Vector3(109, 9, 0), 5);
			pc.disableMove = true;
			door = pc.gameObject.AddComponent<ButtonGoToScene>();
			door.GoToScene = Area.StandardRoom;
		});
		EngineHost.Step();
		// While the characters layout is open, tapping the door leaves the scene unchanged. A tap
		// on the scene then closes the layout.
		h.Menu.PressedCharacters();
		EngineHost.RunSeconds(1.5f);
		var at = Screen(door.transform.position);
		Tap(at);
		Assert.Equal(Area.Hallway, h.Screens.SelectedScene);
		Tap(new Vector3(640, 600, 0));
		EngineHost.RunSeconds(1.5f);

		// The character is held over the door. After thirty moves the scene has not changed; by
		// the comment's rate of 0.6 s for thirty moves, that is 0.02 s a move. Fifteen more,
		// bringing the total to 0.9 s, open StandardRoom.
		Press(Screen(h.Character.transform.position));
		for (int i = 0; i < 30; i++) Move(Screen(door.transform.position));
		Assert.Equal(Area.Hallway, h.Screens.SelectedScene);    // 0.6 s over it
		for (int i = 0; i < 15; i++) Move(Screen(door.transform.position));
		Assert.Equal(Area.StandardRoom, h.Screens.SelectedScene);
		Release(Screen(door.transform.position));

		ButtonGoToSceneDummy dummy = null;
		EngineHost.Build(() =>
		{
			// The dummy door at x 210 does nothing on the tap itself. The scene changes to Lobby
			// within the next 0.5 s.
			var pc = MakeItem("LiftDoor", new Vector3(210, 9, 0), 5);
			pc.disableMove = true;
			dummy = pc.gameObject.AddComponent<ButtonGoToSceneDummy>();
			dummy.GoToScene = Area.Lobby;
		});
		EngineHost.Step();
		TapWorld(dummy.transform.position);
		Assert.Equal(Area.StandardRoom, h.Screens.SelectedScene);
		EngineHost.RunSeconds(0.5f);
		Assert.Equal(Area.Lobby, h.Screens.SelectedScene);
		Assert.Empty(EngineHost.Exceptions);
	}

	[Fact]
	public void Areas_HeldItemAtTheEdgeScrolls_LobbyOpensAtItsRightEnd_AnAreaWithoutScrollStaysPut()
	{
		var h = HotelExample.Start();
		To(Area.Hallway);
		// Holding the cup with the pointer at screen x 1270 scrolls the camera. Each of the ten
		// moves adds 0.2 units, so it ends at 117.
		Press(Screen(h.Cup.transform.position));
		for (int i = 0; i < 10; i++) Move(new Vector3(1270, 500, 0));
		Assert.Equal(115f + 10 * 0.2f, CamX, 2);            // 10 units a second at the right edge
		Release(new Vector3(1270, 500, 0));

		// With scrolling turned off, the lobby still opens at its right end: 330 − 0.1 − 8 =
		// 321.9. A 700 px drag followed by 20 frames leaves it there.
		h.Areas[Area.Lobby].Scroll = false;
		To(Area.Lobby);
		Assert.Equal(330 - 0.1f - 8, CamX, 2);
		Drag(new Vector3(200, 600, 0), new Vector3(900, 600, 0), 10);
		EngineHost.Step(20);
		Assert.Equal(330 - 0.1f - 8, CamX, 2);
		Assert.Empty(EngineHost.Exceptions);
	}

	[Fact]
	public void Save_EmptySaveStringStartsFromDefaults_AndTheNextSaveReadsBack()
	{
		// An empty SAVE string makes the start fall back to defaults: no hearts and no unlocked
		// ids.
		PlayerPrefs.SetString("SAVE", "");
		var h = HotelExample.Start();
		Assert.Equal(0, h.Game.HeartsCollected);
		Assert.Empty(h.Game.UnlockedItemsID);
		// AddHeart reaches storage on its own, because the restart reads back one heart.
		new GameObject("Cheats").AddComponent<Test>().AddHeart();
		h = Restart();
		Assert.Equal(1, h.Game.HeartsCollected);
	}

	[Fact]
	public void PriceCheck_InHeartsStarsAndIap_PaysOnlyWhenEnough()
	{
		var h = HotelExample.Start();
		var test = new GameObject("Cheats").AddComponent<Test>();
		// Two of each currency. For each one, paying 3 fails, checking 2 without paying leaves 2,
		// and paying 2 succeeds and leaves 0.
		test.AddHeart(); test.AddHeart(); test.AddStar(); test.AddStar(); test.AddIap(); test.AddIap();
		foreach (MenuLockItem.CurrencyType c in Enum.GetValues(typeof(MenuLockItem.CurrencyType)))
		{
			Assert.False(MenuLockItem.CheckIfCurrencyIsEnough(c, 3, true));
			Assert.True(MenuLockItem.CheckIfCurrencyIsEnough(c, 2, false));
			Assert.Equal(2, MenuLockItem.GetCurrency(c));
			Assert.True(MenuLockItem.CheckIfCurrencyIsEnough(c, 2, true));
			Assert.Equal(0, MenuLockItem.GetCurrency(c));
		}
		// All three counters are saved as 0. DecreaseIap then takes IAP below zero, and the save
		// records -1.
		var saved = Saved().intDictionary;
		Assert.Equal(new[] { 0, 0, 0 }, new[] { saved["KEY_HEARTS"], saved["KEY_STARS"], saved["KEY_IAP"] });
		test.DecreaseIap();
		Assert.Equal(-1, Saved().intDictionary["KEY_IAP"]);
	}

	[Fact]
	public void LockedItem_WrongMathsAnswerFails_StaysLockedAndOutOfTheLayouts()
	{
		var h = HotelExample.Start();
		var (cu, mt) = Unlocker();
		var crown = Locked("Crown", MenuLockItem.CurrencyType.Iap, 1);
		// A locked crown is not accepted into the clothes layout.
		h.Menu.AddItemToLayout(crown.gameObject, MenuLayout.LayoutType.ClothesLayout, false, 0, null);
		Assert.False(h.Menu.GetLayout(MenuLayout.LayoutType.ClothesLayout).ItemExists(crown.gameObject));

		cu.TryToUnlock(crown.gameObject, null, 0.99f);
		cu.BuyThis();
		var results = new List<bool>();
		mt.TestCompleted += results.Add;
		var wrong = Answers(mt).Item2;
		// When every button shows the sum there is no wrong one, so BeginTest draws a new formula
		// before looking again.
		if (wrong == null) { mt.BeginTest(); wrong = Answers(mt).Item2; }
		// A wrong answer raises TestCompleted with false and hides the board, and the crown stays
		// locked.
		wrong();
		Assert.Equal(new[] { false }, results);
		Assert.Equal(Vector3.zero, mt.transform.localScale);
		Assert.True(crown.IsLocked);
		cu.Close();
		cu.UnlockLastItem();                                 // the prompt was closed: nothing to unlock
		Assert.True(crown.IsLocked);
	}

	[Fact]
	public void Gifts_NoEighthHeart_PlacedGiftIsBroughtHome_NoGiftsLeftStopsTheHearts()
	{
		var h = HotelExample.Start();
		var hearts = h.Game.heartsList;
		To(Area.Hallway);
		// With seven hearts, collecting a hallway heart still leaves the count at seven.
		h.Game.HeartsCollected = 7;
		var heart = hearts.First(x => x.name.StartsWith("Hallway"));
		heart.ShowHeart();
		TapWorld(heart.transform.position);
		EngineHost.RunSeconds(1.2f);
		Assert.Equal(7, h.Game.HeartsCollected);

		// Two gifts unlock ids 0 and 1 in that order. The place shows at once, but its object's
		// sprite stays hidden.
		h.Bubbles.GetOneGift(h.Giftbar.transform);
		h.Bubbles.GetOneGift(h.Giftbar.transform);
		Assert.Equal(new[] { 0, 1 }, h.Game.UnlockedItemsID);
		Assert.True(h.Place.gameObject.activeSelf);
		Assert.False(h.Place.ob.GetComponentInChildren<SpriteRenderer>().enabled);   // hidden until the gift arrives
		// After 1.2 s every renderer of the place is enabled, and no wrapped gift still refers to
		// the place's object.
		EngineHost.RunSeconds(1.2f);
		Assert.True(h.Place.GetComponentsInChildren<SpriteRenderer>().All(r => r.enabled));
		Assert.DoesNotContain(UnityEngine.Object.FindObjectsOfType<WrappedGift>(), w => w.original == h.Place.ob);

		// With both gifts given, pressing the bar spends nothing. Once the heart is hidden, 61 s
		// pass without any heart showing, although 60.2 s were enough in the earlier hearts test.
		h.Giftbar.Pressed();
		EngineHost.Step(2);
		Assert.Equal(7, h.Game.HeartsCollected);             // nothing left to buy
		heart.HideHeart();
		EngineHost.RunSeconds(61f);
		Assert.All(hearts, x => Assert.False(x.Active));
		Assert.Empty(EngineHost.Exceptions);
	}

	[Fact]
	public void DayReward_SameDayNothing_SecondDayAGift_SeventhDayTheCharacter_ThenNoMore()
	{
		var h = HotelExample.Start();
		CharController dad;
		var reward = Reward(h, out dad);
		// A day of the month other than today: 1 to 27 map to the next day, 28 to 1, 29 to 2, 30
		// to 3 and 31 to 4. Today's 15 gives 16 and today's 28 gives 1.
		int otherDay = DateTime.Now.Day % 28 + 1;
		// Sets CurrentDay and LastRecivied to the given day, leaves the hallway and enters it
		// again, waits 2.5 s, and reports whether the reward window is at scale 1.
		Func<int, bool> visit = day =>
		{
			h.Game.CurrentDay = day; h.Game.LastRecivied = day;
			To(Area.MainMenu); To(Area.Hallway);
			EngineHost.RunSeconds(2.5f);
			return reward.transform.localScale == Vector3.one;
		};
		// LastDay equal to today shows no window. Any other day does.
		h.Game.LastDay = DateTime.Now.Day;
		Assert.False(visit(1));
		h.Game.LastDay = otherDay;
		Assert.True(visit(1));
		// The first day's reward wraps gift 0 into the gift box and gives no hearts.
		reward.GetDayReward();
		EngineHost.RunSeconds(3f);
		Assert.Equal(new[] { 0 }, h.Game.UnlockedItemsID);
		Assert.Same(h.Gifts[0], h.Bubbles.giftBox.contList[0].GetComponentInChildren<WrappedGift>().original);
		Assert.Equal(0, h.Game.HeartsCollected);

		h.Game.LastDay = otherDay;
		// Day 6, the seventh entry, unlocks the character given to the window and moves CurrentDay
		// to 7.
		Assert.True(visit(6));
		reward.GetDayReward();
		EngineHost.RunSeconds(3f);
		Assert.False(dad.GetComponent<MenuLockItem>().IsLocked);
		Assert.Equal(7, h.Game.CurrentDay);

		h.Game.LastDay = otherDay;
		Assert.False(visit(6));                               // the last prize was taken
		Assert.Empty(EngineHost.Exceptions);
	}

	[Fact]
	public void Character_AsleepGetsNoEmotions_FaceFourClosesTheEyes_TakenOffClothesFold_ShoesLoseTheirCollider()
	{
		var h = HotelExample.Start();
		To(Area.Hallway);
		var emo = h.Character.GetComponent<Emotion>();
		// Face 4 is given the name "face_04" before the sleeping check and the face taps.
		emo.faces[4].name = "face_04";
		var eyes = h.Character.GetComponentInChildren<EyeBlinking>(true).gameObject;
		var body = h.Character.transform.position + new Vector3(0, 0.6f, 0);
		// Asleep, a tap on the body opens no emotions. Standing again, choosing face 4 hides the
		// EyeBlinking object, and choosing face 1 shows it again.
		h.Character.ChangeStance(CharController.StanceTypes.SLEEPING);
		TapWorld(body);
		Assert.False(h.Emotions.gameObject.activeSelf);
		h.Character.ChangeStance(CharController.StanceTypes.STANDING);
		TapWorld(body);
		TapWorld(h.Emotions.transform.GetChild(4).position);
		Assert.False(eyes.activeSelf);
		TapWorld(body);
		TapWorld(h.Emotions.transform.GetChild(1).position);
		Assert.True(eyes.activeSelf);

		// Worn and then dragged off to (108, 9), the dress shows its folded look and keeps it when
		// the character's stance changes.
		var dress = Dress("Dress", new Vector3(106, 9, 0));
		DragItemTo(dress.GetComponent<PickController>(), h.Outfit.transform.position);
		DragItemTo(dress.GetComponent<PickController>(), new Vector3(108, 9, 0));
		Assert.Equal("folded", Look(dress));
		h.Character.ChangeStance(CharController.StanceTypes.SITTING);
		Assert.Equal("folded", Look(dress));
		Container mannequin = null;
		// The mannequin is an outfit slot that only takes MOM. A dress listed for DAD alone is
		// refused; once MOM is added it is taken and stands.
		EngineHost.Build(() => (mannequin = MakeSlot("Mannequin", null, new Vector3(112, 9, 0), TagName.CharOutfit)).gameObject.AddComponent<MannequinContainer>()
			.charTypes = new List<CharController.CharacterType> { CharController.CharacterType.MOM });
		EngineHost.Step();
		dress.compattible_character = new List<CharController.CharacterType> { CharController.CharacterType.DAD };
		DragItemTo(dress.GetComponent<PickController>(), mannequin.transform.position);
		Assert.Null(dress.transform.parent);                 // not made for the mannequin's types
		dress.compattible_character.Add(CharController.CharacterType.MOM);
		DragItemTo(dress.GetComponent<PickController>(), mannequin.transform.position);
		Assert.Same(mannequin.transform, dress.transform.parent);
		Assert.Equal("standing", Look(dress));
		// After the mannequin drop, the character's hair collider is enabled again.
		Assert.True(h.Hair.GetComponent<BoxCollider2D>().enabled);   // the character's slots are back on

		// On the feet, the shoe's collider is disabled. Off them it is enabled again.
		DragItemTo(h.Shoe, h.Feet.transform.position);
		Assert.Same(h.Feet.transform, h.Shoe.transform.parent);
		Assert.False(h.Shoe.GetComponent<BoxCollider2D>().enabled);
		DragItemTo(h.Shoe, new Vector3(108, 9, 0));
		Assert.True(h.Shoe.GetComponent<BoxCollider2D>().enabled);

		Container seat = null;
		// The seat slot has the Perne tag. The character is put into it directly, and pressing the
		// body makes it stand.
		EngineHost.Build(() => seat = MakeSlot("Seat", null, new Vector3(118, 6, 0), TagName.Perne));
		EngineHost.Step();
		seat.Receive(h.Character.GetComponent<PickController>());   // seated (still SITTING from above)
		Press(Screen(h.Character.transform.position + new Vector3(0, 0.6f, 0)));
		Assert.Equal(CharController.StanceTypes.STANDING, h.Character.CurrentStance);   // taken off the seat
		Release(Screen(h.Character.transform.position));
		Assert.Empty(EngineHost.Exceptions);
	}

	// A clothes rail from x-2 to x+2 (sorting orders 10 to 50) with a hanger on it at x+1.
	static SnapToSupport Rail(Vector3 at)
	{
		SnapToSupport hanger = null;
		// The rail's ends are local points two units to either side, with sorting orders 10 and
		// 50. The hanger is built at x + 1.
		EngineHost.Build(() =>
		{
			var rail = new GameObject("Rail").AddComponent<ItemSupport>();
			rail.transform.position = at;
			rail.start = Add<Transform>("start", rail.transform); rail.start.localPosition = new Vector3(-2, 0, 0);
			rail.end = Add<Transform>("end", rail.transform); rail.end.localPosition = new Vector3(2, 0, 0);
			rail.start_order = 10; rail.end_order = 50;
			hanger = Cloth("Hanger", at + Vector3.right).gameObject.AddComponent<SnapToSupport>();
		});
		EngineHost.Step();
		return hanger;
	}

	[Fact]
	public void Shoes_OnARackOrLooseAndInAndOutOfABox_NeedNoWearer()
	{
		HotelExample.Start();
		To(Area.Hallway);
		Shoe loose = null; Container box = null;
		EngineHost.Build(() =>
		{
			var rack = MakeSlot("ShoeRack", null, new Vector3(118, 9, 0), TagName.NONE);
			box = MakeSlot("ShoeBox", null, new Vector3(112, 9, 0), TagName.NONE);
			// One shoe sits on the rack at x 118. The loop's last pass, which has no parent,
			// leaves loose pointing at the shoe at x 106.
			foreach (var parent in new[] { rack.transform, null })
			{
				var shoe = loose = MakeItem("Shoe", parent == null ? new Vector3(106, 9, 0) : parent.position, 40, TagName.NONE).gameObject.AddComponent<Shoe>();
				shoe.transform.SetParent(parent);
				shoe.leftShoeOn = Add<SpriteRenderer>("leftOn", shoe.transform); shoe.rightShoeOn = Add<SpriteRenderer>("rightOn", shoe.transform);
				shoe.leftShoeOff = Add<SpriteRenderer>("leftOff", shoe.transform); shoe.rightShoeOff = Add<SpriteRenderer>("rightOff", shoe.transform);
			}
		});
		EngineHost.Step();
		DragItemTo(loose.GetComponent<PickController>(), box.transform.position);
		Assert.Same(box.transform, loose.transform.parent);
		DragItemTo(loose.GetComponent<PickController>(), new Vector3(108, 9, 0));
		Assert.Null(loose.transform.parent);
		// A shoe lying loose shows its off sprites rather than its on ones.
		Assert.True(loose.leftShoeOff.enabled && !loose.leftShoeOn.enabled);
		Assert.Empty(EngineHost.Exceptions);
	}

	[Fact]
	public void Hangers_SnapToTheRailWithItsDepth_AlsoAfterAReset()
	{
		var h = HotelExample.Start();
		To(Area.Hallway);
		var hanger = Rail(new Vector3(108, 10, 0));
		// The hanger starts snapped. Dragged off to (108, 7.5), it plays the take sound, unsnaps
		// and folds.
		Assert.True(hanger.IsSnapped);
		var pc = hanger.GetComponent<PickController>();
		DragItemTo(pc, new Vector3(108, 7.5f, 0));
		Assert.True(Playing("take outfit hanger from closet"));
		Assert.False(hanger.IsSnapped);
		Assert.Equal("folded", Look(hanger.GetComponent<ClothSetup>()));
		// After 1.1 s, a drop at (109, 10.2) snaps it to (109, 10) in the hanged look, and "put
		// outfit hanger back to closet" plays.
		EngineHost.RunSeconds(1.1f);
		DragItemTo(pc, new Vector3(109, 10.2f, 0));
		Assert.True(hanger.IsSnapped);
		Assert.Equal(new Vector2(109, 10), (Vector2)hanger.transform.position);
		Assert.True(Playing("put outfit hanger back to closet"));
		Assert.Equal("hanged", Look(hanger.GetComponent<ClothSetup>()));
		// 40 is what a straight spread gives: x 109 is three quarters of the way from 106 to 110,
		// and 10 + 0.75 × 40 = 40.
		Assert.All(hanger.GetComponentsInChildren<SpriteRenderer>(), r => Assert.Equal(40, r.sortingOrder));

		To(Area.MainMenu);
		// Reset is pressed from the main menu. A rail and hanger built in the reloaded scene still
		// snap, and SnapToSupport.supports holds no destroyed rail.
		h.Buttons[MenuButton.ButtonType.Reset].OnPointerClick(null);
		EngineHost.Step(2);
		hanger = Rail(new Vector3(108, 10, 0));              // the reloaded scene's rail and hanger
		Assert.Same(GameObject.Find("Rail").transform, hanger.transform.parent);
		Assert.DoesNotContain(SnapToSupport.supports, s => s == null);   // no rail of the unloaded scene is asked
		Assert.Empty(EngineHost.Exceptions);
	}

	[Fact]
	public void HatsHideTheHairAndTakeTheWearersSize_PillowsSnapOntoFreeSpotsAndTakeThem()
	{
		var h = HotelExample.Start();
		To(Area.Hallway);
		PickController pillow = null; Container spot = null; var big = Square();
		EngineHost.Build(() =>
		{
			// The hat hides the hair and takes a scale of 1.2 on the wearer. Taking it off shows
			// the hair again and restores scale 1.
			h.Hat.gameObject.AddComponent<HideHair>();
			h.Hat.gameObject.AddComponent<RescaleOnCharHat>().newScaleForMom = new Vector3(1.2f, 1.2f, 1);
			pillow = MakeItem("Pillow", new Vector3(106, 9, 0), 20, TagName.Perne);
			var p = pillow.gameObject.AddComponent<Perna>();
			// The pillow is given the big sprite and a box size of (2, 1). The spot is a Perne
			// slot carrying CheckIfSleep.
			p.tagName = TagName.Perne; p.stage2 = big; p.newBoxPos = new Vector2(2, 1);
			spot = MakeSlot("PillowSpot", null, new Vector3(110, 9, 0), TagName.Perne);
			spot.gameObject.AddComponent<CheckIfSleep>();
		});
		EngineHost.Step();
		var hair = h.Hair.transform.GetChild(0).GetComponent<SpriteRenderer>();
		DragItemTo(h.Hat, h.Hair.transform.position);
		Assert.False(hair.enabled);
		Assert.Equal(new Vector3(1.2f, 1.2f, 1), h.Hat.transform.localScale);
		DragItemTo(h.Hat, new Vector3(108, 7.5f, 0));
		Assert.True(hair.enabled);
		Assert.Equal(Vector3.one, h.Hat.transform.localScale);

		var look = pillow.GetComponentInChildren<SpriteRenderer>();
		var small = look.sprite;
		Press(Screen(pillow.transform.position));
		// Held over the spot, the pillow jumps to the spot's position and takes the big sprite and
		// box size. Moved away, it gets its own sprite back.
		for (int i = 0; i < 12; i++) Move(Hold(pillow, spot.transform.position));
		Assert.Equal(spot.transform.position, pillow.transform.position);
		Assert.Same(big, look.sprite);
		Assert.Equal(new Vector2(2, 1), pillow.BoxColliderObj.size);
		Move(Hold(pillow, new Vector3(106, 10, 0)));
		Assert.Same(small, look.sprite);                     // away from the spot: back to its own look
		for (int i = 0; i < 3; i++) Move(Hold(pillow, spot.transform.position));
		// Released on the spot, the pillow is parented to it and the spot's collider turns off.
		// Taking the pillow away turns the collider back on.
		Release(Hold(pillow, spot.transform.position));
		Assert.Same(spot.transform, pillow.transform.parent);
		Assert.False(spot.GetComponent<BoxCollider2D>().enabled);
		DragItemTo(pillow, new Vector3(106, 9, 0));
		Assert.True(spot.GetComponent<BoxCollider2D>().enabled);
		Assert.Empty(EngineHost.Exceptions);
	}

	[Fact]
	public void BlanketCoversTheSleeperAndFreesThemWhenTaken_BedFoldsOnlyWhenNobodyIsOnIt()
	{
		var h = HotelExample.Start();
		To(Area.Hallway);
		PickController blanket = null; Container bed = null, sleepPos = null; BoxCollider2D cloth = null;
		RedBed sofa = null; GameObject[] seats = null; var onBed = Square();
		EngineHost.Build(() =>
		{
			// The bed is a BOARD slot with sort order override 7 and two sleep positions. Kid sits
			// in the first position, and its seventh part carries the cloth collider.
			bed = MakeSlot("Bed", null, new Vector3(110, 9.5f, 0), TagName.BOARD);
			bed.gameObject.AddComponent<OverriderSortOrder>().sortingOrder = 7;
			sleepPos = MakeSlot("SleepPos1", null, new Vector3(111, 9.5f, 0), TagName.CharOutfit);
			var sleepPos2 = MakeSlot("SleepPos2", null, new Vector3(109, 9.5f, 0), TagName.CharOutfit);
			var kid = MakeItem("Kid", new Vector3(111, 9.5f, 0), 30);
			var parts = kid.transform.GetChild(0);
			for (int i = 0; i < 7; i++) Add<Transform>("part" + i, parts);
			cloth = parts.GetChild(6).gameObject.AddComponent<BoxCollider2D>();
			kid.transform.SetParent(sleepPos.transform, true);
			blanket = MakeItem("Blanket", new Vector3(106, 9, 0), 20, TagName.BOARD);
			// The sleepState child, inactive at first, is created after the first child, so it is
			// reached through GetChild(1).
			Add<Transform>("sleepState", blanket.transform).gameObject.SetActive(false);
			var b = blanket.gameObject.AddComponent<Blanket>();
			b.tagName = TagName.BOARD; b.onBed = onBed; b.newBoxSize = new Vector2(3, 1);
			b.sleepPos1 = sleepPos; b.sleepPos2 = sleepPos2;
			sofa = MakeItem("Sofa", new Vector3(106, 10.5f, 0), 5).gameObject.AddComponent<RedBed>();
			sofa.GetComponent<PickController>().disableMove = true;
			sofa.gameObject.AddComponent<Animator>();
			seats = Enumerable.Range(0, 6).Select(i => new GameObject("seat" + i)).ToArray();
			sofa.unu = seats[0]; sofa.doi = seats[1]; sofa.trei = seats[2]; sofa.patru = seats[3]; sofa.cinci = seats[4]; sofa.sase = seats[5];
		});
		EngineHost.Step();
		var sleepState = blanket.transform.GetChild(1).gameObject;
		// On the bed, the blanket is parented there, takes the onBed sprite and order 7, activates
		// sleepState and plays "drop pillow".
		DragItemTo(blanket, bed.transform.position);
		Assert.Same(bed.transform, blanket.transform.parent);
		Assert.Same(onBed, blanket.GetComponentInChildren<SpriteRenderer>().sprite);
		Assert.Equal(7, blanket.GetComponentInChildren<SpriteRenderer>().sortingOrder);
		Assert.True(sleepState.activeSelf);
		Assert.True(Playing("drop pillow"));
		// After 0.3 s the sleeper's cloth collider is off and the sleep position's collider is on.
		// Pressing the blanket swaps both.
		EngineHost.RunSeconds(0.3f);
		Assert.False(cloth.enabled);
		Assert.True(sleepPos.GetComponent<BoxCollider2D>().enabled);
		Press(Screen(blanket.transform.position));
		Assert.True(cloth.enabled);                          // taken off the bed: the sleeper's cloth is free
		Assert.False(sleepPos.GetComponent<BoxCollider2D>().enabled);
		for (int i = 0; i < 12; i++) Move(Hold(blanket, new Vector3(106, 8.5f, 0)));
		// Dropped away from the bed, the blanket deactivates sleepState and leaves the onBed
		// sprite.
		Release(Hold(blanket, new Vector3(106, 8.5f, 0)));
		Assert.False(sleepState.activeSelf);
		Assert.NotSame(onBed, blanket.GetComponentInChildren<SpriteRenderer>().sprite);

		var anim = sofa.GetComponent<Animator>();
		// A tap opens the sofa, playing the "Open" state and its sound. The animator is disabled
		// again after 1.1 s.
		TapWorld(sofa.transform.position);
		Assert.True(sofa.Opend);
		Assert.True(anim.GetCurrentAnimatorStateInfo(0).IsName("Open"));
		Assert.True(Playing("recliner sofa open"));
		EngineHost.RunSeconds(1.1f);
		Assert.False(anim.enabled);
		// A child under the third seat keeps the sofa open on the next tap. Once the child is
		// destroyed, the tap closes it, and "Close" is playing within three frames.
		new GameObject("sitter").transform.SetParent(seats[2].transform);
		TapWorld(sofa.transform.position);
		Assert.True(sofa.Opend);                             // someone sits on it: it stays open
		UnityEngine.Object.DestroyImmediate(seats[2].transform.GetChild(0).gameObject);
		TapWorld(sofa.transform.position);
		Assert.False(sofa.Opend);
		EngineHost.Step(3);
		Assert.True(anim.GetCurrentAnimatorStateInfo(0).IsName("Close"));
		Assert.True(Playing("recliner sofa fold back"));
		EngineHost.RunSeconds(1.1f);
		Assert.False(anim.enabled);
		Assert.Empty(EngineHost.Exceptions);
	}

	[Fact]
	public void Suitcase_OpensIntoAClothesBrowser_ArrowsStepAndWrap_ExitCloses()
	{
		var h = HotelExample.Start();
		To(Area.Hallway);
		Suitcase suitcase = null; Container place = null; var buttons = new Dictionary<SuitcaseButton.BUTT_TYPE, PickController>();
		Sprite open = Square(), closed = Square();
		EngineHost.Build(() =>
		{
			// The suitcase place has the Suitcase tag. The suitcase has open and closed sprites,
			// inactive parts, a clothes slot and three outfits of which only the first is active.
			// The LEFT, RIGHT and EXIT buttons start inactive.
			place = MakeSlot("SuitcasePlace", null, new Vector3(110, 9.5f, 0), TagName.Suitcase);
			var pc = MakeItem("Suitcase", new Vector3(106, 9.5f, 0), 20, TagName.Suitcase);
			suitcase = pc.gameObject.AddComponent<Suitcase>();
			suitcase.openSpr = open; suitcase.closedSpr = closed; suitcase.defSpr = pc.MainSprite.sprite;
			pc.gameObject.AddComponent<OverriderSortOrder>().sortingOrder = 12;
			Func<string, GameObject> part = n => { var g = new GameObject(n); g.transform.SetParent(pc.transform, false); g.SetActive(false); return g; };
			suitcase.clothes = part("clothes"); suitcase.open = part("openButton");
			suitcase.clotheCont = MakeSlot("clothesSlot", pc.transform, Vector3.zero, TagName.CharOutfit);
			for (int i = 0; i < 3; i++)
			{
				var c = Cloth("Outfit" + i, Vector3.zero);
				c.transform.SetParent(suitcase.clothes.transform, false);
				c.gameObject.SetActive(i == 0);
			}
			foreach (var (type, x) in new[] { (SuitcaseButton.BUTT_TYPE.LEFT, -1.5f), (SuitcaseButton.BUTT_TYPE.RIGHT, 1.5f), (SuitcaseButton.BUTT_TYPE.EXIT, 0f) })
			{
				var b = MakeItem(type.ToString(), Vector3.zero, 60);
				b.disableMove = true;
				b.transform.SetParent(pc.transform, false);
				b.transform.localPosition = new Vector3(x, type == SuitcaseButton.BUTT_TYPE.EXIT ? 1.2f : 0, 0);
				var sb = b.gameObject.AddComponent<SuitcaseButton>();
				sb.butt_type = type; sb.suitcase = suitcase;
				b.gameObject.SetActive(false);
				buttons[type] = b;
			}
			suitcase.left = buttons[SuitcaseButton.BUTT_TYPE.LEFT].gameObject;
			suitcase.right = buttons[SuitcaseButton.BUTT_TYPE.RIGHT].gameObject;
			suitcase.x = buttons[SuitcaseButton.BUTT_TYPE.EXIT].gameObject;
		});
		EngineHost.Step();
		// Dropped on its place, the suitcase shows the open sprite and turns on the clothes and
		// all three buttons. The hidden outfits still show the standing look.
		DragItemTo(suitcase.GetComponent<PickController>(), place.transform.position);
		Assert.Same(open, suitcase.transform.GetChild(0).GetComponent<SpriteRenderer>().sprite);
		Assert.True(suitcase.clothes.activeSelf && suitcase.left.activeSelf && suitcase.right.activeSelf && suitcase.x.activeSelf);
		Func<string> shown = () => string.Join(",", suitcase.clothList.Where(c => c.activeSelf).Select(c => c.name));
		Assert.Equal("Outfit0", shown());
		Assert.Equal("standing", Look(suitcase.clothList[1].GetComponent<ClothSetup>()));

		// RIGHT steps to Outfit1, and a second tap within 0.3 s is ignored. Spaced 0.3 s apart,
		// two LEFT taps go back to Outfit0 and then wrap around to Outfit2.
		TapWorld(suitcase.right.transform.position);
		Assert.Equal("Outfit1", shown());
		TapWorld(suitcase.right.transform.position);
		Assert.Equal("Outfit1", shown());                    // within 0.3 s of the last step
		EngineHost.RunSeconds(0.3f);
		TapWorld(suitcase.left.transform.position);
		EngineHost.RunSeconds(0.3f);
		TapWorld(suitcase.left.transform.position);
		Assert.Equal("Outfit2", shown());                    // back past the first: the last
		// EXIT shows the closed sprite and the open button, hides the clothes and leaves the
		// suitcase at local y -1.07.
		TapWorld(suitcase.x.transform.position);
		Assert.Same(closed, suitcase.transform.GetChild(0).GetComponent<SpriteRenderer>().sprite);
		Assert.True(suitcase.open.activeSelf);
		Assert.False(suitcase.clothes.activeSelf);
		Assert.Equal(-1.07f, suitcase.transform.localPosition.y, 3);
		Assert.Empty(EngineHost.Exceptions);
	}

	[Fact]
	public void StarsBarLightsTheStarsOwned_HeartCollectOpensTheHeartsMenu_FullBarRefuses()
	{
		var h = HotelExample.Start();
		To(Area.Hallway);
		var crown = Locked("Crown", MenuLockItem.CurrencyType.Stars, 3);
		StarsBar bar = null; Heart heart = null; UIHeartsMenu menu = null;
		EngineHost.Build(() =>
		{
			// The bar is given a lock image and a star prefab with a "lit" child, and SetLock ties
			// it to the crown's price of 3.
			bar = UI("StarsBar", h.Menu.transform, new Vector2(0.5f, 1), new Vector2(0, -100), new Vector2(200, 40)).gameObject.AddComponent<StarsBar>();
			bar.Effect = new GameObject("effect");
			bar.LockRenderer = Add<Image>("lock", h.Menu.transform);
			bar.Locked = Square(); bar.Unlocked = Square();
			bar.StarObject = new GameObject("star"); Add<Transform>("lit", bar.StarObject.transform);
			EngineHost.MakePrefab(bar.StarObject);
			heart = MakeItem("BubbleHeart", new Vector3(106, 9, 0), 50).gameObject.AddComponent<Heart>();
			heart.gameObject.AddComponent<Animator>();
			menu = new GameObject("HeartsMenu").AddComponent<UIHeartsMenu>();
			menu.gameObject.AddComponent<Animator>();
		});
		EngineHost.Step();
		bar.SetLock(crown);
		// Counts the active "lit" objects, including those under inactive parents because inactive
		// children are searched too.
		Func<int> lit = () => bar.GetComponentsInChildren<Transform>(true).Count(t => t.name == "lit" && t.gameObject.activeSelf);
		// With 2 stars, the counter shows "X2", two stars are lit, the effect is off and the lock
		// is closed. With 5 stars, only three are lit, the effect is on and the lock shows
		// Unlocked.
		h.Game.StarsColected = 2;
		h.Menu.UpdateStarsAmmount();
		Assert.Equal("X2", h.Menu.StarsAmmount.text);
		Assert.Equal(2, lit());
		Assert.False(bar.Effect.activeSelf);
		Assert.Same(bar.Locked, bar.LockRenderer.sprite);
		h.Game.StarsColected = 5;
		h.Menu.UpdateStarsAmmount();
		Assert.Equal(3, lit());
		Assert.True(bar.Effect.activeSelf);
		Assert.Same(bar.Unlocked, bar.LockRenderer.sprite);

		var moved = new List<GameObject>();
		EventsManager.Instance.OnMoveHeart += moved.Add;
		// Collect adds a heart, saves it, plays "Get Heart" and opens the hearts menu. OnMoveHeart
		// fires with this heart within 0.6 s, and the menu closes within 3 s more.
		heart.Collect();
		Assert.Equal(1, h.Game.HeartsCollected);
		Assert.Equal(1, Saved().intDictionary["KEY_HEARTS"]);
		Assert.True(Playing("Get Heart"));
		Assert.True(menu.GetComponent<Animator>().GetBool("isVisible"));
		EngineHost.RunSeconds(0.6f);
		Assert.Equal(new[] { heart.gameObject }, moved);
		EngineHost.RunSeconds(3f);
		Assert.False(menu.GetComponent<Animator>().GetBool("isVisible"));

		// At seven hearts, Collect adds nothing and the heart's collider stays enabled.
		h.Game.HeartsCollected = 7;
		var again = Dress("x", Vector3.zero).gameObject.AddComponent<Heart>();
		again.gameObject.AddComponent<Animator>();
		again.Collect();
		Assert.Equal(7, h.Game.HeartsCollected);
		Assert.True(again.GetComponent<BoxCollider2D>().enabled);
		Assert.Empty(EngineHost.Exceptions);
	}

	[Fact]
	public void Elevator_CallOpensTheDoorAndFloorButtons_TheCarTakesItsRiderToTheFloorLoaded_DoorClosesLater()
	{
		var h = HotelExample.Start();
		To(Area.Hallway);
		ElevatorButton call = null; Container car = null; Transform lobbyStop = null;
		EngineHost.Build(() =>
		{
			// The shaft holds a call button, two floor buttons that start hidden and unclickable,
			// a car slot with a disabled edge collider, and a carrier spot. The stops are at x
			// 104, 320 and 420, all at y 8.
			var shaft = new GameObject("Elevator").transform;
			shaft.position = new Vector3(106, 9.5f, 0);
			Func<string, float, PickController> button = (n, x) =>
			{
				var b = MakeItem(n, new Vector3(106 + x, 9.5f, 0), 60);
				b.disableMove = true; b.transform.SetParent(shaft, true);
				return b;
			};
			call = button("Call", 0).gameObject.AddComponent<ElevatorButton>();
			call.butt_type = ElevatorButton.BUTT_TYPE.CALL;
			call.doorAnim = Add<Animator>("door", shaft);
			call.obj1 = button("ToLobby", 1.2f).gameObject; call.obj2 = button("ToPool", 2.4f).gameObject;
			foreach (var o in new[] { call.obj1, call.obj2 }) { o.GetComponent<BoxCollider2D>().enabled = false; o.GetComponentInChildren<SpriteRenderer>().enabled = false; }
			car = MakeSlot("Car", shaft, new Vector3(-2, 0, 0), TagName.CharOutfit);
			car.gameObject.AddComponent<EdgeCollider2D>().enabled = false;
			call.thisCharCont = car.transform;
			call.sccont = Add<BoxCollider2D>("CarrierSpot", shaft).transform;
			call.sccont.GetComponent<BoxCollider2D>().enabled = false;
			Func<string, float, Transform> stop = (n, x) => { var t = new GameObject(n).transform; t.position = new Vector3(x, 8, 0); return t; };
			call.hallwayPosition = stop("HallwayStop", 104); call.lobbyPosition = lobbyStop = stop("LobbyStop", 320); call.swimmingPosition = stop("PoolStop", 420);
			call.scHallwayPosition = stop("c1", 104); call.scLobbyPosition = stop("c2", 320); call.scSwimmingPosition = stop("c3", 420);
		});
		EngineHost.Step();
		// Tapping the call button plays the door-open sound within 0.3 s. By 0.6 s the door is in
		// "Open", the call button is off, the floor button is shown and clickable, and the car's
		// edge collider is on.
		TapWorld(call.transform.position);
		EngineHost.RunSeconds(0.3f);
		Assert.True(Playing("elevator door open"));
		EngineHost.RunSeconds(0.3f);
		Assert.True(call.doorAnim.GetCurrentAnimatorStateInfo(0).IsName("Open"));
		Assert.False(call.GetComponent<BoxCollider2D>().enabled);
		Assert.True(call.obj1.GetComponent<BoxCollider2D>().enabled && call.obj1.GetComponentInChildren<SpriteRenderer>().enabled);
		Assert.True(car.GetComponent<EdgeCollider2D>().enabled);

		// The character is put into the car, and going to the lobby places it at the lobby stop.
		h.Character.transform.position = car.transform.position;   // dropped into the car
		car.Receive(h.Character.GetComponent<PickController>());
		To(Area.Lobby);                                      // what the floor button's door does
		Assert.Equal((Vector2)lobbyStop.position, (Vector2)h.Character.transform.position);
		// Ten seconds later the door is closed again: the call button is back, the floor buttons
		// are off and the close sound plays.
		EngineHost.RunSeconds(10f);
		Assert.True(call.doorAnim.GetCurrentAnimatorStateInfo(0).IsName("Close"));
		Assert.True(call.GetComponent<BoxCollider2D>().enabled);
		Assert.False(call.obj1.GetComponent<BoxCollider2D>().enabled);
		Assert.True(Playing("elevator door close"));
		Assert.True(car.GetComponent<EdgeCollider2D>().enabled);   // closed in the hallway, the car is in the lobby
		Assert.Empty(EngineHost.Exceptions);
	}
}
