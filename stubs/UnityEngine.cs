// Stand-in for the Unity engine (UnityEngine): not Unity, only the members that the game's scripts call,
// plus the frame loop (Engine) that a host uses to build scenes and run them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public string name;
		internal bool destroyed;

		public static implicit operator bool(Object o) { return o != null && !o.destroyed; }

		/// <summary>
		/// Here a GameObject is destroyed at once, with its children; a component passed in is
		/// ignored. Unity destroys components too, and removes objects after the current frame's
		/// Update loop.
		/// </summary>
		public static void Destroy(Object o)
		{
			if (!(o is GameObject go) || go.destroyed) return;
			go.SetActive(false);
			foreach (var g in go.Subtree()) { g.destroyed = true; Engine.objects.Remove(g); }
		}

		public static T FindObjectOfType<T>() where T : Component
		{
			return Engine.objects.Where(g => g.activeInHierarchy).Select(g => g.GetComponent<T>()).FirstOrDefault(c => c != null);
		}
	}

	public class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		public bool activeSelf { get; private set; } = true;
		public string tag = "Untagged";
		public Transform transform { get; }

		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			Engine.objects.Add(this);
		}

		public bool activeInHierarchy { get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

		public T AddComponent<T>() where T : Component, new()
		{
			// The new script's Awake and OnEnable wait for the next Step here, whereas Unity runs
			// them inside AddComponent when the object is active.
			var c = new T { gameObject = this, name = name };
			components.Add(c);
			return c;
		}

		public T GetComponent<T>() where T : Component { return components.OfType<T>().FirstOrDefault(); }
		public T[] GetComponents<T>() where T : Component { return components.OfType<T>().ToArray(); }

		internal IEnumerable<GameObject> Subtree() { return new[] { this }.Concat(transform.children.SelectMany(c => c.gameObject.Subtree())); }

		internal List<MonoBehaviour> Behaviours() { return Subtree().SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList(); }

		// Sends OnEnable / OnDisable to each woken behaviour whose activity changes.
		public void SetActive(bool value)
		{
			if (activeSelf == value) return;
			var behaviours = Behaviours();
			var live = behaviours.Where(b => b.isActiveAndEnabled).ToList();
			activeSelf = value;
			foreach (var b in behaviours)
				if (b.woken && live.Contains(b) != b.isActiveAndEnabled) b.Message(value ? "OnEnable" : "OnDisable");
		}

		public static GameObject Find(string name) { return Engine.objects.FirstOrDefault(g => g.name == name && g.activeInHierarchy); }

		public static GameObject FindGameObjectWithTag(string tag) { return Engine.objects.FirstOrDefault(g => g.tag == tag && g.activeInHierarchy); }

		public void SendMessage(string methodName, object value = null)
		{
			// A method that no script has is silently ignored here, while Unity's SendMessage logs
			// an error by default.
			foreach (var b in components.OfType<MonoBehaviour>().ToList()) b.Message(methodName, value);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
		public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }
	}

	public class Transform : Component
	{
		public Vector3 position;
		public Quaternion rotation = Quaternion.identity;
		internal readonly List<Transform> children = new List<Transform>();
		public Transform parent { get; private set; }

		public void SetParent(Transform p)
		{
			parent?.children.Remove(this);
			parent = p;
			p?.children.Add(this);
		}
	}

	public class Behaviour : Component
	{
		bool isEnabled = true;
		public bool isActiveAndEnabled { get { return isEnabled && gameObject.activeInHierarchy; } }

		public bool enabled
		{
			get { return isEnabled; }
			set
			{
				bool was = isActiveAndEnabled;
				isEnabled = value;
				if (this is MonoBehaviour m && m.woken && was != isActiveAndEnabled) m.Message(value ? "OnEnable" : "OnDisable");
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool woken, started;
		static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();

		// Calls the script's own method by name, as the engine does; an exception is logged, as in Unity.
		internal object Message(string method, object value = null)
		{
			var key = (GetType(), method, value == null ? 0 : 1);
			if (!methods.TryGetValue(key, out var m))
				methods[key] = m = GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
					.FirstOrDefault(x => x.Name == method && x.GetParameters().Length == key.Item3);
			try { return m?.Invoke(this, value == null ? null : new[] { value }); }
			catch (TargetInvocationException e) { Debug.LogError(e.InnerException); return null; }
		}

		public void Invoke(string methodName, float time) { Engine.Schedule(this, time, () => Message(methodName)); }

		public void StartCoroutine(string methodName)
		{
			if (Message(methodName) is IEnumerator routine) Engine.Resume(this, routine);
		}

		public static void print(object message) { Debug.Log(message); }
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public override string ToString() { return $"({x}, {y}, {z})"; }
	}

	public struct Quaternion
	{
		public float x, y, z, w;
		public static Quaternion identity { get { return new Quaternion { w = 1 }; } }
	}

	public class Collider : Behaviour { }
	public class CapsuleCollider : Collider { }
	public class MeshRenderer : Behaviour { }
	public class Rigidbody : Component { public bool isKinematic; }

	public class Collision
	{
		public GameObject gameObject { get; }
		public Collision(GameObject other) { gameObject = other; }
	}

	public class Animator : Behaviour
	{
		public readonly List<string> triggers = new List<string>();
		readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
		public void SetTrigger(string name) { triggers.Add(name); }
		public void SetBool(string name, bool value) { bools[name] = value; }
		public bool GetBool(string name) { return bools.TryGetValue(name, out var v) && v; }
	}

	public class AudioClip : Object { }

	public class AudioSource : Behaviour
	{
		public float volume = 1;
		public bool isPlaying { get; private set; }
		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
		public void PlayOneShot(AudioClip clip) { }
	}

	public static class AudioListener { public static float volume = 1; }

	// Saved values, kept in memory.
	public static class PlayerPrefs
	{
		static readonly SortedDictionary<string, object> values = new SortedDictionary<string, object>();
		public static IEnumerable<KeyValuePair<string, object>> All { get { return values; } }
		public static int GetInt(string key, int defaultValue = 0) { return values.TryGetValue(key, out var v) && v is int i ? i : defaultValue; }
		public static void SetInt(string key, int value) { values[key] = value; }
		public static float GetFloat(string key, float defaultValue = 0) { return values.TryGetValue(key, out var v) && v is float f ? f : defaultValue; }
		public static void SetFloat(string key, float value) { values[key] = value; }
		public static void DeleteAll() { values.Clear(); }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
		public static void LogError(object message) { Console.WriteLine("Error: " + message); }
	}

	public static class Time { public static float deltaTime; }

	public enum KeyCode { Escape }

	public static class Input
	{
		public static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();
		public static bool GetKey(KeyCode key) { return held.Contains(key); }
	}

	public static class Application
	{
		public static bool quit;
		public static readonly List<string> openedURLs = new List<string>();
		public static void Quit() { quit = true; Debug.Log("Application.Quit"); }
		/// <summary>
		/// Records and logs the link instead of opening it as Unity would.
		/// </summary>
		public static void OpenURL(string url) { openedURLs.Add(url); Debug.Log("Open URL " + url); }
	}

	public class WaitForSeconds
	{
		public readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	[AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
	public class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }

	// The frame loop: the host builds a scene's objects, then steps frames; Unity's messages come in Unity's order.
	public static class Engine
	{
		internal static readonly List<GameObject> objects = new List<GameObject>();
		static readonly List<(float at, MonoBehaviour owner, Action run)> timers = new List<(float, MonoBehaviour, Action)>();
		static float clock;
		static string sceneToLoad;
		// The host builds the named scene here.
		public static Action<string> sceneBuilder;
		public static IEnumerable<GameObject> Objects { get { return objects; } }

		internal static void Schedule(MonoBehaviour owner, float delay, Action run) { timers.Add((clock + delay, owner, run)); }

		// Runs at the end of the next frame: the outside services answer there.
		internal static void Later(Action run) { Schedule(null, 0, run); }

		internal static void Resume(MonoBehaviour owner, IEnumerator routine)
		{
			if (routine.MoveNext()) Schedule(owner, (routine.Current as WaitForSeconds)?.seconds ?? 0, () => Resume(owner, routine));
		}

		internal static void LoadScene(string name) { sceneToLoad = name; Debug.Log("Load scene " + name); }

		// Clears the scene and has the host build the one asked for.
		public static void Load(string name)
		{
			foreach (var g in objects.Where(g => g.transform.parent == null).ToList()) Object.Destroy(g);
			timers.Clear();
			sceneToLoad = null;
			sceneBuilder(name);
		}

		public static void Step(float deltaTime)
		{
			if (sceneToLoad != null) Load(sceneToLoad);
			Time.deltaTime = deltaTime;
			var all = objects.SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();
			foreach (var b in all.Where(b => !b.woken && b.gameObject.activeInHierarchy))
			{
				b.woken = true;
				b.Message("Awake");
				if (b.isActiveAndEnabled) b.Message("OnEnable");
			}
			foreach (var b in all.Where(b => !b.started && b.isActiveAndEnabled)) { b.started = true; b.Message("Start"); }
			foreach (var b in all.Where(b => b.started && b.isActiveAndEnabled)) b.Message("Update");
			clock += deltaTime;
			for (var due = NextDue(); due.run != null; due = NextDue())
			{
				timers.Remove(due);
				if (due.owner == null || !due.owner.gameObject.destroyed) due.run();
			}
		}

		static (float at, MonoBehaviour owner, Action run) NextDue()
		{
			return timers.Where(t => t.at <= clock + 1e-4f).OrderBy(t => t.at).FirstOrDefault();
		}
	}
}

namespace UnityEngine.UI
{
	public class Text : Behaviour { public string text = ""; }
	public class Image : Behaviour { }
	public class Button : Behaviour { public bool interactable = true; }
	/// <summary>
	/// The value is a plain field, so it is never clamped to the slider's range, unlike Unity's
	/// Slider.
	/// </summary>
	public class Slider : Behaviour { public float value; public float maxValue = 1; }
}

namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		// The load happens at the start of the next frame, as in Unity.
		public static void LoadScene(string sceneName) { Engine.LoadScene(sceneName); }
		public static void LoadSceneAsync(string sceneName) { Engine.LoadScene(sceneName); }
	}
}
