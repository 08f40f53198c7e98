// Stand-in for the Unity engine, which can't be had here. It holds only the members that the game's
// scripts, the other stand-ins and the host call: one scene of named objects, run frame by frame by
// Application.RunFrame. The renderer is not rebuilt (the screen is blank), and the phone's Java side
// (AndroidJavaObject) only records and prints the calls made to it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Reflection;
using System.Text;

namespace UnityEngine
{
	public class Object
	{
		public string name;

		public static void Destroy(Object obj)
		{
			if (obj is GameObject gameObject)
			{
				GameObject.scene.Remove(gameObject);
				gameObject.components.Clear();
			}
			else if (obj is Component component)
				component.gameObject.components.Remove(component);
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			GameObject source = (GameObject)original;
			GameObject clone = new GameObject(source.name + "(Clone)");
			clone.components.Clear();
			foreach (Component component in source.components)
			{
				Component copy = (Component)component.MemberwiseClone();
				copy.gameObject = clone;
				clone.components.Add(copy);
			}
			clone.transform.position = position;
			clone.SetActive(source.activeSelf);
			return clone;
		}
	}

	public class GameObject : Object
	{
		internal static readonly List<GameObject> scene = new List<GameObject>();
		internal readonly List<Component> components = new List<Component>();
		private bool active = true;

		/// <summary>Every object of the scene, hidden ones too: the host's view of it.</summary>
		public static IReadOnlyList<GameObject> All => scene;

		public GameObject(string name)
		{
			this.name = name;
			AddComponent<Transform>();
			scene.Add(this);
		}

		/// <summary>The first object of that name that is active in the hierarchy, or null.</summary>
		public static GameObject Find(string name)
		{
			return scene.FirstOrDefault(g => g.name == name && g.activeInHierarchy);
		}

		public bool activeSelf => active;
		public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
		public void SetActive(bool value) { active = value; }
		public Transform transform => GetComponent<Transform>();
		public Renderer renderer => GetComponent<Renderer>();
		public AudioSource audio => GetComponent<AudioSource>();
		public ParticleSystem particleSystem => GetComponent<ParticleSystem>();
		public T GetComponent<T>() { return GetComponents<T>().FirstOrDefault(); }
		public T[] GetComponents<T>() { return components.OfType<T>().ToArray(); }

		public T AddComponent<T>() where T : Component, new()
		{
			T component = new T();
			component.gameObject = this;
			components.Add(component);
			return component;
		}

		/// <summary>Calls the method of that name, private ones too, on each behaviour of the object.</summary>
		public void SendMessage(string methodName)
		{
			foreach (MonoBehaviour behaviour in GetComponents<MonoBehaviour>())
				MonoBehaviour.Call(behaviour, methodName);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;
		public Transform transform => gameObject.transform;
		public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
	}

	public class Transform : Component
	{
		public Vector3 position;
		public Vector3 localScale = new Vector3(1, 1, 1);
		public Transform parent;
	}

	public class Renderer : Component
	{
		public int sortingOrder;
	}

	public class AudioSource : Component
	{
		public bool isPlaying;
		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
	}

	public class ParticleSystem : Component
	{
		public bool isPlaying;
		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
	}

	public class MonoBehaviour : Component
	{
		private static List<IEnumerator> waiting = new List<IEnumerator>();
		internal bool started;

		internal bool live => gameObject != null && gameObject.components.Contains(this) && gameObject.activeInHierarchy;

		/// <summary>Runs the routine to its first yield; it goes on at the end of the frame.</summary>
		public void StartCoroutine(IEnumerator routine)
		{
			if (routine.MoveNext())
				waiting.Add(routine);
		}

		internal static void Call(object target, string methodName)
		{
			MethodInfo method = target.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes);
			if (method != null)
				method.Invoke(target, BindingFlags.DoNotWrapExceptions, null, null, null);
		}

		internal static void EndOfFrame()
		{
			List<IEnumerator> resumed = waiting;
			waiting = new List<IEnumerator>();
			foreach (IEnumerator routine in resumed)
				if (routine.MoveNext())
					waiting.Add(routine);
		}
	}

	public class WaitForEndOfFrame
	{
	}

	public struct Vector2
	{
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
		public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y, 0); }
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
		public override string ToString() { return "(" + x + ", " + y + ", " + z + ")"; }
	}

	public struct Quaternion
	{
		public static Quaternion identity => new Quaternion();
	}

	public struct Rect
	{
		public float x, y, width, height;
		public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
	}

	public static class Time
	{
		public static float deltaTime => 1f / 60f;
	}

	public static class Screen
	{
		public static int width => 1280;
		public static int height => 720;
	}

	public enum KeyCode { Escape }

	public static class Input
	{
		/// <summary>The keys the host holds down.</summary>
		public static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();
		public static bool GetKey(KeyCode key) { return held.Contains(key); }
	}

	public enum RuntimePlatform { LinuxPlayer, Android }

	public static class Application
	{
		/// <summary>Set by the host.</summary>
		public static RuntimePlatform platform;
		public static int loadedLevel;
		/// <summary>The host's builders of the levels, by number.</summary>
		public static readonly Dictionary<int, Action> levels = new Dictionary<int, Action>();
		private static int? levelToLoad;

		public static string persistentDataPath => Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "unity-persistent-data")).FullName;

		public static void LoadLevel(int index) { levelToLoad = index; }

		public static void CaptureScreenshot(string filename)
		{
			File.WriteAllBytes(Path.Combine(persistentDataPath, filename), new Texture2D(Screen.width, Screen.height, TextureFormat.RGB24, false).EncodeToPNG());
		}

		/// <summary>
		/// Runs one frame: each behaviour's Start once, then Update on the behaviours of active
		/// objects, then the coroutines waiting for the end of the frame, then a level load asked
		/// for during the frame. Tells whether a level was loaded.
		/// </summary>
		public static bool RunFrame()
		{
			List<MonoBehaviour> behaviours = GameObject.scene.SelectMany(g => g.GetComponents<MonoBehaviour>()).ToList();
			foreach (MonoBehaviour behaviour in behaviours)
				if (!behaviour.started && behaviour.live)
				{
					behaviour.started = true;
					MonoBehaviour.Call(behaviour, "Start");
				}
			foreach (MonoBehaviour behaviour in behaviours)
				if (behaviour.started && behaviour.live)
					MonoBehaviour.Call(behaviour, "Update");
			MonoBehaviour.EndOfFrame();
			if (levelToLoad == null)
				return false;
			loadedLevel = levelToLoad.Value;
			levelToLoad = null;
			GameObject.scene.Clear();
			Console.WriteLine("level " + loadedLevel + " loaded");
			if (levels.TryGetValue(loadedLevel, out Action build))
				build();
			else
				Console.WriteLine("level " + loadedLevel + " is not in this build: the scene is empty");
			return true;
		}
	}

	public enum TextureFormat { RGB24 }

	public class Texture2D : Object
	{
		private readonly int width, height;

		public Texture2D(int width, int height, TextureFormat format, bool mipmap)
		{
			this.width = width;
			this.height = height;
		}

		/// <summary>The screen is blank, so the texture keeps its black pixels.</summary>
		public void ReadPixels(Rect source, int destX, int destY) { }
		public void Apply() { }

		public byte[] EncodeToPNG()
		{
			MemoryStream png = new MemoryStream();
			png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 });
			Chunk(png, "IHDR", BigEndian(width).Concat(BigEndian(height)).Concat(new byte[] { 8, 2, 0, 0, 0 }).ToArray());
			MemoryStream pixels = new MemoryStream();
			using (ZLibStream zlib = new ZLibStream(pixels, CompressionLevel.Optimal))
				for (int row = 0; row < height; row++)
					zlib.Write(new byte[1 + width * 3]);
			Chunk(png, "IDAT", pixels.ToArray());
			Chunk(png, "IEND", new byte[0]);
			return png.ToArray();
		}

		private static void Chunk(Stream png, string type, byte[] data)
		{
			byte[] chunk = Encoding.ASCII.GetBytes(type).Concat(data).ToArray();
			uint crc = 0xFFFFFFFF;
			foreach (byte b in chunk)
			{
				crc ^= b;
				for (int bit = 0; bit < 8; bit++)
					crc = (crc & 1) != 0 ? 0xEDB88320 ^ (crc >> 1) : crc >> 1;
			}
			png.Write(BigEndian(data.Length));
			png.Write(chunk);
			png.Write(BigEndian((int)~crc));
		}

		private static byte[] BigEndian(int value)
		{
			return new byte[] { (byte)(value >> 24), (byte)(value >> 16), (byte)(value >> 8), (byte)value };
		}
	}

	/// <summary>The Facebook stand-in posts nowhere, so nothing reads a form's fields.</summary>
	public class WWWForm
	{
		public void AddBinaryData(string fieldName, byte[] contents, string fileName) { }
		public void AddField(string fieldName, string value) { }
	}

	/// <summary>
	/// The phone's Java side: each call is recorded and printed, then handed to the host's answer,
	/// which plays the phone. It answers nothing by itself.
	/// </summary>
	public class AndroidJavaObject
	{
		public static readonly List<string> calls = new List<string>();
		public static Action<string> answer;

		public AndroidJavaObject(string className, params object[] args) { }

		public void Call(string methodName, params object[] args)
		{
			string call = methodName + "(" + string.Join(", ", args) + ")";
			calls.Add(call);
			Console.WriteLine("phone: " + call);
			answer?.Invoke(methodName);
		}
	}
}
