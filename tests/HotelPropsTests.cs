/*
 * Drives the hotel's prop scripts with simulated touch input inside a freshly built hotel scene,
 * then asserts the sprites, sounds, parenting, animator states and timings that follow.
 * HotelPropsTest holds the shared machinery. Open registers a scene builder that lays out the host
 * scene, selects an area, appends this file's sound clips and runs the test's prop factory; it
 * then loads that scene and steps five frames. Hold, To, Drop and Place turn world positions into
 * press, move and release events. Each test builds its props in the lambda it hands to Open and
 * keeps them in captured locals. It then alternates input with EngineHost.RunSeconds or Step to
 * advance game time before asserting.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;
using Zalmera;
using static HotelExample;
using Object = UnityEngine.Object;

// The hotel's props (jobs H9-H16) in the host's hotel scene, opened in the hallway: the camera sees x 107..123,
// y 2.7..12.7; Mom stands at (115, 6) with her slots; the builder's hat, cup and shoe lie at y 5, so props lie at y 3.5.
public abstract class HotelPropsTest : StandInTest, IDisposable
{
	/// <summary>
	/// Set by Open to the Hotel that Current returns once the scene has run its first frames, so
	/// tests can reach the character's mouth, hands, hair and cup.
	/// </summary>
	protected Hotel H;
	/// <summary>
	/// Sound effect names added to the scene's audioEffs by Open. The names contain spaces, hyphens
	/// and underscores, so ';' is the separator and no name may contain one. Playing looks them up
	/// with an "eff_" prefix.
	/// </summary>
	static readonly string[] Clips = ("eat 4;drink milk with straw;drinking from bottle;pour drink;coffee_glass_breaking;make coffee;" +
		"brush teeth;hair brush;perfume spray;shower water running - loop;alarm ring;piano_squirt_loop;phone call;tv noise;" +
		"trash_can_-_throw_tissue_paper;throw garbage in cart garbage bag;canon shoot ball;hit target with canon ball;" +
		"feather dust brush;mop drag;mop_the_floor_loop;police toy car loop;car door open;car door close;drive in;drive out;ship wheel").Split(';');

	/// <summary>
	/// Seeds Unity's random generator with a fixed value before each test. Random picks, such as a
	/// cannon ball's colour, which frog pops or how many strength lights come on, then repeat from
	/// run to run.
	/// </summary>
	protected HotelPropsTest() { UnityEngine.Random.InitState(7); }

	// A script exception the engine logged and went past fails the test.
	public new void Dispose()
	{
		// The logged exceptions are copied into a list before base.Dispose, so nothing the
		// teardown does to the host can change what gets checked.
		var thrown = EngineHost.Exceptions.ToList();
		// Because the class lists IDisposable again, that interface maps to this public method
		// rather than the hidden base one. The base teardown therefore has to be called here
		// explicitly.
		base.Dispose();
		// Asserting only after teardown means a failing test still releases the host scene before
		// the exception leaves Dispose.
		Assert.Empty(thrown);
	}

	/// <summary>
	/// The point used as "at the mouth" sits 0.25 below the mouth object's position. Every eating,
	/// drinking and brushing test holds its prop here.
	/// </summary>
	protected static Vector3 Mouth { get { return Current.Mouth.transform.position - new Vector3(0, 0.25f, 0); } }
	/// <summary>
	/// A spot in the upper left of the camera view, used to pull a prop off whatever slot it hovers
	/// and to end an action early.
	/// </summary>
	protected static readonly Vector3 Away = new Vector3(110, 9, 0);

	// The host's scene with the job's props built into it (their Awake held back as in a scene load).
	protected Hotel Open(Action props, Zalmera.Scene.Type area = Zalmera.Scene.Type.Hallway, Action beforeFirstFrame = null)
	{
		// The builder runs during the scene load. Props created inside it therefore come up the
		// way scene objects do, not as objects added to an already running scene.
		EngineHost.RegisterScene(SceneName, 1, () =>
		{
			// The host scene is built first, so the props lambda can already reach
			// Current.Character, the hands and other host objects.
			BuildScene();
			Current.Screens.SelectedScene = area;
			// Appends rather than replaces, so the host's own effects stay available next to the
			// clips listed above.
			Current.Sound.audioEffs = Current.Sound.audioEffs.Concat(Clips.Select(Clip)).ToArray();
			props();
		});
		// Loading triggers the builder registered just above under the same SceneName.
		Application.LoadLevel(SceneName);
		// Runs after the load call but before any frame is stepped. It is the only place a test
		// can act between scene creation and the first Update.
		beforeFirstFrame?.Invoke();
		// Five frames let Awake, Start and the first Updates of the host and the props run before
		// the test touches anything.
		EngineHost.Step(5);
		// Stores the hotel in H and also returns it, so a test can use either.
		return H = Current;
	}

	// An item with its script that only feels the slots it is dragged over (it is not put into them).
	protected static T Prop<T>(string name, float x, float y, params TagName[] hover) where T : Component
	{
		// The 20 is passed on to MakeItem as it stands. Each tag in hover becomes one of the
		// item's target containers.
		var pc = MakeItem(name, new Vector3(x, y, 0), 20, hover);
		// Setting onlyDetectHover on every target lets a prop act while held over a slot (mouth,
		// hat, plate, glass) without being parented into it on release.
		pc.targetContainers.ForEach(t => t.onlyDetectHover = true);
		return pc.gameObject.AddComponent<T>();
	}

	// A button-like item: tapped, never dragged.
	protected static T Button<T>(string name, float x, float y) where T : Component
	{
		// This item is made with no hover tags, so it has no target slots to react to.
		var pc = MakeItem(name, new Vector3(x, y, 0), 40);
		// With movement disabled, a press and release at the same point counts as a tap and cannot
		// start a drag.
		pc.disableMove = true;
		// Reuses a T the item already has, so Button<PickController> returns MakeItem's own
		// PickController. Any other T is added fresh.
		return pc.GetComponent<T>() ?? pc.gameObject.AddComponent<T>();
	}

	/// <summary>
	/// Builds a bare child object, inactive unless asked otherwise. Tests use it as a toggled part
	/// (broken pieces, lights, marks) or as a position marker. A null parent leaves it at the scene
	/// root.
	/// </summary>
	protected static GameObject Child(string name, Transform parent, bool active = false)
	{
		var go = new GameObject(name);
		// worldPositionStays is false, so the child sits at its parent's origin with local
		// position zero. Callers move it afterwards as needed.
		go.transform.SetParent(parent, false);
		go.SetActive(active);
		return go;
	}

	/// <summary>
	/// Builds a surface whose layer tells a falling item what it landed on. Fall passes it in a
	/// collision message, so the collider never actually touches anything.
	/// </summary>
	protected static Collider2D Ground(string name, int layer)
	{
		// Every ground carries the "Collider" tag; only the layer differs between surfaces. Layer
		// comes from the caller, for example L_FREEZE for the floor and L_INTERACT for a table.
		var go = new GameObject(name) { tag = "Collider", layer = layer };
		// Placed at y -50, far below the camera view (y 2.7 to 12.7), so the physics engine never
		// brings a prop into contact with it.
		go.transform.position = new Vector3(0, -50, 0);
		return go.AddComponent<BoxCollider2D>();
	}

	/// <summary>
	/// Reads the SpriteRenderer on the child at the given index, child 0 by default. Tests pass 1
	/// where the wanted sprite sits on a second child, as with the candle's flame.
	/// </summary>
	protected static SpriteRenderer Sprite(Component c, int child = 0) { return c.transform.GetChild(child).GetComponent<SpriteRenderer>(); }
	/// <summary>
	/// Sounds returns the names of the effects now playing; an effect is named "eff_" plus its clip
	/// name, so Playing("tv noise") looks for "eff_tv noise".
	/// </summary>
	protected static bool Playing(string clip) { return Sounds().Contains("eff_" + clip); }
	/// <summary>
	/// Checks only animator layer 0, so a state playing on any other layer is not seen.
	/// </summary>
	protected static bool InState(Component c, string state) { return c.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName(state); }

	// Presses the item at its centre and drags it so that it rests at 'at' (a dragged item rides pickupOffset above
	// the finger), then keeps holding it for 'seconds'.
	protected static void Hold(Component item, Vector3 at, float seconds = 0)
	{
		Press(Screen(item.transform.position));
		To(item, at, seconds);
	}

	protected static void To(Component item, Vector3 at, float seconds = 0)
	{
		// The item's PickController decides the lift applied below: a character is dragged by the
		// point it rests at, any other item by a point pickupOffset lower.
		var pc = item.GetComponent<PickController>();
		// The drag starts from wherever the pointer is now, not from the item. After Hold this is
		// the item's own centre, because Hold pressed there.
		Vector3 from = Camera.main.ScreenToWorldPoint(UnityEngine.Input.mousePosition);
		// Finger height is at.y / 0.99, minus pickupOffset for non-characters. For example, at.y 6
		// with a pickupOffset of 1 gives a finger at about 6.06 - 1 = 5.06.
		var finger = new Vector3(at.x, at.y / 0.99f - (pc.IsCharacter ? 0 : pc.pickupOffset), 0);
		// Ten evenly spaced moves at fractions 0.1 to 1.0 let the item pass over every slot on the
		// way, so hover enter and exit handlers fire along the path, not just at its end.
		for (int i = 1; i <= 10; i++) Move(Screen(Vector3.Lerp(from, finger, i / 10f)));
		// The pointer stays down for this long at the final point, so timed actions (eating,
		// pouring, filling) can run while held. A zero value advances no time at all.
		EngineHost.RunSeconds(seconds);
	}

	/// <summary>
	/// Releases at the pointer's current screen position, wherever the last To left it.
	/// </summary>
	protected static void Drop() { Release(UnityEngine.Input.mousePosition); }
	/// <summary>
	/// Moves and releases with no wait in between, so nothing timed gets to run while the item is
	/// held over the target.
	/// </summary>
	protected static void Place(Component item, Vector3 at) { Hold(item, at); Drop(); }
}

/// <summary>
/// Each Fact opens its own scene through Open. State shared between steps of one test lives in the
/// locals the props lambda captures.
/// </summary>
public class HotelPropsTests : HotelPropsTest
{
	// ---------- H9 eating and drinking ----------

	static FoodItem Food(string name, float x, Sprite[] stages)
	{
		// Foods are laid out on the y 3.5 prop line and react only to the character's mouth slot.
		var f = Prop<FoodItem>(name, x, 3.5f, TagName.CharMouth);
		// The stages are the sprites shown as bites are taken. Tests hand in interchangeable
		// squares and compare by reference, so only their order counts.
		f.spriteStages = stages;
		// The eaten sprite is child 0, the same renderer Sprite(food) reads, so tests see each
		// stage change as it happens.
		f.targetSprite = f.transform.GetChild(0);
		return f;
	}

	static T Breakable<T>(string name, float x, float y) where T : Component
	{
		// Cups and glasses also hover the mouth, so they can be drunk from as well as broken.
		var b = Prop<T>(name, x, y, TagName.CharMouth);
		// Each broken-state part becomes an inactive child, looked up by field name through
		// reflection. T must therefore declare public fields brokenFull, brokenEmpty, cont and
		// cont1, or GetField returns null and SetValue throws.
		foreach (var part in new[] { "brokenFull", "brokenEmpty", "cont", "cont1" })
			typeof(T).GetField(part).SetValue(b, Child(part, b.transform));
		return b;
	}

	static Glass MakeGlass(float x, float y)
	{
		// A glass takes the mouth slot from Breakable and also gets a champagneCont slot tagged
		// Glass, which the champagne bottle hovers.
		var g = Breakable<Glass>("Glass", x, y);
		g.filledSpr = Square();
		g.champagneCont = MakeSlot("champagneCont", g.transform, Vector3.zero, TagName.Glass).gameObject;
		return g;
	}

	/// <summary>
	/// Timeline while held at the mouth: stage 0 at 1.2 s, stage 2 still visible at 3.2 s, sprite
	/// hidden by 4.3 s with OnFoodConsumed reporting the mouth, and the object destroyed once
	/// released.
	/// </summary>
	[Fact]
	public void H9_FoodHeldAtTheMouthIsEatenInStages()
	{
		FoodItem cake = null;
		var stages = new[] { Square(), Square(), Square() };
		Open(() => cake = Food("Cake", 111, stages));
		var sr = Sprite(cake);
		Container eatenAt = null;
		// Records which container the food was eaten at, so the test can check it was the
		// character's mouth.
		cake.OnFoodConsumed += c => eatenAt = c;

		Hold(cake, Mouth, 1.2f);
		Assert.Same(stages[0], sr.sprite);
		EngineHost.RunSeconds(2f);
		Assert.Same(stages[2], sr.sprite);
		Assert.True(sr.gameObject.activeSelf);
		EngineHost.RunSeconds(1.1f);
		Assert.False(sr.gameObject.activeSelf);
		Assert.Same(H.Mouth, eatenAt);
		Drop();
		// Uses Unity's overloaded ==, which also reports a destroyed object as null; Assert.Null
		// would only catch a true C# null reference.
		Assert.True(cake == null);
	}

	/// <summary>
	/// Three short checks. A 0.6 s hold at the mouth is not enough to change a food or a milk
	/// bottle. A 1.1 s hold squishes the bottle and plays the straw sound. A LeaveLast food held
	/// 3.2 s raises OnFoodConsumedButNotDestroyed and stays on its last stage.
	/// </summary>
	[Fact]
	public void H9_NothingIsEatenOrDrunkBeforeAFullBite_AndLeaveLastFoodStays()
	{
		FoodItem apple = null, pie = null;
		CH_milkbottle milk = null;
		var stages = new[] { Square(), Square() };
		var squished = Square();
		Open(() =>
		{
			apple = Food("Apple", 109, stages);
			pie = Food("Pie", 111, stages);
			pie.LeaveLast = true;
			milk = Prop<CH_milkbottle>("Milk", 113, 3.5f, TagName.CharMouth);
			milk.squishedBottle = squished;
		});
		var whole = Sprite(apple).sprite;
		Hold(apple, Mouth, 0.6f);
		To(apple, Away, 1f);
		Drop();
		// The apple kept its first sprite after 0.6 s at the mouth and 1 s away, so no stage was
		// taken.
		Assert.Same(whole, Sprite(apple).sprite);

		Hold(milk, Mouth, 0.6f);
		To(milk, Away, 1f);
		Assert.NotSame(squished, Sprite(milk).sprite);
		// Back at the mouth for a single 1.1 s hold, the bottle is squished, even though the
		// earlier 0.6 s hold did nothing.
		To(milk, Mouth, 1.1f);
		Assert.Same(squished, Sprite(milk).sprite);
		Assert.True(Playing("drink milk with straw"));
		Drop();

		bool kept = false;
		pie.OnFoodConsumedButNotDestroyed += c => kept = true;
		// The 3.2 s hold is long enough to get through both stages, since the pie has only two.
		Hold(pie, Mouth, 3.2f);
		Drop();
		Assert.True(kept);
		Assert.True(pie != null && Sprite(pie).gameObject.activeSelf);
		// stages[1] is the last of the two stages, so a LeaveLast food stays visible on its final
		// bite instead of being destroyed.
		Assert.Same(stages[1], Sprite(pie).sprite);
	}

	[Fact]
	public void H9_ForkTakesFoodOnlyFromAFilledPlate_AndItIsEatenAtTheMouth()
	{
		CH_fork fork = null;
		CH_polonic ladle = null;
		CH_plate plate = null;
		Container pot = null;
		// Six plate sprites. The test checks that filling shows index 0 and that one fork bite
		// moves the plate on to index 1.
		var salad = Enumerable.Range(0, 6).Select(i => Square()).ToArray();
		Open(() =>
		{
			// The bite object is registered as a prefab, so the ladle and the fork can spawn
			// copies of it under their spawn children.
			var bite = new GameObject("SaladBite");
			bite.AddComponent<SpriteRenderer>();
			EngineHost.MakePrefab(bite);
			pot = MakeSlot("salad_cont", null, new Vector3(120, 4, 0), TagName.CollectFood);
			// The ladle hovers the pot (CollectFood) and the plate; the fork hovers the plate and
			// the mouth.
			ladle = Prop<CH_polonic>("Ladle", 118, 3.5f, TagName.CollectFood, TagName.Plate);
			fork = Prop<CH_fork>("Fork", 109, 3.5f, TagName.Plate, TagName.CharMouth);
			// The spawn child is created after MakeItem's own children; the test reads bite counts
			// from child 1 of each utensil.
			Child("spawn", ladle.transform, true);
			Child("spawn", fork.transform, true);
			ladle.salad = fork.salad = bite;
			plate = MakeItem("Plate", new Vector3(112, 9, 0), 20).gameObject.AddComponent<CH_plate>();
			plate._sr = Add<SpriteRenderer>("food", plate.transform);
			plate.salataSpr = salad;
			MakeSlot("plateSlot", plate.transform, Vector3.zero, TagName.Plate);
		});
		var onPlate = plate.transform.position;
		// The fork held 0.3 s over the still empty plate collects nothing: child 1 has no bite
		// after it is pulled away.
		Hold(fork, onPlate, 0.3f);
		To(fork, Away);
		Drop();
		Assert.Equal(0, fork.transform.GetChild(1).childCount);

		// Half a second in the pot loads one bite onto the ladle. A 0.2 s pass over the plate then
		// unloads it, setting foodType to SALATA with sprite salad[0].
		Hold(ladle, pot.transform.position, 0.5f);
		Assert.Equal(1, ladle.transform.GetChild(1).childCount);
		To(ladle, onPlate, 0.2f);
		To(ladle, new Vector3(120, 9, 0));
		Drop();
		Assert.Equal(CH_plate.FoodType.SALATA, plate.foodType);
		Assert.Same(salad[0], plate._sr.sprite);
		Assert.Equal(0, ladle.transform.GetChild(1).childCount);

		// Now that the plate holds salad, 0.3 s over it gives the fork one bite and moves the
		// plate to salad[1]. A 0.6 s hold at the mouth then eats the bite and plays "eat 4".
		Hold(fork, onPlate, 0.3f);
		Assert.Equal(1, fork.transform.GetChild(1).childCount);
		Assert.Same(salad[1], plate._sr.sprite);
		To(fork, Mouth, 0.6f);
		Assert.Equal(0, fork.transform.GetChild(1).childCount);
		Assert.True(Playing("eat 4"));
		Drop();
	}

	/// <summary>
	/// Once the cup is placed in the machine's slot it is parented there. Brewing shows by 2.1 s,
	/// the cup is full with emission off by 4.1 s, and the cup stays locked until between 4.1 and
	/// 7.1 s. Drinking at the mouth for 1.2 s then restores the empty sprite.
	/// </summary>
	[Fact]
	public void H9_CoffeeMachineFillsTheCup_ThenItIsDrunk()
	{
		CoffeCup cup = null;
		CoffeMachine machine = null;
		var full = Square();
		Open(() =>
		{
			machine = Add<CoffeMachine>("CoffeeMachine");
			machine.transform.position = new Vector3(120, 5, 0);
			machine.cup = MakeSlot("cupSlot", machine.transform, Vector3.zero, TagName.M_Q);
			machine.ps = Add<ParticleSystem>("coffee", machine.transform);
			machine.ps.enableEmission = false;
			machine.makeCoffeAudio = Clip("make coffee");
			cup = Breakable<CoffeCup>("CoffeeCup", 110, 3.5f);
			// The cup from Breakable only hovers the mouth. This adds a real (non hover-only) M_Q
			// target so that Place puts the cup into the machine's slot.
			cup.GetComponent<PickController>().targetContainers.Add(new PickController.TargetContainer { tagName = TagName.M_Q });
			cup.fullCup = full;
		});
		var empty = Sprite(cup).sprite;
		var pc = cup.GetComponent<PickController>();
		Place(cup, machine.transform.position);
		Assert.Same(machine.cup.transform, cup.transform.parent);
		EngineHost.RunSeconds(2.1f);
		Assert.True(machine.ps.enableEmission);
		Assert.False(cup.isFilled);
		EngineHost.RunSeconds(2f);
		Assert.True(cup.isFilled);
		Assert.Same(full, Sprite(cup).sprite);
		Assert.False(machine.ps.enableEmission);
		Assert.True(pc.disableMove);
		EngineHost.RunSeconds(3f);
		Assert.False(pc.disableMove);

		Hold(cup, Mouth, 1.2f);
		Drop();
		Assert.False(cup.isFilled);
		Assert.Same(empty, Sprite(cup).sprite);
	}

	[Fact]
	public void H9_ChampagneFillsAGlassOnlyWhenPouredToTheEnd_ThenItIsDrunk()
	{
		Champagne bottle = null;
		Glass glass = null;
		// Setting the Fill clip length before Open lets the bottle's animator see a 1.2 s pour
		// when it is created.
		EngineHost.SetClipLength("Fill", 1.2f);
		Open(() =>
		{
			glass = MakeGlass(118, 5);
			bottle = Prop<Champagne>("Champagne", 110, 3.5f, TagName.Glass);
			bottle.gameObject.AddComponent<Animator>().runtimeAnimatorController =
				new RuntimeAnimatorController { animationClips = new[] { new AnimationClip { name = "Fill" } } };
		});
		var empty = Sprite(glass).sprite;
		// After 1 s over the glass, the bottle is pouring with its sound on; leaving at that
		// point, short of the 1.2 s clip, leaves the glass empty and returns the bottle to
		// Default.
		Hold(bottle, glass.transform.position, 1f);
		Assert.True(InState(bottle, "Fill"));
		Assert.True(Playing("pour drink"));
		To(bottle, Away, 1.5f);
		Assert.False(glass.isFilled);
		Assert.True(InState(bottle, "Default"));
		// A fresh 1.9 s hold covers the whole 1.2 s Fill clip, so the glass ends up filled and
		// shows filledSpr.
		To(bottle, glass.transform.position, 1.9f);
		Drop();
		Assert.True(glass.isFilled);
		Assert.Same(glass.filledSpr, Sprite(glass).sprite);

		Hold(glass, Mouth, 1.2f);
		Drop();
		Assert.False(glass.isFilled);
		Assert.Same(empty, Sprite(glass).sprite);
	}

	// Released at y 10, then landed 'drop' lower on 'ground' as physics would, which reports the collision.
	static void Fall(Component item, float drop, Collider2D ground)
	{
		// Place releases the item at y 10. The fall is then faked by lowering it by 'drop'; a drop
		// of 2.5, for example, ends at y 7.5.
		Place(item, new Vector3(112, 10, 0));
		item.transform.position -= new Vector3(0, drop, 0);
		// SendMessage calls OnCollisionEnter2D on every script of the item, with the given ground
		// as the other collider.
		item.gameObject.SendMessage("OnCollisionEnter2D", new Collision2D { collider = ground });
	}

	/// <summary>
	/// Whether the glass breaks depends on both height and surface. A 1.5 fall onto the floor or a
	/// 2.5 fall onto the table leaves it whole; a 2.5 fall onto the floor breaks it. The empty
	/// glass shows its empty broken parts, and its champagne slot is destroyed one frame later.
	/// </summary>
	[Fact]
	public void H9_CupsAndGlassesBreakOnlyWhenDroppedFromHigh()
	{
		Glass glass = null;
		CoffeCup cup = null;
		Collider2D floor = null, table = null;
		Open(() =>
		{
			glass = MakeGlass(118, 3.5f);
			cup = Breakable<CoffeCup>("CoffeeCup", 110, 3.5f);
			// The cup is marked filled, so its break is expected to show the full broken part as
			// well as the empty one.
			cup.isFilled = true;
			floor = Ground("Floor", LayerMask.NameToLayer("L_FREEZE"));
			table = Ground("Table", LayerMask.NameToLayer("L_INTERACT"));
		});
		Fall(glass, 1.5f, floor);
		Fall(glass, 2.5f, table);
		Assert.False(glass.broken);
		Assert.True(Sprite(glass).gameObject.activeSelf);
		Fall(glass, 2.5f, floor);
		Assert.True(glass.broken);
		Assert.True(glass.brokenEmpty.activeSelf && glass.cont.activeSelf && glass.cont1.activeSelf);
		Assert.False(glass.brokenFull.activeSelf);
		Assert.False(Sprite(glass).gameObject.activeSelf);
		Assert.True(Playing("coffee_glass_breaking"));
		// One frame is stepped before the check, since Unity destroys objects only at the end of a
		// frame and the slot still exists right after the break.
		EngineHost.Step();
		Assert.True(glass.champagneCont == null);

		Fall(cup, 3f, floor);
		Assert.True(cup.brokenFull.activeSelf && cup.brokenEmpty.activeSelf);
		// Once broken, the cup's PickController is switched off, so it cannot be picked up again.
		Assert.False(cup.GetComponent<PickController>().enabled);
	}

	/// <summary>
	/// Each dish placed on the stack draws one sorting order above the dish under it, and itemList
	/// keeps the stack's order. Taking the top dish away removes it from that list.
	/// </summary>
	[Fact]
	public void H9_DishesPutOnTheStackAreDrawnAboveTheOneUnder()
	{
		Container stack = null;
		PickController under = null, over = null;
		Open(() =>
		{
			stack = MakeSlot("DishStack", null, new Vector3(120, 9, 0), TagName.DishStack);
			stack.gameObject.AddComponent<StackItemDish>();
			under = MakeItem("PlateA", new Vector3(109, 3.5f, 0), 20, TagName.DishStack);
			over = MakeItem("PlateB", new Vector3(111, 3.5f, 0), 20, TagName.DishStack);
		});
		// The list is captured once; later asserts see the same instance change.
		var dishes = stack.GetComponent<StackItemDish>().itemList;
		Place(under, stack.transform.position);
		Place(over, stack.transform.position);
		Assert.Equal(Sprite(under).sortingOrder + 1, Sprite(over).sortingOrder);
		Assert.Equal(new[] { under.gameObject, over.gameObject }, dishes);
		Place(over, Away);
		Assert.Equal(new[] { under.gameObject }, dishes);
	}

	// ---------- H10 grooming ----------

	// A kid as the shower finds one: its first child (the body) holds the hat slot.
	static PickController Kid(float x, float y)
	{
		// The 30 and the NONE tag go to MakeItem as they are. The body is the item's child 0,
		// which Kid relies on to hold the hat slot.
		var kid = MakeItem("Kid", new Vector3(x, y, 0), 30, TagName.NONE);
		// The hat slot sits 1.3 above the body's origin and is parented to the body, not to the
		// kid's root.
		MakeSlot("HatSlot", kid.transform.GetChild(0), new Vector3(0, 1.3f, 0), TagName.CharHat);
		return kid;
	}

	/// <summary>
	/// Reads the first child of the body, which is the hat slot built by Kid. The hat slot's child
	/// count is the number of bubble instances on the head.
	/// </summary>
	static Transform HatOf(PickController kid) { return kid.transform.GetChild(0).GetChild(0); }

	static Shower MakeShower()
	{
		// The shower is tapped rather than dragged; its Animator supplies the Wet state that the
		// tests check.
		var shower = Button<Shower>("Shower", 118, 9);
		shower.gameObject.AddComponent<Animator>();
		shower.ps = Add<ParticleSystem>("water", shower.transform);
		// The character slot sits 5 below the shower head. A kid placed or parented there counts
		// as standing under the shower.
		shower.charCont = MakeSlot("showercont", shower.transform, new Vector3(0, -5, 0), TagName.NONE);
		return shower;
	}

	static Shampoo MakeShampoo()
	{
		var shampoo = Prop<Shampoo>("Shampoo", 111, 3.5f, TagName.CharHat);
		shampoo.ps = new GameObject("Bubbles");
		// Both foam systems start without emission, so a test can see whether the instance on the
		// head turned them on.
		Add<ParticleSystem>("foam0", shampoo.ps.transform).enableEmission = false;
		Add<ParticleSystem>("foam1", shampoo.ps.transform).enableEmission = false;
		// The bubbles become a prefab, so lathering adds a copy to the hat slot instead of moving
		// this object.
		EngineHost.MakePrefab(shampoo.ps);
		return shampoo;
	}

	static void Lather(Shampoo shampoo, PickController kid)
	{
		// A 0.1 s hover over the hat slot is all a lather needs. The shampoo is then pulled away
		// and dropped, so it never stays in the slot.
		Hold(shampoo, HatOf(kid).position, 0.1f);
		To(shampoo, Away);
		Drop();
	}

	/// <summary>
	/// The kid starts parented at the shower's character slot. Lathering adds one bubbles copy with
	/// emission on. Tapping the shower stops that emission at once, and the copy is removed between
	/// 2.8 and 3.1 s later.
	/// </summary>
	[Fact]
	public void H10_ShampooBubblesAreWashedOffByTheShower()
	{
		Shower shower = null;
		PickController kid = null;
		Shampoo shampoo = null;
		Open(() =>
		{
			shower = MakeShower();
			kid = Kid(0, 0);
			// worldPositionStays false puts the kid at the slot's local origin, straight under the
			// shower, before the first frame.
			kid.transform.SetParent(shower.charCont.transform, false);
			shampoo = MakeShampoo();
		});
		Lather(shampoo, kid);
		Assert.Equal(1, HatOf(kid).childCount);
		var foam = HatOf(kid).GetChild(0).GetComponentsInChildren<ParticleSystem>();
		Assert.True(foam.All(f => f.enableEmission));

		TapWorld(shower.transform.position);
		Assert.True(shower.isOn && shower.ps.isPlaying && InState(shower, "Wet"));
		Assert.True(Playing("shower water running - loop"));
		Assert.True(foam.All(f => !f.enableEmission));
		EngineHost.RunSeconds(2.8f);
		Assert.Equal(1, HatOf(kid).childCount);
		EngineHost.RunSeconds(0.3f);
		Assert.Equal(0, HatOf(kid).childCount);
	}

	[Fact]
	public void H10_ShampooNeedsABareHeadOutOfTheWater_AKidBroughtUnderTheRunningShowerIsWashedLater()
	{
		Shower shower = null;
		PickController kid = null, button = null;
		Shampoo shampoo = null;
		Container stand = null;
		Open(() =>
		{
			shower = MakeShower();
			kid = Kid(121, 3.5f);
			shampoo = MakeShampoo();
			stand = MakeSlot("WigStand", null, new Vector3(114, 10, 0), TagName.CharHat);
			button = Button<StartShowerFromButton>("ShowerButton", 108, 9).GetComponent<PickController>();
			button.GetComponent<StartShowerFromButton>().targetShower = shower;
		});
		// The shower is switched on from a separate button, while the kid still stands out of the
		// water at x 121.
		TapWorld(button.transform.position);
		Assert.True(shower.isOn);
		Lather(shampoo, kid);
		// A second lather on a head that already has bubbles adds nothing, so the count stays at
		// 1.
		Lather(shampoo, kid);
		Assert.Equal(1, HatOf(kid).childCount);

		// Placing the kid under a shower that is already running starts the wash. It finishes
		// between 4.8 and 5.1 s, longer than the 2.8 to 3.1 s when the shower was switched on over
		// the kid.
		Place(kid, shower.charCont.transform.position);
		Assert.Same(shower.charCont.transform, kid.transform.parent);
		EngineHost.RunSeconds(4.8f);
		Assert.Equal(1, HatOf(kid).childCount);
		EngineHost.RunSeconds(0.3f);
		Assert.Equal(0, HatOf(kid).childCount);

		// Under the running water the shampoo adds no bubbles. It works again only once the shower
		// is off and its loop sound has stopped.
		Lather(shampoo, kid);
		Assert.Equal(0, HatOf(kid).childCount);
		TapWorld(button.transform.position);
		Assert.False(shower.isOn || Playing("shower water running - loop"));
		Lather(shampoo, kid);
		Assert.Equal(1, HatOf(kid).childCount);
		// Any free hat slot takes the bubbles, not only one on a character.
		Hold(shampoo, stand.transform.position, 0.1f);   // a hat slot at the top of the scene
		Assert.Equal(1, stand.transform.childCount);
		To(shampoo, Away);
		Drop();
	}

	/// <summary>
	/// Each tool acts only over its own slot. The toothbrush turns to 90 degrees with sound at the
	/// mouth and back to 0 away from it. The hair brush turns to 315 at the hair, and its sound
	/// ends within 0.3 s even while held there. The perfume sprays only over the outfit slot.
	/// </summary>
	[Fact]
	public void H10_BrushesAndPerfumeWorkOnlyOverTheirSlot()
	{
		BrushTeeth toothbrush = null;
		HairBrush hairbrush = null;
		Bottle perfume = null;
		Container outfit = null;
		Open(() =>
		{
			toothbrush = Prop<BrushTeeth>("Toothbrush", 109, 3.5f, TagName.CharMouth);
			toothbrush.snd = Clip("brush teeth");
			hairbrush = Prop<HairBrush>("HairBrush", 111, 3.5f, TagName.CharHat);
			hairbrush.sound = Clip("hair brush");
			perfume = Prop<Bottle>("Perfume", 113, 3.5f, TagName.CharOutfit);
			Add<ParticleSystem>("spray", perfume.transform).enableEmission = false;
			// The host character has no outfit slot of its own here, so one is added 0.6 below its
			// origin for the perfume.
			outfit = MakeSlot("OutfitSlot", Current.Character.transform, new Vector3(0, -0.6f, 0), TagName.CharOutfit);
		});
		Hold(toothbrush, Mouth, 0.1f);
		// Euler angles are compared to three decimal places.
		Assert.Equal(90, toothbrush.transform.eulerAngles.z, 3);
		Assert.True(Playing("brush teeth"));
		To(toothbrush, Away);
		Assert.Equal(0, toothbrush.transform.eulerAngles.z, 3);
		Assert.False(Playing("brush teeth"));
		Drop();

		Hold(hairbrush, H.Hair.transform.position);
		Assert.Equal(315, hairbrush.transform.eulerAngles.z, 3);
		Assert.True(Playing("hair brush"));
		EngineHost.RunSeconds(0.3f);
		Assert.False(Playing("hair brush"));
		Drop();

		// Child 1 is the spray system added after MakeItem's sprite child.
		var spray = perfume.transform.GetChild(1).GetComponent<ParticleSystem>();
		Hold(perfume, outfit.transform.position, 0.2f);
		Assert.True(spray.isPlaying && spray.enableEmission);
		Assert.True(Playing("perfume spray"));
		To(perfume, Away);
		Assert.False(spray.enableEmission);
		Drop();
	}

	// ---------- H11 cleaning ----------

	static int Count(string clonesOf) { return Object.FindObjectsOfType<PickController>().Count(p => p.name == clonesOf + "(Clone)"); }

	/// <summary>
	/// Six drags from the spawner give only five sheets, leaving nrOfSpawns at 0. The roll then
	/// shows its empty sprite and drops to newPos y 4.8. Placing a used sheet back on the roll
	/// removes that sheet, refills the spawner to 5 and restores the roll's sprite and its y 5.
	/// </summary>
	[Fact]
	public void H11_ToiletPaperRunsOutAndRefills()
	{
		ToiletPaper roll = null;
		ObjectSpawner paper = null;
		Container trash = null;
		var emptyRoll = Square();
		Open(() =>
		{
			var piece = MakeItem("Paper", Vector3.zero, 10, TagName.NONE);
			EngineHost.MakePrefab(piece.gameObject);
			roll = MakeSlot("Roll", null, new Vector3(120, 5, 0), TagName.NONE).gameObject.AddComponent<ToiletPaper>();
			roll.gameObject.AddComponent<SpriteRenderer>().sprite = Square();
			roll.emptySprite = emptyRoll;
			roll.newPos = new Vector2(120, 4.8f);
			paper = Button<ObjectSpawner>("PaperSpawner", 120, 5);
			paper.item = piece.gameObject;
			roll.paper = paper.gameObject;
			trash = MakeSlot("Trash", null, new Vector3(108, 9, 0), TagName.NONE);
			trash.gameObject.AddComponent<LONTrash>();
		});
		var fullRoll = roll.GetComponent<SpriteRenderer>().sprite;
		for (int i = 0; i < 6; i++)
			DragWorld(paper.transform.position, new Vector3(110 + i, 7, 0), 5);
		Assert.Equal(5, Count("Paper"));
		Assert.Equal(0, paper.nrOfSpawns);
		Assert.Same(emptyRoll, roll.GetComponent<SpriteRenderer>().sprite);
		Assert.Equal(4.8f, roll.transform.position.y, 3);

		var used = Object.FindObjectsOfType<PickController>().First(p => p.name == "Paper(Clone)");
		// The roll itself is a NONE-tagged slot, so a sheet placed there is taken back in.
		Place(used, roll.transform.position);
		Assert.Equal(4, Count("Paper"));
		Assert.Equal(5, paper.nrOfSpawns);
		Assert.Same(fullRoll, roll.GetComponent<SpriteRenderer>().sprite);
		Assert.Equal(5f, roll.transform.position.y, 3);

		used = Object.FindObjectsOfType<PickController>().First(p => p.name == "Paper(Clone)");
		Place(used, trash.transform.position);
		// Because the trash can is a NONE-tagged slot, a sheet placed there is parented to it, and
		// LONTrash plays the tissue sound.
		Assert.Same(trash.transform, used.transform.parent);
		Assert.True(Playing("trash_can_-_throw_tissue_paper"));
	}

	static GameObject Burst()
	{
		// A prefab particle system that a cleaning tool or cannon ball spawns. Copies are named
		// "Burst(Clone)".
		var ps = new GameObject("Burst");
		ps.AddComponent<ParticleSystem>();
		EngineHost.MakePrefab(ps);
		return ps;
	}

	/// <summary>
	/// A dirt spot is a bare object with a tagged slot child at its origin. The matching tool works
	/// on it by hovering that slot.
	/// </summary>
	static GameObject Mess(string name, float x, float y, TagName tag)
	{
		var mess = new GameObject(name);
		mess.transform.position = new Vector3(x, y, 0);
		MakeSlot(name + "Slot", mess.transform, Vector3.zero, tag);
		return mess;
	}

	/// <summary>
	/// Held over its mess, the mop spawns one burst within 0.2 s and the puddle is gone by 0.6 s.
	/// The duster clears the web on the same timing with its sound. The vacuum removes dust only
	/// after CanClean(true), within two frames.
	/// </summary>
	[Fact]
	public void H11_MopAndDusterClean_TheVacuumOnlyOnceSwitchedOn()
	{
		Mop mop = null;
		Duster duster = null;
		Aspirator vacuum = null;
		GameObject puddle = null, web = null, dust = null;
		Open(() =>
		{
			var burst = Burst().GetComponent<ParticleSystem>();
			mop = Prop<Mop>("Mop", 109, 3.5f, TagName.MopClean);
			mop.ps = burst;
			mop.waterParticle = Add<ParticleSystem>("water", mop.transform);
			duster = Prop<Duster>("Duster", 111, 3.5f, TagName.SpiderWeb);
			duster.ps = burst;
			vacuum = Prop<Aspirator>("Vacuum", 113, 3.5f, TagName.Aspirator);
			puddle = Mess("Puddle", 112, 9, TagName.MopClean);
			// The web is an item on the L_INTERACT layer that carries its own SpiderWeb container,
			// rather than a Mess with a slot child.
			web = MakeItem("Web", new Vector3(116, 10, 0), 5).gameObject;
			web.layer = LayerMask.NameToLayer("L_INTERACT");
			web.AddComponent<Container>().tagName = TagName.SpiderWeb;
			dust = Mess("Dust", 120, 9, TagName.Aspirator);
		});
		Hold(mop, puddle.transform.position, 0.2f);
		Assert.True(puddle != null);
		Assert.Equal(1, Object.FindObjectsOfType<ParticleSystem>().Count(p => p.name == "Burst(Clone)"));
		EngineHost.RunSeconds(0.4f);
		Assert.True(puddle == null);
		To(mop, Away);
		Drop();

		Hold(duster, web.transform.position, 0.2f);
		Assert.True(Playing("feather dust brush") && web != null);
		EngineHost.RunSeconds(0.4f);
		Assert.True(web == null);
		To(duster, Away);
		Drop();

		Hold(vacuum, dust.transform.position, 0.3f);
		Assert.True(dust != null);
		// Calls CanClean directly instead of going through input, so the test checks only that the
		// vacuum does nothing over dust until this call.
		vacuum.CanClean(true);
		EngineHost.Step(2);
		Assert.True(dust == null);
		Drop();
	}

	/// <summary>
	/// The floor collider spans x 109 to 119 and y 4 to 5. With the mop resting at y 5 its tip sits
	/// at 4.5, inside the floor, and both sounds and the water start. At y 9 the tip is at 8.5 and
	/// everything stops. The floor loop also stops after 0.3 s of holding still, while the drag
	/// sound goes on.
	/// </summary>
	[Fact]
	public void H11_MopSoundsOverTheFloor_ItsLoopOnlyWhileMoving()
	{
		Mop mop = null;
		Open(() =>
		{
			mop = Prop<Mop>("Mop", 109, 3.5f, TagName.MopClean);
			mop.ps = Burst().GetComponent<ParticleSystem>();
			mop.waterParticle = Add<ParticleSystem>("water", mop.transform);
			// The scrub point is placed at raycastOffset, half a unit below the mop's origin, so
			// the mop's offset and the point agree.
			mop.raycastOffset = new Vector3(0, -0.5f, 0);
			var scrub = mop.gameObject.AddComponent<mopRaicast>();
			scrub.point = Child("tip", mop.transform, true);
			scrub.point.transform.localPosition = mop.raycastOffset;
			scrub.dragMopSound = Clip("mop drag");
			var floor = Add<BoxCollider2D>("Floor");
			floor.gameObject.layer = LayerMask.NameToLayer("L_FREEZE");
			floor.transform.position = new Vector3(114, 4.5f, 0);
			floor.size = new Vector2(10, 1);
		});
		Hold(mop, new Vector3(112, 5, 0));
		Assert.True(Playing("mop drag") && Playing("mop_the_floor_loop") && mop.waterParticle.isPlaying);
		EngineHost.RunSeconds(0.3f);
		Assert.True(Playing("mop drag"));
		Assert.False(Playing("mop_the_floor_loop"));
		To(mop, new Vector3(112, 9, 0));
		Assert.False(Playing("mop drag") || mop.waterParticle.isPlaying);
		// Back over the floor at a new x, the movement restarts the loop along with the drag
		// sound.
		To(mop, new Vector3(116, 5, 0));
		Assert.True(Playing("mop drag") && Playing("mop_the_floor_loop"));
		Drop();
		Assert.False(Playing("mop drag") || Playing("mop_the_floor_loop"));
	}

	// ---------- H12 room devices ----------

	[Fact]
	public void H12_LightSwitchTogglesTheRoomLights()
	{
		// Each tap swaps the whole room state. The first turns the dark overlay on, hides the
		// lamps and the extra glow, and shows the off sprite. The second reverses all of that.
		LightSwitch light = null;
		GameObject dark = null, lamp = null, glow = null;
		Open(() =>
		{
			light = Button<LightSwitch>("LightSwitch", 120, 8);
			// The switch's own sprite is used as its on sprite, so the second tap must bring back
			// exactly the first sprite.
			light.onSprite = Sprite(light).sprite;
			light.offSprite = Square();
			dark = Child("Dark", null);
			lamp = Child("Lamp", null, true);
			glow = Child("Glow", null, true);
			light.dark = dark;
			light.go = new[] { lamp };
			light.additional = glow;
		});
		TapWorld(light.transform.position);
		Assert.True(dark.activeSelf);
		Assert.False(lamp.activeSelf || glow.activeSelf);
		Assert.Same(light.offSprite, Sprite(light).sprite);
		TapWorld(light.transform.position);
		Assert.False(dark.activeSelf);
		Assert.True(lamp.activeSelf && glow.activeSelf);
		Assert.Same(light.onSprite, Sprite(light).sprite);
	}

	/// <summary>
	/// With amountOfClicks 3 the safe opens on the third tap, and the fourth closes it. The count
	/// then starts over, so taps five and six leave it closed and the seventh opens it again.
	/// </summary>
	[Fact]
	public void H12_SafeDoorOpensOnItsTapCount_AndClosesOnTheNextTap()
	{
		SeifDoor safe = null;
		Open(() =>
		{
			safe = Button<SeifDoor>("Safe", 120, 8);
			safe.amountOfClicks = 3;
			safe.gameObject.AddComponent<Animator>();
		});
		TapWorld(safe.transform.position);
		TapWorld(safe.transform.position);
		Assert.False(InState(safe, "Open"));
		TapWorld(safe.transform.position);
		Assert.True(InState(safe, "Open"));
		TapWorld(safe.transform.position);
		Assert.True(InState(safe, "Close"));
		TapWorld(safe.transform.position);
		TapWorld(safe.transform.position);
		Assert.True(InState(safe, "Close"));
		TapWorld(safe.transform.position);
		Assert.True(InState(safe, "Open"));
	}

	/// <summary>
	/// The TV stands at x 118. Held at x 121, to its right, for 1.5 s, the remote does nothing.
	/// Moved to x 112, to its left, it switches the screen on at channel 0 with sound within 1.2 s
	/// and moves to channel 1 after 2 s more. After release, the screen stays on past 4.8 s and is
	/// off by 5.1 s.
	/// </summary>
	[Fact]
	public void H12_RemoteLeftOfTheTvTurnsItOnAndZaps_TheTvGoesOffFiveSecondsAfterRelease()
	{
		TVRemote remote = null;
		Tv tv = null;
		Open(() =>
		{
			tv = Add<Tv>("Tv");
			tv.transform.position = new Vector3(118, 10, 0);
			tv.screen = Add<SpriteRenderer>("screen", tv.transform);
			// The screen starts disabled, so an enabled screen shows that the remote switched the
			// TV on.
			tv.screen.enabled = false;
			tv.channels = new[] { Square(), Square() };
			tv.tvSound = Clip("tv noise");
			remote = Prop<TVRemote>("Remote", 120, 3.5f);
			// The remote gets only the TV's transform. The left and right test is against that
			// position.
			remote.tv = tv.transform;
		});
		Hold(remote, new Vector3(121, 8, 0), 1.5f);
		Assert.False(tv.screen.enabled);
		To(remote, new Vector3(112, 8, 0), 1.2f);
		Assert.True(tv.screen.enabled);
		Assert.Same(tv.channels[0], tv.screen.sprite);
		Assert.True(Playing("tv noise"));
		EngineHost.RunSeconds(2f);
		Assert.Same(tv.channels[1], tv.screen.sprite);
		Drop();
		EngineHost.RunSeconds(4.8f);
		Assert.True(tv.screen.enabled);
		EngineHost.RunSeconds(0.3f);
		Assert.False(tv.screen.enabled || Playing("tv noise"));
	}

	/// <summary>
	/// The phone rings only when it goes from its holder to a hand. Moving it from the left hand to
	/// the right hand turns it to 130 degrees without ringing. Back in the holder it resets to 0,
	/// and the next pickup into the left hand rings again, at 214 degrees.
	/// </summary>
	[Fact]
	public void H12_PhoneRingsOncePerTripFromItsHolder()
	{
		Phone phone = null;
		Container holder = null;
		Open(() =>
		{
			holder = MakeSlot("PhoneHolder", null, new Vector3(120, 9, 0), TagName.PhoneHolder);
			phone = MakeItem("Phone", Vector3.zero, 20, TagName.PhoneHolder, TagName.CharHandL, TagName.CharHandR).gameObject.AddComponent<Phone>();
			// The phone starts inside its holder at the holder's origin, so the first move to a
			// hand counts as a trip from the holder.
			phone.transform.SetParent(holder.transform, false);
			phone.audio = Clip("phone call");
		});
		Place(phone, H.LeftHand.transform.position);
		Assert.Same(H.LeftHand.transform, phone.transform.parent);
		Assert.True(Playing("phone call"));
		Assert.Equal(214, phone.transform.eulerAngles.z, 3);
		Place(phone, H.RightHand.transform.position);
		Assert.Same(H.RightHand.transform, phone.transform.parent);
		Assert.Equal(130, phone.transform.eulerAngles.z, 3);
		Assert.False(Playing("phone call"));
		Place(phone, holder.transform.position);
		Assert.Equal(0, phone.transform.eulerAngles.z, 3);
		Place(phone, H.LeftHand.transform.position);
		Assert.True(Playing("phone call"));
	}

	/// <summary>
	/// Every device is tapped once, with the lamp tapped twice so both of its events fire. A second
	/// round of taps then reverses each toggle. The bell is disabled first, so its count stays at 1
	/// while the lamp's first-click count reaches 2.
	/// </summary>
	[Fact]
	public void H12_TappedDevicesToggleTheirAnimationsSoundsAndEvents()
	{
		Alarm alarm = null;
		Candle candle = null;
		ToggleAnimation cupboard = null;
		EventOnToggle lamp = null;
		Clicked bell = null;
		PiannoButton key = null;
		FindEmptySprites room = null;
		int first = 0, second = 0, rung = 0;
		Open(() =>
		{
			alarm = Button<Alarm>("Alarm", 108, 9);
			alarm.gameObject.AddComponent<Animator>();
			alarm.anim = "Ring";
			alarm.audioClip = Clip("alarm ring");
			candle = Button<Candle>("Candle", 110, 9);
			// The flame is child 1 of the candle and starts clear. The candle shows a tap by
			// turning it white.
			Add<SpriteRenderer>("flame", candle.transform).color = Color.clear;
			cupboard = Button<ToggleAnimation>("Cupboard", 112, 9);
			cupboard.gameObject.AddComponent<Animator>();
			cupboard.AnimatinName1 = "Open";
			cupboard.AnimatinName2 = "Close";
			lamp = Button<EventOnToggle>("Lamp", 114, 11);
			lamp.firstClick = new UnityEngine.Events.UnityEvent();
			lamp.secondClick = new UnityEngine.Events.UnityEvent();
			lamp.firstClick.AddListener(() => first++);
			lamp.secondClick.AddListener(() => second++);
			bell = Button<Clicked>("Bell", 116, 11);
			bell.onClick = new UnityEngine.Events.UnityEvent();
			bell.onClick.AddListener(() => rung++);
			key = Button<PiannoButton>("PianoKey", 118, 11);
			key.ps = Add<ParticleSystem>("notes", key.transform);
			key.ps.enableEmission = false;
			room = Add<FindEmptySprites>("Room");
			Add<SpriteRenderer>("wall", room.transform).sprite = Square();
			// One wall renderer has a sprite and one frame has none. FindEmptySprites should list
			// only the one without a sprite.
			Add<SpriteRenderer>("emptyFrame", room.transform);
		});
		Assert.Equal("emptyFrame", room.sr.Single().name);
		// The lamp appears twice in the list, so one round fires firstClick and then secondClick.
		foreach (var device in new Component[] { alarm, candle, cupboard, lamp, bell, lamp })
			TapWorld(device.transform.position);
		Assert.True(InState(alarm, "Ring") && Playing("alarm ring"));
		Assert.Equal(Color.white, Sprite(candle, 1).color);
		Assert.True(InState(cupboard, "Open"));
		Assert.Equal(1, first);
		Assert.Equal(1, second);
		Assert.Equal(1, rung);
		bell.enabled = false;
		foreach (var device in new Component[] { alarm, candle, cupboard, lamp, bell })
			TapWorld(device.transform.position);
		Assert.True(InState(alarm, "Default"));
		Assert.False(Playing("alarm ring"));
		Assert.Equal(Color.clear, Sprite(candle, 1).color);
		Assert.True(InState(cupboard, "Close"));
		Assert.Equal(2, first);
		Assert.Equal(1, rung);

		// The piano key reacts to press and release separately. Holding it down turns on the note
		// particles and the loop sound; releasing stops both.
		Press(Screen(key.transform.position));
		Assert.True(key.ps.enableEmission && Playing("piano_squirt_loop"));
		Release(Screen(key.transform.position));
		Assert.False(key.ps.enableEmission || Playing("piano_squirt_loop"));
	}

	// ---------- H13 vehicles ----------

	// The car parks off screen at its road's origin (135, 4) and is called in to (117, 4) by the button.
	static CallCar Garage(out DoorCar door, out Suitcase bag)
	{
		// The road transform doubles as carOut, where the car goes home. The car sits at local
		// zero under it, so local position zero means parked.
		var road = new GameObject("Road").transform;
		road.position = new Vector3(135, 4, 0);
		var car = Child("Car", road, true).transform;
		door = Button<DoorCar>("CarDoor", 0, 0);
		door.transform.SetParent(car, false);
		// The door sits 1.5 to the right of the car's origin, so it moves with the car and can
		// only be tapped while the car is on screen.
		door.transform.localPosition = new Vector3(1.5f, 0, 0);
		door.gameObject.AddComponent<Animator>();
		bag = MakeItem("Suitcase", Vector3.zero, 20).gameObject.AddComponent<Suitcase>();
		bag.transform.SetParent(car, false);
		bag.clotheCont = MakeSlot("clothes", bag.transform, Vector3.zero, TagName.NONE);
		bag.clothes = Child("clothes", bag.transform);
		var call = Button<CallCar>("CallButton", 108, 9);
		call.bellBoy = Current.Character.GetComponent<PickController>();
		// The driver seat is a slot on the car, 1.5 left and 1 up. The bellboy is seated there
		// when the car is called.
		call.driverCont = MakeSlot("DriverSeat", car, new Vector3(-1.5f, 1, 0), TagName.NONE);
		call.car = new[] { car };
		call.carIn = Child("CarIn", null, true).transform;
		call.carIn.position = new Vector3(117, 4, 0);
		call.carOut = road;
		call.green = Add<SpriteRenderer>("green", call.transform);
		call.edgeColliderDown = Add<EdgeCollider2D>("curb");
		call.driveInAudio = Clip("drive in");
		call.driveOutAudio = Clip("drive out");
		return call;
	}

	/// <summary>
	/// Tapping the call button seats the character in the driver slot, sitting, and plays the
	/// drive-in sound. By 3.1 s the car is at carIn, the curb and green light are off, and the
	/// suitcase has been dropped free at y 5 with a dynamic body. Once the door is open, a second
	/// tap closes it and drives out. The car is home by 2.1 s, its curb back on, and the green
	/// light is off at 2.6 s and on at 3.1 s.
	/// </summary>
	[Fact]
	public void H13_CalledCarDrivesInWithTheBellboy_AndOutWithItsDoorsClosed()
	{
		CallCar call = null;
		DoorCar door = null;
		Suitcase bag = null;
		Open(() => call = Garage(out door, out bag));
		var car = call.car[0];
		TapWorld(call.transform.position);
		Assert.Same(call.driverCont.transform, H.Character.transform.parent);
		Assert.Equal(CharController.StanceTypes.SITTING, H.Character.CurrentStance);
		Assert.True(Playing("drive in"));
		EngineHost.RunSeconds(3.1f);
		Assert.True(Vector3.Distance(car.position, call.carIn.position) < 0.01f);
		Assert.False(call.edgeColliderDown.enabled || call.green.enabled);
		Assert.Null(bag.transform.parent);
		Assert.Equal(5f, bag.transform.position.y, 2);
		Assert.False(bag.GetComponent<Rigidbody2D>().isKinematic);

		TapWorld(door.transform.position);
		Assert.True(door.isOpen && InState(door, "Open"));
		TapWorld(call.transform.position);
		Assert.True(InState(door, "Close"));
		Assert.True(Playing("drive out"));
		EngineHost.RunSeconds(2.1f);
		Assert.Equal(Vector3.zero, car.localPosition);
		Assert.True(call.edgeColliderDown.enabled);
		EngineHost.RunSeconds(0.5f);
		Assert.False(call.green.enabled);
		EngineHost.RunSeconds(0.5f);
		Assert.True(call.green.enabled);
	}

	/// <summary>
	/// A call 1 s into the drive-in is ignored, and the car still arrives by 3.1 s. After a trip
	/// home, also ignoring a tap made during it, a fresh call followed by a single door tap opens
	/// the door.
	/// </summary>
	[Fact]
	public void H13_CallsDuringATripAreIgnored_AndAfterATripOneTapOpensTheDoor()
	{
		CallCar call = null;
		DoorCar door = null;
		Suitcase bag = null;
		Open(() => call = Garage(out door, out bag));
		var car = call.car[0];
		TapWorld(call.transform.position);
		EngineHost.RunSeconds(1f);
		TapWorld(call.transform.position);
		EngineHost.RunSeconds(2.1f);
		Assert.True(Vector3.Distance(car.position, call.carIn.position) < 0.01f);

		TapWorld(door.transform.position);
		TapWorld(call.transform.position);
		EngineHost.RunSeconds(1f);
		TapWorld(call.transform.position);
		EngineHost.RunSeconds(1.1f);
		Assert.Equal(Vector3.zero, car.localPosition);
		TapWorld(call.transform.position);
		EngineHost.RunSeconds(3.1f);
		TapWorld(door.transform.position);
		Assert.True(door.isOpen && InState(door, "Open"));
	}

	/// <summary>
	/// The list of cars is used in turn. Three calls bring the first, the second and then the first
	/// again, while the car not called stays parked at local zero.
	/// </summary>
	[Fact]
	public void H13_EachCallBringsTheNextCar_AfterTheLastTheFirstAgain()
	{
		CallCar call = null;
		Transform second = null;
		Open(() =>
		{
			call = Garage(out _, out _);
			// The second car is parked under the same road, so it shares carOut with the first and
			// drives home to the same spot.
			second = Child("Car2", call.carOut, true).transform;
			var door2 = Button<DoorCar>("CarDoor2", 0, 0);
			door2.gameObject.AddComponent<Animator>();
			door2.transform.SetParent(second, false);
			call.car = new[] { call.car[0], second };
		});
		var first = call.car[0];
		// Each pass calls a car in, checks which one came, then sends it home before the next
		// call.
		foreach (var (comes, stays) in new[] { (first, second), (second, first), (first, second) })
		{
			TapWorld(call.transform.position);
			EngineHost.RunSeconds(3.1f);
			Assert.True(Vector3.Distance(comes.position, call.carIn.position) < 0.01f);
			Assert.Equal(Vector3.zero, stays.localPosition);
			TapWorld(call.transform.position);
			EngineHost.RunSeconds(2.1f);
		}
	}

	/// <summary>
	/// The character is placed in the pink car's seat. While seated, a cup put at the left hand is
	/// not attached. The car, dragged to x 123, ends at its right limit x 120, y 1.56, facing left
	/// with x scale -1. Once the character is out of the car, the cup attaches to the hand.
	/// </summary>
	[Fact]
	public void H13_PinkCarStaysOnItsRoad_AndItsDriverCannotHoldThings()
	{
		PinkCar pink = null;
		Container seat = null;
		Open(() =>
		{
			pink = Prop<PinkCar>("PinkCar", 118, 3.5f);
			seat = MakeSlot("PinkSeat", pink.transform, new Vector3(0, 2, 0), TagName.NONE);
			pink.limitLeft = Child("RoadStart", null, true);
			pink.limitLeft.transform.position = new Vector3(110, 0, 0);
			pink.limitRight = Child("RoadEnd", null, true);
			pink.limitRight.transform.position = new Vector3(120, 0, 0);
			// Adding a NONE target to the character lets Place put it into the NONE-tagged seat
			// slot.
			Current.Character.GetComponent<PickController>().targetContainers.Add(new PickController.TargetContainer { tagName = TagName.NONE });
		});
		var mom = H.Character.GetComponent<PickController>();
		Place(mom, seat.transform.position);
		Assert.Same(seat.transform, mom.transform.parent);
		Place(H.Cup, H.LeftHand.transform.position);
		Assert.Null(H.Cup.transform.parent);

		Place(pink, new Vector3(123, 5, 0));
		Assert.Equal(new Vector3(120, 1.56f, 0), pink.transform.position);
		Assert.Equal(-1, pink.transform.localScale.x);
		Place(mom, new Vector3(112, 8, 0));
		Place(H.Cup, H.LeftHand.transform.position);
		Assert.Same(H.LeftHand.transform, H.Cup.transform.parent);
	}

	/// <summary>
	/// The floor spans x 105 to 125 at y 4.5, and a block stands at x 116. The toy car, set down at
	/// x 110 and told it is on the floor, drives with its loop sound and stops with both off
	/// between x 113.8 and 114.3, before the block. With the block gone, a tap stops it and it
	/// stays where it was.
	/// </summary>
	[Fact]
	public void H13_ToyCarSetOnTheFloorDrivesUntilItMeetsSomething_ATapStopsIt()
	{
		ToyCar toy = null;
		BoxCollider2D floor = null;
		GameObject block = null;
		Open(() =>
		{
			toy = Prop<ToyCar>("ToyCar", 109, 3.5f);
			toy.layer = LayerMask.GetMask("Default");
			floor = Add<BoxCollider2D>("Floor");
			floor.gameObject.layer = LayerMask.NameToLayer("L_FREEZE");
			floor.transform.position = new Vector3(115, 4.5f, 0);
			floor.size = new Vector2(20, 0.4f);
			block = Add<BoxCollider2D>("Block").gameObject;
			block.transform.position = new Vector3(116, 4.6f, 0);
		});
		Place(toy, new Vector3(110, 5, 0));
		Assert.True(toy.GetComponent<PickController>().onFreezeLayer);
		// The floor trigger is sent by hand, since the toy car is only placed and no physics
		// contact is simulated.
		toy.SendMessage("OnTriggerStay2D", floor);
		EngineHost.RunSeconds(0.2f);
		Assert.True(toy.isMoving && Playing("police toy car loop"));
		EngineHost.RunSeconds(1f);
		Assert.False(toy.isMoving || Playing("police toy car loop"));
		Assert.InRange(toy.transform.position.x, 113.8f, 114.3f);

		block.SetActive(false);
		Place(toy, new Vector3(110, 5, 0));
		toy.SendMessage("OnTriggerStay2D", floor);
		EngineHost.RunSeconds(0.1f);
		TapWorld(toy.transform.position);
		float x = toy.transform.position.x;
		EngineHost.RunSeconds(0.3f);
		Assert.False(toy.isMoving);
		// Comparing the exact x 0.3 s after the tap shows the car stopped moving at the tap,
		// rather than slowing down.
		Assert.Equal(x, toy.transform.position.x);
	}

	/// <summary>
	/// While the wheel is pressed, Mouse X 2 for three frames turns it to -30 degrees. Mouse Y -1
	/// for two more frames takes it to -20, continuing from -30 instead of resetting. The ship
	/// wheel sound keeps playing through this and stops within 0.12 s of release. Separately, the
	/// carrier, dragged to x 121, ends inside its polygon, between x 113 and 116.
	/// </summary>
	[Fact]
	public void H13_ShipWheelTurnsWithTheMouse_TheCarrierStaysInItsArea()
	{
		ShipWheel wheel = null;
		Carrier carrier = null;
		Open(() =>
		{
			wheel = Button<ShipWheel>("ShipWheel", 120, 9);
			wheel.audio = Clip("ship wheel");
			carrier = Prop<Carrier>("Carrier", 110, 3.5f);
			carrier.points = new[] { Child("spot", null, true).transform };
			// The carrier's area is the rectangle from x 107 to 116 and y 3 to 8.
			carrier.polygonArray2 = new[] { new Vector2(107, 3), new Vector2(116, 3), new Vector2(116, 8), new Vector2(107, 8) };
		});
		Press(Screen(wheel.transform.position));
		EngineHost.SetAxis("Mouse X", 2);
		EngineHost.Step(3);
		// Signed maps 0 to 360 degree angles to -180 to 180, so 330 reads as -30.
		Assert.Equal(-30, Signed(wheel.transform.eulerAngles.z), 3);
		EngineHost.SetAxis("Mouse X", 0);
		EngineHost.SetAxis("Mouse Y", -1);
		EngineHost.Step(2);
		Assert.Equal(-20, Signed(wheel.transform.eulerAngles.z), 3);   // turned on from where it was
		Assert.True(Playing("ship wheel"));
		// the loop plays on from the first turn, not restarted each frame
		Assert.True(Object.FindObjectsOfType<AudioController>().Single(a => a.name == "eff_ship wheel").GetComponent<AudioSource>().time > 0.07f);
		EngineHost.SetAxis("Mouse Y", 0);
		Release(Screen(wheel.transform.position));
		EngineHost.RunSeconds(0.12f);
		Assert.False(Playing("ship wheel"));

		Hold(carrier, new Vector3(113, 5, 0));
		To(carrier, new Vector3(121, 5, 0));
		Drop();
		Assert.InRange(carrier.transform.position.x, 113, 116);
	}

	// ---------- H14 games ----------

	static Cannon MakeCannon(out Collider2D target)
	{
		// The barrel is aimed and the shoot button fires. Both are buttons, so neither can be
		// dragged away.
		var cannon = Add<Cannon>("Cannon");
		cannon.cannonPc = Button<PickController>("Barrel", 109, 8);
		cannon.shootButtonPc = Button<PickController>("ShootButton", 109, 10);
		cannon.point = Child("Muzzle", cannon.cannonPc.transform, true).transform;
		// The muzzle sits one unit along the barrel's x axis, so at rest a shot leaves heading
		// right.
		cannon.point.localPosition = new Vector3(1, 0, 0);
		// The barrel's turn is limited to plus or minus 30 degrees.
		cannon.maxX = 30;
		cannon.minX = -30;
		cannon.colors = new[] { Color.red, Color.blue };
		cannon.ball = new GameObject("Ball");
		cannon.ball.AddComponent<SpriteRenderer>();
		// The ball prefab starts kinematic; a fired copy that is no longer kinematic shows that
		// the cannon launched it.
		cannon.ball.AddComponent<Rigidbody2D>().isKinematic = true;
		cannon.ball.AddComponent<CannonBall>().ps = Burst().GetComponent<ParticleSystem>();
		EngineHost.MakePrefab(cannon.ball);
		// The target is a plain collider at (121, 9). The ball reacts only when this collider is
		// the one it hits.
		target = Add<BoxCollider2D>("tinta");
		target.transform.position = new Vector3(121, 9, 0);
		return cannon;
	}

	/// <summary>
	/// Folds angles above 180 degrees into the negative range: 330 becomes -30, while 30 stays 30.
	/// </summary>
	static float Signed(float degrees) { return degrees > 180 ? degrees - 360 : degrees; }
	static CannonBall[] Balls() { return Object.FindObjectsOfType<CannonBall>(); }
	/// <summary>
	/// Only bursts still active in the hierarchy are counted, so bursts already switched off do not
	/// count.
	/// </summary>
	static int Bursts() { return Object.FindObjectsOfType<ParticleSystem>().Count(p => p.name == "Burst(Clone)" && p.gameObject.activeInHierarchy); }

	/// <summary>
	/// A shot launches one ball to the right with x speed between 10 and 15, no y speed and a
	/// colour from the cannon's list. Hitting the hat makes no burst, hitting the target makes one
	/// with the hit sound, and the ball is destroyed by 3 s.
	/// </summary>
	[Fact]
	public void H14_CannonBallHitsTheTarget()
	{
		Cannon cannon = null;
		Collider2D target = null;
		Open(() => cannon = MakeCannon(out target));
		TapWorld(cannon.shootButtonPc.transform.position);
		var ball = Balls().Single();
		var body = ball.GetComponent<Rigidbody2D>();
		Assert.False(body.isKinematic);
		Assert.InRange(body.velocity.x, 10, 15);
		Assert.Equal(0, body.velocity.y, 3);
		Assert.Contains(ball.GetComponent<SpriteRenderer>().color, cannon.colors);
		Assert.True(Playing("canon shoot ball"));

		ball.SendMessage("OnCollisionEnter2D", new Collision2D { collider = H.Hat.GetComponent<BoxCollider2D>() });
		Assert.Equal(0, Bursts());
		ball.SendMessage("OnCollisionEnter2D", new Collision2D { collider = target });
		Assert.Equal(1, Bursts());
		Assert.True(Playing("hit target with canon ball"));
		EngineHost.RunSeconds(3f);
		Assert.True(ball == null);
	}

	/// <summary>
	/// Mouse X 4 for three frames drives the barrel past -30 degrees, and it stays clamped at -30.
	/// Mouse X -8 for two frames swings it to +30. Two quick taps then fire a single ball leaving
	/// at 30 degrees. After 4.5 s, one more tap still leaves exactly one ball alive.
	/// </summary>
	[Fact]
	public void H14_CannonAimsWithinItsRange_AndShootsOneVolleyAtATime()
	{
		Cannon cannon = null;
		Collider2D target = null;
		Open(() => cannon = MakeCannon(out target));
		var barrel = cannon.cannonPc.transform;
		Press(Screen(barrel.position));
		EngineHost.SetAxis("Mouse X", 4);
		EngineHost.Step(3);
		Assert.Equal(-30, Signed(barrel.eulerAngles.z), 3);
		EngineHost.SetAxis("Mouse X", -8);
		EngineHost.Step(2);
		Assert.Equal(30, Signed(barrel.eulerAngles.z), 3);
		EngineHost.SetAxis("Mouse X", 0);
		Release(Screen(barrel.position));

		TapWorld(cannon.shootButtonPc.transform.position);
		TapWorld(cannon.shootButtonPc.transform.position);
		var ball = Balls().Single().GetComponent<Rigidbody2D>();
		// The launch angle is taken from the velocity as atan2(vy, vx) in degrees, so a shot from
		// the barrel at +30 reads 30.
		Assert.Equal(30, Math.Atan2(ball.velocity.y, ball.velocity.x) * 180 / Math.PI, 3);
		EngineHost.RunSeconds(4.5f);
		TapWorld(cannon.shootButtonPc.transform.position);
		Assert.Single(Balls());
	}

	static Head Frog(float x, Sprite[] faces)
	{
		// A whack target at height 9 whose face sprite swaps among the faces given. The test reads
		// child 1 as the popped mark and child 2 as the hit mark.
		var frog = Add<Head>("Frog");
		frog.transform.position = new Vector3(x, 9, 0);
		frog.headSpr = faces;
		Add<SpriteRenderer>("face", frog.transform).sprite = faces[0];
		Child("box", frog.transform, true);
		Child("hitStar", frog.transform);
		// The HammerWCM slot at the frog's origin is what the hammer hovers to hit it.
		MakeSlot("frogSlot", frog.transform, Vector3.zero, TagName.HammerWCM);
		Add<ParticleSystem>("splash", frog.transform);
		frog.gameObject.AddComponent<Animator>();
		return frog;
	}

	/// <summary>
	/// Holding the hammer anywhere for 0.4 s pops a frog: it shows faces[2] with child 1 active.
	/// When hit, the frog sets wasHit and shows child 2, while the hammer sprite hides and canPlay
	/// goes false. By 0.5 s it is in Hit with particles playing, by 1.5 s it has reset, and by 2.5
	/// s play resumes. After the hammer is dropped, play stops within 0.4 s and every frog shows
	/// faces[0].
	/// </summary>
	[Fact]
	public void H14_WhackAFrog_FrogsPopWhileTheHammerIsHeld_AndAHitOneIsKnockedDown()
	{
		Hammer hammer = null;
		WacTheMole game = null;
		var faces = new[] { Square(), Square(), Square() };
		Open(() =>
		{
			game = Add<WacTheMole>("FrogGame");
			// The two frogs stand at x 116 and 119. The frog at 116 is the one hit below.
			game.head = new[] { Frog(116, faces), Frog(119, faces) };
			hammer = Prop<Hammer>("Hammer", 109, 3.5f, TagName.HammerWCM);
			hammer.wtm = game;
			game.hammer = hammer.GetComponent<PickController>();
		});
		var frog = game.head[0];
		Assert.False(frog.transform.GetChild(1).gameObject.activeSelf);
		Hold(hammer, Away, 0.4f);
		Assert.Contains(game.head, f => Sprite(f).sprite == faces[2] && f.transform.GetChild(1).gameObject.activeSelf);

		To(hammer, frog.transform.position);
		Assert.True(frog.wasHit && frog.transform.GetChild(2).gameObject.activeSelf);
		Assert.False(Sprite(hammer).gameObject.activeSelf || game.canPlay);
		EngineHost.RunSeconds(0.5f);
		Assert.True(InState(frog, "Hit") && frog.GetComponentInChildren<ParticleSystem>().isPlaying);
		EngineHost.RunSeconds(1f);
		Assert.True(Sprite(hammer).gameObject.activeSelf);
		Assert.False(frog.wasHit || frog.transform.GetChild(2).gameObject.activeSelf);
		EngineHost.RunSeconds(1f);
		Assert.True(game.canPlay);

		Drop();
		EngineHost.RunSeconds(0.4f);
		Assert.False(game.canPlay);
		Assert.All(game.head, f => Assert.Same(faces[0], Sprite(f).sprite));
	}

	/// <summary>
	/// Held over the machine, the hammer shows the hit mark and hides its own sprite. By 0.5 s the
	/// machine is in Hit, and by 1.5 s the mark is gone and the hammer is visible again. Play then
	/// hides the slot, lights between 2 and 9 of the 10 lights as an unbroken run from the first,
	/// and by 5.2 s all lights are off and the slot is back.
	/// </summary>
	[Fact]
	public void H14_StrengthHammerHitsTheMachine_WhichLightsItsScaleAndGoesDark()
	{
		BigHammer hammer = null;
		HammerGame machine = null;
		Open(() =>
		{
			machine = Add<HammerGame>("StrengthMachine");
			machine.transform.position = new Vector3(119, 9, 0);
			// Ten light children, indexes 0 to 9, all starting inactive.
			machine.go = Enumerable.Range(0, 10).Select(i => Child("light" + i, machine.transform)).ToArray();
			machine.cont = MakeSlot("machineSlot", machine.transform, Vector3.zero, TagName.HammerHG).gameObject;
			// The mark is created after the ten lights and the slot, which is why the test reads
			// it as child 11.
			Child("hitMark", machine.transform);
			machine.gameObject.AddComponent<Animator>();
			hammer = Prop<BigHammer>("BigHammer", 109, 3.5f, TagName.HammerHG);
		});
		var mark = machine.transform.GetChild(11).gameObject;
		Hold(hammer, machine.transform.position);
		Assert.True(mark.activeSelf);
		Assert.False(Sprite(hammer).gameObject.activeSelf);
		EngineHost.RunSeconds(0.5f);
		Assert.True(InState(machine, "Hit"));
		EngineHost.RunSeconds(1f);
		Assert.False(mark.activeSelf);
		Assert.True(Sprite(hammer).gameObject.activeSelf);
		To(hammer, Away);
		Drop();

		machine.Play();
		Assert.False(machine.cont.activeSelf);
		EngineHost.RunSeconds(1.2f);
		int lit = machine.go.Count(g => g.activeSelf);
		Assert.InRange(lit, 2, 9);
		// The lit count n must be exactly the first n lights. A gap in the run, or a light out of
		// order, fails this check.
		Assert.True(machine.go.Take(lit).All(g => g.activeSelf));
		EngineHost.RunSeconds(4f);
		Assert.True(machine.go.All(g => !g.activeSelf) && machine.cont.activeSelf);
	}
}
