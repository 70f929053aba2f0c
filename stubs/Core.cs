// A stand-in for the Unity engine, not Unity itself: objects, components, behaviours and
// coroutines, with only the members that src/, the start and the tests call. See README.md.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;

		public virtual string name { get; set; }

		public static implicit operator bool(Object o) => o is not null && !o.destroyed;

		/// <summary>
		/// Copies the object tree with its components' fields; references inside the tree point at
		/// the copies. At run time the copies wake at once.
		/// </summary>
		public static GameObject Instantiate(GameObject original)
		{
			var map = new Dictionary<Object, Object>();
			var copy = Copy(original, null, map);
			copy.name = original.name + "(Clone)";
			foreach (var c in map.Values.OfType<Component>().Where(c => c is not Transform))
			{
				for (var t = c.GetType(); t != typeof(Object); t = t.BaseType)
					foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					{
						var v = f.GetValue(c);
						if (v is Object o && map.TryGetValue(o, out var mapped))
							f.SetValue(c, mapped);
						else if (v is IList list && f.FieldType.IsGenericType)
						{
							var fresh = (IList)Activator.CreateInstance(f.FieldType);
							foreach (var e in list)
								fresh.Add(e is Object eo && map.TryGetValue(eo, out var em) ? em : e);
							f.SetValue(c, fresh);
						}
					}
			}
			if (Engine.built == null)
				foreach (var m in map.Values.OfType<MonoBehaviour>())
					m.Call("Awake");
			return copy;
		}

		static GameObject Copy(GameObject g, Transform parent, Dictionary<Object, Object> map)
		{
			var copy = new GameObject(g.name) { tag = g.tag };
			map[g] = copy;
			map[g.transform] = copy.transform;
			copy.transform.parent = parent;
			copy.transform.localPosition = g.transform.localPosition;
			foreach (var c in g.components.Where(c => c is not Transform))
			{
				var clone = (Component)c.MemberwiseClone();
				clone.gameObject = copy;
				copy.components.Add(clone);
				map[c] = clone;
			}
			foreach (var child in g.transform.children)
				Copy(child.gameObject, copy.transform, map);
			return copy;
		}

		/// <summary>
		/// Destroys a GameObject with its children: it stops, loses its coroutines and is no longer
		/// found.
		/// </summary>
		public static void Destroy(Object o)
		{
			if (o is not GameObject g || g.destroyed)
				return;
			foreach (var child in g.transform.children.ToList())
				Destroy(child.gameObject);
			g.transform.parent?.children.Remove(g.transform);
			g.destroyed = true;
			foreach (var c in g.components)
				c.destroyed = true;
			Engine.objects.Remove(g);
		}

		/// <summary>
		/// Keeps the GameObject (given itself or one of its components) across scene loads.
		/// </summary>
		public static void DontDestroyOnLoad(Object o)
		{
			(o as GameObject ?? ((Component)o).gameObject).kept = true;
		}

		public static T[] FindObjectsOfType<T>() where T : Object
		{
			return Engine.objects.SelectMany(o => o.components).OfType<T>().ToArray();
		}
	}

	public sealed class GameObject : Object
	{
		public string tag = "Untagged";
		public readonly Transform transform;
		internal readonly List<Component> components = new List<Component>();
		internal bool kept;

		public GameObject(string name)
		{
			this.name = name;
			transform = new Transform { gameObject = this };
			components.Add(transform);
			Engine.objects.Add(this);
			Engine.built?.Add(this);
		}

		/// <summary>
		/// While a scene is built, Awake waits for the whole scene; at run time it runs at once.
		/// </summary>
		public T AddComponent<T>() where T : Component, new()
		{
			var c = new T { gameObject = this };
			components.Add(c);
			if (Engine.built == null && Engine.objects.Contains(this) && c is MonoBehaviour m)
				m.Call("Awake");
			return c;
		}

		public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

		public T[] GetComponents<T>() => components.OfType<T>().ToArray();

		/// <summary>
		/// Finds a live object by name, or by a path such as "/All/Main Camera/music" (a leading
		/// slash asks for a root).
		/// </summary>
		public static GameObject Find(string name)
		{
			var parts = name.Split('/', StringSplitOptions.RemoveEmptyEntries);
			foreach (var o in Engine.objects.Where(o => o.name == parts[0] && (!name.StartsWith("/") || o.transform.parent == null)))
			{
				var t = o.transform;
				foreach (var part in parts.Skip(1))
					t = t?.children.FirstOrDefault(c => c.name == part);
				if (t != null)
					return t.gameObject;
			}
			return null;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public string tag => gameObject.tag;

		public override string name
		{
			get => gameObject.name;
			set => gameObject.name = value;
		}

		public T GetComponent<T>() => gameObject.GetComponent<T>();

		public T[] GetComponents<T>() => gameObject.GetComponents<T>();
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
		internal List<Coroutine> routines = new List<Coroutine>();
		internal bool started;

		/// <summary>
		/// Calls a message such as Start or an animation event by name, as Unity does; an
		/// IEnumerator that it returns runs as a coroutine. An exception is logged, as in Unity.
		/// </summary>
		internal void Call(string message, object argument = null)
		{
			var key = (GetType(), message);
			if (!methods.TryGetValue(key, out var method))
				methods[key] = method = GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (method == null)
				return;
			try
			{
				var result = method.Invoke(this, method.GetParameters().Length == 1 ? new[] { argument } : null);
				if (result is IEnumerator routine)
					StartCoroutine(routine);
			}
			catch (TargetInvocationException e)
			{
				Console.Error.WriteLine(e.InnerException);
			}
		}

		/// <summary>
		/// Runs the routine to its first yield.
		/// </summary>
		public Coroutine StartCoroutine(IEnumerator routine)
		{
			var c = new Coroutine { routine = routine, frame = Engine.frame };
			routines.Add(c);
			Step(c);
			return c;
		}

		public void StopCoroutine(Coroutine routine) => routines.Remove(routine);

		void Step(Coroutine c)
		{
			if (c.routine.MoveNext())
				c.wait = c.routine.Current is WaitForSeconds w ? w.seconds : 0;
			else
				routines.Remove(c);
		}

		/// <summary>
		/// Counts scaled time off each wait; one started this frame waits for the next.
		/// </summary>
		internal void Tick()
		{
			foreach (var c in routines.ToList())
			{
				if (!this || !routines.Contains(c) || c.frame == Engine.frame)
					continue;
				c.wait -= Time.deltaTime;
				if (c.wait <= 1e-4f)
					Step(c);
			}
		}
	}

	public sealed class Coroutine
	{
		internal IEnumerator routine;
		internal float wait;
		internal int frame;
	}

	public sealed class WaitForSeconds
	{
		internal readonly float seconds;

		public WaitForSeconds(float seconds) => this.seconds = seconds;
	}

	/// <summary>
	/// Position only, through the parent chain: no rotation or scale.
	/// </summary>
	public class Transform : Component
	{
		Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform>();
		public Vector3 localPosition;

		public Vector3 position
		{
			get => parentTransform == null ? localPosition : parentTransform.position + localPosition;
			set => localPosition = parentTransform == null ? value : value - parentTransform.position;
		}

		/// <summary>
		/// A new parent keeps the world position.
		/// </summary>
		public Transform parent
		{
			get => parentTransform;
			set
			{
				var p = position;
				parentTransform?.children.Remove(this);
				parentTransform = value;
				value?.children.Add(this);
				position = p;
			}
		}

		public Transform GetChild(int index) => children[index];
	}
}
