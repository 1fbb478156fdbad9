// Stand-in for the game engine's value types and services (UnityEngine): maths, time, input,
// screen, application, saved preferences, log, audio, physics parts, assets, GUI and the device.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
		public static Vector2 Lerp(Vector2 a, Vector2 b, float t)
		{
			return new Vector2(Mathf.Lerp(a.x, b.x, t), Mathf.Lerp(a.y, b.y, t));
		}
		public static implicit operator Vector2(Vector3 v) { return new Vector2(v.x, v.y); }
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z = 0) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
		public float magnitude { get { return (float)Math.Sqrt(x * x + y * y + z * z); } }
		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
		public static Vector3 Lerp(Vector3 a, Vector3 b, float t) { return a + (b - a) * Mathf.Clamp01(t); }
		public override string ToString() { return "(" + x + ", " + y + ", " + z + ")"; }
	}

	/// <summary>Holds Euler angles in degrees, read back between 0 and 360.</summary>
	public struct Quaternion
	{
		Vector3 angles;
		public static Quaternion identity { get { return new Quaternion(); } }
		public static Quaternion Euler(float x, float y, float z) { return new Quaternion { angles = new Vector3(x, y, z) }; }
		public Vector3 eulerAngles { get { return new Vector3(Wrap(angles.x), Wrap(angles.y), Wrap(angles.z)); } }
		static float Wrap(float a) { return (a % 360 + 360) % 360; }
	}

	public static class Mathf
	{
		public static float Clamp01(float t) { return Math.Max(0, Math.Min(1, t)); }
		public static float Lerp(float a, float b, float t) { return a + (b - a) * Clamp01(t); }
		public static float Sign(float f) { return f >= 0 ? 1 : -1; }
	}

	public static class Random
	{
		static System.Random random = new System.Random();
		public static int Range(int min, int max) { return random.Next(min, max); }
	}

	public static class Time
	{
		public static float deltaTime;
		public static float timeScale = 1;
	}

	public enum KeyCode { Escape }
	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public TouchPhase phase;
		public Vector2 position;
	}

	/// <summary>The host sets keys and touches for one frame.</summary>
	public static class Input
	{
		public static HashSet<KeyCode> keys = new HashSet<KeyCode>();
		public static Touch[] touches = new Touch[0];
		public static int touchCount { get { return touches.Length; } }
		public static bool GetKeyDown(KeyCode key) { return keys.Contains(key); }
	}

	public static class SleepTimeout
	{
		public const int NeverSleep = -1;
	}

	public static class Screen
	{
		/// <summary>
		/// Fixed at 800 by 480 here; Unity reports the real screen or window size.
		/// </summary>
		public static int width = 800, height = 480, sleepTimeout;
	}

	public static class Application
	{
		public static string loadedLevelName = "";
		public static bool isLoadingLevel;

		/// <summary>Takes effect at the end of the frame.</summary>
		public static void LoadLevel(string name)
		{
			if (Engine.scenes.ContainsKey(name))
				Engine.pending = name;
			else
				Console.WriteLine("no scene named " + name);
		}

		public static void Quit() { Engine.quit = true; }
		/// <summary>
		/// Only prints the address; Unity hands it to the system to open.
		/// </summary>
		public static void OpenURL(string url) { Console.WriteLine("device opens " + url); }
	}

	/// <summary>Kept as "type key value" lines in PlayerPrefs.txt in the working folder, written on each change.</summary>
	public static class PlayerPrefs
	{
		const string file = "PlayerPrefs.txt";
		static Dictionary<string, object> values;

		static Dictionary<string, object> Values()
		{
			if (values == null)
			{
				values = new Dictionary<string, object>();
				foreach (string[] v in (File.Exists(file) ? File.ReadAllLines(file) : new string[0]).Select(l => l.Split(' ', 3)))
					values[v[1]] = v[0] == "i" ? int.Parse(v[2]) : v[0] == "f" ? float.Parse(v[2]) : (object)v[2];
			}
			return values;
		}

		static T Get<T>(string key, T missing) { return Values().TryGetValue(key, out object v) && v is T t ? t : missing; }

		static void Set(string key, object value)
		{
			Values()[key] = value;
			// Unity saves only on PlayerPrefs.Save or on quitting, not on every change.
			File.WriteAllLines(file, values.Select(p => (p.Value is int ? "i" : p.Value is float ? "f" : "s") + " " + p.Key + " " + p.Value));
		}

		public static int GetInt(string key) { return Get(key, 0); }
		public static float GetFloat(string key) { return Get(key, 0f); }
		public static string GetString(string key) { return Get(key, ""); }
		public static void SetInt(string key, int value) { Set(key, value); }
		public static void SetFloat(string key, float value) { Set(key, value); }
		public static void SetString(string key, string value) { Set(key, value); }

		public static void DeleteAll()
		{
			Values().Clear();
			File.Delete(file);
		}
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
	}

	public class AudioSource : Behaviour
	{
		public float volume = 1;
	}

	public static class AudioListener
	{
		public static bool pause;
	}

	public class Rigidbody : Component
	{
		/// <summary>
		/// Nothing here moves a body by its velocity or applies drag; Unity's physics does.
		/// </summary>
		public Vector3 velocity;
		public float drag;
		public bool isKinematic;
	}

	/// <summary>A box of the given size around the object's position.</summary>
	public class Collider : Component
	{
		public bool isTrigger;
		public Vector3 size = new Vector3(1, 1, 1);

		internal bool Overlaps(Collider other)
		{
			Vector3 d = transform.position - other.transform.position;
			Vector3 reach = (size + other.size) * 0.5f;
			return Math.Abs(d.x) < reach.x && Math.Abs(d.y) < reach.y && Math.Abs(d.z) < reach.z;
		}
	}

	public struct ContactPoint
	{
		public Vector3 point;
	}

	public class Collision
	{
		public GameObject gameObject;
		public ContactPoint[] contacts;

		public Collision(GameObject other, Vector3 point)
		{
			gameObject = other;
			contacts = new[] { new ContactPoint { point = point } };
		}
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		/// <summary>
		/// Unity's material getter gives a renderer its own copy on first read; here it returns the
		/// assigned object itself.
		/// </summary>
		public Material material;
	}

	public class Material : Object { }
	public class Sprite : Object { }
	public class Texture : Object { }

	public struct Rect
	{
		public float x, y, width, height;
		public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
	}

	public enum ScaleMode { StretchToFill, ScaleAndCrop, ScaleToFit }
	public enum HorizontalWrapMode { Wrap, Overflow }

	public static class GUI
	{
		public static void DrawTexture(Rect position, Texture image, ScaleMode scaleMode)
		{
			Console.WriteLine("screen draws " + image?.name + " at " + position.x + "," + position.y + " size " + position.width + "x" + position.height + ", " + scaleMode);
		}
	}

	public static class Handheld
	{
		public static void Vibrate() { Console.WriteLine("device vibrates"); }
	}

	public class HideInInspector : Attribute { }
}
