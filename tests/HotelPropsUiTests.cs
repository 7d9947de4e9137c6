/*
 * Drives the hotel's cross-promotion flow end to end: a local backend serves a games list, the
 * main canvas turns it into icons, and tapping an icon raises a math gate that lets only the right
 * sum open that game's store link through the engine host. The other tests step the simulated
 * engine by frames or seconds to check small scene helpers: a sliding popup, tilt-driven parallax
 * layers, a delayed visibility callback, a two-frame flickering arrow, eased movement and hiding a
 * character that is out of view. OpenMenu fills canvas and moreGames, so the promo helpers work
 * only after it has run. Each backend is stopped in a finally block so it stops even when an
 * assertion fails.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Zalmera;
using static HotelExample;

public class HotelPropsUiTests : HotelPropsTest
{
	// ---------- H15 cross-promotion and parental gate ----------

	UICanvasMainScene canvas;
	UIButtonCrossPromoInGame moreGames;

	// The main canvas kept over the hotel's menu, with its banner, promo screen and parental gate; the games list comes
	// from the backend at url. It is initialized before the first frame, when the menu loads.
	void OpenMenu(string url)
	{
		// The first callback builds the menu content and the second initializes the canvas.
		// Step(10) then advances ten frames before any assertion reads the canvas.
		Open(() =>
		{
			canvas = BuildMainCanvas(url);
			moreGames = Current.MoreGames;
		}, Zalmera.Scene.Type.MainMenu, () => UICanvasMainScene.Instance.Initialize());
		EngineHost.Step(10);
	}

	/// <summary>
	/// Passing true includes inactive children, so icons are found even while the promo screen is
	/// still hidden.
	/// </summary>
	UIIconCrossPromo[] Icons() { return canvas.screenCrossPromo.bottomContent.GetComponentsInChildren<UIIconCrossPromo>(true); }
	UIMathBoard Board { get { return canvas.screenParentalControl.mathBoard; } }

	// The answer button showing the board's sum, which must be the one marked right.
	UITextButton RightAnswer()
	{
		// For a question such as "3 + 4 = ?", removing " = ?" leaves "3 + 4". Splitting on '+'
		// gives "3 " and " 4", and int.Parse accepts the surrounding spaces, so the sum is 7.
		var sum = Board.txtQuestion.text.Replace(" = ?", "").Split('+').Sum(int.Parse);
		// Single throws unless exactly one button shows the sum, and Assert.Same checks that the
		// shown sum and the isCorrect flag mark the same button.
		var right = Board.txtBtnAnswers.Single(b => b.txt.text == sum.ToString());
		Assert.Same(right, Board.txtBtnAnswers.Single(b => b.isCorrect));
		return right;
	}

	void ShowPromo()
	{
		// The click is invoked directly with no event data, and one frame is stepped before the
		// caller inspects the screen.
		moreGames.OnPointerClick(null);
		EngineHost.Step();
	}

	void Choose(UIIconCrossPromo icon)
	{
		icon.OnPointerClick(null);
		EngineHost.Step();
	}

	[Fact]
	public void H15_GamesFromTheBackendShowAsIcons_TheRightAnswerOpensTheChosenGamesStoreLink()
	{
		// The test reads the server's address from Url rather than assuming a port.
		var backend = new CrossPromoBackend.CrossPromoServer(port: 0, gamesFile: null);
		backend.Start();
		try
		{
			OpenMenu(backend.Url);
			Assert.True(canvas.popUpBanner.gameObject.activeSelf);
			TapWorld(H.Door.transform.position);
			H.Buttons[MenuButton.ButtonType.GoHome].OnPointerClick(null);
			EngineHost.Step(5);
			Assert.True(canvas.popUpBanner.gameObject.activeSelf);   // shown again after a visit to the Hallway
			var games = Singleton<ParseManager>.instance.GetGamesList;
			// The icons are named in order, so icons[1] below matches games[1].
			Assert.Equal(3, games.Count);
			var icons = Icons();
			Assert.Equal(new[] { "CrossPromoGame_0", "CrossPromoGame_1", "CrossPromoGame_2" }, icons.Select(i => i.name));

			ShowPromo();
			// Showing the promo also sets the input flag that disables hotel input while the
			// screen is up.
			Assert.True(canvas.screenCrossPromo.gameObject.activeSelf && H.Input.DisableForCrossPromo);
			Assert.Equal(games.Select(g => g.name), icons.Select(i => i.txtName.text));
			Assert.True(icons.All(i => i.Visibility));
			Choose(icons[1]);
			Assert.True(Board.gameObject.activeInHierarchy);
			RightAnswer().OnPointerClick(null);
			// Exactly one link is opened, the chosen game's, and a correct answer closes the gate.
			Assert.Equal(new[] { games[1].link }, EngineHost.OpenedUrls);
			Assert.False(canvas.screenParentalControl.gameObject.activeSelf);
		}
		finally
		{
			backend.Stop();
		}
	}

	[Fact]
	public void H15_AWrongAnswerOpensNothing_AndDrawsANewSum()
	{
		var backend = new CrossPromoBackend.CrossPromoServer(port: 0, gamesFile: null);
		backend.Start();
		try
		{
			OpenMenu(backend.Url);
			ShowPromo();
			Choose(Icons()[0]);
			Assert.False(Board.txtTryAgain.enabled);
			// Each wrong answer keeps the gate open, shows the try-again text and opens nothing.
			// RightAnswer is called without clicking, only to check that the next board's shown
			// sum still matches its correct button.
			for (int i = 0; i < 3; i++)
			{
				Board.txtBtnAnswers.First(b => !b.isCorrect).OnPointerClick(null);
				Assert.Empty(EngineHost.OpenedUrls);
				Assert.True(Board.txtTryAgain.enabled && canvas.screenParentalControl.gameObject.activeSelf);
				RightAnswer();
			}
			RightAnswer().OnPointerClick(null);
			Assert.Equal(new[] { Singleton<ParseManager>.instance.GetGamesList[0].link }, EngineHost.OpenedUrls);
		}
		finally
		{
			backend.Stop();
		}
	}

	[Fact]
	public void H15_TheBoardsRandomizerDrawsEachValueAlike_RepeatsARangeOfOne_AndNormalizesUnderACommaLocale()
	{
		// Index 0 is skipped. Spreading 8000 draws over 1 to 8 expects 1000 per value, and 850 to
		// 1150 allows for sampling spread.
		var counts = new int[9];
		var rnd = new Randomizer(1, 8);
		for (int i = 0; i < 8000; i++)
			counts[rnd.getRandom(true)]++;
		Assert.All(counts.Skip(1), n => Assert.InRange(n, 850, 1150));
		var one = new Randomizer(4, 4);
		// A range of one value must still return twice. Wait(2000) turns a hang into a failed
		// assertion instead of a stuck test.
		Assert.True(System.Threading.Tasks.Task.Run(() => one.getSemi() + one.getSemi()).Wait(2000));
		var culture = System.Globalization.CultureInfo.CurrentCulture;
		// German formatting uses a comma as the decimal separator, yet normalizeFloat(2.5f, 2)
		// must still give 250. The finally block restores the culture for later tests.
		System.Globalization.CultureInfo.CurrentCulture = new System.Globalization.CultureInfo("de-DE");
		try { Assert.Equal(250, Randomizer.normalizeFloat(2.5f, 2)); }
		finally { System.Globalization.CultureInfo.CurrentCulture = culture; }
	}

	[Fact]
	public void H15_WithTheBackendDownTheAlertShows_AndNoBannerOrIcons()
	{
		var backend = new CrossPromoBackend.CrossPromoServer(port: 0, gamesFile: null);
		backend.Start();
		// Stopping the server before OpenMenu leaves Url pointing at nothing.
		backend.Stop();
		OpenMenu(backend.Url);
		Assert.Equal("No Internet detected", EngineHost.OpenAlert.Title);
		Assert.False(canvas.popUpBanner.gameObject.activeSelf);
		Assert.Empty(Icons());
		EngineHost.PressAlertButton();
		Assert.Null(EngineHost.OpenAlert);
	}

	// ---------- H16 small helpers ----------

	[Fact]
	public void H16_PopupSlides_TiltShiftsLayers_VisibilityCallsBack_ArrowFlickers_MovementEases()
	{
		NotificationPopup popup = null;
		Paralex tilt = null;
		Visibiliti sign = null;
		SpriteRenderer arrow = null;
		// Two distinct sprites let Assert.Same tell the arrow's frames apart.
		var frames = new[] { Square(), Square() };
		Open(() =>
		{
			popup = UI("Notification", Current.Menu.transform, new Vector2(0.5f, 1), new Vector2(0, 100), new Vector2(400, 80)).gameObject.AddComponent<NotificationPopup>();
			tilt = Add<Paralex>("Parallax");
			tilt.layers = Enumerable.Range(0, 3).Select(i => Child("layer" + i, tilt.transform, true)).ToArray();
			sign = Add<Visibiliti>("Sign");
			arrow = Add<SpriteRenderer>("Arrow");
			arrow.sprite = frames[0];
			var flicker = arrow.gameObject.AddComponent<Arrow>();
			flicker.Sprite1 = frames[0];
			flicker.Sprite2 = frames[1];
		});
		Assert.Same(frames[0], arrow.sprite);
		// The arrow shows the second frame after 0.52 s and is back on the first after a further
		// 0.6 s.
		EngineHost.RunSeconds(0.52f);
		Assert.Same(frames[1], arrow.sprite);
		EngineHost.RunSeconds(0.6f);
		Assert.Same(frames[0], arrow.sprite);

		var rect = popup.GetComponent<RectTransform>();
		popup.Show();
		// The popup slides from y 100 to -5, so it lies between 40 and 60 at 0.26 s, arrives by
		// 0.52 s, and Hide returns it to its start within 0.52 s.
		EngineHost.RunSeconds(0.26f);
		Assert.InRange(rect.anchoredPosition.y, 40, 60);
		EngineHost.RunSeconds(0.26f);
		Assert.Equal(new Vector2(0, -5), rect.anchoredPosition);
		popup.Hide();
		EngineHost.RunSeconds(0.52f);
		Assert.Equal(new Vector2(0, 100), rect.anchoredPosition);

		// A tilt of 0.5 held for two seconds shifts the layers by 0, 0.2 and 0.4, growing with
		// layer index. A small opposite tilt then brings the deepest layer to -0.2.
		EngineHost.SetAcceleration(new Vector3(0.5f, 0, 0));
		EngineHost.RunSeconds(2f);
		Assert.Equal(new[] { 0f, 0.2f, 0.4f }, tilt.layers.Select(l => (float)Math.Round(l.transform.localPosition.x, 3)));
		EngineHost.SetAcceleration(new Vector3(-0.05f, 0, 0));
		EngineHost.RunSeconds(2f);
		Assert.Equal(-0.2f, tilt.layers[2].transform.localPosition.x, 3);

		var seen = new List<bool>();
		sign.OnVisibility += seen.Add;
		// Becoming invisible is not reported within 0.9 s. By the visible message the list holds
		// false, then true.
		sign.SendMessage("OnBecameInvisible");
		EngineHost.RunSeconds(0.9f);
		Assert.Empty(seen);
		EngineHost.RunSeconds(0.2f);
		sign.SendMessage("OnBecameVisible");
		Assert.Equal(new[] { false, true }, seen);
		Assert.True(sign.isVisible);

		var box = new GameObject("Box");
		box.transform.position = new Vector3(1, 2, 0);
		// Move(0.25) takes the box a quarter of the offset (4,0,0), from (1,2,0) to (2,2,0). Start
		// then begins a new move from there, so Move(1) ends at (2,0,0).
		var move = new Movement(new Vector3(4, 0, 0), box);
		move.Move(0.25f);
		Assert.Equal(new Vector3(2, 2, 0), box.transform.position);
		move.Rotate(30);
		Assert.Equal(30, box.transform.eulerAngles.z, 3);
		move.Start(new Vector3(0, -2, 0));
		move.Move(1);
		Assert.Equal(new Vector3(2, 0, 0), box.transform.position);
	}

	[Fact]
	public void H16_ACharacterOutOfViewForASecondIsHidden_ABriefLookAwayHidesNothing()
	{
		Visibiliti view = null;
		Open(() =>
		{
			view = Add<Visibiliti>("VisibilityCheck", Current.Character.transform);
			view.gameObject.AddComponent<SpriteRenderer>();
			Current.Character.visibilityObject = view;
		});
		// These are the renderers that are enabled at the start, and every one must be on again
		// whenever the character is back in view.
		var shown = H.Character.GetComponentsInChildren<Renderer>().Where(r => r.enabled).ToList();
		Assert.True(shown.Count > 3);
		// Half a second out of view hides nothing. After 1.1 s only the check's own renderer stays
		// enabled.
		view.SendMessage("OnBecameInvisible");
		EngineHost.RunSeconds(0.5f);
		view.SendMessage("OnBecameVisible");
		EngineHost.RunSeconds(1f);
		Assert.True(shown.All(r => r.enabled));

		view.SendMessage("OnBecameInvisible");
		EngineHost.RunSeconds(1.1f);
		Assert.Equal(new[] { view.GetComponent<Renderer>() }, H.Character.GetComponentsInChildren<Renderer>().Where(r => r.enabled));
		view.SendMessage("OnBecameVisible");
		Assert.True(shown.All(r => r.enabled));
	}
}
