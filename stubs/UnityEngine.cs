// Stand-in for the Unity engine, not the engine itself: only the members that the game's scripts,
// the console start and the tests call. Nothing is drawn, simulated or heard; Engine, at the
// bottom, does the engine's own part: scenes, frames, coroutines and messages.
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

		/// <summary>
		/// In this stub only a null reference is false; Unity's conversion is also false for a
		/// destroyed object.
		/// </summary>
		public static implicit operator bool(Object o)
		{
			return (object)o != null;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;
		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } }

		public bool CompareTag(string tag)
		{
			return gameObject.tag == tag;
		}

		public T GetComponent<T>()
		{
			return gameObject.GetComponent<T>();
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;

		public void StartCoroutine(IEnumerator routine)
		{
			Engine.StartCoroutine(this, routine);
		}

		public static void print(object message)
		{
			Debug.Log(message);
		}
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";
		public readonly Transform transform;
		readonly List<Component> components = new List<Component>();

		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			Engine.objects.Add(this);
		}

		public bool activeSelf { get; private set; } = true;
		public bool activeInHierarchy { get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
		public GameObject gameObject { get { return this; } }

		public void SetActive(bool value)
		{
			bool was = activeInHierarchy;
			activeSelf = value;
			if (activeInHierarchy != was)
			{
				Engine.Activate(this, value);
			}
		}

		public T GetComponent<T>()
		{
			return components.OfType<T>().FirstOrDefault();
		}

		public T[] GetComponents<T>()
		{
			return components.OfType<T>().ToArray();
		}

		public T AddComponent<T>() where T : Component, new()
		{
			T component = new T();
			component.gameObject = this;
			components.Add(component);
			return component;
		}

		/// <summary>
		/// Matches the exact name only; Unity's Find also accepts a path with slashes to reach a
		/// child.
		/// </summary>
		public static GameObject Find(string name)
		{
			return Engine.objects.FirstOrDefault(o => o.activeInHierarchy && o.name == name);
		}

		public static GameObject FindGameObjectWithTag(string tag)
		{
			return Engine.objects.FirstOrDefault(o => o.activeInHierarchy && o.tag == tag);
		}

		/// <summary>
		/// Calls the method on each script that has it with a matching parameter count and silently
		/// skips the rest. Unity by default logs an error when no script receives the message.
		/// </summary>
		public void SendMessage(string methodName, object value)
		{
			if (activeInHierarchy)
			{
				foreach (MonoBehaviour script in GetComponents<MonoBehaviour>())
				{
					Engine.Call(script, methodName, value);
				}
			}
		}
	}

	public struct Vector3
	{
		public float x, y, z;

		public Vector3(float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public Vector3 normalized
		{
			get
			{
				float length = (float)Math.Sqrt(x * x + y * y + z * z);
				return length == 0 ? this : new Vector3(x / length, y / length, z / length);
			}
		}

		public static Vector3 operator -(Vector3 a, Vector3 b)
		{
			return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		}

		public override string ToString()
		{
			return "(" + x + ", " + y + ", " + z + ")";
		}
	}

	public class Transform : Component
	{
		public Vector3 position;
		public Vector3 forward = new Vector3(0, 0, 1);
		public Transform parent;

		/// <summary>
		/// Only forward is set, to the unit direction; Unity's LookAt rotates the whole transform.
		/// </summary>
		public void LookAt(Vector3 worldPosition)
		{
			forward = (worldPosition - position).normalized;
		}
	}

	public class Rigidbody : Component
	{
		public float angularDrag;
		public bool isKinematic;
	}

	public class Collider : Component
	{
	}

	public class Collision
	{
	}

	public class AudioSource : Behaviour
	{
		public bool isPlaying { get; private set; }

		public void Play()
		{
			isPlaying = true;
		}

		public void Stop()
		{
			isPlaying = false;
		}
	}

	public static class AudioListener
	{
		public static float volume = 1;
		public static bool pause;
	}

	public class Animation : Behaviour
	{
		public bool isPlaying { get; private set; }

		public void Play(string animation)
		{
			isPlaying = true;
		}

		public void Stop()
		{
			isPlaying = false;
		}
	}

	public class Texture : Object
	{
	}

	public class Material
	{
		public Texture mainTexture;
	}

	public class Renderer : Component
	{
		public readonly Material material = new Material();
	}

	public class HeaderAttribute : Attribute
	{
		public HeaderAttribute(string header)
		{
		}
	}

	public class WaitForSeconds
	{
		internal readonly float seconds;

		public WaitForSeconds(float seconds)
		{
			this.seconds = seconds;
		}
	}

	public static class Time
	{
		public static float timeScale = 1;
		/// <summary>
		/// Every frame lasts a fixed 0.02 s times timeScale, unlike Unity, which measures how long
		/// the last frame really took.
		/// </summary>
		public static float deltaTime { get { return Engine.frameTime * timeScale; } }
	}

	public static class Mathf
	{
		public static float Floor(float f)
		{
			return (float)Math.Floor(f);
		}
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Console.WriteLine(message);
		}
	}

	public static class PlayerPrefs
	{
		/// <summary>
		/// Values live only in memory for this process, unlike Unity, which saves them to disk.
		/// </summary>
		static readonly Dictionary<string, int> values = new Dictionary<string, int>();

		public static int GetInt(string key)
		{
			int value;
			return values.TryGetValue(key, out value) ? value : 0;
		}

		public static void SetInt(string key, int value)
		{
			values[key] = value;
		}

		public static void DeleteAll()
		{
			values.Clear();
		}
	}

	public enum RuntimePlatform { LinuxPlayer, Android }

	public static class Application
	{
		public static string openedURL;
		public static bool quitRequested;
		public static RuntimePlatform platform { get { return RuntimePlatform.LinuxPlayer; } }

		public static void OpenURL(string url)
		{
			Console.WriteLine("open " + url);
			openedURL = url;
		}

		/// <summary>
		/// Only prints and sets quitRequested, which ends the console loop; Unity closes the
		/// player.
		/// </summary>
		public static void Quit()
		{
			Console.WriteLine("quit");
			quitRequested = true;
		}
	}

	public enum KeyCode { Escape }

	public static class Input
	{
		public static bool GetKeyDown(KeyCode key)
		{
			return Engine.keys.Contains(key);
		}
	}

	/// <summary>
	/// The engine's own part: the scenes in build order, the objects of the loaded one, the frame
	/// loop, the coroutines and the messages found by name.
	/// </summary>
	public static class Engine
	{
		public const float frameTime = 0.02f;
		public static (string name, Action build)[] scenes;
		public static readonly List<GameObject> objects = new List<GameObject>();
		public static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
		internal static int loaded, pending = -1;
		static readonly List<Routine> routines = new List<Routine>();
		static bool building;

		class Routine
		{
			public MonoBehaviour owner;
			public IEnumerator body;
			public float wait;
		}

		public static void Load(int index)
		{
			objects.Clear();
			routines.Clear();
			pending = -1;
			loaded = index;
			building = true;
			scenes[index].build();
			building = false;
			foreach (GameObject o in objects.ToArray())
			{
				if (o.activeInHierarchy)
				{
					foreach (MonoBehaviour script in o.GetComponents<MonoBehaviour>())
					{
						Wake(script);
					}
				}
			}
		}

		public static void Frame()
		{
			foreach (MonoBehaviour script in Scripts())
			{
				if (!script.started && Live(script))
				{
					script.started = true;
					Call(script, "Start");
				}
			}
			foreach (MonoBehaviour script in Scripts())
			{
				if (script.started && Live(script))
				{
					Call(script, "Update");
				}
			}
			foreach (Routine routine in routines.ToArray())
			{
				if (routines.Contains(routine))
				{
					routine.wait -= Time.deltaTime;
					if (routine.wait <= 0.0001f)
					{
						Step(routine);
					}
				}
			}
			keys.Clear();
			if (pending >= 0)
			{
				Load(pending);
			}
		}

		public static void Call(MonoBehaviour script, string method, params object[] args)
		{
			MethodInfo info = script.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (info == null || info.GetParameters().Length != args.Length)
			{
				return;
			}
			try
			{
				info.Invoke(script, args);
			}
			catch (TargetInvocationException e)
			{
				Debug.Log(e.InnerException);
			}
		}

		internal static void StartCoroutine(MonoBehaviour owner, IEnumerator body)
		{
			Routine routine = new Routine { owner = owner, body = body };
			routines.Add(routine);
			Step(routine);
		}

		internal static void Activate(GameObject o, bool on)
		{
			if (building)
			{
				return;
			}
			foreach (MonoBehaviour script in o.GetComponents<MonoBehaviour>())
			{
				if (on && !script.awoken)
				{
					Wake(script);
				}
				else if (script.awoken)
				{
					if (script.enabled)
					{
						Call(script, on ? "OnEnable" : "OnDisable");
					}
					if (!on)
					{
						routines.RemoveAll(r => r.owner == script);
					}
				}
			}
			foreach (GameObject child in objects.Where(c => c.transform.parent == o.transform && c.activeSelf).ToArray())
			{
				Activate(child, on);
			}
		}

		static void Wake(MonoBehaviour script)
		{
			if (script.awoken)
			{
				return;
			}
			script.awoken = true;
			Call(script, "Awake");
			if (script.enabled)
			{
				Call(script, "OnEnable");
			}
		}

		static void Step(Routine routine)
		{
			try
			{
				if (routine.body.MoveNext())
				{
					WaitForSeconds wait = routine.body.Current as WaitForSeconds;
					routine.wait = wait == null ? 0 : wait.seconds;
					return;
				}
			}
			catch (Exception e)
			{
				Debug.Log(e);
			}
			routines.Remove(routine);
		}

		static MonoBehaviour[] Scripts()
		{
			return objects.SelectMany(o => o.GetComponents<MonoBehaviour>()).ToArray();
		}

		static bool Live(MonoBehaviour script)
		{
			return script.awoken && script.enabled && script.gameObject.activeInHierarchy;
		}
	}
}

namespace UnityEngine.SceneManagement
{
	public struct Scene
	{
		public string name;
		public int buildIndex;
	}

	public static class SceneManager
	{
		public static void LoadScene(int sceneBuildIndex)
		{
			Engine.pending = sceneBuildIndex;
		}

		public static void LoadScene(string sceneName)
		{
			LoadScene(Array.FindIndex(Engine.scenes, s => s.name == sceneName));
		}

		public static void LoadSceneAsync(string sceneName)
		{
			LoadScene(sceneName);
		}

		public static Scene GetActiveScene()
		{
			return new Scene { name = Engine.scenes[Engine.loaded].name, buildIndex = Engine.loaded };
		}
	}
}
