/*
 * Drives the menus with typed commands such as "mouse x y", "press Key" and "click path" through
 * Run, then checks camera positions, Commands.Mode, Commands.Status, PlayerPrefs and the audio
 * mixer. Each test either builds a small scene with Load or starts the real game with Start or
 * Scenes.Play. The tests rely on three camera places: the date view at (0, 18), the pause menu at
 * (40, 0) and the about page at (40, 20). The engine's state is static, so the base constructor
 * calls Engine.Reset before every test.
 */
using System;
using System.Linq;
using TMPro;
using UnityEngine;
using Xunit;

/// <summary>
/// Pointing and clicking, the start, and the date and pause menus, driven by typed commands.
/// </summary>
public class MenuTests : Play
{
	/// <summary>
	/// Joins the text of every digit in the controller's numbs list, so today reads as yyyyMMdd.
	/// </summary>
	static string Date => string.Concat(Get<ReDater>("DateController").numbs.Select(n => n.text));

	/// <summary>
	/// d0 is the leftmost digit: two ups on it turn a year starting with 2 into a status date
	/// starting with 4.
	/// </summary>
	static TextMeshPro Digit(int i) => Get<TextMeshPro>("DateController/d" + i);

	[Fact]
	public void PointingLightsButtonsAndAClickReachesEveryInteractive()
	{
		AudioSource radio = null;
		Load(() =>
		{
			// Button a sits at x 0 and button b at x 3, one pointer step apart.
			Scenes.Button(Scenes.Make("a", null, 0, 0), "a");
			Scenes.Button(Scenes.Make("b", null, 3, 0), "b");
			var both = Scenes.Make("both", null, -3, 0);
			// Tagged delede; the last assertion expects a click to remove the object.
			both.tag = "delede";
			Scenes.Box(both, 1, 1);
			radio = both.AddComponent<AudioSource>();
			var mute = both.AddComponent<MuteUnmuteSound>();
			mute.MuteState = true;
			mute.Source = radio;
			var volume = both.AddComponent<ChangeVolume>();
			volume.aud = radio;
			volume.volum = 0.3f;
		});
		// The asserts read mode 1 as the pointer resting on a button and mode 0 as resting on
		// nothing. Only the button under the pointer is lit.
		Run("mouse 0 0");
		Assert.Equal(1, Commands.Mode());
		Assert.True(Lit("a"));
		Run("mouse 3 0");
		Assert.True(Lit("b"));
		Assert.False(Lit("a"));
		Run("mouse 6 3");
		Assert.Equal(0, Commands.Mode());
		Assert.False(Lit("b"));
		// One click reaches all three components on the object: the mute, the volume set to 0.3
		// and the removal.
		Run("click both");
		Assert.True(radio.mute);
		Assert.Equal(0.3f, radio.volume);
		Assert.Null(GameObject.Find("both"));
	}

	[Fact]
	public void ClicksWaitForTheCursorAndPassOverIgnoredObjects()
	{
		AudioSource radio = null;
		Load(() =>
		{
			var mute = Scenes.Make("mute", null, 0, 0);
			Scenes.Box(mute, 1, 1);
			var button = mute.AddComponent<MuteUnmuteSound>();
			button.MuteState = true;
			button.Source = radio = mute.AddComponent<AudioSource>();
			// Tagged ignore, so pointing at it later leaves the mode at 0, as over empty space.
			Scenes.Box(Scenes.Make("ignored", null, 3, 0), 1, 1).gameObject.tag = "ignore";
		});
		// With the cursor off, the click is not delivered and the mode reads 3.
		Ray.SetCursor(false);
		Run("click mute");
		Assert.Equal(3, Commands.Mode());
		Assert.False(radio.mute);
		Ray.SetCursor(true);
		// This first press after turning the cursor on does nothing; the mute toggles only on a
		// press that follows a release.
		Run("press Mouse0");
		Assert.False(radio.mute);
		Run("release Mouse0", "press Mouse0");
		Assert.True(radio.mute);
		Run("mouse 3 0");
		Assert.Equal(0, Commands.Mode());
	}

	[Fact]
	public void TabSwapsTheDateViewOnlyWhileTheCursorIsOnAndTheGameRuns()
	{
		Load(() => { });
		Run("press Tab");
		// Tab moves the camera up to the date view at y 18, where Load placed DateController, and
		// a second Tab brings it back.
		Assert.Equal((0f, 18f, -10f), Cam);
		Run("press Tab");
		Assert.Equal((0f, 0f, -10f), Cam);
		// Tab is ignored while the cursor is off, and again while paused, when the camera stays on
		// the menu placed at x 40.
		Ray.SetCursor(false);
		Run("press Tab");
		Assert.Equal((0f, 0f, -10f), Cam);
		Ray.SetCursor(true);
		Ray.MainMenu = Scenes.Make("menu", null, 40, 0).transform;
		Ray.Pauser();
		Run("press Tab");
		Assert.Equal((40f, 0f, -10f), Cam);
	}

	[Fact]
	public void ANewPlayerTravelsChangesSettingsAndExits()
	{
		// Runs from the game's real start: the intro scene first, then today after 2.4 seconds.
		Scenes.Play();
		Assert.Contains("scene intro", Commands.Status());
		Run("wait 2.4");
		// The status joins scene, camera, cursor and mode, run state and date, separated by bars.
		Assert.Contains("scene today | camera 0 0 | cursor on mode 0 | playing | date " + DateTime.Now.ToString("yyyyMMdd"), Commands.Status());
		Run("press Tab");
		Assert.Contains("camera 0 18", Commands.Status());
		Run("press Tab");
		Assert.Contains("camera 0 0", Commands.Status());
		var before = Commands.Status();
		// A misspelled command makes Commands.Run return false and changes nothing. It bypasses
		// Run, which would fail the test on false.
		Assert.False(Commands.Run("clik DateController"));
		Assert.Equal(before, Commands.Status());
		// Two ups on d0 give a date starting with 4. Clicking the controller then travels to
		// memoryloss.
		Run("press Tab", "click DateController/d0/up", "click DateController/d0/up");
		Assert.Contains("date 4", Commands.Status());
		Run("click DateController");
		Assert.Contains("scene memoryloss | camera 0 0", Commands.Status());
		Run("press Escape");
		Assert.Contains("camera 40 0 | cursor on mode 0 | paused", Commands.Status());
		// Toggling fullscreen and then choosing the second resolution leaves a windowed 1280x1024
		// screen.
		Run("click MainMenu/fullscreen", "click MainMenu/res2");
		Assert.Contains("screen 1280x1024 windowed", Commands.Status());
		Run("press Escape");
		Assert.Contains("camera 0 0 | cursor on mode 0 | playing", Commands.Status());
		// Escape reopens the menu so its exit button can be clicked; Application.hasQuit records
		// the quit.
		Run("press Escape", "click MainMenu/exit");
		Assert.True(Application.hasQuit);
	}

	[Fact]
	public void ArrowsStepTheirDigitAndWrap()
	{
		Start();
		Assert.Equal(DateTime.Now.ToString("yyyyMMdd"), Date);
		Run("press Tab");
		// Set to 9 directly to test the top of the range: up wraps 9 to 0 and down wraps 0 back to
		// 9.
		Digit(7).text = "9";
		Run("click DateController/d7/up");
		Assert.Equal("0", Digit(7).text);
		Run("click DateController/d7/down");
		Assert.Equal("9", Digit(7).text);
		Run("click DateController/d7/down");
		Assert.Equal("8", Digit(7).text);
	}

	[Theory]
	[InlineData("20211101", "today")]
	[InlineData("20461102", "memoryloss")]
	[InlineData("19840215", "argue")]
	public void TheDateControllerTravelsToItsDate(string date, string scene)
	{
		Start();
		var dater = Get<ReDater>("DateController");
		// Writes the date one character per digit, starting at d0.
		for (int i = 0; i < 8; i++)
			Digit(i).text = date[i].ToString();
		var cursor = Ray.Cursor.GetComponent<CursorChanger>();
		// Tab comes first because the controller is clicked from the date view.
		Run("press Tab", "click DateController");
		Assert.Equal(scene, Scene);
		// Travelling clears the cursor's first sprite.
		Assert.Null(cursor.Curs1.sprite);
		// The same ReDater instance survives the scene change and still shows the date that was
		// entered.
		Assert.Same(dater, Get<ReDater>("DateController"));
		Assert.Equal(date, Date);
	}

	[Fact]
	public void TheIntroHoldsUntilTodayIsLoadedThenHandsTheCursorOver()
	{
		Scenes.Play();
		// At 0.06 s the intro timeline is held at speed 0, with its loading text shown, while
		// today loads.
		Engine.Wait(0.06f);
		var intro = GameObject.Find("Intro");
		var timeline = intro.GetComponent<Animator>();
		Assert.Equal(0, timeline.speed);
		Assert.True(intro.GetComponent<BlueScreen>().Loading_Text.enabled);
		// Escape only sets the skip flag. The timeline resumes at speed 1 once today is the active
		// scene.
		Run("press Escape");
		Assert.True(timeline.GetBool("skip"));
		Engine.Wait(0.2f);
		Assert.Equal("today", Scene);
		Assert.Equal(1, timeline.speed);
		// The cursor stays off until the Intro object is gone, about two seconds later.
		Assert.False(Ray.cursor);
		Engine.Wait(2);
		Assert.Null(GameObject.Find("Intro"));
		Assert.True(Ray.cursor);
	}

	[Fact]
	public void LoadingAheadHasItsOwnMapOfDates()
	{
		Start();
		var dater = Get<ReDater>("DateController");
		for (int i = 0; i < 8; i++)
			Digit(i).text = "19840207"[i].ToString();
		// For 19840207, LoadSceneAsync brings up relise one frame later. Only EnableAsyncScene
		// moves on to demonstrate_vers_end, so switching ahead takes these two calls.
		dater.Click();
		dater.LoadSceneAsync();
		Engine.Frame(Scenes.Step);
		Assert.Equal("relise", Scene);
		dater.EnableAsyncScene();
		Engine.Wait(0.2f);
		Assert.Equal("demonstrate_vers_end", Scene);
	}

	[Fact]
	public void EscapePausesAndRestoresAndTheResumeButtonDoesTheSame()
	{
		Start();
		// The cursor is turned off first to show that pausing forces it on and unpausing restores
		// the off state.
		Ray.SetCursor(false);
		Run("press Escape");
		Assert.True(Ray.pause);
		Assert.Equal((40f, 0f, -10f), Cam);
		Assert.True(Ray.cursor);
		// Pausing stops time and all audio through Time.timeScale and AudioListener.pause.
		Assert.Equal(0, Time.timeScale);
		Assert.True(AudioListener.pause);
		// (40, 3.5) lies over a menu button, so the mode reads 1.
		Run("mouse 40 3.5");
		Assert.Equal(1, Commands.Mode());
		Run("press Escape");
		Assert.False(Ray.pause);
		Assert.Equal((0f, 0f, -10f), Cam);
		Assert.False(Ray.cursor);
		// The mode is back to 3 because the cursor is off again.
		Assert.Equal(3, Commands.Mode());
		Assert.Equal(1, Time.timeScale);
		Assert.False(AudioListener.pause);
		Ray.SetCursor(true);
		// The resume button unpauses exactly as a second Escape does.
		Run("press Escape", "click MainMenu/resume");
		Assert.False(Ray.pause);
		Assert.Equal((0f, 0f, -10f), Cam);
	}

	[Fact]
	public void DraggingTheKnobSetsTheVolumeAndSavesIt()
	{
		Start();
		var knob = GameObject.Find("MainMenu/volume").transform;
		// The asserted values here and below agree with a volume in dB of ((x - 36) / 8)^0.4 * 100
		// - 80. The default knob x is 36 + 0.8^2.5 * 8 ≈ 40.58, which gives 0 dB.
		Assert.Equal(36 + MathF.Pow(0.8f, 2.5f) * 8, knob.position.x, 3);
		// Grabs the knob at its default x 40.58 and drags it to x 40. The pointer's y does not
		// move the knob.
		Run("press Escape", "mouse 40.58 2", "press Mouse0", "mouse 40 3.5");
		Assert.Equal(40, knob.position.x, 3);
		// During the drag, the resume button under the pointer at (40, 3.5) stays unlit.
		Assert.False(Lit("MainMenu/resume"));
		Run("release Mouse0");
		Scenes.Mixer.GetFloat("Volume", out var volume);
		// For x 40 the fraction is 0.5, and 0.5^0.4 ≈ 0.758, so the volume is 75.8 - 80 ≈ -4.2 dB.
		// The knob's place is saved under SliderPos.
		Assert.Equal(-4.2f, volume, 1);
		Assert.Equal(40, PlayerPrefs.GetFloat("SliderPos"), 3);
	}

	[Fact]
	public void TheSettingsWorkInTheSceneThatOpensThem()
	{
		Load(Scenes.Menu);
		// The camera is placed on the menu by hand, where pausing would put it.
		Camera.main.transform.position = new Vector3(40, 0, -10);
		Run("mouse 40.58 2", "press Mouse0", "mouse 40 2", "release Mouse0");
		Scenes.Mixer.GetFloat("Volume", out var volume);
		Assert.Equal(-4.2f, volume, 1);
		// Dragging the about knob from 23 to 16 stops it at its lower end, which leaves the text
		// at 28, as in the about test below.
		Run("click MainMenu/about", "mouse 45 23", "press Mouse0", "mouse 45 16", "release Mouse0");
		Assert.Equal(28, GameObject.Find("MainMenu/about page/text").transform.position.y, 3);
	}

	[Fact]
	public void ASavedKnobPlaceSetsTheVolumeAtStart()
	{
		// x 38 gives a fraction of 0.25, so the mixer should start at 0.25^0.4 * 100 - 80 ≈ -22.6
		// dB.
		PlayerPrefs.SetFloat("SliderPos", 38);
		Start();
		Assert.Equal(38, GameObject.Find("MainMenu/volume").transform.position.x, 3);
		Scenes.Mixer.GetFloat("Volume", out var volume);
		Assert.Equal(MathF.Pow(0.25f, 0.4f) * 100 - 80, volume, 3);
	}

	[Fact]
	public void TheCheckboxFlipsFullscreenAndItsTick()
	{
		// Set before Start so the checkbox begins without a sprite.
		Screen.fullScreen = false;
		Start();
		var box = Get<SpriteRenderer>("MainMenu/fullscreen");
		var tick = Get<SpriteRenderer>("MainMenu/fullscreen/tick");
		Assert.Null(box.sprite);
		Run("press Escape", "click MainMenu/fullscreen");
		Assert.True(Screen.fullScreen);
		Assert.Equal("tick", box.sprite.name);
		// When on, the box and its tick share the one tick sprite; turning it off clears the tick.
		Assert.Same(box.sprite, tick.sprite);
		Run("click MainMenu/fullscreen");
		Assert.False(Screen.fullScreen);
		Assert.Null(tick.sprite);
	}

	[Fact]
	public void ResolutionButtonsSetTheScreenAndRefitTheCamera()
	{
		Start();
		// Choosing res2 also rewrites res1 and the resolution label to the chosen size.
		Assert.Equal("1920x1080", Get<TextMeshPro>("MainMenu/res1").text);
		Assert.Equal("1280x1024", Get<TextMeshPro>("MainMenu/res2").text);
		Screen.fullScreen = false;
		Run("press Escape", "click MainMenu/res2");
		Assert.Equal((1280, 1024, false), (Screen.width, Screen.height, Screen.fullScreen));
		Assert.Equal("1280x1024", Get<TextMeshPro>("MainMenu/res1").text);
		Assert.Equal("1280x1024", Get<TextMeshPro>("MainMenu/resolution").text);
		// The camera keeps a half-width of eight world units: 8 * 1024 / 1280 = 6.4, and the later
		// 4.5 matches 8 * 1080 / 1920.
		Assert.Equal(6.4f, Camera.main.orthographicSize, 3);
		Run("click MainMenu/res1");
		Assert.Equal(4.5f, Camera.main.orthographicSize, 3);
	}

	/// <summary>
	/// The game started into a today that holds one dialogue tail at y 2.
	/// </summary>
	static Transform StartWithATail()
	{
		Scenes.Play();
		// Replaces today's build with the camera rig and one TailsScr object at (1, 2).
		Engine.AddScene("today", () =>
		{
			Scenes.Rig();
			Scenes.Make("tail", null, 1, 2).AddComponent<TailsScr>();
		});
		// 2.4 s covers the intro, as in Start.
		Engine.Wait(2.4f);
		return GameObject.Find("tail").transform;
	}

	[Fact]
	public void TheTailsCheckboxMovesRegisteredTailsAndSavesTheSetting()
	{
		var tail = StartWithATail();
		var box = Get<SpriteRenderer>("MainMenu/DialogController");
		Assert.Equal(2, tail.position.y);
		Assert.NotNull(box.sprite);
		// Unticking moves the tail to y 1000 and saves 0 under Tails. Ticking puts it back at 2
		// and saves 1.
		Run("press Escape", "click MainMenu/DialogController");
		Assert.Equal(1000, tail.position.y);
		Assert.Equal(0, PlayerPrefs.GetInt("Tails"));
		Assert.Null(box.sprite);
		Run("click MainMenu/DialogController");
		Assert.Equal(2, tail.position.y);
		Assert.Equal(1, PlayerPrefs.GetInt("Tails"));
		// The second run starts with Tails saved as 0, so the tail begins at y 1000 and the box
		// begins unticked.
		Engine.Reset();
		PlayerPrefs.SetInt("Tails", 0);
		Assert.Equal(1000, StartWithATail().position.y);
		Assert.Null(Get<SpriteRenderer>("MainMenu/DialogController").sprite);
	}

	[Fact]
	public void TheAboutPageScrollsItsTextUntilClosed()
	{
		Start();
		var text = GameObject.Find("MainMenu/about page/text").transform;
		var knob = GameObject.Find("MainMenu/about page/knob").transform;
		// The about page puts the camera at (40, 20). Its knob starts at 23 and its text at 22.
		Run("press Escape", "click MainMenu/about");
		Assert.Equal((40f, 20f, -10f), Cam);
		Assert.Equal(23, knob.position.y);
		Assert.Equal(22, text.position.y, 3);
		// One wheel step down raises the text by 0.5.
		Run("wheel -1");
		Assert.Equal(22.5f, text.position.y, 3);
		// The knob is grabbed where the wheel left it, at 22.5, and dragged to 16; it stops at 17.
		// The knob's travel of 6 units, from 23 to 17, moves the text 6 units, from 22 to 28.
		Run("mouse 45 22.5", "press Mouse0", "mouse 45 16");
		Assert.Equal(17, knob.position.y);
		Assert.Equal(28, text.position.y, 3);
		// After back the page is closed, so the wheel leaves the text at 28.
		Run("release Mouse0", "click MainMenu/about page/back", "wheel 1");
		Assert.Equal((40f, 0f, -10f), Cam);
		Assert.Equal(28, text.position.y, 3);
		// After reopening the page and pressing Escape, the text reads 22 again, its opening
		// place.
		Run("click MainMenu/about", "press Escape", "wheel -1");
		Assert.Equal(22, text.position.y, 3);
	}
}
