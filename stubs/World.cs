// A stand-in for the Unity engine, not Unity itself: camera, renderers, 2D colliders, audio and
// the animator, with only the members that src/, the start and the tests call. Nothing is drawn
// and no sound is made. See README.md.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public float orthographicSize = 5;

		/// <summary>
		/// The live, enabled camera tagged MainCamera.
		/// </summary>
		public static Camera main => FindObjectsOfType<Camera>().FirstOrDefault(c => c.enabled && c.tag == "MainCamera");

		float Unit => 2 * orthographicSize / Screen.height;

		public Vector3 ScreenToWorldPoint(Vector3 p)
		{
			var c = transform.position;
			return new Vector3(c.x + (p.x - Screen.width / 2f) * Unit, c.y + (p.y - Screen.height / 2f) * Unit, c.z + p.z);
		}

		public Vector3 WorldToScreenPoint(Vector3 p)
		{
			var c = transform.position;
			return new Vector3((p.x - c.x) / Unit + Screen.width / 2f, (p.y - c.y) / Unit + Screen.height / 2f, p.z - c.z);
		}
	}

	public class Sprite : Object
	{
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public int sortingOrder;
	}

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite;
	}

	public class MeshRenderer : Renderer
	{
	}

	public class Collider2D : Behaviour
	{
	}

	/// <summary>
	/// A box of the given size around its transform.
	/// </summary>
	public class BoxCollider2D : Collider2D
	{
		public Vector2 size = new Vector2(1, 1);

		internal bool Contains(Vector2 p)
		{
			var c = transform.position;
			return System.Math.Abs(p.x - c.x) <= size.x / 2 && System.Math.Abs(p.y - c.y) <= size.y / 2;
		}
	}

	public struct RaycastHit2D
	{
		public Collider2D collider;
	}

	public static class Physics2D
	{
		/// <summary>
		/// With a zero direction, a point test: the enabled collider under the point, the nearest to
		/// the camera where several overlap.
		/// </summary>
		public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction)
		{
			return new RaycastHit2D
			{
				collider = Object.FindObjectsOfType<BoxCollider2D>().Where(c => c.enabled && c.Contains(origin)).OrderBy(c => c.transform.position.z).FirstOrDefault()
			};
		}
	}

	public class AudioClip : Object
	{
		public float length { get; init; }
	}

	public static class AudioListener
	{
		public static bool pause;
	}

	/// <summary>
	/// Plays from Play until Stop, Pause or the end of the clip; its time stands while the listener
	/// is paused.
	/// </summary>
	public class AudioSource : Behaviour
	{
		AudioClip sourceClip;
		public float time;
		public float volume = 1;
		public bool mute;

		public AudioClip clip
		{
			get => sourceClip;
			set
			{
				sourceClip = value;
				time = 0;
			}
		}

		public bool isPlaying { get; private set; }

		public void Play() => isPlaying = clip != null;

		public void Pause() => isPlaying = false;

		public void Stop()
		{
			isPlaying = false;
			time = 0;
		}

		internal void Tick(float seconds)
		{
			if (!isPlaying || AudioListener.pause)
				return;
			time += seconds;
			if (time >= clip.length)
				Stop();
		}
	}

	/// <summary>
	/// Keeps its parameters for the host to read back, and fires the animation events that the
	/// host puts on its timeline as its time passes, scaled by speed.
	/// </summary>
	public class Animator : Behaviour
	{
		public float speed = 1;
		float time;
		readonly Dictionary<string, bool> parameters = new Dictionary<string, bool>();
		readonly List<(float at, string function, object argument)> events = new List<(float, string, object)>();

		public void SetTrigger(string name) => parameters[name] = true;

		public void SetBool(string name, bool value) => parameters[name] = value;

		public bool GetBool(string name) => parameters.TryGetValue(name, out var value) && value;

		/// <summary>
		/// At that time the function is called on every MonoBehaviour of this object that has it.
		/// </summary>
		public void AddEvent(float at, string function, object argument = null) => events.Add((at, function, argument));

		internal void Tick(float seconds)
		{
			if (!enabled)
				return;
			var before = time;
			time += seconds * speed;
			foreach (var e in events.Where(e => e.at >= before && e.at < time).ToList())
				foreach (var b in GetComponents<MonoBehaviour>())
					if (b)
						b.Call(e.function, e.argument);
		}
	}

	public struct AnimatorStateInfo
	{
	}

	/// <summary>
	/// The host calls OnStateEnter and OnStateExit, as Unity's state machine does.
	/// </summary>
	public abstract class StateMachineBehaviour : Object
	{
		public virtual void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
		{
		}

		public virtual void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
		{
		}
	}

	public class AsyncOperation
	{
		internal string scene;
		public float progress { get; internal set; }
		public bool allowSceneActivation = true;
	}
}

namespace UnityEngine.Audio
{
	/// <summary>
	/// Exposed parameters by name.
	/// </summary>
	public class AudioMixer : Object
	{
		readonly Dictionary<string, float> exposed = new Dictionary<string, float>();

		public AudioMixer(params string[] parameters)
		{
			foreach (var p in parameters)
				exposed[p] = 0;
		}

		public bool GetFloat(string name, out float value) => exposed.TryGetValue(name, out value);

		public bool SetFloat(string name, float value)
		{
			if (!exposed.ContainsKey(name))
				return false;
			exposed[name] = value;
			return true;
		}
	}
}

namespace TMPro
{
	public class TextMeshPro : UnityEngine.Behaviour
	{
		public string text = "";
		public UnityEngine.Color color = new UnityEngine.Color(1, 1, 1);
		public float fontSize = 36;
	}
}

namespace UnityEngine.SceneManagement
{
	public struct Scene
	{
		public string name { get; internal set; }
	}

	public enum LoadSceneMode { Single, Additive }

	/// <summary>
	/// Scenes are built by builders that the host registers. A load takes effect at the end of the
	/// frame: every object that DontDestroyOnLoad did not keep is destroyed, the scene is built, its
	/// objects wake, then sceneLoaded is raised.
	/// </summary>
	public static class SceneManager
	{
		internal static readonly Dictionary<string, System.Action> builders = new Dictionary<string, System.Action>();
		static string pending;
		static AsyncOperation loading;
		static Scene active;

		public static event System.Action<Scene, LoadSceneMode> sceneLoaded;

		public static Scene GetActiveScene() => active;

		public static void LoadScene(string name) => pending = name;

		/// <summary>
		/// Progress rises by a tenth a frame to 0.9 and waits there until allowSceneActivation.
		/// </summary>
		public static AsyncOperation LoadSceneAsync(string name) => loading = new AsyncOperation { scene = name };

		internal static void EndFrame()
		{
			if (loading != null)
			{
				loading.progress = Mathf.Min(loading.progress + 0.1f, 0.9f);
				if (loading.progress >= 0.9f && loading.allowSceneActivation)
				{
					pending = loading.scene;
					loading.progress = 1;
					loading = null;
				}
			}
			if (pending == null)
				return;
			var name = pending;
			pending = null;
			if (!builders.TryGetValue(name, out var build))
			{
				System.Console.Error.WriteLine("Scene '" + name + "' couldn't be loaded: the host registered no such scene");
				return;
			}
			foreach (var o in Engine.objects.ToList())
				if (!Kept(o))
					Object.Destroy(o);
			Engine.built = new List<GameObject>();
			build();
			var made = Engine.built;
			Engine.built = null;
			active = new Scene { name = name };
			foreach (var o in made.Where(o => Engine.objects.Contains(o)))
				foreach (var b in o.GetComponents<MonoBehaviour>())
					b.Call("Awake");
			sceneLoaded?.Invoke(active, LoadSceneMode.Single);
		}

		static bool Kept(GameObject o) => o.kept || (o.transform.parent != null && Kept(o.transform.parent.gameObject));

		internal static void Reset()
		{
			builders.Clear();
			sceneLoaded = null;
			pending = null;
			loading = null;
			active = default;
		}
	}
}
