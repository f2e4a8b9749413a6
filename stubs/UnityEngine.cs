// Stand-in for the Unity engine (namespace UnityEngine), which can't be had here. It holds only the
// members that the game's scripts and the host call, and behaves as the engine does where the scripts
// rely on it: GameObjects form a tree, showing one sends OnEnable (and Start once) to the behaviours
// that thereby become active in the hierarchy, and Engine runs FixedUpdate and coroutines on a
// simulated clock. It renders nothing and plays no sound.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
	/// <summary>
	/// The engine's own loop, for the host: NewScene, then the scene's objects, then Load; Advance
	/// moves the clock, calling FixedUpdate every 0.02 s and resuming the coroutines that are due.
	/// </summary>
	public static class Engine
	{
		class Routine
		{
			public MonoBehaviour owner;
			public IEnumerator steps;
			public long due;
			public bool dead;
		}

		const long FixedStep = 20;
		internal static List<GameObject> objects = new List<GameObject> ();
		static List<Routine> routines = new List<Routine> ();
		static bool loaded;
		static long now, nextFixed;

		public static IEnumerable<GameObject> Roots => objects.Where (o => o.transform.parent == null);

		public static void NewScene ()
		{
			objects = new List<GameObject> ();
			routines = new List<Routine> ();
			loaded = false;
			now = 0;
			nextFixed = FixedStep;
		}

		public static void Load ()
		{
			loaded = true;
			foreach (var root in Roots.ToList ())
				Refresh (root);
		}

		public static void Advance (float seconds)
		{
			long target = now + Milliseconds (seconds);
			while (nextFixed <= target) {
				now = nextFixed;
				nextFixed += FixedStep;
				foreach (var behaviour in objects.SelectMany (o => o.components).OfType<MonoBehaviour> ().ToList ())
					if (behaviour.live)
						Send (behaviour, "FixedUpdate");
				foreach (var animation in objects.Where (o => o.activeInHierarchy).SelectMany (o => o.components).OfType<Animation> ())
					animation.Advance (FixedStep / 1000f);
				Resume ();
			}
			now = target;
			Resume ();
		}

		/// <summary>The method named so with count parameters, public or not, or null.</summary>
		public static MethodInfo FindMethod (object target, string name, int count)
		{
			return target.GetType ().GetMethods (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
				.FirstOrDefault (m => m.Name == name && m.GetParameters ().Length == count);
		}

		internal static bool Send (object target, string name, params object[] args)
		{
			var method = FindMethod (target, name, args.Length);
			if (method == null)
				return false;
			try {
				method.Invoke (target, args);
			} catch (TargetInvocationException e) {
				ExceptionDispatchInfo.Capture (e.InnerException).Throw ();
			}
			return true;
		}

		/// <summary>Sends OnEnable and Start to behaviours below o that became active, and stops the coroutines of those that were hidden.</summary>
		internal static void Refresh (GameObject o)
		{
			if (!loaded)
				return;
			foreach (var behaviour in o.components.OfType<MonoBehaviour> ().ToList ()) {
				bool active = o.activeInHierarchy;
				if (behaviour.live == active)
					continue;
				behaviour.live = active;
				if (active) {
					Send (behaviour, "OnEnable");
					if (!behaviour.started) {
						behaviour.started = true;
						Send (behaviour, "Start");
					}
				} else {
					foreach (var routine in routines.Where (r => r.owner == behaviour))
						routine.dead = true;
				}
			}
			foreach (var child in o.transform.children.ToList ())
				Refresh (child.gameObject);
		}

		internal static void StartRoutine (MonoBehaviour owner, IEnumerator steps)
		{
			var routine = new Routine { owner = owner, steps = steps };
			routines.Add (routine);
			Step (routine);
		}

		static void Step (Routine routine)
		{
			if (!routine.steps.MoveNext ())
				routine.dead = true;
			else
				routine.due = now + (routine.steps.Current is WaitForSeconds wait ? Milliseconds (wait.seconds) : 0);
		}

		static void Resume ()
		{
			foreach (var routine in routines.ToList ())
				if (!routine.dead && routine.due <= now)
					Step (routine);
			routines.RemoveAll (r => r.dead);
		}

		static long Milliseconds (float seconds)
		{
			return (long)Math.Round (seconds * 1000.0);
		}
	}

	public class GameObject
	{
		public string name;
		public string tag = "Untagged";
		public Transform transform;
		internal List<Component> components = new List<Component> ();
		bool active = true;

		public GameObject (string name)
		{
			this.name = name;
			transform = AddComponent<Transform> ();
			Engine.objects.Add (this);
		}

		public bool activeSelf => active;

		public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

		public void SetActive (bool value)
		{
			if (active == value)
				return;
			active = value;
			Engine.Refresh (this);
		}

		public T AddComponent<T> () where T : Component, new()
		{
			var component = new T { gameObject = this };
			components.Add (component);
			return component;
		}

		public T GetComponent<T> ()
		{
			return components.OfType<T> ().FirstOrDefault ();
		}

		public T[] GetComponents<T> ()
		{
			return components.OfType<T> ().ToArray ();
		}

		/// <summary>Any object of the scene by name, hidden ones included.</summary>
		public static GameObject Find (string name)
		{
			return Engine.objects.FirstOrDefault (o => o.name == name);
		}

		public static GameObject FindWithTag (string tag)
		{
			return Engine.objects.FirstOrDefault (o => o.tag == tag && o.activeInHierarchy);
		}

		/// <summary>Calls methodName, public or not, on every component that has it, with value or with no argument.</summary>
		public void SendMessage (string methodName, object value = null)
		{
			foreach (var component in components.ToList ())
				if (!Engine.Send (component, methodName, value))
					Engine.Send (component, methodName);
		}
	}

	public class Component
	{
		public GameObject gameObject;

		public T GetComponent<T> ()
		{
			return gameObject.GetComponent<T> ();
		}
	}

	public class Transform : Component, IEnumerable
	{
		Transform parentTransform;
		internal List<Transform> children = new List<Transform> ();

		public Transform parent {
			get { return parentTransform; }
			set {
				parentTransform?.children.Remove (this);
				parentTransform = value;
				parentTransform?.children.Add (this);
			}
		}

		public IEnumerator GetEnumerator ()
		{
			return children.GetEnumerator ();
		}
	}

	public class MonoBehaviour : Component
	{
		internal bool live, started;

		public void StartCoroutine (IEnumerator routine)
		{
			Engine.StartRoutine (this, routine);
		}
	}

	public class WaitForSeconds
	{
		internal readonly float seconds;

		public WaitForSeconds (float seconds)
		{
			this.seconds = seconds;
		}
	}

	/// <summary>Clips play once: at either end a clip stops and its time goes back to 0.</summary>
	public class Animation : Component, IEnumerable
	{
		readonly List<AnimationState> states = new List<AnimationState> ();

		public AnimationState this [string name] => states.FirstOrDefault (s => s.name == name);

		/// <summary>The clip of this length, as the scene's editor would add it.</summary>
		public void AddClip (string name, float length)
		{
			states.Add (new AnimationState { name = name, length = length });
		}

		public void Play (string name)
		{
			foreach (var state in states)
				state.enabled = state.name == name;
		}

		public IEnumerator GetEnumerator ()
		{
			return states.GetEnumerator ();
		}

		internal void Advance (float seconds)
		{
			foreach (var state in states.Where (s => s.enabled)) {
				state.time += state.speed * seconds;
				if (state.time <= 0f || state.time >= state.length) {
					state.time = 0f;
					state.enabled = false;
				}
			}
		}
	}

	public class AnimationState
	{
		public string name;
		public bool enabled;
		public float speed = 1f, time, length;

		public float normalizedTime {
			get { return time / length; }
			set { time = value * length; }
		}
	}

	/// <summary>A device: the sound is not played.</summary>
	public class AudioSource : Component
	{
		public void PlayDelayed (float delay)
		{
		}
	}

	public class Texture
	{
		public string name;
	}

	public class Material
	{
		public Color color = new Color (1f, 1f, 1f);
		readonly Dictionary<string, object> properties = new Dictionary<string, object> ();

		public void SetFloat (string name, float value) => properties [name] = value;

		public float GetFloat (string name) => properties.TryGetValue (name, out var v) ? (float)v : 0f;

		public void SetColor (string name, Color value) => properties [name] = value;

		public Color GetColor (string name) => properties.TryGetValue (name, out var v) ? (Color)v : default(Color);

		public void SetTexture (string name, Texture value) => properties [name] = value;

		public Texture GetTexture (string name) => properties.TryGetValue (name, out var v) ? (Texture)v : null;
	}

	public struct Color
	{
		public float r, g, b, a;

		public Color (float r, float g, float b, float a = 1f)
		{
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}

		public override string ToString ()
		{
			return string.Format (CultureInfo.InvariantCulture, "RGBA({0:F3}, {1:F3}, {2:F3}, {3:F3})", r, g, b, a);
		}
	}

	/// <summary>Kept in memory; where PLAYERPREFS names a file, loaded from it and written on every change.</summary>
	public static class PlayerPrefs
	{
		static readonly string file = Environment.GetEnvironmentVariable ("PLAYERPREFS");
		static readonly Dictionary<string, object> values = Read ();

		public static int GetInt (string key, int defaultValue = 0) => values.TryGetValue (key, out var v) && v is int i ? i : defaultValue;

		public static float GetFloat (string key, float defaultValue = 0f) => values.TryGetValue (key, out var v) && v is float f ? f : defaultValue;

		public static string GetString (string key, string defaultValue = "") => values.TryGetValue (key, out var v) && v is string s ? s : defaultValue;

		public static bool HasKey (string key) => values.ContainsKey (key);

		public static void SetInt (string key, int value) => Set (key, value);

		public static void SetFloat (string key, float value) => Set (key, value);

		public static void SetString (string key, string value) => Set (key, value);

		public static void DeleteAll ()
		{
			values.Clear ();
			Write ();
		}

		static void Set (string key, object value)
		{
			values [key] = value;
			Write ();
		}

		static Dictionary<string, object> Read ()
		{
			var read = new Dictionary<string, object> ();
			if (file != null && File.Exists (file)) {
				foreach (var line in File.ReadAllLines (file)) {
					var part = line.Split ('\t');
					read [part [0]] = part [1] == "int" ? int.Parse (part [2]) : part [1] == "float" ? float.Parse (part [2], CultureInfo.InvariantCulture) : (object)part [2];
				}
			}
			return read;
		}

		static void Write ()
		{
			if (file != null)
				File.WriteAllLines (file, values.Select (kv => kv.Key + "\t" + (kv.Value is int ? "int" : kv.Value is float ? "float" : "string") + "\t" + Convert.ToString (kv.Value, CultureInfo.InvariantCulture)));
		}
	}

	public static class Debug
	{
		public static void Log (object message)
		{
			Console.WriteLine (message);
		}
	}

	public static class Random
	{
		static readonly System.Random generator = new System.Random ();

		/// <summary>An int from min to max, max excluded.</summary>
		public static int Range (int min, int max)
		{
			return generator.Next (min, max);
		}
	}

	[AttributeUsage (AttributeTargets.Field, AllowMultiple = true)]
	public class SpaceAttribute : Attribute
	{
		public SpaceAttribute (float height)
		{
		}
	}

	[AttributeUsage (AttributeTargets.Field, AllowMultiple = true)]
	public class HeaderAttribute : Attribute
	{
		public HeaderAttribute (string header)
		{
		}
	}
}
