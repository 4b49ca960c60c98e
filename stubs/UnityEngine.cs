// A plain stand-in of the Unity engine: only the members that the game's scripts call, each doing its real work, and
// the engine's frame loop (Engine), which the example and the tests run. Nothing is drawn and no sound is played:
// GUIText and AudioSource print instead.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public string name;

		// Copies the GameObject (or the GameObject of the component passed in) with its components and their field
		// values and its localScale, places it and puts it in the scene; returns the copy or its matching component.
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			var source = original as GameObject ?? ((Component)original).gameObject;
			var copy = new GameObject(source.name);
			copy.transform.localScale = source.transform.localScale;
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			// Unlike Unity, children are not copied, and MemberwiseClone leaves the copy sharing
			// its original's arrays and lists.
			foreach (var component in source.components.Skip(1))
			{
				var clone = (Component)component.MemberwiseClone();
				clone.gameObject = copy;
				clone.started = false;
				copy.components.Add(clone);
			}
			return original is GameObject ? copy : copy.components[source.components.IndexOf((Component)original)];
		}

		// A GameObject leaves the scene, a component its GameObject, at the end of the frame.
		public static void Destroy(Object obj)
		{
			// Here the destroyed GameObject's children stay in the scene; Unity destroys them too.
			Engine.destroyed.Add(obj);
		}

		/// <summary>
		/// A component passed in throws here; Unity keeps that component's GameObject.
		/// </summary>
		public static void DontDestroyOnLoad(Object target)
		{
			((GameObject)target).kept = true;
		}
	}

	public class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool kept;

		// A prefab (inScene false) stays out of the scene, and none of its Start or Update runs, until Instantiate copies it.
		public GameObject(string name, bool inScene = true)
		{
			this.name = name;
			AddComponent<Transform>();
			if (inScene)
				Engine.scene.Add(this);
		}

		public Transform transform => (Transform)components[0];

		public T GetComponent<T>()
		{
			return components.OfType<T>().FirstOrDefault();
		}

		public T AddComponent<T>() where T : Component, new()
		{
			// No Awake is called here; Unity calls it as the component is added.
			var component = new T { gameObject = this };
			components.Add(component);
			return component;
		}

		/// <summary>
		/// A message no component takes is dropped silently here; Unity logs an error by default.
		/// </summary>
		public void SendMessage(string methodName)
		{
			foreach (var component in components.ToList())
				Engine.Call(component, methodName);
		}
	}

	public class Component : Object
	{
		internal bool started;

		public GameObject gameObject { get; internal set; }

		public Transform transform => gameObject.transform;
	}

	public class Transform : Component
	{
		public Vector3 localPosition;
		public Vector3 localScale = new Vector3(1, 1, 1);
		public Quaternion rotation = Quaternion.identity;
		public Transform parent;

		// World position: the parents' positions add up (the game turns and scales no parent).
		public Vector3 position
		{
			get => parent == null ? localPosition : parent.position + localPosition;
			set => localPosition = parent == null ? value : value - parent.position;
		}

		// Moves along the object's own axes.
		public void Translate(Vector3 translation)
		{
			localPosition = localPosition + rotation * translation;
		}
	}

	public class Behaviour : Component { }

	public class MonoBehaviour : Behaviour { }

	// Marks what rays can hit: the box position ± localScale / 2.
	public class BoxCollider : Component { }

	public struct Vector3
	{
		public float x, y, z;

		public Vector3(float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 zero => new Vector3(0, 0, 0);
		public static Vector3 right => new Vector3(1, 0, 0);
		public static Vector3 left => new Vector3(-1, 0, 0);
		public static Vector3 down => new Vector3(0, -1, 0);

		/// <summary>
		/// A zero vector gives NaN here; Unity returns zero.
		/// </summary>
		public Vector3 normalized => this * (1 / (float)Math.Sqrt(x * x + y * y + z * z));

		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
	}

	public struct Quaternion
	{
		public float x, y, z, w;

		public Quaternion(float x, float y, float z, float w)
		{
			this.x = x;
			this.y = y;
			this.z = z;
			this.w = w;
		}

		public static Quaternion identity => new Quaternion(0, 0, 0, 1);

		// Degrees, turned as Unity does: about z, then x, then y.
		public static Quaternion Euler(Vector3 euler)
		{
			return Turn(new Vector3(0, 1, 0), euler.y) * Turn(Vector3.right, euler.x) * Turn(new Vector3(0, 0, 1), euler.z);
		}

		private static Quaternion Turn(Vector3 axis, float degrees)
		{
			float half = (float)(degrees * Math.PI / 360), sin = (float)Math.Sin(half);
			return new Quaternion(axis.x * sin, axis.y * sin, axis.z * sin, (float)Math.Cos(half));
		}

		public static Quaternion operator *(Quaternion a, Quaternion b) => new Quaternion(
			a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
			a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
			a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
			a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);

		public static Vector3 operator *(Quaternion q, Vector3 v)
		{
			float tx = 2 * (q.y * v.z - q.z * v.y), ty = 2 * (q.z * v.x - q.x * v.z), tz = 2 * (q.x * v.y - q.y * v.x);
			return new Vector3(
				v.x + q.w * tx + q.y * tz - q.z * ty,
				v.y + q.w * ty + q.z * tx - q.x * tz,
				v.z + q.w * tz + q.x * ty - q.y * tx);
		}
	}

	public struct Color
	{
		public float r, g, b, a;

		public static Color black => new Color { a = 1 };
	}

	public class Material
	{
		public Color color;
	}

	public class AudioClip : Object { }

	// Stands in for the screen: it prints its text whenever the text changes.
	public class GUIText : Behaviour
	{
		private string shown;

		public Material material = new Material();

		public string text
		{
			get => shown;
			set
			{
				if (value != shown)
					Console.WriteLine(shown = value);
			}
		}
	}

	// Stands in for the sound device: it prints the clip's name.
	public class AudioSource : Behaviour
	{
		public static void PlayClipAtPoint(AudioClip clip, Vector3 position)
		{
			Console.WriteLine("sound: " + clip.name);
		}
	}

	public static class Debug
	{
		public static void LogError(object message)
		{
			Console.Error.WriteLine(message);
		}
	}

	public static class Time
	{
		public static float deltaTime { get; internal set; }
		public static float timeSinceLevelLoad { get; internal set; }
	}

	public enum KeyCode
	{
		Space,
		Escape
	}

	// A key is down, and held, in the frame it is pressed in.
	public static class Input
	{
		public static bool anyKey => Engine.keys.Length > 0;
		public static bool anyKeyDown => Engine.keys.Length > 0;

		public static bool GetKeyDown(KeyCode key)
		{
			return Array.IndexOf(Engine.keys, key) >= 0;
		}
	}

	public static class Random
	{
		private static readonly System.Random random = new System.Random();

		public static int Range(int min, int max)
		{
			return random.Next(min, max);
		}
	}

	public struct RaycastHit
	{
		public Transform transform { get; internal set; }
	}

	public static class Physics
	{
		// Tests the boxes of the objects that carry a BoxCollider, nearest hit first; a box the ray starts inside is not hit.
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
		{
			var d = direction.normalized;
			hitInfo = default;
			bool hit = false;
			foreach (var box in Engine.scene.Where(g => g.GetComponent<BoxCollider>() != null))
			{
				Vector3 center = box.transform.position, half = box.transform.localScale * 0.5f;
				Vector3 low = center - half, high = center + half;
				float enter = float.NegativeInfinity, exit = float.PositiveInfinity;
				foreach (var (start, step, from, to) in new[] { (origin.x, d.x, low.x, high.x), (origin.y, d.y, low.y, high.y), (origin.z, d.z, low.z, high.z) })
				{
					float a = (from - start) / step, b = (to - start) / step;
					enter = Math.Max(enter, Math.Min(a, b));
					exit = Math.Min(exit, Math.Max(a, b));
				}
				if (enter >= 0 && enter <= exit && enter <= maxDistance)
				{
					maxDistance = enter;
					hitInfo.transform = box.transform;
					hit = true;
				}
			}
			return hit;
		}
	}

	public static class Application
	{
		public static void LoadLevel(string name)
		{
			Engine.levelToLoad = name;
		}
	}

	// The engine's frame loop, Unity's player's part: the example and the tests register the scenes and run frames.
	public static class Engine
	{
		public static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		public static readonly List<GameObject> scene = new List<GameObject>();
		internal static readonly List<Object> destroyed = new List<Object>();
		internal static KeyCode[] keys = new KeyCode[0];
		internal static string levelToLoad;

		// Starts afresh with the scene of that name: every object goes, the kept ones too.
		public static void Load(string name)
		{
			scene.Clear();
			destroyed.Clear();
			LoadLevel(name);
		}

		// Runs one frame of that length with those keys pressed: Start once on each MonoBehaviour before its first
		// Update (objects made during the Start pass get theirs in it), Update, the destroys, a pending level load.
		public static void Frame(float seconds, params KeyCode[] pressed)
		{
			Time.deltaTime = seconds;
			keys = pressed;
			for (int i = 0; i < scene.Count; i++)
				foreach (var behaviour in scene[i].components.OfType<MonoBehaviour>().Where(b => !b.started).ToList())
				{
					behaviour.started = true;
					Call(behaviour, "Start");
				}
			foreach (var behaviour in scene.SelectMany(g => g.components.OfType<MonoBehaviour>()).Where(b => b.started).ToList())
				Call(behaviour, "Update");
			foreach (var obj in destroyed)
			{
				if (obj is GameObject gameObject)
					scene.Remove(gameObject);
				else
					((Component)obj).gameObject.components.Remove((Component)obj);
			}
			destroyed.Clear();
			Time.timeSinceLevelLoad += seconds;
			if (levelToLoad != null)
				LoadLevel(levelToLoad);
		}

		private static void LoadLevel(string name)
		{
			levelToLoad = null;
			scene.RemoveAll(g => !g.kept);
			Time.timeSinceLevelLoad = 0;
			scenes[name]();
		}

		internal static void Call(object target, string method)
		{
			target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
				?.Invoke(target, BindingFlags.DoNotWrapExceptions, null, null, null);
		}
	}
}
