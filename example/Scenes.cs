using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.SceneManagement;

/// <summary>
/// The game's scenes, built in code from the real scripts in src/, with placeholder sprites and
/// clips in place of art and sound.
/// </summary>
public static class Scenes
{
	public const float Step = 0.02f;
	public static AudioMixer Mixer;
	static readonly string[] Days = { "today", "argue", "relise", "creating", "helpwork", "apteka", "bestday", "spectacul", "hobby", "tv", "stars", "firstmeet", "memoryloss", "demonstrate_vers_end" };
	static readonly string[] Tracks = { "oruorane", "Krilatov_Polet", "shofer", "leGaminDeParise", "spring", "vivaldi", "apollon", "ourjourney", "refining" };

	/// <summary>
	/// Registers the scenes and loads the first one, as the game starts.
	/// </summary>
	public static void Play()
	{
		Engine.AddScene("intro", First);
		for (int i = 0; i < Days.Length; i++)
		{
			var track = Tracks[i % Tracks.Length];
			Engine.AddScene(Days[i], () => Day(track));
		}
		SceneManager.LoadScene("intro");
		Engine.Frame(Step);
	}

	/// <summary>
	/// A remembered day: the camera rig, its music playing the given track.
	/// </summary>
	static void Day(string track)
	{
		var music = Rig().transform.GetChild(0).GetComponent<AudioSource>();
		music.clip = Clip(track, 180);
		music.Play();
	}

	/// <summary>
	/// The first scene. DateController comes before Intro, so ReDater reads today's date before
	/// BlueScreen starts loading it.
	/// </summary>
	static void First()
	{
		Rig();
		var dater = DateController();
		Menu();
		var intro = Make("Intro", null, 0, 0, -5);
		var blue = intro.AddComponent<BlueScreen>();
		blue.DateMenu = dater;
		blue.Loading_Text = Make("loading", intro.transform, 0, -3).AddComponent<SpriteRenderer>();
		blue.Loading_Text.enabled = false;
		var timeline = intro.AddComponent<Animator>();
		timeline.AddEvent(0.05f, "StartGame");
		timeline.AddEvent(2, "AnimEnded");
	}

	/// <summary>
	/// "All/Main Camera" with RayCast, the clock and its fade-in, its child "music", and the root
	/// "sound".
	/// </summary>
	public static GameObject Rig()
	{
		var cam = Make("Main Camera", new GameObject("All").transform, 0, 0, -10);
		cam.tag = "MainCamera";
		cam.AddComponent<Camera>();
		cam.AddComponent<AudioSource>().clip = Clip("tick", 0.1f);
		var ray = cam.AddComponent<RayCast>();
		var cursor = new GameObject("cursor");
		var changer = cursor.AddComponent<CursorChanger>();
		changer.Curs1 = cursor.AddComponent<SpriteRenderer>();
		changer.Curs2 = Make("wait", cursor.transform, 0, -1000).transform;
		changer.Cursors = new List<Sprite> { Art("arrow"), Art("hand"), Art("next") };
		Engine.Prefab(cursor);
		ray.CursorPrefab = cursor;
		ray.FramePrefab = new GameObject("frame");
		Engine.Prefab(ray.FramePrefab);
		cam.AddComponent<Clock_Sound>().FromStart = true;
		cam.AddComponent<SlowLouder>();
		var music = Make("music", cam.transform, 0, 0, -10);
		music.AddComponent<AudioSource>();
		music.AddComponent<Animator>();
		new GameObject("sound").AddComponent<AudioSource>();
		return cam;
	}

	/// <summary>
	/// Eight digits with an up and a down arrow each; the controller's own collider travels.
	/// </summary>
	static ReDater DateController()
	{
		var date = Make("DateController", null, 0, 18);
		Box(date, 2, 1);
		var dater = date.AddComponent<ReDater>();
		dater.numbs = new List<TextMeshPro>();
		for (int i = 0; i < 8; i++)
		{
			var digit = Make("d" + i, date.transform, i - 3.5f, 20);
			dater.numbs.Add(Text(digit, "0"));
			foreach (var up in new[] { true, false })
			{
				var arrow = Make(up ? "up" : "down", digit.transform, i - 3.5f, up ? 21 : 19);
				Box(arrow, 0.8f, 0.8f);
				var changer = arrow.AddComponent<NumberChanger>();
				changer.q = up;
				changer.mx = 9;
			}
		}
		return dater;
	}

	/// <summary>
	/// The pause menu that EscMenu keeps across scenes, with its settings and the about page.
	/// </summary>
	public static void Menu()
	{
		var m = Make("MainMenu", null, 40, 0).transform;
		Button(Make("resume", m, 40, 3.5f), "Продолжить").AddComponent<EscMenu>().MainMenu = m;

		var knob = Make("volume", m, 40, 2);
		Box(knob, 0.5f, 0.5f);
		var slider = knob.AddComponent<SoundSliderScr>();
		slider.Slider = knob.transform;
		slider.leftborder = Make("left", m, 36, 2).transform;
		slider.rightborder = Make("right", m, 44, 2).transform;
		Mixer = slider.mixer = new AudioMixer("Volume");

		var fullscreen = Make("fullscreen", m, 40, 0.5f);
		fullscreen.AddComponent<FullScreenButton>().TikObj = Tick(fullscreen);

		var sizer = Make("sizer", m, 40, 0).AddComponent<CameraSizer>();
		sizer.w_dot = Make("w", m, 48, 0).transform;
		sizer.h_dot = Make("h", m, 40, 4.5f).transform;
		var shown = Text(Make("resolution", m, 40, -0.5f), "");
		var auto = Button(Make("res1", m, 37, -1.5f), "");
		auto.AddComponent<AutoRes>();
		var small = Button(Make("res2", m, 43, -1.5f), "");
		foreach (var button in new[] { auto, small })
		{
			var res = button.AddComponent<ResButtonScr>();
			res.Res_width = 1280;
			res.Res_height = 1024;
			res.MyText = button.GetComponent<TextMeshPro>();
			res.TextToChange1 = auto.GetComponent<TextMeshPro>();
			res.TextToChange2 = shown;
			res.CamSize = sizer;
		}

		var tails = Make("DialogController", m, 40, -2.5f);
		tails.AddComponent<TailsController>().TikObj = Tick(tails);

		var page = Make("about page", m, 40, 20);
		var text = Make("text", page.transform, 40, 22);
		Text(text, "Об игре\n...\n...\n...\n...");
		var scroll = Make("knob", page.transform, 45, 23);
		Box(scroll, 0.5f, 0.5f);
		var slide = scroll.AddComponent<slide>();
		slide.Slider = scroll.transform;
		slide.UpperBorder = Make("top", page.transform, 45, 23).transform;
		slide.BottomBorder = Make("bottom", page.transform, 45, 17).transform;
		slide.LastStringStart = Make("last line", page.transform, 40, 12).transform;
		slide.LastStringEnd = Make("last line end", page.transform, 40, 18).transform;
		slide.ObjectToSlide = text.transform;
		slide.WheelSpeed = 3;
		var about = Button(Make("about", m, 37, -4), "Об игре");
		about.AddComponent<AboutGame>().S = slide;
		about.AddComponent<ChangeCam>().NewPos = page.transform;
		var back = Button(Make("back", page.transform, 36, 23), "Назад");
		back.AddComponent<AboutGameBack>().S = slide;
		back.AddComponent<ChangeCam>().NewPos = m;

		Button(Make("exit", m, 43, -4), "Выход").AddComponent<ExitScr>();
		Text(Make("credit", m, 40, -4.2f), "").gameObject.AddComponent<musicSubtitle>();
	}

	/// <summary>
	/// A button that lights up: a collider, a highlight part and its label.
	/// </summary>
	public static GameObject Button(GameObject o, string label)
	{
		o.tag = "active";
		Box(o, 2.5f, 0.8f);
		var look = o.AddComponent<Button_Animated>();
		look.txt = Text(o, label);
		look.Parts = new List<SpriteRenderer> { Make("light", o.transform, o.transform.position.x, o.transform.position.y, 1).AddComponent<SpriteRenderer>() };
		look.Parts[0].enabled = false;
		look.active_Col = new Color(1, 0.8f, 0);
		return o;
	}

	/// <summary>
	/// A checkbox: the tick sprite on the box and on its first child.
	/// </summary>
	static TikScr Tick(GameObject o)
	{
		Box(o, 0.6f, 0.6f);
		o.AddComponent<SpriteRenderer>().sprite = Art("tick");
		Make("tick", o.transform, o.transform.position.x, o.transform.position.y).AddComponent<SpriteRenderer>();
		return o.AddComponent<TikScr>();
	}

	public static GameObject Make(string name, Transform parent, float x, float y, float z = 0)
	{
		var o = new GameObject(name);
		o.transform.parent = parent;
		o.transform.position = new Vector3(x, y, z);
		return o;
	}

	public static BoxCollider2D Box(GameObject o, float width, float height)
	{
		var box = o.AddComponent<BoxCollider2D>();
		box.size = new Vector2(width, height);
		return box;
	}

	public static TextMeshPro Text(GameObject o, string text)
	{
		o.AddComponent<MeshRenderer>();
		var t = o.AddComponent<TextMeshPro>();
		t.text = text;
		return t;
	}

	public static Sprite Art(string name) => new Sprite { name = name };

	public static AudioClip Clip(string name, float length) => new AudioClip { name = name, length = length };
}
