// Stand-in for the Unity engine, which cannot be had here: the objects, components and their
// lifecycle, with only the members that the game's scripts call. Host (Host.cs) runs the frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Object
	{
		public string name;
		internal bool destroyed;

		// As in Unity, a destroyed object counts as null.
		public static implicit operator bool (Object o) { return !ReferenceEquals (o, null) && !o.destroyed; }
		public static bool operator == (Object a, Object b) { return !a || !b ? !a && !b : ReferenceEquals (a, b); }
		public static bool operator != (Object a, Object b) { return !(a == b); }
		internal Object Copy () { return (Object)MemberwiseClone (); }

		/// <summary>
		/// Casts to GameObject, so any other Object throws InvalidCastException here, unlike Unity,
		/// which copies any Object; the rotation is ignored.
		/// </summary>
		public static Object Instantiate (Object original, Vector3 position, Quaternion rotation)
		{
			GameObject source = (GameObject)original;
			GameObject copy = source.Clone ();
			copy.transform.position = position;
			copy.SetActive (source.activeSelf);
			return copy;
		}

		/// <summary>
		/// Destroys at once, unlike Unity, which waits until the end of the frame; a component
		/// passed here is ignored, where Unity would remove it.
		/// </summary>
		public static void Destroy (Object obj)
		{
			GameObject go = obj as GameObject;
			if (!go)
				return;
			go.SetActive (false);
			if (go.transform.parent != null)
				go.transform.parent.children.Remove (go.transform);
			go.Drop ();
		}

		/// <summary>
		/// Does nothing in this stub, which loads no scenes; in Unity it keeps the object alive
		/// across scene loads.
		/// </summary>
		public static void DontDestroyOnLoad (Object target) { }
	}

	public class Component : Object
	{
		public GameObject gameObject;
		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } }
		public T GetComponent<T> () { return gameObject.GetComponent<T> (); }
	}

	public class Behaviour : Component
	{
		/// <summary>
		/// A plain field in this stub: setting it calls neither OnEnable nor OnDisable, unlike
		/// Unity, which calls them on each change.
		/// </summary>
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;

		public void StartCoroutine (IEnumerator routine) { Host.Start (this, routine, null, false); }
		public void StartCoroutine (string methodName) { Host.Start (this, (IEnumerator)Host.Call (this, methodName), methodName, false); }
		public void StopCoroutine (string methodName) { Host.Stop (this, methodName); }
		public void StopAllCoroutines () { Host.Stop (this, null); }
		public void Invoke (string methodName, float time) { Host.Start (this, Later (methodName, time), methodName, true); }
		public static void print (object message) { Debug.Log (message); }

		IEnumerator Later (string methodName, float time)
		{
			yield return new WaitForSeconds (time);
			Host.Call (this, methodName);
		}
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";
		public Transform transform;
		public bool activeSelf { get; private set; }
		public bool activeInHierarchy { get { return activeSelf && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
		internal List<Component> components = new List<Component> ();

		public GameObject (string name)
		{
			this.name = name;
			activeSelf = true;
			transform = AddComponent<Transform> ();
			Host.objects.Add (this);
		}

		public T GetComponent<T> () { return components.OfType<T> ().FirstOrDefault (); }

		public T AddComponent<T> () where T : Component, new ()
		{
			T component = new T ();
			component.gameObject = this;
			components.Add (component);
			MonoBehaviour b = component as MonoBehaviour;
			if (b != null && activeInHierarchy) {
				b.awoken = true;
				Host.Call (b, "Awake");
				Host.Call (b, "OnEnable");
			}
			return component;
		}

		public void SetActive (bool value)
		{
			bool was = activeInHierarchy;
			activeSelf = value;
			Changed (was);
		}

		// Runs Awake and OnEnable, or OnDisable, on the behaviours that this change turns on or off.
		internal void Changed (bool was)
		{
			if (activeInHierarchy == was)
				return;
			List<MonoBehaviour> all = new List<MonoBehaviour> ();
			Collect (all);
			if (!was) {
				foreach (MonoBehaviour b in all)
					if (!b.awoken && b.gameObject.activeInHierarchy) {
						b.awoken = true;
						Host.Call (b, "Awake");
					}
				foreach (MonoBehaviour b in all)
					if (b.enabled && b.gameObject.activeInHierarchy)
						Host.Call (b, "OnEnable");
			} else
				foreach (MonoBehaviour b in all) {
					Host.Stop (b, null);
					Host.Call (b, "OnDisable");
				}
		}

		void Collect (List<MonoBehaviour> all)
		{
			all.AddRange (components.OfType<MonoBehaviour> ());
			foreach (Transform child in transform)
				if (child.gameObject.activeSelf)
					child.gameObject.Collect (all);
		}

		public void SendMessage (string methodName) { SendMessage (methodName, null); }

		public void SendMessage (string methodName, object value)
		{
			bool received = false;
			foreach (Component c in components.ToArray ())
				if (Host.Method (c.GetType (), methodName) != null) {
					received = true;
					Host.Call (c, methodName, value);
				}
			if (!received)
				Debug.LogError ("SendMessage " + methodName + " has no receiver on " + name);
		}

		public static GameObject Find (string name) { return Host.objects.FirstOrDefault (g => g.name == name && g.activeInHierarchy); }

		// An inactive copy with copies of the components and children.
		internal GameObject Clone ()
		{
			GameObject copy = new GameObject (name + "(Clone)");
			copy.activeSelf = false;
			copy.tag = tag;
			copy.transform.position = transform.position;
			copy.transform.localScale = transform.localScale;
			foreach (Component c in components)
				if (!(c is Transform)) {
					Component cc = (Component)c.Copy ();
					cc.gameObject = copy;
					MonoBehaviour b = cc as MonoBehaviour;
					if (b != null)
						b.awoken = b.started = false;
					copy.components.Add (cc);
				}
			foreach (Transform child in transform) {
				GameObject cc = child.gameObject.Clone ();
				cc.transform.parent = copy.transform;
				cc.activeSelf = child.gameObject.activeSelf;
			}
			return copy;
		}

		internal void Drop ()
		{
			destroyed = true;
			foreach (Component c in components)
				c.destroyed = true;
			foreach (Transform child in transform)
				child.gameObject.Drop ();
			Host.objects.Remove (this);
		}
	}

	// Positions are world positions; a parent does not move its children.
	public class Transform : Component, IEnumerable
	{
		public Vector3 position;
		public Vector3 localScale = new Vector3 (1, 1, 1);
		internal List<Transform> children = new List<Transform> ();
		Transform parentTransform;

		public Transform parent {
			get { return parentTransform; }
			set {
				bool was = gameObject.activeInHierarchy;
				if (parentTransform != null)
					parentTransform.children.Remove (this);
				parentTransform = value;
				if (value != null)
					value.children.Add (this);
				gameObject.Changed (was);
			}
		}

		public int childCount { get { return children.Count; } }
		public Transform GetChild (int index) { return children [index]; }
		public IEnumerator GetEnumerator () { return children.ToArray ().GetEnumerator (); }
	}
}
