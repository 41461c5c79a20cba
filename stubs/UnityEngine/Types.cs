// Stand-in for the Unity engine's value types, services and assets (not the engine): only what the scripts call.
using System;
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;

namespace UnityEngine
{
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
	}

	public struct Color
	{
		public float r, g, b, a;
		public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
		public static Color white { get { return new Color(1, 1, 1, 1); } }
		public override string ToString() { return string.Format("RGBA({0}, {1}, {2}, {3})", r, g, b, a); }
	}

	public struct Bounds
	{
		public Vector3 size;
	}

	public static class Mathf
	{
		public static int RoundToInt(float f) { return (int)Math.Round(f); }
	}

	public static class Random
	{
		static System.Random random;
		public static int Range(int min, int max) { return (random ?? (random = new System.Random())).Next(min, max); }
	}

	public static class Debug
	{
		/// <summary>The engine's log: standard error, so the host's output stays readable.</summary>
		public static void Log(object message) { Console.Error.WriteLine(message); }
	}

	public static class Time
	{
		public static float deltaTime;
		public static float timeScale = 1;
	}

	public enum ScreenOrientation { Portrait, PortraitUpsideDown, LandscapeLeft, LandscapeRight, AutoRotation }

	public static class Screen
	{
		/// <summary>
		/// Always 1080 × 1920 in this stub, whatever orientation is set; Unity reports the real
		/// screen size.
		/// </summary>
		public static int width { get { return 1080; } }
		public static int height { get { return 1920; } }
		public static ScreenOrientation orientation;
	}

	public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

	public static class Application
	{
		/// <summary>The host sets it to go offline or online.</summary>
		public static NetworkReachability internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
		/// <summary>The save folder: the PERSISTENT_DATA_PATH environment variable.</summary>
		public static string persistentDataPath { get { return Environment.GetEnvironmentVariable("PERSISTENT_DATA_PATH"); } }
		public static void Quit() { Engine.Quit(); }

		/// <summary>No browser here: the address is printed and kept.</summary>
		public static void OpenURL(string url)
		{
			Engine.openedUrls.Add(url);
			Console.WriteLine("open " + url);
		}
	}

	public enum KeyCode { Escape, Menu, Home }

	public static class Input
	{
		public static bool GetKey(KeyCode key) { return Engine.heldKeys.Contains(key); }
	}

	public static class SystemInfo
	{
		public static string deviceUniqueIdentifier { get { return Environment.MachineName; } }
	}

	/// <summary>
	/// Newtonsoft.Json also writes public properties and dictionaries, which Unity's JsonUtility
	/// leaves out.
	/// </summary>
	public static class JsonUtility
	{
		public static string ToJson(object obj) { return JsonConvert.SerializeObject(obj); }
		public static T FromJson<T>(string json) { return JsonConvert.DeserializeObject<T>(json); }
	}

	public class Sprite : Object
	{
		public Bounds bounds = new Bounds { size = new Vector3(1, 1, 0) };
	}

	/// <summary>
	/// Load ignores its type argument and returns a Sprite for any path, never null; Unity gives
	/// null where no asset is found.
	/// </summary>
	public static class Resources
	{
		/// <summary>The art is missing: a blank placeholder sprite named by its path.</summary>
		public static Object Load(string path, Type systemTypeInstance) { return new Sprite { name = path }; }
	}

	public class Texture : Object
	{
		public byte[] bytes;
	}

	public class Texture2D : Texture
	{
		public Texture2D(int width, int height) { }
	}

	public class WWW
	{
		public byte[] bytes;
		public string error;

		/// <summary>A file:// address reads the file; there is no network, so any other address fails.</summary>
		public WWW(string url)
		{
			if (!url.StartsWith("file://")) { error = "no network: " + url; return; }
			try { bytes = File.ReadAllBytes(url.Substring(7)); }
			catch (Exception e) { error = e.Message; }
		}

		/// <summary>
		/// The raw bytes are copied without decoding, and Texture2D ignores its width and height;
		/// Unity decodes PNG or JPG data and resizes the texture.
		/// </summary>
		public void LoadImageIntoTexture(Texture2D texture) { texture.bytes = bytes; }
	}

	public class AudioClip : Object { }

	public class AudioSource : Component
	{
		/// <summary>No sound device: the clip is played to no one.</summary>
		public void PlayOneShot(AudioClip clip) { }
	}

	public class SpriteRenderer : Component
	{
		public Sprite sprite;
		public Color color = Color.white;
	}

	public class Camera : Component
	{
		public float orthographicSize = 5;

		public static Camera main
		{
			get
			{
				foreach (GameObject g in Engine.objects)
					if (g.activeInHierarchy && g.GetComponent<Camera>() != null) return g.GetComponent<Camera>();
				return null;
			}
		}
	}

	public class Animator : Component
	{
		readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
		public string state;
		public float speed = 1;

		public void SetBool(string name, bool value) { bools[name] = value; }
		public bool GetBool(string name) { bool v; return bools.TryGetValue(name, out v) && v; }
		public void Play(string stateName) { state = stateName; }
	}
}
