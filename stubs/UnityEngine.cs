// Stand-in for the Unity engine (UnityEngine, UnityEngine.UI, UnityEngine.SceneManagement), not the engine:
// only the members that src/, the iTween replacement and play/ call, a plain player loop and a text print
// of the screen in place of the renderer.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace UnityEngine
{
	/// <summary>
	/// Destroy here removes only the given object from the scene list and leaves its children
	/// there, while Unity destroys an object's children with it.
	/// </summary>
	public class Object
	{
		public string name;

		public static T Instantiate<T>(T original) where T : Object
		{
			// Only a GameObject can be cloned here: for a component the cast gives null and Copy
			// throws, while Unity's Instantiate clones the component's whole object.
			return (original as GameObject).Copy(null) as T;
		}

		public static void Destroy(Object obj)
		{
			if(obj is Component component)
			{
				component.gameObject.components.Remove(component);
			}
			else
			{
				PlayerLoop.scene.Remove((GameObject)obj);
			}
		}

		/// <summary>
		/// Destroy above already acts at once here.
		/// </summary>
		public static void DestroyImmediate(Object obj)
		{
			Destroy(obj);
		}

		public static void DontDestroyOnLoad(Object obj)
		{
			((obj as Component)?.gameObject ?? (GameObject)obj).kept = true;
		}

		public static Object[] FindObjectsOfType(Type type)
		{
			return PlayerLoop.scene.SelectMany(o => o.components).Where(type.IsInstanceOfType).ToArray();
		}
	}

	public class GameObject : Object
	{
		internal List<Component> components = new List<Component>();
		internal bool kept;

		/// <summary>
		/// Joins the scene being built.
		/// </summary>
		public GameObject(string name) : this(name, true)
		{
		}

		GameObject(string name, bool inScene)
		{
			this.name = name;
			Add(new Transform());
			if(inScene)
			{
				PlayerLoop.scene.Add(this);
			}
		}

		/// <summary>
		/// An object kept out of the scene (not found, not updated) that is only instantiated.
		/// </summary>
		public static GameObject Prefab(string name)
		{
			return new GameObject(name, false);
		}

		public Transform transform
		{
			get { return (Transform)components[0]; }
		}

		public static GameObject Find(string name)
		{
			// Matches the exact name only, unlike Unity's Find, which also takes a slash-separated
			// path and skips inactive objects.
			return PlayerLoop.scene.FirstOrDefault(o => o.name == name);
		}

		public T AddComponent<T>() where T : Component, new()
		{
			T component = new T();
			Add(component);
			(component as MonoBehaviour)?.Message("Awake");
			return component;
		}

		public T GetComponent<T>() where T : Component
		{
			return components.OfType<T>().FirstOrDefault();
		}

		public T GetComponentInChildren<T>() where T : Component
		{
			return GetComponent<T>() ?? transform.children.Select(c => c.gameObject.GetComponentInChildren<T>()).FirstOrDefault(c => c != null);
		}

		/// <summary>
		/// Calls the method, private too, on each script of this object that has it.
		/// </summary>
		public void SendMessage(string methodName, object value = null)
		{
			// A method name that no script has is ignored without a word, unlike Unity's default,
			// which logs an error when a message has no receiver.
			foreach(MonoBehaviour script in components.OfType<MonoBehaviour>().ToList())
			{
				script.Message(methodName, value);
			}
		}

		void Add(Component component)
		{
			component.gameObject = this;
			if(component is Transform && components.Count > 0)
			{
				components[0] = component;
			}
			else
			{
				components.Add(component);
			}
			if(component is MonoBehaviour script && PlayerLoop.scene.Contains(this))
			{
				PlayerLoop.starting.Add(script);
			}
		}

		internal GameObject Copy(Transform parent)
		{
			GameObject copy = new GameObject(parent == null ? name + "(Clone)" : name);
			copy.components.Clear();
			foreach(Component component in components)
			{
				copy.Add(component.Copy());
			}
			copy.transform.SetParent(parent);
			foreach(Transform child in transform.children)
			{
				child.gameObject.Copy(copy.transform);
			}
			copy.SendMessage("Awake");
			return copy;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;

		public Transform transform
		{
			get { return gameObject.transform; }
		}

		public T GetComponent<T>() where T : Component
		{
			return gameObject.GetComponent<T>();
		}

		public T GetComponentInChildren<T>() where T : Component
		{
			return gameObject.GetComponentInChildren<T>();
		}

		internal virtual Component Copy()
		{
			return (Component)MemberwiseClone();
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool started;

		internal bool live
		{
			get { return gameObject.components.Contains(this) && PlayerLoop.scene.Contains(gameObject); }
		}

		internal void Message(string method, object value = null)
		{
			MethodInfo info = GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			info?.Invoke(this, info.GetParameters().Length == 0 ? null : new[] { value });
		}
	}

	public class Transform : Component
	{
		public Vector3 position;
		public Vector3 localScale = new Vector3(1, 1, 1);
		internal List<Transform> children = new List<Transform>();

		public void SetParent(Transform parent)
		{
			// Only appends to the parent's list: the child keeps no link to its parent and is not
			// taken from an old one, while Unity's SetParent moves it between parents and keeps
			// its world position.
			parent?.children.Add(this);
		}

		internal override Component Copy()
		{
			Transform copy = (Transform)base.Copy();
			copy.children = new List<Transform>();
			return copy;
		}
	}

	public class RectTransform : Transform
	{
		public Vector2 sizeDelta;
	}

	public struct Vector2
	{
		public float x, y;

		public Vector2(float x, float y)
		{
			this.x = x;
			this.y = y;
		}
	}

	public struct Vector3
	{
		public float x, y, z;

		public Vector3(float x, float y, float z = 0)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public override string ToString()
		{
			return string.Format(CultureInfo.InvariantCulture, "({0:0.##}, {1:0.##}, {2:0.##})", x, y, z);
		}
	}

	public struct Color
	{
		public float r, g, b, a;

		public Color(float r, float g, float b, float a)
		{
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}

		public override string ToString()
		{
			// Prints hex, unlike Unity's "RGBA(r, g, b, a)" text.
			string hex = "#" + string.Concat(new[] { r, g, b }.Select(c => ((int)Math.Round(c * 255)).ToString("x2")));
			return a == 1 ? hex : hex + string.Format(CultureInfo.InvariantCulture, " alpha {0:0.##}", a);
		}
	}

	public static class ColorUtility
	{
		/// <summary>
		/// Reads #RRGGBB; false on anything else.
		/// </summary>
		public static bool TryParseHtmlString(string htmlString, out Color color)
		{
			color = new Color(0, 0, 0, 1);
			if(htmlString == null || htmlString.Length != 7 || htmlString[0] != '#' || !int.TryParse(htmlString.Substring(1), NumberStyles.AllowHexSpecifier, null, out int rgb))
			{
				return false;
			}
			color = new Color((rgb >> 16) / 255f, (rgb >> 8 & 255) / 255f, (rgb & 255) / 255f, 1);
			return true;
		}
	}

	public class Material
	{
		public Color color;
	}

	public class Renderer : Behaviour
	{
		public Material material = new Material();

		internal override Component Copy()
		{
			Renderer copy = (Renderer)base.Copy();
			copy.material = new Material { color = material.color };
			return copy;
		}
	}

	public class LineRenderer : Renderer
	{
		internal Vector3[] positions = new Vector3[2];

		public void SetPosition(int index, Vector3 position)
		{
			positions[index] = position;
		}

		internal override Component Copy()
		{
			LineRenderer copy = (LineRenderer)base.Copy();
			copy.positions = (Vector3[])positions.Clone();
			return copy;
		}
	}

	public class Light : Behaviour
	{
		public Color color;
	}

	public class Sprite : Object
	{
	}

	/// <summary>
	/// Orthographic: the view is centred on the camera's position, orthographicSize world units above and below.
	/// </summary>
	public class Camera : Behaviour
	{
		public float orthographicSize;

		public static Camera main
		{
			// Returns the first camera in the scene, unlike Unity, which returns the camera tagged
			// MainCamera.
			get { return PlayerLoop.scene.Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c != null); }
		}

		public int pixelWidth
		{
			get { return Screen.width; }
		}

		public int pixelHeight
		{
			get { return Screen.height; }
		}

		/// <summary>
		/// In pixels, origin bottom-left.
		/// </summary>
		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			float pixels = pixelHeight / 2f / orthographicSize;
			Vector3 centre = transform.position;
			return new Vector3((position.x - centre.x) * pixels + pixelWidth / 2f, (position.y - centre.y) * pixels + pixelHeight / 2f, position.z - centre.z);
		}
	}

	public static class Screen
	{
		public static int width, height;
	}

	public static class Random
	{
		static System.Random random = new System.Random();

		public static float value
		{
			// NextDouble never reaches 1, while Unity's value can be 1.
			get { return (float)random.NextDouble(); }
		}
	}

	public static class Time
	{
		/// <summary>
		/// A fixed step, so each Frame is exactly 0.02 s of game time, unlike Unity's measured
		/// frame time.
		/// </summary>
		public static float deltaTime = 0.02f;
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Console.Error.WriteLine(message);
		}
	}

	public static class Application
	{
		public static void Quit()
		{
			PlayerLoop.running = false;
		}
	}

	public enum KeyCode
	{
		Escape, F1, F2, F3, F4, F5
	}

	/// <summary>
	/// The start sets the state; Down and Up hold for the one frame after the press or release.
	/// </summary>
	public static class Input
	{
		public static Vector3 mousePosition;
		static bool[] held = new bool[3], down = new bool[3], up = new bool[3];
		static List<KeyCode> released = new List<KeyCode>();

		public static bool GetMouseButton(int button)
		{
			return held[button];
		}

		public static bool GetMouseButtonDown(int button)
		{
			return down[button];
		}

		public static bool GetMouseButtonUp(int button)
		{
			return up[button];
		}

		public static bool GetKeyUp(KeyCode key)
		{
			return released.Contains(key);
		}

		public static void SetMouseButton(int button, bool pressed)
		{
			held[button] = pressed;
			(pressed ? down : up)[button] = true;
		}

		public static void ReleaseKey(KeyCode key)
		{
			released.Add(key);
		}

		internal static void EndFrame(bool all)
		{
			down = new bool[3];
			up = new bool[3];
			released.Clear();
			if(all)
			{
				held = new bool[3];
			}
		}
	}

	/// <summary>
	/// Stands in for the engine's player loop and its renderer.
	/// </summary>
	public static class PlayerLoop
	{
		public static bool running;
		internal static List<GameObject> scene = new List<GameObject>();
		internal static List<MonoBehaviour> starting = new List<MonoBehaviour>();

		/// <summary>
		/// Empties the scene, kept objects too, and the registered scenes and input, as a new start.
		/// </summary>
		public static void Reset()
		{
			scene.Clear();
			starting.Clear();
			SceneManager.scenes.Clear();
			Input.EndFrame(true);
			running = true;
		}

		/// <summary>
		/// Runs the pending Starts, then the Updates, then clears input's one-frame states, then any scene load;
		/// true when a scene was loaded.
		/// </summary>
		public static bool Frame()
		{
			while(starting.Count > 0)
			{
				MonoBehaviour script = starting[0];
				starting.RemoveAt(0);
				if(script.live)
				{
					script.started = true;
					// Start runs even on a disabled script, unlike Unity, which waits until a
					// disabled script is first enabled.
					script.Message("Start");
				}
			}
			foreach(MonoBehaviour script in scene.SelectMany(o => o.components).OfType<MonoBehaviour>().Where(s => s.started).ToList())
			{
				if(script.live && script.enabled)
				{
					script.Message("Update");
				}
			}
			Input.EndFrame(false);
			return SceneManager.Load();
		}

		/// <summary>
		/// A line for each visible part of each object in the scene.
		/// </summary>
		public static string Print()
		{
			StringBuilder screen = new StringBuilder();
			foreach(GameObject o in scene)
			{
				foreach(Behaviour part in o.components.OfType<Behaviour>().Where(b => b.enabled))
				{
					string seen = part switch
					{
						Text text => "text " + text.color + " at " + text.transform.position + ": " + text.text?.Replace("\n", "\n    "),
						Image image => "image " + image.sprite?.name + " " + image.color,
						LineRenderer line => "line from " + line.positions[0] + " to " + line.positions[1],
						Renderer renderer => "colour " + renderer.material.color + ", light " + o.GetComponentInChildren<Light>()?.color + ", scale " + o.transform.localScale.x.ToString("0.##", CultureInfo.InvariantCulture) + ", at " + o.transform.position + ", screen " + Camera.main.WorldToScreenPoint(o.transform.position),
						_ => null
					};
					if(seen != null)
					{
						screen.AppendLine(o.name + ": " + seen);
					}
				}
			}
			return screen.ToString();
		}
	}
}

namespace UnityEngine.UI
{
	public class Text : Behaviour
	{
		public string text;
		public Color color = new Color(1, 1, 1, 1);
	}

	public class Image : Behaviour
	{
		public Color color = new Color(1, 1, 1, 1);
		public Sprite sprite;
	}

	public class Outline : Behaviour
	{
	}
}

namespace UnityEngine.SceneManagement
{
	/// <summary>
	/// The start registers scenes by index and name; a load happens at the end of the frame.
	/// </summary>
	public static class SceneManager
	{
		internal static List<(string name, Action build)> scenes = new List<(string, Action)>();
		static int loading = -1;

		public static void AddScene(string name, Action build)
		{
			scenes.Add((name, build));
		}

		public static void LoadScene(int sceneBuildIndex)
		{
			loading = sceneBuildIndex;
		}

		public static void LoadScene(string sceneName)
		{
			// An unknown name gives -1, so nothing loads and no error is shown, unlike Unity,
			// which logs an error.
			loading = scenes.FindIndex(s => s.name == sceneName);
		}

		/// <summary>
		/// Every object not kept by DontDestroyOnLoad is destroyed and the scene is built anew.
		/// </summary>
		internal static bool Load()
		{
			if(loading < 0)
			{
				return false;
			}
			PlayerLoop.scene.RemoveAll(o => !o.kept);
			Action build = scenes[loading].build;
			loading = -1;
			build();
			return true;
		}
	}
}
