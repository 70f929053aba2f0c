/*
 * Exercises the remembered days' scripts one at a time. Most tests build a small scene through
 * Load, wire component fields by hand, then advance the engine with Engine.Wait, Engine.Frame or
 * typed commands. They then check texts, sprites, audio sources, animator bools and the camera.
 * State machine behaviours are created with new and called directly with a null animator, and
 * Sides checks that each effect runs only on the side its enter flag selects. The dialogue tests
 * read fields that Dialogue fills in, so Dialogue must run first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>
/// The remembered days' scripts, called by the player loop, by clicks, and by the animator's
/// states and events as the host calls them.
/// </summary>
public class SceneTests : Play
{
	/// <summary>
	/// Filled in by Dialogue's build delegate. xUnit creates a new instance for each test, so these
	/// fields never carry over between tests.
	/// </summary>
	TextMeshPro text;
	AudioSource voice;
	AudioSource radio;
	SpriteRenderer tail;
	SpriteRenderer mouth;
	Animator hero;

	/// <summary>
	/// A character with a TextPrinter, the cursor off as while a dialogue runs.
	/// </summary>
	void Dialogue()
	{
		Load(() =>
		{
			var o = Scenes.Make("Hero", null, 0, 2);
			text = Scenes.Text(o, "");
			voice = o.AddComponent<AudioSource>();
			var printer = o.AddComponent<TextPrinter>();
			// One 0.06 s voice clip, which the printer plays as letters appear.
			printer.Sounds = new List<AudioClip> { Scenes.Clip("bla", 0.06f) };
			tail = Scenes.Make("tail", o.transform, 0, 3).AddComponent<SpriteRenderer>();
			// The tail starts hidden and is shown only while a line prints.
			tail.enabled = false;
			printer.DaialogTails = new List<SpriteRenderer> { tail };
			printer.mouth = mouth = Scenes.Make("mouth", o.transform, 0, 2).AddComponent<SpriteRenderer>();
			printer.mouth_pic = Scenes.Art("open");
			printer.anim = hero = o.AddComponent<Animator>();
			// A long song, already playing, for lines that set StopSound.
			printer.SoundToStop = radio = Scenes.Make("radio", null, 5, 0).AddComponent<AudioSource>();
			radio.clip = Scenes.Clip("song", 100);
			radio.Play();
		});
		// The cursor is off, as during a dialogue. The mode then reads 2 while a flag line waits
		// and 3 otherwise.
		Ray.SetCursor(false);
	}

	static void Say(string phrase, bool flag = false)
	{
		// Starts the line from OnStateExit, the side taken when enter is false. flag also sets
		// StopSound, so a flag line stops the radio.
		new AnimTextOn { CharackterName = "Hero", phrase = phrase, flag = flag, StopSound = flag }.OnStateExit(null, default, 0);
	}

	[Fact]
	public void ALinePrintsLetterByLetterWithVoiceMouthAndTailsThenClears()
	{
		Dialogue();
		// With enter set to true, the line starts from OnStateEnter instead.
		new AnimTextOn { CharackterName = "Hero", phrase = "Hi, yo", enter = true }.OnStateEnter(null, default, 0);
		// Nothing shows for the first 0.14 s. The first letter appears by 0.16 s, together with
		// the voice, the open mouth and the tail.
		Engine.Wait(0.14f);
		Assert.Equal("", text.text);
		Engine.Wait(0.02f);
		Assert.Equal("H", text.text);
		Assert.True(voice.isPlaying);
		Assert.Equal("open", mouth.sprite.name);
		Assert.True(tail.enabled);
		// By 0.58 s "Hi," is out; the space and the y follow within one 0.02 s step, at 0.60 s.
		Engine.Wait(0.42f);
		Assert.Equal("Hi,", text.text);
		Engine.Wait(0.02f);
		Assert.Equal("Hi, y", text.text);
		// The last letter stands at 2.66 s, and the line clears one step later, at 2.68 s, hiding
		// the tail.
		Engine.Wait(2.06f);
		Assert.Equal("Hi, yo", text.text);
		Engine.Wait(0.02f);
		Assert.Equal("", text.text);
		Assert.False(tail.enabled);
	}

	[Theory]
	[InlineData("a.b", "a.b", 0.56f)]
	[InlineData("#a.#b", "a.b", 0.24f)]
	[InlineData("a$b", "ab", 0.52f)]
	[InlineData("a@b", "a b", 0.2f)]
	public void MarksSetThePace(string phrase, string printed, float at)
	{
		Dialogue();
		Say(phrase);
		// Each case is checked one 0.02 s step before its time and at it. A plain line takes 0.56
		// s, # marks cut it to 0.24 s, a $ is dropped from the text, and an @ prints as a space.
		Engine.Wait(at - 0.02f);
		Assert.NotEqual(printed, text.text);
		Engine.Wait(0.02f);
		Assert.Equal(printed, text.text);
	}

	[Fact]
	public void AFlagLineStaysUntilAClickThatDoesNotCountWhilePaused()
	{
		Dialogue();
		Say("Go!", flag: true);
		// Three seconds on, a flag line is still shown and the radio has stopped. Mode 2 means the
		// line waits for a click.
		Engine.Wait(3);
		Assert.Equal("Go!", text.text);
		Assert.False(radio.isPlaying);
		Assert.Equal(2, Commands.Mode());
		Ray.MainMenu = Scenes.Make("menu", null, 40, 0).transform;
		// The press made while paused is ignored; the second Pauser call unpauses.
		Ray.Pauser();
		Run("press Mouse0");
		Assert.Equal("Go!", text.text);
		Ray.Pauser();
		// A fresh press after a release clears the line and sets flag on the animator. The mode
		// returns to 3 because the cursor is still off.
		Run("release Mouse0", "press Mouse0");
		Assert.Equal("", text.text);
		Assert.True(hero.GetBool("flag"));
		Assert.Equal(3, Commands.Mode());
	}

	[Fact]
	public void ASkippableLinePrintsAtOnceOnTheFirstClickAndClearsOnTheSecond()
	{
		Dialogue();
		// The leading % marks a skippable line and is not printed.
		Say("%Hello there");
		Engine.Wait(0.2f);
		// A press mid-line prints the rest at once. The line then holds until a second press that
		// follows a release.
		Run("press Mouse0");
		Engine.Wait(0.06f);
		Assert.Equal("Hello there", text.text);
		Assert.Equal(2, Commands.Mode());
		Engine.Wait(3);
		Assert.Equal("Hello there", text.text);
		Run("release Mouse0", "press Mouse0");
		Assert.Equal("", text.text);
		Assert.False(tail.enabled);
	}

	[Fact]
	public void ThePhoneRingsIsAnsweredAndSemenArrives()
	{
		GameObject phone = null;
		AudioSource bell = null;
		AudioSource knock = null;
		Animator house = null;
		SpriteRenderer door = null;
		BoxCollider2D box = null;
		Load(() =>
		{
			phone = Scenes.Make("phone", null, 0, 0);
			phone.AddComponent<SpriteRenderer>();
			// The phone's animator starts disabled, and the ring enables it.
			phone.AddComponent<Animator>().enabled = false;
			var o = Scenes.Make("waiter", null, 0, 0, -1);
			box = Scenes.Box(o, 1, 1);
			// The waiter's collider stays off until the ring, so the waiter cannot be clicked
			// earlier.
			box.enabled = false;
			var waiter = o.AddComponent<PhoneWaiter>();
			waiter.phone = phone;
			waiter.bell = bell = o.AddComponent<AudioSource>();
			bell.clip = Scenes.Clip("ring", 60);
			waiter.All = house = new GameObject("house").AddComponent<Animator>();
			// Set true so the test can see the arrival clear it.
			house.SetBool("dontReturnCursor", true);
			waiter.NewPos = Scenes.Make("hall", null, 20, 5).transform;
			waiter.door = door = Scenes.Make("door", null, 20, 5).AddComponent<SpriteRenderer>();
			door.enabled = false;
			waiter.doorSound = knock = door.gameObject.AddComponent<AudioSource>();
			knock.clip = Scenes.Clip("creak", 3);
			// An animation event at 1 s calls WaitForAriving, and the ring follows at about 40 s.
			o.AddComponent<Animator>().AddEvent(1, "WaitForAriving");
		});
		// The ring starts between 39.9 s and 40.1 s after load. It enables the click box, the bell
		// and the phone animation.
		Engine.Wait(39.9f);
		Assert.False(box.enabled);
		Assert.False(bell.isPlaying);
		Engine.Wait(0.2f);
		Assert.True(box.enabled);
		Assert.True(bell.isPlaying);
		Assert.True(phone.GetComponent<Animator>().enabled);
		// Answering turns all three off, hides the phone and sets phone_talk.
		Run("click waiter");
		Assert.False(box.enabled);
		Assert.False(bell.isPlaying);
		Assert.False(phone.GetComponent<Animator>().enabled);
		Assert.False(phone.GetComponent<SpriteRenderer>().enabled);
		Assert.True(house.GetBool("phone_talk"));
		Run("press Tab");
		// A second later the cursor is off, the camera's audio is at zero and the camera stands at
		// the hall, (20, 5).
		Engine.Wait(1);
		Assert.False(Ray.cursor);
		Assert.Equal(0, Camera.main.GetComponent<AudioSource>().volume);
		Assert.Equal((20f, 5f, -10f), Cam);
		// Another second shows the door, plays its creak and sets doorOpen. 1.5 s after that, the
		// arrival bool is set and dontReturnCursor is cleared.
		Engine.Wait(1);
		Assert.True(door.enabled);
		Assert.True(knock.isPlaying);
		Assert.True(house.GetBool("doorOpen"));
		Engine.Wait(1.5f);
		Assert.True(house.GetBool("Semen_ariving"));
		Assert.False(house.GetBool("dontReturnCursor"));
		// The camera's clock stops after the arrival, starting at most once in six seconds.
		Assert.True(Ticks(Camera.main.GetComponent<AudioSource>(), 6).Count <= 1);
		Ray.SetCursor(true);
		// With the cursor on again, Tab reaches the date view.
		Run("press Tab");
		Assert.Equal((0f, 18f, -10f), Cam);
	}

	[Fact]
	public void ClickedObjectsFireTriggersAndPlaySounds()
	{
		Animator house = null;
		AudioSource radio = null;
		AudioSource rustle = null;
		Collider2D[] lists = null;
		Load(() =>
		{
			house = new GameObject("house").AddComponent<Animator>();
			// Objects sit 2 units apart at y 0, so each click command finds only its own box.
			var door = Clickable("door", -6).AddComponent<AnimTeractive>();
			door.Anim = house;
			door.AnimName = "open";
			var change = Clickable("switch", -4).AddComponent<AnimChanger>();
			change.a = door;
			change.newanim = "close";
			Clickable("bell", -2).AddComponent<ClickSound>().sound = Scenes.Clip("ding", 1);
			var music = Clickable("radio", 0).AddComponent<MusicStart>();
			music.aud = radio = music.gameObject.AddComponent<AudioSource>();
			music.musick = Scenes.Clip("song", 100);
			var bag = Clickable("bag", 2).AddComponent<ListSpecial>();
			bag.AllAnim = house;
			bag.ListA = Clickable("listA", 4).GetComponent<Collider2D>();
			bag.ListB = Clickable("listB", 6).GetComponent<Collider2D>();
			lists = new[] { bag.ListA, bag.ListB };
			rustle = bag.gameObject.AddComponent<AudioSource>();
			rustle.clip = Scenes.Clip("rustle", 1);
		});
		Run("click door");
		Assert.True(house.GetBool("open"));
		// A disabled AnimTeractive ignores clicks. The switch still changes its AnimName to close,
		// and the next enabled click sets that bool.
		Get<AnimTeractive>("door").enabled = false;
		Run("click switch", "click door");
		Assert.False(house.GetBool("close"));
		Get<AnimTeractive>("door").enabled = true;
		Run("click door");
		Assert.True(house.GetBool("close"));
		Run("click bell");
		// ClickSound plays through the rig's shared object named sound.
		Assert.Equal("ding", Playing(Get<AudioSource>("sound")));
		Run("click radio");
		Assert.Equal("song", Playing(radio));
		radio.Stop();
		// A second click after Stop does not restart the song.
		Run("click radio");
		Assert.False(radio.isPlaying);
		// The bag rustles on each click, but it sets bag only once both list colliders are
		// disabled.
		lists[0].enabled = false;
		Run("click bag");
		Assert.True(rustle.isPlaying);
		Assert.False(house.GetBool("bag"));
		lists[1].enabled = false;
		Run("click bag");
		Assert.True(house.GetBool("bag"));
	}

	/// <summary>
	/// Each clickable gets a 1x1 box collider, which the pointer needs in order to find it.
	/// </summary>
	static GameObject Clickable(string name, float x)
	{
		var o = Scenes.Make(name, null, x, 0);
		Scenes.Box(o, 1, 1);
		return o;
	}

	/// <summary>
	/// Calls the side that enter does not pick, then the side that it picks.
	/// </summary>
	static void Sides(StateMachineBehaviour state, bool enter, Action unchanged, Action changed)
	{
		// For enter = true, the exit call comes first and must do nothing, then the enter call
		// must act; for false the order is reversed.
		if (enter)
			state.OnStateExit(null, default, 0);
		else
			state.OnStateEnter(null, default, 0);
		unchanged();
		if (enter)
			state.OnStateEnter(null, default, 0);
		else
			state.OnStateExit(null, default, 0);
		changed();
	}

	[Theory]
	[InlineData(true)]
	[InlineData(false)]
	public void StateEffectsRunOnTheSideThatEnterPicks(bool enter)
	{
		Load(() => { });
		// sound and music are objects from the camera rig that Load builds.
		var sound = Get<AudioSource>("sound");
		var music = Get<AudioSource>("/All/Main Camera/music");
		music.clip = Scenes.Clip("kept", 100);
		var radio = Scenes.Make("radio", null, 0, 0).AddComponent<AudioSource>();
		radio.clip = Scenes.Clip("news", 100);
		radio.Play();
		Sides(new AnimSound { enter = enter, sound = Scenes.Clip("knock", 1) }, enter, () => Assert.False(sound.isPlaying), () => Assert.Equal("knock", Playing(sound)));
		// Active with timeStart 5 plays the rig's own clip from 5 s at volume 0.578.
		Sides(new AnimMusic { enter = enter, Active = true, timeStart = 5 }, enter, () => Assert.False(music.isPlaying), () =>
		{
			Assert.Equal("kept", Playing(music));
			Assert.Equal((5f, 0.578f), (music.time, music.volume));
		});
		// Relies on the previous call having left the music playing; an inactive AnimMusic stops
		// it.
		Sides(new AnimMusic { enter = enter }, enter, () => Assert.True(music.isPlaying), () => Assert.False(music.isPlaying));
		// AnimTurnoffSound finds its source by the name given.
		Sides(new AnimTurnoffSound { enter = enter, nameOfSource = "radio" }, enter, () => Assert.True(radio.isPlaying), () => Assert.False(radio.isPlaying));
		// Only x and y move; z stays at -10.
		Sides(new AnimReplaceCam { enter = enter, newCamPos = new Vector2(3, 4) }, enter, () => Assert.Equal((0f, 0f, -10f), Cam), () => Assert.Equal((3f, 4f, -10f), Cam));
		// The cursor is on after Load, and AnimCursor turns it off.
		Sides(new AnimCursor { enter = enter }, enter, () => Assert.True(Ray.cursor), () => Assert.False(Ray.cursor));
	}

	[Fact]
	public void StateEffectsReachTheirNamedObjects()
	{
		Animator lazy = null;
		Load(() =>
		{
			Scenes.Make("stage", null, 0, 0).AddComponent<Animator>();
			var o = Scenes.Make("lazy", null, 0, 0);
			lazy = o.AddComponent<Animator>();
			lazy.enabled = false;
			o.AddComponent<AnimatorStart>();
		});
		// AnimatorStart has switched the disabled animator on during Load's two frames.
		Assert.True(lazy.enabled);
		// SetAllBack and the music script each set a bool on an animator they find by name.
		new SetAllBack { AnimatorObjName = "stage" }.OnStateEnter(null, default, 0);
		Assert.True(Get<Animator>("stage").GetBool("SetAllBack"));
		new turnon_music_STARS_SCRIPT().OnStateEnter(null, default, 0);
		Assert.True(Get<Animator>("/All/Main Camera/music").GetBool("turnon"));
		Ray.SetCursor(false);
		// While an object named Intro exists, BlackStarterScreen's exit leaves the cursor off;
		// with it gone, the cursor comes back on.
		var intro = new GameObject("Intro");
		new BlackStarterScreen().OnStateExit(null, default, 0);
		Assert.False(Ray.cursor);
		GameObject.Destroy(intro);
		new BlackStarterScreen().OnStateExit(null, default, 0);
		Assert.True(Ray.cursor);
	}

	[Fact]
	public void TheCreditShowsOnlyWhileAKnownTrackPlaysAudibly()
	{
		Start();
		var credit = Get<TextMeshPro>("MainMenu/credit");
		var music = Get<AudioSource>("All/Main Camera/music");
		// After Start the credit shows for the playing track. It clears on zero volume, on a
		// stopped source and on a clip it does not know, each checked one frame later.
		Assert.Contains("Воспоминания", credit.text);
		music.volume = 0;
		Engine.Frame(Scenes.Step);
		Assert.Equal("", credit.text);
		music.volume = 1;
		music.Stop();
		Engine.Frame(Scenes.Step);
		Assert.Equal("", credit.text);
		music.clip = Scenes.Clip("unknown", 100);
		music.Play();
		Engine.Frame(Scenes.Step);
		Assert.Equal("", credit.text);
		// A clip named vivaldi is known and shows its own credit.
		music.clip = Scenes.Clip("vivaldi", 100);
		music.Play();
		Engine.Frame(Scenes.Step);
		Assert.Contains("Вивальди", credit.text);
		// A scene whose music object is renamed silence leaves the credit nothing to follow, so
		// the text empties and musicSubtitle ends up disabled.
		Engine.AddScene("quiet", () => Scenes.Rig().transform.GetChild(0).gameObject.name = "silence");
		SceneManager.LoadScene("quiet");
		Engine.Frame(Scenes.Step);
		Assert.Equal("", credit.text);
		Assert.False(credit.GetComponent<musicSubtitle>().enabled);
	}

	[Fact]
	public void TheClockTicksEvery295SecondsUntilStopped()
	{
		Load(() => { });
		var tick = Camera.main.GetComponent<AudioSource>();
		// Six seconds of frames hold exactly two tick starts. After Stop, nine seconds hold at
		// most one.
		Assert.Equal(2, Ticks(tick, 6).Count);
		Camera.main.GetComponent<Clock_Sound>().Stop();
		Assert.True(Ticks(tick, 9).Count <= 1);
	}

	[Fact]
	public void AChangingClockTicksAtOnceThenSlowsTo295()
	{
		Clock_Sound clock = null;
		Load(() =>
		{
			var o = Scenes.Make("clock", null, 0, 0);
			o.AddComponent<AudioSource>().clip = Scenes.Clip("tick", 0.1f);
			clock = o.AddComponent<Clock_Sound>();
		});
		// StartChange ticks at once, with a first gap of 2 s. The second gap is at least 2 + 2 *
		// 0.95 / 23.42 ≈ 2.081 s. No later gap shortens by more than 0.001 s, and the last gap
		// falls between 2.95 s and 2.97 s.
		clock.StartCoroutine(clock.StartChange());
		var at = Ticks(clock.GetComponent<AudioSource>(), 40);
		var gaps = at.Zip(at.Skip(1), (a, b) => b - a).ToList();
		Assert.Equal(0, at[0]);
		Assert.Equal(2, gaps[0], 2);
		Assert.InRange(gaps[1], 2 + 2 * 0.95f / 23.42f, 2.1f);
		Assert.InRange(gaps.Last(), 2.95f, 2.97f);
		Assert.All(gaps.Zip(gaps.Skip(1)), g => Assert.True(g.Second > g.First - 0.001f));
	}

	[Theory]
	[InlineData(true)]
	[InlineData(false)]
	public void TheCameraFadesInOnlyAfterAnIntro(bool intro)
	{
		Load(() =>
		{
			// An Intro object makes the camera fade its volume up: half of 0.3 at 10 s and the
			// full 0.3 by 25 s. Without one, it stays at 0.3 throughout.
			if (intro)
				new GameObject("Intro");
			GameObject.Find("Main Camera").GetComponent<AudioSource>().volume = 0.3f;
		});
		var source = Camera.main.GetComponent<AudioSource>();
		Engine.Wait(10);
		Assert.Equal(intro ? 0.15f : 0.3f, source.volume, 2);
		Engine.Wait(15);
		Assert.Equal(0.3f, source.volume, 3);
	}

	[Fact]
	public void AnEventSoundPlaysTheGivenClipOrReplaysItsOwn()
	{
		AudioSource source = null;
		Load(() =>
		{
			var o = Scenes.Make("speaker", null, 0, 0);
			source = o.AddComponent<AudioSource>();
			o.AddComponent<EventSound>();
			var timeline = o.AddComponent<Animator>();
			// The first event passes a 0.2 s knock clip. The second passes none, so the source's
			// current clip is replayed.
			timeline.AddEvent(0.1f, "PlaySound", Scenes.Clip("knock", 0.2f));
			timeline.AddEvent(1, "PlaySound");
		});
		// The knock plays at 0.1 s, is over by 0.6 s and plays again at the 1 s event.
		Engine.Wait(0.1f);
		Assert.Equal("knock", Playing(source));
		Engine.Wait(0.5f);
		Assert.False(source.isPlaying);
		Engine.Wait(0.5f);
		Assert.Equal("knock", Playing(source));
	}

	[Fact]
	public void TheTvSwapsItsShowAndNoise()
	{
		TVscr tv = null;
		Load(() =>
		{
			var o = Scenes.Make("tv", null, 0, 0);
			tv = o.AddComponent<TVscr>();
			tv.show = o.AddComponent<AudioSource>();
			tv.show.clip = Scenes.Clip("news", 100);
			tv.show.volume = 0.7f;
			tv.shum = Scenes.Make("noise", o.transform, 0, 0).AddComponent<AudioSource>();
			tv.shum.volume = 0;
			tv.ShumSpr = tv.shum.gameObject.AddComponent<SpriteRenderer>();
			tv.ShumSpr.enabled = false;
			tv.Pomehi = o.AddComponent<Animator>();
		});
		// Shum shows the noise sprite, sets boom and moves the 0.7 volume from show to noise. Show
		// moves it back, and Electro silences both.
		tv.TurnOnTv();
		Assert.True(tv.show.isPlaying);
		tv.Shum();
		Assert.Equal((true, 0f, 0.7f), (tv.ShumSpr.enabled, tv.show.volume, tv.shum.volume));
		Assert.True(tv.Pomehi.GetBool("boom"));
		tv.Show();
		Assert.Equal((false, 0.7f, 0f), (tv.ShumSpr.enabled, tv.show.volume, tv.shum.volume));
		tv.Electro();
		Assert.Equal((0f, 0f), (tv.show.volume, tv.shum.volume));
	}

	[Fact]
	public void PapersLoopTheGraphAndStopTheStackAtItsEighth()
	{
		paperScript paper = null;
		Load(() =>
		{
			var o = Scenes.Make("desk", null, 0, 0);
			paper = o.AddComponent<paperScript>();
			paper.stopka = o.AddComponent<SpriteRenderer>();
			paper.graph = Scenes.Make("graph", o.transform, 0, 0).AddComponent<SpriteRenderer>();
			paper.paperstopk = Enumerable.Range(0, 8).Select(i => Scenes.Art("stack" + i)).ToList();
			paper.praphList = Enumerable.Range(0, 8).Select(i => Scenes.Art("graph" + i)).ToList();
		});
		var shown = new List<string>();
		// Nine Papera1 calls: graph and stack step together to index 7 on the eighth call, then
		// the graph wraps to 0 while the stack stays at 7.
		for (int i = 0; i < 9; i++)
		{
			paper.Papera1();
			shown.Add(paper.graph.sprite.name + " " + paper.stopka.sprite.name);
		}
		Assert.Equal(new[] { "graph0 stack0", "graph7 stack7", "graph0 stack7" }, new[] { shown[0], shown[7], shown[8] });
		Assert.True(paper.graph.enabled);
		// Papera2 hides the graph.
		paper.Papera2();
		Assert.False(paper.graph.enabled);
	}
}
