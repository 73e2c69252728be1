// Stand-in for the Unity engine: the members that src/ calls, and a plain player loop that runs
// the scripts in the order Unity does. It is not Unity and renders nothing.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public string name;

		public static T FindObjectOfType<T>() where T : Object
		{
			foreach (GameObject go in PlayerLoop.Objects)
				if (go.activeInHierarchy && go.GetComponent<T>() is T found) return found;
			return null;
		}
	}

	public class GameObject : Object
	{
		public int layer;
		public string tag;
		public bool activeSelf { get; private set; } = true;
		public readonly Transform transform;
		readonly List<Component> components = new List<Component>();

		public GameObject(string name)
		{
			this.name = name;
			PlayerLoop.Objects.Add(this);
			transform = AddComponent<Transform>();
		}

		public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

		public T AddComponent<T>() where T : Component, new()
		{
			T component = new T { gameObject = this };
			components.Add(component);
			if (component is MonoBehaviour behaviour)
			{
				PlayerLoop.Behaviours.Add(behaviour);
				// During a scene build Wake returns at once, so Awake waits until the whole scene
				// exists, unlike Unity, where AddComponent on an active object runs Awake before
				// returning.
				PlayerLoop.Wake();
			}
			return component;
		}

		public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

		/// <summary>
		/// No OnEnable or OnDisable is sent here, unlike Unity.
		/// </summary>
		public void SetActive(bool value)
		{
			bool wasActive = activeSelf;
			activeSelf = value;
			if (value && !wasActive) PlayerLoop.Wake();
		}

		/// <summary>
		/// A message that no script handles is dropped silently, where Unity's SendMessage by
		/// default logs an error.
		/// </summary>
		public void SendMessage(string methodName)
		{
			foreach (MonoBehaviour behaviour in components.OfType<MonoBehaviour>().ToArray())
				PlayerLoop.Send(behaviour, methodName);
		}

		public static GameObject Find(string name) => PlayerLoop.Objects.FirstOrDefault(go => go.name == name && go.activeInHierarchy);
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;

		public T GetComponent<T>() => gameObject.GetComponent<T>();

		public T GetComponentInChildren<T>()
		{
			if (GetComponent<T>() is T own) return own;
			foreach (GameObject go in PlayerLoop.Objects)
				for (Transform t = go.transform.parent; t != null; t = t.parent)
					if (t == transform && go.activeInHierarchy && go.GetComponent<T>() is T found) return found;
			return default;
		}
	}

	public class Transform : Component
	{
		public Vector3 position;
		public Transform parent;
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;

		public void StartCoroutine(IEnumerator routine) => PlayerLoop.Resume(this, routine);
	}

	/// <summary>
	/// The player loop, driven by the host (the example or a test). A step is one frame of
	/// Time.deltaTime: Start for new components, then FixedUpdate, Update, the coroutines that are
	/// due and LateUpdate. A scene is a name with a method that builds and wires its objects.
	/// </summary>
	public static class PlayerLoop
	{
		public static readonly Dictionary<string, Action> Scenes = new Dictionary<string, Action>();
		public static readonly List<GameObject> Objects = new List<GameObject>();
		public static bool quit;
		internal static readonly List<MonoBehaviour> Behaviours = new List<MonoBehaviour>();
		internal static double clock;
		internal static string pendingScene;
		static bool building;
		static List<(MonoBehaviour owner, IEnumerator routine, double until)> routines = new List<(MonoBehaviour, IEnumerator, double)>();
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

		/// <summary>Drops every object, builds the scene, then wakes it as Unity wakes a loaded scene.</summary>
		internal static void Load(string scene)
		{
			Objects.Clear();
			Behaviours.Clear();
			routines.Clear();
			building = true;
			Scenes[scene]();
			building = false;
			Wake();
		}

		internal static void Wake()
		{
			if (building) return;
			foreach (MonoBehaviour behaviour in Behaviours.ToArray())
				if (!behaviour.awoken && behaviour.gameObject.activeInHierarchy)
				{
					behaviour.awoken = true;
					Send(behaviour, "Awake");
				}
		}

		internal static object Send(MonoBehaviour behaviour, string message)
		{
			var key = (behaviour.GetType(), message);
			if (!methods.TryGetValue(key, out MethodInfo method))
				methods[key] = method = key.Item1.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
			return method?.Invoke(behaviour, BindingFlags.DoNotWrapExceptions, null, null, null);
		}

		internal static void Resume(MonoBehaviour owner, IEnumerator routine)
		{
			// A yield that is not WaitForSeconds waits for the next step.
			if (routine.MoveNext())
				routines.Add((owner, routine, clock + (routine.Current is WaitForSeconds wait ? wait.seconds : 1e-4)));
		}

		static bool Running(MonoBehaviour behaviour) => behaviour.enabled && behaviour.gameObject.activeInHierarchy;

		static void Phase(string message)
		{
			foreach (MonoBehaviour behaviour in Behaviours.Where(Running).ToArray())
				if (behaviour.started && Running(behaviour)) Send(behaviour, message);
		}

		public static void Step()
		{
			if (quit) return;
			if (pendingScene != null)
			{
				string scene = pendingScene;
				pendingScene = null;
				Load(scene);
			}
			clock += Time.deltaTime;
			foreach (MonoBehaviour behaviour in Behaviours.Where(Running).ToArray())
				if (!behaviour.started)
				{
					behaviour.started = true;
					if (Send(behaviour, "Start") is IEnumerator routine) Resume(behaviour, routine);
				}
			// FixedUpdate runs once per step, where Unity runs it as many times as fixedDeltaTime
			// fits into the elapsed time, possibly not at all.
			Phase("FixedUpdate");
			Phase("Update");
			var due = routines.Where(r => r.until <= clock).ToList();
			routines.RemoveAll(r => r.until <= clock);
			foreach (var r in due)
				if (r.owner.gameObject.activeInHierarchy) Resume(r.owner, r.routine);
			Phase("LateUpdate");
			Input.down.Clear();
		}

		/// <summary>Plays that much game time at once, without sleeping.</summary>
		public static void Run(float seconds)
		{
			for (double end = clock + seconds - 1e-6; clock < end && !quit;) Step();
		}
	}

	public record struct Vector3(float x, float y, float z);

	public record struct Rect(float x, float y, float width, float height);

	public record struct Color(float r, float g, float b, float a)
	{
		public Color(float r, float g, float b) : this(r, g, b, 1f) { }
	}

	public class Camera : Behaviour
	{
		public Rect rect = new Rect(0, 0, 1, 1);
		public float orthographicSize = 1f;

		public static Camera main => PlayerLoop.Objects.Where(go => go.tag == "MainCamera" && go.activeInHierarchy).Select(go => go.GetComponent<Camera>()).FirstOrDefault(c => c != null);

		/// <summary>For an orthographic camera: its view is orthographicSize world units above and below its position.</summary>
		public Vector3 WorldToScreenPoint(Vector3 point)
		{
			float width = rect.width * Screen.width, height = rect.height * Screen.height, pixelsPerUnit = height / (2 * orthographicSize);
			Vector3 center = transform.position;
			return new Vector3(rect.x * Screen.width + width / 2 + (point.x - center.x) * pixelsPerUnit,
				rect.y * Screen.height + height / 2 + (point.y - center.y) * pixelsPerUnit, point.z - center.z);
		}
	}

	public static class Screen
	{
		public static int width = 800, height = 480;
	}

	public static class Mathf
	{
		public static int Max(int a, int b) => Math.Max(a, b);
		public static int Clamp(int value, int min, int max) => Math.Clamp(value, min, max);
		public static float Clamp01(float value) => Math.Clamp(value, 0f, 1f);
	}

	public static class Random
	{
		static readonly System.Random generator = new System.Random();

		/// <summary>Excludes max, and gives min when max is not above it.</summary>
		public static int Range(int min, int max) => max <= min ? min : generator.Next(min, max);
		/// <summary>
		/// Never returns max, while Unity's float Range includes it.
		/// </summary>
		public static float Range(float min, float max) => min + (float)generator.NextDouble() * (max - min);
	}

	public static class Time
	{
		/// <summary>
		/// Every step lasts this fixed, settable time, where Unity measures each frame.
		/// </summary>
		public static float deltaTime = 0.02f, fixedDeltaTime = 0.02f;
		public static float time => (float)PlayerLoop.clock;
	}

	public enum KeyCode { Escape }

	public static class Input
	{
		internal static readonly HashSet<KeyCode> down = new HashSet<KeyCode>();

		public static bool GetKeyDown(KeyCode key) => down.Contains(key);

		/// <summary>For the host: the key is down during the next step.</summary>
		public static void Press(KeyCode key) => down.Add(key);
	}

	public enum SystemLanguage { English, Russian, Unknown }

	public static class Application
	{
		/// <summary>
		/// Only English and Russian are told apart and every other language is Unknown, unlike
		/// Unity's full list.
		/// </summary>
		public static SystemLanguage systemLanguage => CultureInfo.CurrentCulture.TwoLetterISOLanguageName switch
		{
			"ru" => SystemLanguage.Russian,
			"en" => SystemLanguage.English,
			_ => SystemLanguage.Unknown
		};

		public static void Quit() => PlayerLoop.quit = true;
		public static void LoadLevel(string name) => PlayerLoop.Load(name);
		public static void LoadLevelAsync(string name) => PlayerLoop.pendingScene = name;
	}

	public static class Debug
	{
		public static void Log(object message) => Console.WriteLine(message);
	}

	public class WaitForSeconds
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class WaitForEndOfFrame { }

	public class ParticleSystem : Component
	{
		public int particleCount;
		public void Emit(int count) => particleCount += count;
	}

	public class AudioClip : Object { }

	public class AudioSource : Behaviour
	{
		public float pitch = 1f;
		public int timesPlayed;

		public void PlayOneShot(AudioClip clip) => timesPlayed++;
	}

	public class TextAsset : Object
	{
		public string text;
	}

	public static class Resources
	{
		/// <summary>Reads Resources/PATH.* beside the program.</summary>
		public static T Load<T>(string path) where T : TextAsset, new()
		{
			string file = Directory.GetFiles(Path.Combine(AppContext.BaseDirectory, "Resources"), path + ".*").FirstOrDefault();
			return file == null ? null : new T { name = path, text = File.ReadAllText(file) };
		}
	}

	public class ExecuteInEditMode : Attribute { }

	public class AddComponentMenu : Attribute
	{
		public AddComponentMenu(string menuName) { }
	}

	public class RequireComponent : Attribute
	{
		public RequireComponent(Type requiredComponent) { }
	}
}
