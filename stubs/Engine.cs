// Stand-in for the Unity engine's object model and player loop: Object, GameObject, Component,
// Behaviour, MonoBehaviour (Awake, OnEnable, Start, FixedUpdate, Update, LateUpdate, OnGUI,
// OnDisable), coroutines, invokes, SendMessage, Instantiate, Destroy and scene loading. Unity
// cannot run here; the example host drives this loop through Host (the engine's side, not Unity
// API).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		[NonSerialized] internal bool destroyed;
		[NonSerialized] string _name;
		public virtual string name { get { return _name; } set { _name = value; } }

		static bool Alive (Object o) { return !ReferenceEquals (o, null) && !o.destroyed; }
		public static implicit operator bool (Object o) { return Alive (o); }
		public static bool operator == (Object a, Object b)
		{
			if (!Alive (a) || !Alive (b)) return Alive (a) == Alive (b);
			return ReferenceEquals (a, b);
		}
		public static bool operator != (Object a, Object b) { return !(a == b); }
		public override bool Equals (object o) { return o is Object && this == (Object)o; }
		public override int GetHashCode () { return base.GetHashCode (); }

		public static void Destroy (Object obj)
		{
			if (Alive (obj)) Host.destroyQueue.Add (obj);
		}

		public static void DontDestroyOnLoad (Object target)
		{
			GameObject go = target as GameObject ?? (target as Component)?.gameObject;
			if (go) go.transform.root.gameObject.kept = true;
		}

		public static Object Instantiate (Object original, Vector3 position, Quaternion rotation)
		{
			GameObject src = original as GameObject ?? ((Component)original).gameObject;
			var map = new Dictionary<Object, Object> ();
			GameObject copy = Clone (src.transform, null, map).gameObject;
			copy.name = src.name + "(Clone)";
			foreach (var pair in map) CopyFields (pair.Key, pair.Value, map);
			copy.transform.localPosition = position;
			copy.transform.localRotation = rotation;
			if (!Host.loading) Host.Refresh (copy);
			return original is GameObject ? copy : map [original];
		}

		static Transform Clone (Transform src, Transform parent, Dictionary<Object, Object> map)
		{
			var go = new GameObject (src.gameObject.name);
			go.activeSelf = src.gameObject.activeSelf;
			go.tag = src.gameObject.tag;
			map [src.gameObject] = go;
			map [src] = go.transform;
			if (parent != null) go.transform.SetParentRaw (parent);
			foreach (Component c in src.gameObject.components) {
				if (c is Transform) continue;
				var cc = (Component)Activator.CreateInstance (c.GetType (), true);
				cc.gameObject = go;
				go.components.Add (cc);
				map [c] = cc;
			}
			foreach (Transform child in src.children) Clone (child, go.transform, map);
			return go.transform;
		}

		static void CopyFields (Object from, Object to, Dictionary<Object, Object> map)
		{
			if (from is GameObject) return;
			for (Type t = from.GetType (); t != typeof (Object); t = t.BaseType) {
				foreach (FieldInfo f in t.GetFields (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					// Every instance field is copied here, private ones included, unless it is
					// marked NonSerialized or holds a delegate. Unity's Instantiate copies only
					// serialized fields, so a private field without SerializeField keeps the value
					// a fresh instance gets.
					if (f.IsDefined (typeof (NonSerializedAttribute), false) || typeof (Delegate).IsAssignableFrom (f.FieldType)) continue;
					f.SetValue (to, Remap (f.GetValue (from), map));
				}
			}
		}

		static object Remap (object v, Dictionary<Object, Object> map)
		{
			Object o = v as Object;
			if (o != null && map.ContainsKey (o)) return map [o];
			Array a = v as Array;
			if (a != null && typeof (Object).IsAssignableFrom (a.GetType ().GetElementType ())) {
				Array b = Array.CreateInstance (a.GetType ().GetElementType (), a.Length);
				for (int i = 0; i < a.Length; i++) b.SetValue (Remap (a.GetValue (i), map), i);
				return b;
			}
			return v;
		}
	}

	public class GameObject : Object
	{
		[NonSerialized] internal List<Component> components = new List<Component> ();
		[NonSerialized] internal bool activeSelf = true, kept, prefab;
		public string tag = "Untagged";
		public Transform transform { get; private set; }
		public GameObject gameObject { get { return this; } }

		public GameObject (string name)
		{
			this.name = name;
			transform = new Transform { gameObject = this };
			components.Add (transform);
			Host.objects.Add (this);
		}

		public static GameObject Find (string name)
		{
			string[] path = name.Split ('/');
			foreach (GameObject go in Host.objects) {
				if (!go.activeInHierarchy) continue;
				Transform t = go.transform;
				int i = path.Length - 1;
				while (i >= 0 && t != null && t.name == path [i]) { t = t.parent; i--; }
				if (i < 0 || (i == 0 && path [0] == "" && t == null)) return go;
			}
			return null;
		}

		public static GameObject FindWithTag (string tag)
		{
			// A tag that is not defined gives null here, unlike Unity, which throws; any string is
			// accepted as a tag in this stub.
			return Host.objects.FirstOrDefault (go => go.activeInHierarchy && go.tag == tag);
		}

		internal bool activeInHierarchy {
			get { return activeSelf && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public bool active { get { return activeInHierarchy; } set { SetActive (value); } }

		public void SetActive (bool value)
		{
			if (activeSelf == value) return;
			activeSelf = value;
			if (!Host.loading && !prefab) Host.Refresh (this);
		}

		public T GetComponent<T> () where T : class { return (T)(object)GetComponent (typeof (T)); }
		public Component GetComponent (Type type) { return components.FirstOrDefault (c => type.IsInstanceOfType (c) && !c.destroyed); }

		public T GetComponentInChildren<T> () where T : class
		{
			if (!activeInHierarchy) return null;
			T c = GetComponent<T> ();
			if (c != null) return c;
			foreach (Transform child in transform.children) {
				c = child.gameObject.GetComponentInChildren<T> ();
				if (c != null) return c;
			}
			return null;
		}

		public T AddComponent<T> () where T : Component { return (T)AddComponent (typeof (T)); }

		public Component AddComponent (Type type)
		{
			foreach (RequireComponent r in type.GetCustomAttributes (typeof (RequireComponent), true))
				if (GetComponent (r.type) == null) AddComponent (r.type);
			var c = (Component)Activator.CreateInstance (type, true);
			c.gameObject = this;
			components.Add (c);
			if (!Host.loading && !prefab) Host.Refresh (this);
			return c;
		}

		public void SendMessage (string methodName) { Host.Send (this, methodName, new object[0]); }
		public void SendMessage (string methodName, object value) { Host.Send (this, methodName, new[] { value }); }
	}

	public class Component : Object
	{
		[NonSerialized] GameObject _gameObject;
		public GameObject gameObject { get { return _gameObject; } internal set { _gameObject = value; } }
		public Transform transform { get { return gameObject.transform; } }
		/// <summary>
		/// Only the getter is overridden, so setting name on a component writes the base field,
		/// which this getter never reads. In Unity, renaming a component renames its game object.
		/// </summary>
		public override string name { get { return gameObject.name; } }
		public string tag { get { return gameObject.tag; } }
		public T GetComponent<T> () where T : class { return gameObject.GetComponent<T> (); }
		public Component GetComponent (Type type) { return gameObject.GetComponent (type); }
		public T GetComponentInChildren<T> () where T : class { return gameObject.GetComponentInChildren<T> (); }
		public void SendMessage (string methodName) { gameObject.SendMessage (methodName); }
	}

	public class Behaviour : Component
	{
		bool _enabled = true;
		public bool enabled {
			get { return _enabled; }
			set {
				if (_enabled == value) return;
				_enabled = value;
				if (gameObject != null && !Host.loading) Host.Refresh (gameObject);
			}
		}
	}

	[AttributeUsage (AttributeTargets.Class, AllowMultiple = true)]
	public class RequireComponent : Attribute
	{
		public Type type;
		public RequireComponent (Type type) { this.type = type; }
	}

	public class YieldInstruction { }

	public class WaitForSeconds : YieldInstruction
	{
		internal float seconds;
		public WaitForSeconds (float seconds) { this.seconds = seconds; }
	}

	public class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal float resumeTime;
		internal int resumeFrame;
		internal bool done;

		internal void Step ()
		{
			bool more;
			try {
				more = routine.MoveNext ();
			} catch (Exception e) {
				Host.LogException (e);
				more = false;
			}
			if (!more) { done = true; return; }
			// Any yielded value other than WaitForSeconds resumes on the next frame here, a
			// yielded Coroutine included. Unity waits for a yielded Coroutine to finish.
			var wait = routine.Current as WaitForSeconds;
			resumeTime = wait != null ? Time.time + wait.seconds : 0;
			resumeFrame = Time.frameCount + 1;
		}
	}

	public class MonoBehaviour : Behaviour
	{
		[NonSerialized] internal bool awoken, started, live;

		public Coroutine StartCoroutine (string methodName)
		{
			MethodInfo m = Host.FindMethod (GetType (), methodName, 0);
			return StartCoroutine ((IEnumerator)m.Invoke (this, null));
		}

		public Coroutine StartCoroutine (IEnumerator routine)
		{
			if (!gameObject.activeInHierarchy) {
				Debug.Log ("Coroutine couldn't be started because the game object '" + name + "' is inactive!");
				return null;
			}
			var c = new Coroutine { owner = this, routine = routine };
			Host.coroutines.Add (c);
			c.Step ();
			return c;
		}

		public void InvokeRepeating (string methodName, float time, float repeatRate)
		{
			Host.invokes.Add (new Host.Invocation { owner = this, method = methodName, time = Time.time + time, repeat = repeatRate });
		}

		public void CancelInvoke (string methodName)
		{
			Host.invokes.RemoveAll (i => i.owner == this && i.method == methodName);
		}
	}
}
