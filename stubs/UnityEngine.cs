// Stand-in for the Unity engine: it draws and plays nothing, keeps the scripts' state, prints each
// change a player would see or hear, and runs the frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		public static string scene;
		public static bool quit;
		public static Action<string> sceneLoaded;
		internal static readonly List<GameObject> objects = new ();
		internal static readonly List<Coroutine> coroutines = new ();
		internal static int frames;

		internal static void Say (string line) => Console.WriteLine (line);

		// Lets the given seconds pass in frames of 1/60 s
		public static void Run (float seconds)
		{
			for (int i = (int) Math.Round (seconds * 60); i > 0; i--)
			{
				frames++;
				Frame ();
			}
		}

		// Start on new scripts of active objects, Update on all, then due coroutines
		public static void Frame ()
		{
			List<MonoBehaviour> live = objects.Where (o => o.activeSelf).SelectMany (o => o.components).OfType<MonoBehaviour> ().ToList ();
			foreach (MonoBehaviour b in live.Where (b => !b.started).ToList ())
			{
				b.started = true;
				Call (b, "Start");
			}
			foreach (MonoBehaviour b in live)
				Call (b, "Update");
			// Coroutines keep running here while their object is hidden; Unity stops a script's
			// coroutines when its GameObject is deactivated.
			foreach (Coroutine c in coroutines.ToArray ())
				if (coroutines.Contains (c) && (c.wait -= 1 / 60f) < 1e-4f && !c.Step ())
					coroutines.Remove (c);
		}

		static void Call (MonoBehaviour b, string method) => b.GetType ().GetMethod (method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke (b, null);

		public static List<T> Find<T> () => objects.SelectMany (o => o.components).OfType<T> ().ToList ();
	}

	public class GameObject
	{
		public readonly string name;
		public readonly Transform transform;
		internal readonly List<Component> components = new ();
		public bool activeSelf { get; private set; }

		/// <summary>
		/// Unity has no constructor that takes an active flag, and a GameObject built from a name
		/// always starts active.
		/// </summary>
		public GameObject (string name, bool active = true)
		{
			this.name = name;
			activeSelf = active;
			transform = AddComponent<Transform> ();
			Engine.objects.Add (this);
		}

		public void SetActive (bool value)
		{
			if (activeSelf != value)
				Engine.Say (name + (value ? " shown" : " hidden"));
			activeSelf = value;
		}

		public T AddComponent<T> () where T : Component, new ()
		{
			T c = new T ();
			c.gameObject = this;
			components.Add (c);
			return c;
		}
	}

	public class Component
	{
		public GameObject gameObject;
		public string name => gameObject.name;
		public T GetComponent<T> () => gameObject.components.OfType<T> ().FirstOrDefault ();
	}

	public class Transform : Component
	{
		readonly List<Transform> children = new ();
		public int childCount => children.Count;
		public Transform GetChild (int index) => children[index];
		/// <summary>
		/// The transform is only added to the new parent's list and stays in any earlier one; Unity
		/// detaches it from its old parent.
		/// </summary>
		public void SetParent (Transform parent) => parent.children.Add (this);
	}

	public class MonoBehaviour : Component
	{
		internal bool started;

		// Runs the routine at once up to its first yield
		public Coroutine StartCoroutine (IEnumerator routine)
		{
			Coroutine c = new Coroutine { routine = routine };
			if (c.Step ())
				Engine.coroutines.Add (c);
			return c;
		}

		public void StopCoroutine (Coroutine routine) => Engine.coroutines.Remove (routine);
	}

	public class Coroutine
	{
		internal IEnumerator routine;
		internal float wait;

		internal bool Step ()
		{
			if (!routine.MoveNext ())
				return false;
			wait = routine.Current is WaitForSeconds w ? w.seconds : 0;
			return true;
		}
	}

	public class WaitForSeconds
	{
		public readonly float seconds;
		public WaitForSeconds (float seconds) => this.seconds = seconds;
	}

	public class AudioSource : Component
	{
		float level = 1;
		public bool isPlaying { get; private set; }

		public float volume
		{
			get => level;
			set
			{
				if (isPlaying && level != value)
					Engine.Say (name + " volume " + value);
				level = value;
			}
		}

		public void Play ()
		{
			if (!isPlaying)
				Engine.Say (name + " plays at volume " + level);
			isPlaying = true;
		}

		public void Stop ()
		{
			if (isPlaying)
				Engine.Say (name + " stops");
			isPlaying = false;
		}
	}

	public static class Time
	{
		public static float time => Engine.frames / 60f;
	}

	public static class Debug
	{
		public static void Log (object message) => Console.WriteLine (message);
	}

	public static class Application
	{
		// Unloads the scene's objects and has the start build the new scene
		public static void LoadLevel (string name)
		{
			Engine.objects.Clear ();
			Engine.coroutines.Clear ();
			Engine.scene = name;
			Engine.Say ("scene " + name + " loaded");
			Engine.sceneLoaded?.Invoke (name);
		}

		public static void Quit ()
		{
			Engine.quit = true;
			Engine.Say ("application quits");
		}
	}
}

namespace UnityEngine.UI
{
	public class Text : Component
	{
		string value;

		public string text
		{
			get => value;
			set
			{
				if (this.value != value)
					Engine.Say (name + ": " + value);
				this.value = value;
			}
		}
	}

	public class Toggle : Component
	{
		bool on;

		public bool isOn
		{
			get => on;
			set
			{
				if (on != value)
					Engine.Say (name + (value ? " on" : " off"));
				on = value;
			}
		}
	}
}
