// Stand-in for the Unity engine: the members that the game's scripts call, and the host's side
// (Engine), which runs the frames and input that the engine would. Not Unity's code.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public class Object {
		public string name;

		// A scene copy of a GameObject at that place
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) {
			// Instantiate here makes a bare object that has the copied name and place but none of
			// the original's components or children, unlike Unity, which copies them.
			GameObject copy				= new GameObject(original.name + "(Clone)");
			copy.transform.position		= position;
			copy.transform.rotation		= rotation;
			return copy;
		}

		public static void Destroy(Object obj) {
			// Destroy here removes a GameObject at once and does nothing for a component, unlike
			// Unity, which destroys either one after the current Update loop.
			Engine.scene.Remove(obj as GameObject);
		}

		// The active scene objects of that type, as an array of that type
		public static Object[] FindObjectsOfType(Type type) {
			// Only GameObjects are searched here, so a component type always gives an empty array,
			// unlike Unity, which returns the components.
			return Engine.scene.Where(o => o.activeInHierarchy && type.IsInstanceOfType(o)).ToArray();
		}
	}

	public class GameObject : Object {
		public Transform transform;
		public bool activeSelf				= true;
		internal List<Component> components	= new List<Component>();

		public GameObject(string name) {
			this.name				= name;
			transform				= new Transform { gameObject = this };
			Engine.scene.Add(this);
		}

		public GameObject gameObject => this;
		public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

		public void SetActive(bool value) {
			activeSelf				= value;
		}

		public T GetComponent<T>() {
			return components.OfType<T>().FirstOrDefault();
		}

		public T AddComponent<T>() where T : Component, new() {
			T component				= new T { gameObject = this };
			components.Add(component);
			return component;
		}

		// An active object by its name, or by a "parent/child" path
		public static GameObject Find(string name) {
			string[] path			= name.Split('/');
			// Only the first part of the path is compared, and only with the direct parent, unlike
			// Unity, which walks the whole path.
			return Engine.scene.FirstOrDefault(o => o.activeInHierarchy && o.name == path[path.Length - 1] && (path.Length == 1 || o.transform.parent?.gameObject.name == path[0]));
		}

		public void SendMessage(string method, object value) {
			foreach (Component component in components.ToList()) {
				Engine.Call(component, method, value);
			}
		}
	}

	public class Component : Object {
		public GameObject gameObject;
		public Transform transform => gameObject.transform;
		public new string name => gameObject.name;
		internal bool awoken, started;

		public T GetComponent<T>() {
			return gameObject.GetComponent<T>();
		}
	}

	public class Behaviour : Component {
		public bool enabled				= true;
	}

	public class MonoBehaviour : Behaviour {
	}

	public class Collider : Component {
	}

	public class Transform : Component {
		public Vector3 position;
		public Quaternion rotation;
		public Vector3 localScale		= new Vector3(1, 1, 1);
		/// <summary>
		/// Setting a parent here leaves position independent of it, unlike Unity, where moving a
		/// parent moves its children.
		/// </summary>
		public Transform parent;

		public void Translate(Vector3 translation) {
			position				= position + translation;
		}

		public void Rotate(Vector3 eulerAngles) {
			// Angles add up here without wrapping into 0 to 360, unlike Unity's eulerAngles.
			rotation.eulerAngles	= rotation.eulerAngles + eulerAngles;
		}
	}

	public record struct Vector3(float x, float y, float z) {
		public static Vector3 up => new Vector3(0, 1, 0);
		public static Vector3 down => new Vector3(0, -1, 0);
		public static Vector3 zero => new Vector3(0, 0, 0);
		public float magnitude => (float)Math.Sqrt(x * x + y * y + z * z);

		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
		public override string ToString() => $"({x}, {y}, {z})";
	}

	// A rotation, held as its Euler angles
	public struct Quaternion {
		public Vector3 eulerAngles;

		public static Quaternion Euler(Vector3 euler) => new Quaternion { eulerAngles = euler };
	}

	public record struct Rect(float x, float y, float width, float height);

	public struct Color {
		public static Color blue, yellow;
	}

	public static class Mathf {
		public static int Min(int a, int b) => Math.Min(a, b);
		public static int Max(int a, int b) => Math.Max(a, b);
	}

	public static class Time {
		public static float deltaTime;
		public static float timeScale	= 1;
	}

	public enum KeyCode { Escape }

	// A pressed button counts as down, held and up in that one frame
	public static class Input {
		public static bool GetButton(string name) => Engine.pressed.Contains(name);
		public static bool GetButtonDown(string name) => Engine.pressed.Contains(name);
		public static bool GetButtonUp(string name) => Engine.pressed.Contains(name);
		public static bool GetKeyDown(KeyCode key) => Engine.pressed.Contains(key.ToString());
	}

	public static class Screen {
		public static int width			= 1920;
		public static int height		= 1080;
		public static bool lockCursor	= false;
		public static bool showCursor	= true;
	}

	public static class Application {
		public static void Quit() {
			Engine.HasQuit			= true;
		}
	}

	public class GUISkin {
	}

	public static class GUI {
		public static GUISkin skin;

		public static bool Button(Rect position, string text) {
			Engine.buttons.Add((text, position));
			Vector3? click			= Engine.click;
			return click != null && click.Value.x >= position.x && click.Value.x < position.x + position.width && click.Value.y >= position.y && click.Value.y < position.y + position.height;
		}
	}

	// The host's side: the scene, the frames and the input
	public static class Engine {
		public static List<GameObject> scene				= new List<GameObject>();
		public static List<(string text, Rect rect)> buttons	= new List<(string text, Rect rect)>();
		public static bool HasQuit;
		internal static HashSet<string> pressed				= new HashSet<string>();
		internal static Vector3? click;

		// One frame: Awake, Start before the first Update, Update, OnGUI
		public static void Frame(float seconds) {
			Time.deltaTime			= seconds * Time.timeScale;
			Wake();
			foreach (Component component in Live()) {
				if (Runs(component)) {
					if (!component.started) {
						component.started	= true;
						Call(component, "Start");
					}
					Call(component, "Update");
				}
			}
			Wake();
			buttons.Clear();
			foreach (Component component in Live()) {
				if (Runs(component)) {
					Call(component, "OnGUI");
				}
			}
			pressed.Clear();
			click					= null;
		}

		public static void Press(string name) {
			pressed.Add(name);
		}

		// A click at that screen point (origin top left), in the next frame's OnGUI
		public static void Click(float x, float y) {
			click					= new Vector3(x, y, 0);
		}

		// An object outside the scene, to be copied in
		public static GameObject Prefab(string name) {
			GameObject prefab		= new GameObject(name);
			scene.Remove(prefab);
			return prefab;
		}

		public static void Reset() {
			scene.Clear();
			buttons.Clear();
			pressed.Clear();
			click					= null;
			HasQuit					= false;
			Time.timeScale			= 1;
			Screen.lockCursor		= false;
			Screen.showCursor		= true;
		}

		internal static void Call(Component component, string method, object value = null) {
			MethodInfo info			= component.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			info?.Invoke(component, info.GetParameters().Length == 0 ? null : new[] { value });
		}

		// Awake, once, on each component of an active object
		private static void Wake() {
			foreach (Component component in Live()) {
				if (!component.awoken && component.gameObject.activeInHierarchy) {
					component.awoken	= true;
					Call(component, "Awake");
				}
			}
		}

		private static List<Component> Live() {
			return scene.SelectMany(o => o.components).ToList();
		}

		// Awake, on an active object, and enabled
		private static bool Runs(Component component) {
			return component.awoken && component.gameObject.activeInHierarchy && (!(component is Behaviour behaviour) || behaviour.enabled);
		}
	}
}
