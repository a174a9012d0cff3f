// Stand-in for the Unity engine (UnityEngine and UnityEngine.UI), not the engine itself: only the members that
// the game's scripts, the start and the tests call. It runs Start and Update as the engine does, loads scenes
// whose builders are registered by name, and writes one line for each change that a player would see or hear.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public string name { get; set; }

		/// <summary>
		/// In this stub a GameObject is removed at once and a component is ignored, unlike Unity,
		/// which also destroys components and delays destruction until after the current Update
		/// loop.
		/// </summary>
		public static void Destroy (Object obj)
		{
			GameObject.live.Remove (obj as GameObject);
		}

		/// <summary>
		/// Searches inactive objects too in this stub, unlike Unity's FindObjectOfType, which skips
		/// inactive ones.
		/// </summary>
		public static T FindObjectOfType<T> () where T : Object
		{
			return GameObject.live.SelectMany (g => g.components).OfType<T> ().FirstOrDefault ();
		}
	}

	public class GameObject : Object
	{
		internal static List<GameObject> live = new List<GameObject> ();
		internal List<Component> components = new List<Component> ();
		private bool active = true;

		public GameObject (string name)
		{
			this.name = name;
			live.Add (this);
		}

		public bool activeSelf {
			get { return active; }
		}

		public void SetActive (bool value)
		{
			if (active != value)
				Console.WriteLine (name + (value ? " shown" : " hidden"));
			active = value;
		}

		public T AddComponent<T> () where T : Component, new()
		{
			T component = new T ();
			component.gameObject = this;
			components.Add (component);
			return component;
		}

		public T GetComponent<T> ()
		{
			return components.OfType<T> ().FirstOrDefault ();
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }

		public AudioSource audio {
			get { return GetComponent<AudioSource> (); }
		}

		public T GetComponent<T> ()
		{
			return gameObject.GetComponent<T> ();
		}

		/// <summary>
		/// Writes what changed as one line naming this object.
		/// </summary>
		internal void Report (string change)
		{
			Console.WriteLine (gameObject.name + change);
		}

		/// <summary>
		/// Sets a field that a player sees, reporting the change if there is one.
		/// </summary>
		internal void Change<T> (ref T field, T value, string change)
		{
			if (!Equals (field, value))
				Report (change);
			field = value;
		}
	}

	public class MonoBehaviour : Component
	{
		internal bool started;
	}

	public static class Application
	{
		private static Dictionary<string, Action> scenes = new Dictionary<string, Action> ();

		public static void RegisterScene (string name, Action build)
		{
			scenes [name] = build;
		}

		public static void LoadLevel (string name)
		{
			GameObject.live.Clear ();
			scenes [name] ();
		}

		/// <summary>
		/// Starts the scripts of active objects that have not started yet, then updates every started one.
		/// </summary>
		public static void RunFrame (float time)
		{
			Time.time = time;
			List<MonoBehaviour> scripts = GameObject.live.Where (g => g.activeSelf).SelectMany (g => g.components).OfType<MonoBehaviour> ().ToList ();
			foreach (MonoBehaviour script in scripts.Where (s => !s.started).ToList ()) {
				script.started = true;
				Send (script, "Start");
			}
			foreach (MonoBehaviour script in scripts.Where (s => s.gameObject.activeSelf))
				Send (script, "Update");
		}

		private static void Send (MonoBehaviour script, string message)
		{
			MethodInfo method = script.GetType ().GetMethod (message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			method?.Invoke (script, BindingFlags.DoNotWrapExceptions, null, null, null);
		}
	}

	public static class Time
	{
		public static float time { get; internal set; }
	}

	public static class Random
	{
		private static System.Random generator = new System.Random ();

		public static void InitState (int seed)
		{
			generator = new System.Random (seed);
		}

		public static int Range (int min, int max)
		{
			return max > min ? generator.Next (min, max) : min;
		}
	}

	public static class Debug
	{
		public static void Log (object message)
		{
			Console.WriteLine (message);
		}
	}

	public struct Vector2
	{
		public float x, y;

		public Vector2 (float x, float y)
		{
			this.x = x;
			this.y = y;
		}

		public static Vector2 operator + (Vector2 a, Vector2 b)
		{
			return new Vector2 (a.x + b.x, a.y + b.y);
		}

		public override string ToString ()
		{
			return "(" + x + ", " + y + ")";
		}
	}

	public struct Color
	{
		public float r, g, b, a;

		public Color (float r, float g, float b)
		{
			this.r = r;
			this.g = g;
			this.b = b;
			a = 1f;
		}

		public override string ToString ()
		{
			return "RGBA(" + r + ", " + g + ", " + b + ", " + a + ")";
		}
	}

	public class RectTransform : Component
	{
		private Vector2 position, corner;

		public Vector2 anchoredPosition {
			get { return position; }
			set { Change (ref position, value, " moved to " + value); }
		}

		public Vector2 offsetMax {
			get { return corner; }
			set { Change (ref corner, value, " top right corner moved to " + value); }
		}
	}

	public class Animator : Component
	{
		private string state;

		public void Play (string stateName)
		{
			Change (ref state, stateName, " plays " + stateName);
		}
	}

	public class AudioClip : Object
	{
	}

	public class AudioSource : Component
	{
		public void PlayOneShot (AudioClip clip)
		{
			Report (" plays sound " + clip.name);
		}
	}

	public class TextAsset : Object
	{
		public TextAsset (string text)
		{
			this.text = text;
		}

		public string text { get; private set; }
	}
}

namespace UnityEngine.UI
{
	public class Text : Component
	{
		private string shown = string.Empty;

		public string text {
			get { return shown; }
			set { Change (ref shown, value, ": " + value); }
		}
	}

	public class Image : Component
	{
		private Color tint = new Color (1f, 1f, 1f);

		public Color color {
			get { return tint; }
			set { Change (ref tint, value, " tinted " + value); }
		}

		public RectTransform rectTransform {
			get { return GetComponent<RectTransform> () ?? gameObject.AddComponent<RectTransform> (); }
		}
	}
}
