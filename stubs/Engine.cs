// A stand-in for the Unity engine, not Unity itself: the player loop that a host drives one frame
// at a time, and the engine's static services (time, input, screen, preferences). See README.md.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	/// <summary>
	/// The host's side of the engine: scenes are registered as builders, frames are run on demand.
	/// </summary>
	public static class Engine
	{
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static List<GameObject> built;
		internal static int frame;

		public static void AddScene(string name, Action build) => SceneManager.builders[name] = build;

		/// <summary>
		/// Takes a GameObject tree out of the world, to serve as a prefab for Instantiate.
		/// </summary>
		public static void Prefab(GameObject prefab)
		{
			objects.Remove(prefab);
			built?.Remove(prefab);
			foreach (var child in prefab.transform.children)
				Prefab(child.gameObject);
		}

		/// <summary>
		/// One frame: Start, Update, coroutines, animation, LateUpdate, audio, then the scene load
		/// that the frame asked for.
		/// </summary>
		public static void Frame(float seconds)
		{
			frame++;
			Time.deltaTime = seconds * Time.timeScale;
			foreach (var b in Live<MonoBehaviour>())
				if (b && b.enabled && !b.started)
				{
					b.started = true;
					b.Call("Start");
				}
			Each("Update");
			foreach (var b in Live<MonoBehaviour>())
				b.Tick();
			foreach (var a in Live<Animator>())
				a.Tick(Time.deltaTime);
			Each("LateUpdate");
			foreach (var s in Live<AudioSource>())
				s.Tick(seconds);
			SceneManager.EndFrame();
			Input.EndFrame();
		}

		/// <summary>
		/// Runs frames of 1/50 s for the given time.
		/// </summary>
		public static void Wait(float seconds)
		{
			for (int i = 0; i < MathF.Ceiling(seconds * 50 - 1e-3f); i++)
				Frame(0.02f);
		}

		/// <summary>
		/// Empties the world and the engine's state, for a fresh run in the same process.
		/// </summary>
		public static void Reset()
		{
			foreach (var o in objects.ToList())
				Object.Destroy(o);
			SceneManager.Reset();
			Input.EndFrame();
			Input.mousePosition = default;
			Time.timeScale = 1;
			AudioListener.pause = false;
			Application.hasQuit = false;
			Screen.SetResolution(1920, 1080, true);
			PlayerPrefs.DeleteAll();
		}

		static List<T> Live<T>() where T : Object => Object.FindObjectsOfType<T>().ToList();

		static void Each(string message)
		{
			foreach (var b in Live<MonoBehaviour>())
				if (b && b.enabled && b.started)
					b.Call(message);
		}
	}

	public static class Time
	{
		public static float deltaTime { get; internal set; }
		public static float timeScale = 1;
	}

	public enum KeyCode { Tab, Escape, Mouse0 }

	/// <summary>
	/// Filled by the host; a press or a release lasts one frame. "Fire1" is the left mouse button,
	/// "Cancel" is Escape.
	/// </summary>
	public static class Input
	{
		public static Vector3 mousePosition;
		static readonly HashSet<KeyCode> down = new HashSet<KeyCode>();
		static readonly HashSet<KeyCode> up = new HashSet<KeyCode>();
		static float wheel;

		public static void Press(KeyCode key) => down.Add(key);

		public static void Release(KeyCode key) => up.Add(key);

		public static void Scroll(float delta) => wheel = delta;

		internal static void EndFrame()
		{
			down.Clear();
			up.Clear();
			wheel = 0;
		}

		public static bool GetKeyDown(KeyCode key) => down.Contains(key);

		public static bool GetButtonDown(string button) => down.Contains(Button(button));

		public static bool GetButtonUp(string button) => up.Contains(Button(button));

		public static float GetAxis(string axis) => axis == "Mouse ScrollWheel" ? wheel : 0;

		static KeyCode Button(string button) => button == "Fire1" ? KeyCode.Mouse0 : button == "Cancel" ? KeyCode.Escape : throw new ArgumentException("Input Button " + button + " is not set up");
	}

	public static class Screen
	{
		public static int width { get; private set; } = 1920;
		public static int height { get; private set; } = 1080;
		public static bool fullScreen = true;

		public static void SetResolution(int width, int height, bool fullscreen)
		{
			Screen.width = width;
			Screen.height = height;
			fullScreen = fullscreen;
		}
	}

	public static class Cursor
	{
		public static bool visible = true;
	}

	public static class Application
	{
		/// <summary>
		/// Set by Quit; the host ends its run.
		/// </summary>
		public static bool hasQuit { get; internal set; }

		public static void Quit()
		{
			PlayerPrefs.Save();
			hasQuit = true;
		}
	}

	/// <summary>
	/// Kept in memory; Save writes them to a file beside the program that the next run reads back.
	/// </summary>
	public static class PlayerPrefs
	{
		static readonly string file = Path.Combine(AppContext.BaseDirectory, "PlayerPrefs.txt");
		static readonly Dictionary<string, object> keys = Read();

		static Dictionary<string, object> Read()
		{
			var read = new Dictionary<string, object>();
			if (File.Exists(file))
				foreach (var line in File.ReadAllLines(file).Select(l => l.Split('\t')))
					read[line[0]] = line[1] == "int" ? int.Parse(line[2], CultureInfo.InvariantCulture) : float.Parse(line[2], CultureInfo.InvariantCulture);
			return read;
		}

		public static void Save()
		{
			File.WriteAllLines(file, keys.Select(k => k.Key + "\t" + (k.Value is int ? "int" : "float") + "\t" + Convert.ToString(k.Value, CultureInfo.InvariantCulture)));
		}

		public static bool HasKey(string key) => keys.ContainsKey(key);

		public static int GetInt(string key) => keys.TryGetValue(key, out var v) && v is int i ? i : 0;

		public static float GetFloat(string key) => keys.TryGetValue(key, out var v) && v is float f ? f : 0;

		public static void SetInt(string key, int value) => keys[key] = value;

		public static void SetFloat(string key, float value) => keys[key] = value;

		public static void DeleteAll() => keys.Clear();
	}

	public static class Random
	{
		static readonly System.Random random = new System.Random();

		public static int Range(int min, int max) => random.Next(min, max);
	}

	public static class Mathf
	{
		public static float Clamp(float value, float min, float max) => Math.Clamp(value, min, max);

		public static float Pow(float f, float p) => MathF.Pow(f, p);

		public static float Min(float a, float b) => Math.Min(a, b);
	}

	public struct Vector2
	{
		public float x;
		public float y;

		public Vector2(float x, float y)
		{
			this.x = x;
			this.y = y;
		}

		public static Vector2 zero => new Vector2(0, 0);

		public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);

		public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
	}

	public struct Vector3
	{
		public float x;
		public float y;
		public float z;

		public Vector3(float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);

		public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
	}

	public struct Color
	{
		public float r;
		public float g;
		public float b;
		public float a;

		public Color(float r, float g, float b, float a = 1)
		{
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}
	}
}
