// Stand-in for the Unity engine (UnityEngine and UnityEngine.UI), not the engine itself: the members
// the scripts call, and the engine's own part written once: the scene's objects, Awake, Start and
// Update, coroutines, SendMessage, box-shaped physics, touches and the Android bridge. Engine holds
// the few calls a host drives it with.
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

		public string name { get; set; }

		public static implicit operator bool(Object obj) { return obj != null && !obj.destroyed; }

		public static void Destroy(Object obj)
		{
			if (obj == null)
				return;
			// Unity delays destruction until after the current frame's updates; in this stub the
			// object is marked destroyed and removed from the scene at once.
			obj.destroyed = true;
			Component component = obj as Component;
			if (component != null)
				component.gameObject.components.Remove(component);
			GameObject go = obj as GameObject;
			if (go != null) {
				go.transform.parent = null;
				foreach (Transform t in go.GetComponentsInChildren<Transform>(true)) {
					t.gameObject.destroyed = true;
					GameObject.scene.Remove(t.gameObject);
				}
			}
		}
	}

	public class GameObject : Object
	{
		internal static readonly List<GameObject> scene = new List<GameObject>();
		internal readonly List<Component> components = new List<Component>();

		public string tag = "Untagged";
		public int layer;
		public Transform transform { get; private set; }
		public bool activeSelf { get; private set; } = true;
		public bool activeInHierarchy { get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

		public GameObject(string name)
		{
			this.name = name;
			transform = new Transform { gameObject = this };
			components.Add(transform);
			scene.Add(this);
		}

		/// <summary>
		/// Unity's Find also accepts a path containing '/'; this stub only compares the whole name.
		/// </summary>
		public static GameObject Find(string name) { return scene.FirstOrDefault(g => g.name == name && g.activeInHierarchy); }

		/// <summary>
		/// In this stub only the flag changes: no Awake, OnEnable or OnDisable runs, so a component
		/// added while inactive never gets Awake, unlike in Unity.
		/// </summary>
		public void SetActive(bool value) { activeSelf = value; }

		public T AddComponent<T>() where T : Component
		{
			T component = (T)Activator.CreateInstance(typeof(T));
			component.gameObject = this;
			components.Add(component);
			if (activeInHierarchy)
				Engine.Call(component, "Awake");
			return component;
		}

		public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }

		public Component GetComponent(Type type) { return components.FirstOrDefault(type.IsInstanceOfType); }

		/// <summary>Matches the component's class or any class it derives from.</summary>
		public Component GetComponent(string type)
		{
			return components.FirstOrDefault(c => {
				for (Type t = c.GetType(); t != null; t = t.BaseType)
					if (t.Name == type)
						return true;
				return false;
			});
		}

		public T[] GetComponents<T>() { return components.OfType<T>().ToArray(); }

		public T[] GetComponentsInChildren<T>(bool includeInactive)
		{
			if (!includeInactive && !activeInHierarchy)
				return new T[0];
			return components.OfType<T>().Concat(transform.children.SelectMany(c => c.gameObject.GetComponentsInChildren<T>(includeInactive))).ToArray();
		}

		public void SendMessage(string methodName, SendMessageOptions options) { SendMessage(methodName, null, options); }

		/// <summary>Calls the method of that name, public or not, on every script of this object.</summary>
		public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			bool received = false;
			foreach (MonoBehaviour script in GetComponents<MonoBehaviour>())
				received |= Engine.Call(script, methodName, value);
			if (!received && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } }

		public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
		public Component GetComponent(string type) { return gameObject.GetComponent(type); }
		public T[] GetComponentsInChildren<T>(bool includeInactive) { return gameObject.GetComponentsInChildren<T>(includeInactive); }
	}

	public class Behaviour : Component
	{
		public bool enabled { get; set; } = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool started;

		public void StartCoroutine(IEnumerator routine) { Engine.StartCoroutine(this, routine); }
	}

	public class Transform : Component, IEnumerable
	{
		internal readonly List<Transform> children = new List<Transform>();
		private Transform parentTransform;

		public Vector3 position { get; set; }
		public Vector3 localScale { get; set; } = new Vector3(1, 1, 1);
		public Transform root { get { return parent == null ? this : parent.root; } }

		public Transform parent
		{
			get { return parentTransform; }
			set {
				if (parentTransform != null)
					parentTransform.children.Remove(this);
				parentTransform = value;
				if (value != null)
					value.children.Add(this);
			}
		}

		public Transform Find(string name) { return children.FirstOrDefault(c => c.gameObject.name == name); }
		public Transform FindChild(string name) { return Find(name); }
		public IEnumerator GetEnumerator() { return children.ToList().GetEnumerator(); }
	}

	public class Renderer : Component
	{
		public bool enabled { get; set; } = true;
		public Material[] materials { get; set; } = new Material[0];
		public Material[] sharedMaterials { get { return materials; } set { materials = value; } }
		/// <summary>
		/// In Unity, reading material gives the renderer its own copy of the material; in this stub
		/// material and sharedMaterial both return the same shared object.
		/// </summary>
		public Material material { get { return materials.FirstOrDefault(); } set { materials = new[] { value }.Concat(materials.Skip(1)).ToArray(); } }
		public Material sharedMaterial { get { return material; } set { material = value; } }
	}

	public class MeshRenderer : Renderer { }

	public class MeshFilter : Component { }

	/// <summary>A box at its transform's position, as large as its localScale.</summary>
	public class Collider : Component
	{
		public bool enabled { get; set; } = true;
	}

	public class Canvas : Behaviour { }

	public class TextMesh : Component
	{
		public string text { get; set; }
	}

	public class Material : Object
	{
		public Material(string name) { this.name = name; }

		/// <summary>The placeholders have one pass with no name.</summary>
		public string GetPassName(int pass) { return ""; }
	}

	public class ScriptableObject : Object
	{
		public static T CreateInstance<T>() where T : ScriptableObject, new() { return new T(); }
	}

	/// <summary>Maps a screen point one to one onto x,y and looks along +z.</summary>
	public class Camera : Behaviour
	{
		public static Camera main { get { return GameObject.scene.Where(g => g.tag == "MainCamera" && g.activeInHierarchy).Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c && c.enabled); } }

		public Ray ScreenPointToRay(Vector3 position) { return new Ray(new Vector3(position.x, position.y, transform.position.z), new Vector3(0, 0, 1)); }
	}

	public struct Ray
	{
		public Vector3 origin;
		public Vector3 direction;

		public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction; }
	}

	public struct RaycastHit
	{
		public Transform transform;
	}

	public static class Physics
	{
		/// <summary>The nearest enabled collider of an active object on a layer of the mask, on a ray along +z, as the camera casts them.</summary>
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask)
		{
			hitInfo = new RaycastHit();
			float nearest = float.MaxValue;
			foreach (Collider c in GameObject.scene.Where(g => g.activeInHierarchy && (layerMask & 1 << g.layer) != 0).SelectMany(g => g.GetComponents<Collider>()).Where(c => c.enabled)) {
				Vector3 p = c.transform.position, s = c.transform.localScale;
				float distance = Math.Max(0, p.z - s.z / 2 - ray.origin.z);
				if (Math.Abs(ray.origin.x - p.x) <= s.x / 2 && Math.Abs(ray.origin.y - p.y) <= s.y / 2
					&& p.z + s.z / 2 >= ray.origin.z && distance <= maxDistance && distance < nearest) {
					nearest = distance;
					hitInfo.transform = c.transform;
				}
			}
			return hitInfo.transform != null;
		}
	}

	public static class Mathf
	{
		public const float Infinity = float.PositiveInfinity;
	}

	public struct LayerMask
	{
		public int value { get; set; }

		public static implicit operator int(LayerMask mask) { return mask.value; }
		public static implicit operator LayerMask(int value) { return new LayerMask { value = value }; }
	}

	public record struct Vector2(float x, float y);

	public record struct Vector3(float x, float y, float z)
	{
		public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y, 0); }
		public override string ToString() { return "(" + x + ", " + y + ", " + z + ")"; }
	}

	public record struct Color(float r, float g, float b, float a)
	{
		public static Color red { get { return new Color(1, 0, 0, 1); } }
		public static Color green { get { return new Color(0, 1, 0, 1); } }
		public override string ToString() { return string.Format("RGBA({0:F3}, {1:F3}, {2:F3}, {3:F3})", r, g, b, a); }
	}

	public record struct Color32(byte r, byte g, byte b, byte a)
	{
		public static implicit operator Color(Color32 c) { return new Color(c.r / 255f, c.g / 255f, c.b / 255f, c.a / 255f); }
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public Vector2 position { get; set; }
		public TouchPhase phase { get; set; }
	}

	public static class Input
	{
		/// <summary>Set by the host: the fingers on the screen this frame.</summary>
		public static Touch[] touches { get; set; } = new Touch[0];
		public static int touchCount { get { return touches.Length; } }

		public static Touch GetTouch(int index) { return touches[index]; }
	}

	public static class Time
	{
		public static float deltaTime { get; internal set; }
	}

	public class WaitForSeconds
	{
		internal readonly float seconds;

		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public static class Debug
	{
		public static void Log(object message) { Engine.Print(message == null ? "Null" : message.ToString()); }
		public static void LogError(object message) { Engine.Print("error: " + message); }
	}

	public enum RuntimePlatform { LinuxPlayer, LinuxEditor, WindowsEditor, OSXEditor, Android, IPhonePlayer, WSAPlayerX86, WSAPlayerX64, WSAPlayerARM }

	public static class Application
	{
		/// <summary>Set by the host before the scene loads.</summary>
		public static RuntimePlatform platform { get; set; } = RuntimePlatform.LinuxPlayer;
	}

	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	public enum RuntimeInitializeLoadType { AfterSceneLoad, BeforeSceneLoad }

	[AttributeUsage(AttributeTargets.Method)]
	public class RuntimeInitializeOnLoadMethodAttribute : Attribute
	{
		public RuntimeInitializeLoadType loadType { get; private set; }

		public RuntimeInitializeOnLoadMethodAttribute(RuntimeInitializeLoadType loadType) { this.loadType = loadType; }
	}

	public class AddComponentMenu : Attribute
	{
		public AddComponentMenu(string menuName) { }
	}

	public class RequireComponent : Attribute
	{
		/// <summary>
		/// The constructor ignores its argument, so AddComponent adds no required component here,
		/// unlike in Unity.
		/// </summary>
		public RequireComponent(Type requiredComponent) { }
	}

	/// <summary>
	/// The hosting Android activity stands here: a call prints
	/// "android: CLASS.FIELD.METHOD(ARG, ...)", goes into Engine.Log and returns default.
	/// </summary>
	public class AndroidJavaObject
	{
		private readonly string path;

		public AndroidJavaObject(string path) { this.path = path; }

		/// <summary>
		/// This stub returns an object for any field name, whether or not such a field exists.
		/// </summary>
		public T GetStatic<T>(string fieldName) { return new AndroidJavaObject(path + "." + fieldName) is T field ? field : default(T); }

		public T Call<T>(string methodName, params object[] args)
		{
			Engine.Print("android: " + path + "." + methodName + "(" + string.Join(", ", args) + ")");
			return default(T);
		}
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className) { }
	}

	/// <summary>The host's calls: load a scene, run frames, read what was printed.</summary>
	public static class Engine
	{
		private class Routine
		{
			public MonoBehaviour owner;
			public IEnumerator steps;
			public float wait;
		}

		private static readonly List<Routine> routines = new List<Routine>();

		/// <summary>Every object of the scene, active or not.</summary>
		public static IEnumerable<GameObject> Objects { get { return GameObject.scene; } }

		/// <summary>Every line logged by the scripts or received by the activity since the scene loaded.</summary>
		public static readonly List<string> Log = new List<string>();

		/// <summary>Runs Assembly-CSharp's load-time methods before and after build makes the scene's objects.</summary>
		public static void LoadScene(Action build)
		{
			GameObject.scene.Clear();
			routines.Clear();
			Log.Clear();
			Input.touches = new Touch[0];
			RunLoadMethods(RuntimeInitializeLoadType.BeforeSceneLoad);
			build();
			RunLoadMethods(RuntimeInitializeLoadType.AfterSceneLoad);
		}

		private static void RunLoadMethods(RuntimeInitializeLoadType when)
		{
			foreach (MethodInfo method in Assembly.Load("Assembly-CSharp").GetTypes().SelectMany(t => t.GetMethods(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))) {
				RuntimeInitializeOnLoadMethodAttribute load = method.GetCustomAttribute<RuntimeInitializeOnLoadMethodAttribute>();
				if (load != null && load.loadType == when)
					Invoke(method, null);
			}
		}

		/// <summary>One frame: Start where it has not run yet, then Update, then the coroutines.</summary>
		public static void Frame(float deltaTime)
		{
			Time.deltaTime = deltaTime;
			List<MonoBehaviour> scripts = GameObject.scene.Where(g => g.activeInHierarchy).SelectMany(g => g.GetComponents<MonoBehaviour>()).Where(b => b.enabled).ToList();
			foreach (MonoBehaviour script in scripts.Where(b => !b.started).ToList()) {
				script.started = true;
				Call(script, "Start");
			}
			foreach (MonoBehaviour script in scripts.Where(b => b && b.enabled && b.gameObject.activeInHierarchy))
				Call(script, "Update");
			// Unity stops a script's coroutines when its object is deactivated or the script
			// destroyed; in this stub they are only skipped while the object is inactive, resume
			// when it is active again, and go on after the script is destroyed.
			foreach (Routine routine in routines.ToList().Where(r => r.owner.gameObject.activeInHierarchy)) {
				routine.wait -= deltaTime;
				if (routine.wait <= 0)
					Step(routine);
			}
		}

		/// <summary>Time passes at 60 frames a second.</summary>
		public static void Run(float seconds)
		{
			for (int i = 0; i < Math.Round(seconds * 60); i++)
				Frame(1 / 60f);
		}

		internal static void StartCoroutine(MonoBehaviour owner, IEnumerator steps)
		{
			Routine routine = new Routine { owner = owner, steps = steps };
			routines.Add(routine);
			Step(routine);
		}

		private static void Step(Routine routine)
		{
			try {
				if (routine.steps.MoveNext()) {
					WaitForSeconds wait = routine.steps.Current as WaitForSeconds;
					// Anything yielded other than WaitForSeconds waits one frame here. Unity would
					// also wait on a yielded nested coroutine or other yield instruction.
					routine.wait = wait != null ? wait.seconds : 0;
					return;
				}
			} catch (Exception e) {
				LogException(e);
			}
			routines.Remove(routine);
		}

		/// <summary>Calls a script's method of that name with no argument or with value; false when it has none.</summary>
		internal static bool Call(Component target, string methodName, object value = null)
		{
			MethodInfo method = target.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
				.FirstOrDefault(m => m.Name == methodName && m.GetParameters().Length <= 1);
			if (method == null)
				return false;
			Invoke(method, target, method.GetParameters().Length == 0 ? null : new[] { value });
			return true;
		}

		/// <summary>As in Unity, what a script throws is logged and the engine goes on.</summary>
		private static void Invoke(MethodInfo method, object target, object[] args = null)
		{
			try {
				method.Invoke(target, args);
			} catch (TargetInvocationException e) {
				LogException(e.InnerException);
			} catch (ArgumentException e) {
				LogException(e);
			}
		}

		private static void LogException(Exception e) { Debug.LogError(e.GetType().Name + ": " + e.Message); }

		internal static void Print(string line)
		{
			Console.WriteLine(line);
			Log.Add(line);
		}
	}
}

namespace UnityEngine.UI
{
	public class Image : Behaviour
	{
		public Color color { get; set; } = new Color(1, 1, 1, 1);
	}
}
