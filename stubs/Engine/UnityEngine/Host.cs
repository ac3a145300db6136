// Stand-in for the Unity engine's player loop: runs frames, coroutines and invokes, and hands on
// clicks and keys. The start and the tests drive it; Unity has no such class.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Host
	{
		internal static List<GameObject> objects = new List<GameObject> ();
		internal static double time;
		static int frame;
		static List<Routine> routines = new List<Routine> ();
		static Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo> ();

		class Routine
		{
			public MonoBehaviour owner;
			public IEnumerator body;
			public string name;
			public bool invoke;
			public double at;
			public int frame;
		}

		// One frame: Start where due, Update, then the coroutines and invokes whose wait is over.
		public static void Frame ()
		{
			frame++;
			time += Time.deltaTime;
			List<MonoBehaviour> live = objects.Where (g => g.activeInHierarchy).SelectMany (g => g.components.OfType<MonoBehaviour> ()).ToList ();
			foreach (MonoBehaviour b in live)
				if (!b.started && Live (b)) {
					b.started = true;
					Call (b, "Start");
				}
			foreach (MonoBehaviour b in live)
				if (Live (b))
					Call (b, "Update");
			foreach (Routine r in routines.ToArray ())
				if (routines.Contains (r) && r.frame < frame && time >= r.at - 1e-6 && !r.owner.destroyed)
					Step (r);
			Input.down = KeyCode.None;
			Input.mouseUp = false;
		}

		public static void Run (float seconds)
		{
			for (int i = 0; i < Math.Round (seconds / Time.deltaTime); i++)
				Frame ();
		}

		public static void Click (Vector3 position)
		{
			Input.mousePosition = position;
			Input.mouseUp = true;
			Frame ();
		}

		public static void Press (KeyCode key)
		{
			Input.down = key;
			Frame ();
		}

		// Drops every object, coroutine and saved preference, and logs out: a new start, for tests.
		public static void Reset ()
		{
			foreach (GameObject go in objects.ToArray ())
				go.Drop ();
			routines.Clear ();
			PlayerPrefs.DeleteAll ();
			FB.Logout ();
		}

		static bool Live (MonoBehaviour b) { return b.enabled && b.gameObject.activeInHierarchy; }

		internal static void Start (MonoBehaviour owner, IEnumerator body, string name, bool invoke)
		{
			if (body == null)
				return;
			Routine r = new Routine { owner = owner, body = body, name = name, invoke = invoke };
			routines.Add (r);
			Step (r);
		}

		static void Step (Routine r)
		{
			bool more = false;
			try {
				more = r.body.MoveNext ();
			} catch (Exception ex) {
				Debug.LogError (ex);
			}
			if (!more) {
				routines.Remove (r);
				return;
			}
			WaitForSeconds wait = r.body.Current as WaitForSeconds;
			r.at = time + (wait != null ? wait.seconds : 0);
			r.frame = frame;
		}

		// Stops the owner's coroutines of that name, or all of them when name is null; invokes stay.
		internal static void Stop (MonoBehaviour owner, string name)
		{
			routines.RemoveAll (r => ReferenceEquals (r.owner, owner) && !r.invoke && (name == null || r.name == name));
		}

		internal static MethodInfo Method (Type type, string name)
		{
			MethodInfo m;
			if (!methods.TryGetValue ((type, name), out m))
				methods [(type, name)] = m = type.GetMethods (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).FirstOrDefault (x => x.Name == name);
			return m;
		}

		// Calls a method by name, private too, as Unity's messages do; an exception is logged.
		internal static object Call (object target, string name, object value = null)
		{
			MethodInfo m = Method (target.GetType (), name);
			if (m == null)
				return null;
			try {
				return m.Invoke (target, m.GetParameters ().Length > 0 ? new object[] { value } : null);
			} catch (TargetInvocationException ex) {
				Debug.LogError (ex.InnerException);
				return null;
			}
		}
	}
}
