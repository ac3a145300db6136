// Stand-in for the Unity engine, which cannot be had here: values, input, physics, settings and
// the other engine parts, with only the members that the game's scripts call.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public struct Vector3
	{
		public float x, y, z;

		public Vector3 (float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 operator + (Vector3 a, Vector3 b) { return new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator - (Vector3 a, Vector3 b) { return new Vector3 (a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator * (Vector3 a, float d) { return new Vector3 (a.x * d, a.y * d, a.z * d); }
		public static Vector3 Lerp (Vector3 a, Vector3 b, float t) { return a + (b - a) * Math.Clamp (t, 0f, 1f); }
	}

	public struct Quaternion
	{
		/// <summary>
		/// Left at its default, all four parts zero, unlike Unity, whose identity is (0, 0, 0, 1).
		/// </summary>
		public static Quaternion identity;
	}

	public struct Ray
	{
		public Vector3 origin;
	}

	public struct RaycastHit
	{
		public Collider collider;
	}

	public static class Physics
	{
		// Hits the enabled collider of an active object whose box (position ± scale / 2) holds the ray.
		public static bool Raycast (Ray ray, out RaycastHit hitInfo)
		{
			hitInfo = new RaycastHit ();
			foreach (GameObject go in Host.objects) {
				Collider c = go.GetComponent<Collider> ();
				Vector3 p = go.transform.position, s = go.transform.localScale;
				if (c != null && c.enabled && go.activeInHierarchy && Math.Abs (ray.origin.x - p.x) <= Math.Abs (s.x) / 2 && Math.Abs (ray.origin.y - p.y) <= Math.Abs (s.y) / 2) {
					hitInfo.collider = c;
					return true;
				}
			}
			return false;
		}
	}

	// Screen and world coincide.
	public class Camera : Behaviour
	{
		public static Camera main { get { return Host.objects.Where (g => g.activeInHierarchy).Select (g => g.GetComponent<Camera> ()).FirstOrDefault (c => c != null); } }
		public Ray ScreenPointToRay (Vector3 position) { return new Ray { origin = position }; }
		public Vector3 ScreenToWorldPoint (Vector3 position) { return position; }
	}

	public static class Screen
	{
		public static int width = 1280, height = 720;
	}

	public enum KeyCode { None, Escape }

	// Set by the Host for one frame.
	public static class Input
	{
		public static Vector3 mousePosition;
		internal static KeyCode down;
		internal static bool mouseUp;

		public static bool GetKeyDown (KeyCode key) { return key != KeyCode.None && key == down; }
		public static bool GetMouseButtonUp (int button) { return button == 0 && mouseUp; }
	}

	public static class Time
	{
		public static float deltaTime = 1f / 60;
	}

	public class WaitForSeconds
	{
		internal float seconds;
		public WaitForSeconds (float seconds) { this.seconds = seconds; }
	}

	public static class Debug
	{
		public static void Log (object message) { Console.Error.WriteLine (message); }
		public static void LogError (object message) { Console.Error.WriteLine ("Error: " + message); }
	}

	// Kept in memory.
	public static class PlayerPrefs
	{
		static Dictionary<string, object> prefs = new Dictionary<string, object> ();

		public static int GetInt (string key, int defaultValue = 0) { return prefs.TryGetValue (key, out object v) && v is int i ? i : defaultValue; }
		public static void SetInt (string key, int value) { prefs [key] = value; }
		public static float GetFloat (string key, float defaultValue = 0) { return prefs.TryGetValue (key, out object v) && v is float f ? f : defaultValue; }
		public static void SetFloat (string key, float value) { prefs [key] = value; }
		public static bool HasKey (string key) { return prefs.ContainsKey (key); }
		public static void DeleteAll () { prefs.Clear (); }
	}

	public static class SystemInfo
	{
		public static string deviceUniqueIdentifier = Environment.MachineName;
		public static string operatingSystem = Environment.OSVersion.ToString ();
	}

	public static class Resources
	{
		// The game's art is missing: every load gives a blank sprite named after the path's last part.
		public static Object Load (string path, Type systemTypeInstance) { return new Sprite { name = path.Substring (path.LastIndexOf ('/') + 1) }; }
	}

	public static class Application
	{
		public static int targetFrameRate;
	}

	public static class Random
	{
		static System.Random random = new System.Random ();
		public static int Range (int min, int max) { return random.Next (min, max); }
	}

	public class Sprite : Object { }

	public class SpriteRenderer : Component
	{
		public Sprite sprite;
	}

	public class Collider : Behaviour { }

	public class ParticleSystem : Component { }

	public class AudioSource : Behaviour
	{
		public bool isPlaying;
		/// <summary>
		/// No audio plays in this stub, only a log line; isPlaying stays true until Stop, unlike
		/// Unity, where it turns false when the clip ends.
		/// </summary>
		public void Play () { isPlaying = true; Debug.Log ("Sound " + gameObject.name + " plays"); }
		public void Stop () { isPlaying = false; Debug.Log ("Sound " + gameObject.name + " stops"); }
	}
}
