// Stand-in for the Unity engine, which can't run here: only the members that the scripts, the helper
// classes and the start call, with Unity's behaviour where the scripts rely on it. Engine, at the end,
// is not Unity's: it is the player loop that the start runs. Settings are environment variables.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public string name;
		internal bool destroyed;

		// As in Unity, a destroyed object compares equal to null and tests false.
		static bool IsNull(Object obj) { return ReferenceEquals(obj, null) || obj.destroyed; }
		public static implicit operator bool(Object obj) { return !IsNull(obj); }
		public static bool operator ==(Object a, Object b) { return IsNull(a) || IsNull(b) ? IsNull(a) && IsNull(b) : ReferenceEquals(a, b); }
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public override bool Equals(object other) { return ReferenceEquals(this, other); }
		public override int GetHashCode() { return base.GetHashCode(); }

		/// <summary>
		/// Unity's Destroy and DontDestroyOnLoad take any object, a component included; these cast
		/// to GameObject, so anything else throws InvalidCastException.
		/// </summary>
		public static void Destroy(Object obj) { Engine.Destroy((GameObject)obj); }
		public static void DontDestroyOnLoad(Object obj) { ((GameObject)obj).keepOnLoad = true; }
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool keepOnLoad;
		bool active = true;
		public readonly Transform transform;

		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			Engine.objects.Add(this);
		}

		public T AddComponent<T>() where T : Component, new()
		{
			T component = new T { name = name, gameObject = this };
			components.Add(component);
			if (component is MonoBehaviour && activeInHierarchy)
			{
				Engine.Send(component, "Awake");
				// Unity's Destroy waits for the frame's end, with OnEnable then OnDisable; this one is at once.
				if (activeInHierarchy)
					Engine.Send(component, "OnEnable");
			}
			return component;
		}

		public T GetComponent<T>() where T : Component { return components.OfType<T>().FirstOrDefault(); }
		/// <summary>
		/// Unlike Unity, switching an object here sends no OnEnable or OnDisable to its behaviours,
		/// and setting a behaviour's enabled field sends none either.
		/// </summary>
		public void SetActive(bool value) { active = value; }
		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy { get { return active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
		/// <summary>
		/// Unity's Find also takes a slash-separated path; this one matches only a whole name.
		/// </summary>
		public static GameObject Find(string name) { return Engine.objects.Find(o => o.name == name && o.activeInHierarchy); }

		// Calls the method, private or public, on each of the object's behaviours, as NGUI's buttons do.
		public void SendMessage(string methodName)
		{
			bool received = false;
			foreach (MonoBehaviour behaviour in components.OfType<MonoBehaviour>().ToList())
				received |= Engine.Send(behaviour, methodName);
			if (!received)
				Debug.LogWarning("SendMessage " + methodName + " has no receiver!");
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }
	}

	public class Transform : Component
	{
		public Transform parent;
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		public Coroutine StartCoroutine(IEnumerator routine) { return Engine.StartCoroutine(this, routine); }
		public void StopAllCoroutines() { Engine.StopCoroutines(this); }
	}

	public sealed class Coroutine
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal bool done;
	}

	public class BoxCollider : Component
	{
		public bool enabled = true;
	}

	public class AudioSource : Behaviour
	{
		public float volume = 1.0f;
		public bool isPlaying { get; private set; }
		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
	}

	public class AssetBundle : Object
	{
		public void Unload(bool unloadAllLoadedObjects)
		{
			Debug.Log("AssetBundle.Unload: " + name);
			// The flag is ignored: Unity's Unload(true) also destroys the objects loaded from the
			// bundle, which this stub leaves alone.
			destroyed = true;
		}
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
	}

	public struct Color
	{
		public float r, g, b, a;
		public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
		public static void LogWarning(object message) { Console.WriteLine("Warning: " + message); }
	}

	public enum RuntimePlatform { IPhonePlayer, Android }

	public static class Application
	{
		public static int targetFrameRate;

		// UNITY_PERSISTENT_DATA_PATH, by default the user's local data folder's TruckMenu folder.
		public static string persistentDataPath
		{
			get
			{
				string path = Engine.Setting("UNITY_PERSISTENT_DATA_PATH", Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "TruckMenu"));
				Directory.CreateDirectory(path);
				return path;
			}
		}

		/// <summary>
		/// Always Android here, whatever the host.
		/// </summary>
		public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }

		public static void Quit()
		{
			// Unity also sends OnApplicationQuit to behaviours before quitting; this stub sends
			// none.
			Debug.Log("Application.Quit");
			Engine.hasQuit = true;
			Engine.DestroyScene(true);
		}

		public static void OpenURL(string url) { Debug.Log("Application.OpenURL: " + url); }

		// There are no level scenes here: the name is recorded, and the menu scene goes as Unity unloads it.
		public static void LoadLevel(string name)
		{
			Debug.Log("Application.LoadLevel: " + name);
			Engine.loadedScene = name;
			Engine.DestroyScene(false);
		}
	}

	public static class Screen
	{
		// UNITY_SCREEN, as WIDTHxHEIGHT, by default 1136x640.
		static string[] Size() { return Engine.Setting("UNITY_SCREEN", "1136x640").Split('x'); }
		public static int width { get { return int.Parse(Size()[0]); } }
		public static int height { get { return int.Parse(Size()[1]); } }
	}

	public enum KeyCode { Escape }

	public static class Input
	{
		public static bool GetKeyDown(KeyCode key) { return Engine.keyDown == key; }
	}

	public static class QualitySettings
	{
		internal static int level = 3;
		public static int GetQualityLevel() { return level; }
		/// <summary>
		/// The second argument is ignored; only the stored index changes.
		/// </summary>
		public static void SetQualityLevel(int index, bool applyExpensiveChanges) { level = index; }
	}

	public static class Time
	{
		/// <summary>
		/// A fixed sixtieth of a second, whereas Unity's is the time the last frame took.
		/// </summary>
		public static float deltaTime { get { return 1.0f / 60; } }
	}

	public static class AndroidJNI
	{
		/// <summary>
		/// Attaches nothing and reports success.
		/// </summary>
		public static int AttachCurrentThread() { return 0; }
	}

	public enum iPhoneNetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

	public static class iPhoneSettings
	{
		// UNITY_REACHABILITY, by default ReachableViaLocalAreaNetwork.
		public static iPhoneNetworkReachability internetReachability
		{
			get { return (iPhoneNetworkReachability)Enum.Parse(typeof(iPhoneNetworkReachability), Engine.Setting("UNITY_REACHABILITY", "ReachableViaLocalAreaNetwork")); }
		}
	}

	/// <summary>
	/// Not Unity's: the player loop that the start runs, frame by frame, and the input it feeds in.
	/// </summary>
	public static class Engine
	{
		internal static readonly List<GameObject> objects = new List<GameObject>();
		static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly HashSet<MonoBehaviour> started = new HashSet<MonoBehaviour>();
		internal static KeyCode? keyDown;

		public static bool hasQuit { get; internal set; }
		public static string loadedScene { get; internal set; }
		public static int runningCoroutines { get { return coroutines.Count; } }
		public static IReadOnlyList<GameObject> sceneObjects { get { return objects; } }

		internal static string Setting(string name, string fallback)
		{
			string value = Environment.GetEnvironmentVariable(name);
			return string.IsNullOrEmpty(value) ? fallback : value;
		}

		// The key is down during the next frame only.
		public static void PressKey(KeyCode key) { keyDown = key; }

		public static void Frame()
		{
			foreach (MonoBehaviour behaviour in Live())
				if (started.Add(behaviour))
					Send(behaviour, "Start");
			Each("Update");
			foreach (Coroutine coroutine in coroutines.ToList())
				if (coroutines.Contains(coroutine) && Ready(coroutine.routine.Current))
					Step(coroutine);
			Each("LateUpdate");
			Each("OnGUI");
			keyDown = null;
		}

		public static void Pause(bool paused)
		{
			foreach (MonoBehaviour behaviour in Live())
				Send(behaviour, "OnApplicationPause", paused);
		}

		// Ends the scene and all that the engine holds, as a fresh start of the player would have it.
		public static void Reset()
		{
			DestroyScene(true);
			coroutines.Clear();
			started.Clear();
			keyDown = null;
			hasQuit = false;
			loadedScene = null;
			QualitySettings.level = 3;
		}

		static List<MonoBehaviour> Live()
		{
			return objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<MonoBehaviour>()).Where(b => b.enabled).ToList();
		}

		static void Each(string message)
		{
			foreach (MonoBehaviour behaviour in Live())
				if (behaviour.enabled && behaviour.gameObject.activeInHierarchy)
					Send(behaviour, message);
		}

		static bool Ready(object wait)
		{
			if (wait is Coroutine)
				return ((Coroutine)wait).done;
			if (wait is WWW)
				return ((WWW)wait).isDone;
			return true;
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			Coroutine coroutine = new Coroutine { owner = owner, routine = routine };
			coroutines.Add(coroutine);
			Step(coroutine);
			return coroutine;
		}

		internal static void StopCoroutines(MonoBehaviour owner)
		{
			coroutines.RemoveAll(c => ReferenceEquals(c.owner, owner));
		}

		static void Step(Coroutine coroutine)
		{
			if (!coroutine.routine.MoveNext())
			{
				coroutine.done = true;
				coroutines.Remove(coroutine);
			}
		}

		// Calls a message method of any visibility; as in Unity, an exception in it is logged and the
		// frame goes on.
		internal static bool Send(Component target, string method, params object[] args)
		{
			MethodInfo info = target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, args.Select(a => a.GetType()).ToArray(), null);
			if (info == null)
				return false;
			try
			{
				info.Invoke(target, args);
			}
			catch (TargetInvocationException e)
			{
				// Unity logs such an exception as an error; here it goes to standard output like
				// any other log line.
				Debug.Log(e.InnerException);
			}
			return true;
		}

		internal static void Destroy(GameObject gameObject)
		{
			foreach (GameObject child in objects.Where(o => ReferenceEquals(o.transform.parent, gameObject.transform)).ToList())
				Destroy(child);
			if (gameObject.activeInHierarchy)
				foreach (MonoBehaviour behaviour in gameObject.components.OfType<MonoBehaviour>().Where(b => b.enabled))
					Send(behaviour, "OnDisable");
			gameObject.destroyed = true;
			foreach (Component component in gameObject.components)
				component.destroyed = true;
			objects.Remove(gameObject);
			coroutines.RemoveAll(c => ReferenceEquals(c.owner.gameObject, gameObject));
		}

		internal static void DestroyScene(bool all)
		{
			foreach (GameObject root in objects.Where(o => o.transform.parent == null && (all || !o.keepOnLoad)).ToList())
				Destroy(root);
		}
	}
}
