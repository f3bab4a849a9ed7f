// Stand-in for the Unity engine (UnityEngine and UnityEngine.UI): only the members this project calls,
// written from its callers. World is the host's part: the live objects, the clock and a clean world.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public static class World {
		internal static List<GameObject> Objects = new List<GameObject>();
		internal static List<Tuple<double, MonoBehaviour, string>> Pending = new List<Tuple<double, MonoBehaviour, string>>();
		internal static double Now;

		public static void Clear() {
			foreach(GameObject obj in Objects.ToArray()) {
				Object.Destroy(obj);
			}
			Pending.Clear();
			Now = 0;
			Time.timeScale = 1;
		}

		// Advances the clock by seconds of scaled time, running each Invoke that falls due.
		public static void Advance(float seconds) {
			double end = Now + seconds * Time.timeScale;
			for(;;) {
				var next = Pending.OrderBy(p => p.Item1).FirstOrDefault();
				if(next == null || next.Item1 > end) {
					break;
				}
				Pending.Remove(next);
				Now = next.Item1;
				if(next.Item2 != null) {
					next.Item2.Call(next.Item3);
				}
			}
			Now = end;
		}
	}

	public class Object {
		public string name;
		private bool destroyed;

		// A destroyed object equals null, as in Unity.
		public static bool operator ==(Object a, Object b) {
			return Alive(a) ? (object)a == (object)b : !Alive(b);
		}
		public static bool operator !=(Object a, Object b) {
			return !(a == b);
		}
		public override bool Equals(object other) {
			return base.Equals(other);
		}
		public override int GetHashCode() {
			return base.GetHashCode();
		}
		private static bool Alive(Object obj) {
			return (object)obj != null && !obj.destroyed;
		}

		/// <summary>
		/// Destroys at once and calls OnDestroy right away, where Unity defers the destruction to
		/// the end of the frame.
		/// </summary>
		public static void Destroy(Object obj) {
			if(!Alive(obj)) {
				return;
			}
			obj.destroyed = true;
			GameObject gameObject = obj as GameObject;
			if(obj is GameObject) {
				World.Objects.Remove(gameObject);
				foreach(Component c in gameObject.components.ToArray()) {
					Destroy(c);
				}
			} else {
				Component component = (Component)obj;
				component.gameObject.components.Remove(component);
				component.Call("OnDestroy");
			}
		}

		/// <summary>
		/// Returns components on inactive objects too, unlike Unity, whose FindObjectOfType skips
		/// inactive ones.
		/// </summary>
		public static Object FindObjectOfType(Type type) {
			return World.Objects.SelectMany(o => o.components).FirstOrDefault(type.IsInstanceOfType);
		}
		public static T FindObjectOfType<T>() where T : Object {
			return (T)FindObjectOfType(typeof(T));
		}

		// Calls the named method, private too, whose parameters match the arguments.
		internal void Call(string method, params object[] args) {
			MethodInfo m = GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
				.FirstOrDefault(x => x.Name == method && x.GetParameters().Length == args.Length);
			if(m != null) {
				m.Invoke(this, args);
			}
		}
	}

	public class GameObject : Object {
		internal List<Component> components = new List<Component>();
		public Transform transform;
		public bool activeSelf { get; private set; }

		public GameObject(string name) {
			this.name = name;
			activeSelf = true;
			World.Objects.Add(this);
			transform = AddComponent<Transform>();
		}

		/// <summary>
		/// Only sets the flag; Unity would also run OnEnable or OnDisable, and Awake on first
		/// activation.
		/// </summary>
		public void SetActive(bool value) {
			activeSelf = value;
		}

		public T AddComponent<T>() where T : Component {
			return (T)AddComponent(typeof(T));
		}
		/// <summary>
		/// Runs no Awake or OnEnable, which Unity calls on adding a component to an active object.
		/// </summary>
		public Component AddComponent(Type type) {
			Component c = (Component)Activator.CreateInstance(type);
			c.gameObject = this;
			c.name = name;
			components.Add(c);
			return c;
		}

		public T GetComponent<T>() {
			return components.OfType<T>().FirstOrDefault();
		}
		public T GetComponentInChildren<T>() {
			return Tree().OfType<T>().FirstOrDefault();
		}
		internal IEnumerable<Component> Tree() {
			return components.Concat(transform.children.SelectMany(t => t.gameObject.Tree()));
		}

		// Calls the named method on each of its components.
		public void SendMessage(string methodName, params object[] value) {
			foreach(Component c in components.ToArray()) {
				c.Call(methodName, value);
			}
		}
	}

	public class Component : Object {
		public GameObject gameObject;

		public T GetComponent<T>() {
			return gameObject.GetComponent<T>();
		}
		public T GetComponentInChildren<T>() {
			return gameObject.GetComponentInChildren<T>();
		}
		public T[] GetComponentsInChildren<T>() {
			return gameObject.Tree().OfType<T>().ToArray();
		}
	}

	public class Transform : Component {
		internal List<Transform> children = new List<Transform>();

		public void SetParent(Transform parent) {
			parent.children.Add(this);
		}
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		public void Invoke(string methodName, float time) {
			World.Pending.Add(Tuple.Create(World.Now + time, this, methodName));
		}
	}

	public class Camera : Behaviour {
		public static Camera main { get { return FindObjectOfType<Camera>(); } }
	}

	// Legacy animation: plays one clip at a time, backward when speed is -1.
	public class Animation : Behaviour {
		public string clip;
		public string playing;
		public float speed = 1;

		public void Play(string animation) {
			playing = animation;
		}
	}

	public class Animator : Behaviour {
		private Dictionary<string, bool> bools = new Dictionary<string, bool>();

		public void SetBool(string name, bool value) {
			bools[name] = value;
		}
		public bool GetBool(string name) {
			return bools.ContainsKey(name) && bools[name];
		}
	}

	public static class Time {
		public static float timeScale = 1;
	}

	public static class Screen {
		public static int width = 1920;
		public static int height = 1080;
	}

	public static class Application {
		public static string loadedLevelName { get; private set; }

		// Records the level's name; no scene is loaded.
		public static void LoadLevel(string name) {
			loadedLevelName = name;
			Debug.Log("Application.LoadLevel " + name);
		}
	}

	public static class Debug {
		public static void Log(object message) {
			Console.WriteLine(message);
		}
	}

	public class Shader : Object {
		/// <summary>
		/// Always returns a shader, even for an unknown name, where Unity returns null.
		/// </summary>
		public static Shader Find(string name) {
			return new Shader { name = name };
		}
	}

	public class Texture2D : Object {
		public int width;
		public int height;

		public Texture2D(int width, int height) {
			this.width = width;
			this.height = height;
		}
	}

	public class Sprite : Object {
		public Texture2D texture;

		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) {
			return new Sprite { texture = texture };
		}
	}

	public struct Rect {
		public float x, y, width, height;

		public Rect(float x, float y, float width, float height) {
			this.x = x;
			this.y = y;
			this.width = width;
			this.height = height;
		}
	}

	public struct Vector2 {
		public float x, y;

		public Vector2(float x, float y) {
			this.x = x;
			this.y = y;
		}
	}
}

namespace UnityEngine.UI {
	public class Button : Behaviour {
	}

	public class Image : Behaviour {
		public Sprite sprite;
	}

	public class Text : Behaviour {
		public string text;
	}
}
