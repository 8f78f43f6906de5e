// The engine stand-in's side that the host program drives (not Unity API): scene builders, the
// frame loop, the frame's input, prefabs, the PlayerPrefs file, offline mode and a full reset.
// It also holds the player loop's lists: objects, coroutines, invokes, destroys.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Host
	{
		internal class Invocation
		{
			public MonoBehaviour owner;
			public string method;
			public float time, repeat;
		}

		internal static List<GameObject> objects = new List<GameObject> ();
		internal static List<Coroutine> coroutines = new List<Coroutine> ();
		internal static List<Invocation> invokes = new List<Invocation> ();
		internal static List<Object> destroyQueue = new List<Object> ();
		internal static List<Action> nextFrame = new List<Action> ();
		internal static bool loading;
		internal static string pendingScene;
		static Dictionary<string, Action> builders = new Dictionary<string, Action> ();
		static Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo> ();

		/// <summary>Every object of the scene, active or not, in the order it was made.</summary>
		public static IEnumerable<GameObject> Objects { get { return objects.Where (o => !o.destroyed); } }
		public static bool Offline { get; set; }
		public static bool QuitRequested { get; internal set; }

		public static void Register (string scene, Action builder) { builders [scene] = builder; }

		/// <summary>Keeps a built object out of the scene, for Instantiate only.</summary>
		public static void MarkPrefab (GameObject go)
		{
			foreach (Transform t in Subtree (go.transform)) {
				t.gameObject.prefab = true;
				objects.Remove (t.gameObject);
			}
		}

		public static string PrefsFile { set { PlayerPrefs.Open (value); } }

		public static void SetInput (Touch[] touches, bool escape)
		{
			Input.touchList = touches ?? new Touch[0];
			Input.escape = escape;
		}

		public static void Reset ()
		{
			objects.Clear (); coroutines.Clear (); invokes.Clear (); destroyQueue.Clear (); nextFrame.Clear ();
			pendingScene = null; loading = false; Offline = false; QuitRequested = false;
			Time.time = 0; Time.frameCount = 0;
			SetInput (null, false);
			PlayerPrefs.Open (null);
			AudioListener.volume = 1; RenderSettings.haloStrength = 0; Physics.Reset ();
			UnityEngine.Advertisements.Advertisement.Reset ();
			ChartboostSDK.Chartboost.Reset ();
			GooglePlayConnection.Reset ();
			AndroidInAppPurchaseManager.Reset ();
		}

		public static void LoadScene (string scene)
		{
			Console.WriteLine ("Scene: " + scene);
			foreach (GameObject go in objects.ToList ())
				if (go.transform.parent == null && !go.kept) DestroyNow (go);
			Action build;
			if (!builders.TryGetValue (scene, out build)) {
				Console.WriteLine ("Error: Scene '" + scene + "' couldn't be loaded because it has not been added to the build settings.");
				return;
			}
			loading = true;
			try { build (); } finally { loading = false; }
			foreach (GameObject go in objects.ToList ())
				if (go.transform.parent == null) Refresh (go);
		}

		/// <summary>Runs frames: input set by SetInput holds for the first of them only. A scene load
		/// asked for in a frame happens after it, when the next frame begins, so the host sees the
		/// frame that asked for it as a player would.</summary>
		public static void Step (int frames)
		{
			for (int n = 0; n < frames && !QuitRequested; n++) {
				if (pendingScene != null) {
					string s = pendingScene;
					pendingScene = null;
					LoadScene (s);
				}
				Time.frameCount++;
				Time.time += Time.deltaTime;
				foreach (Action a in nextFrame.ToList ()) { nextFrame.Remove (a); a (); }
				foreach (MonoBehaviour b in Behaviours ())
					if (b.live && !b.started) { b.started = true; Call (b, "Start"); }
				// FixedUpdate and the physics step run exactly once per frame here, each over
				// Time.deltaTime. Unity runs them zero or more times per frame, once for each
				// fixed timestep that has elapsed.
				Phase ("FixedUpdate");
				Physics.Step ();
				Phase ("Update");
				foreach (Coroutine c in coroutines.ToList ())
					if (!c.done && c.resumeFrame <= Time.frameCount && Time.time >= c.resumeTime - 1e-4f) c.Step ();
				coroutines.RemoveAll (c => c.done);
				foreach (Invocation i in invokes.ToList ()) {
					if (i.time > Time.time + 1e-4f || !invokes.Contains (i)) continue;
					if (i.repeat > 0) i.time += i.repeat; else invokes.Remove (i);
					Call (i.owner, i.method);
				}
				Phase ("LateUpdate");
				// OnGUI is called once per frame here. Unity calls it several times a frame, once
				// for each GUI event such as layout, repaint and input.
				Phase ("OnGUI");
				foreach (Object o in destroyQueue.ToList ()) DestroyNow (o);
				destroyQueue.Clear ();
				SetInput (null, false);
			}
		}

		static void Phase (string method)
		{
			foreach (MonoBehaviour b in Behaviours ())
				if (b.live && b.started) Call (b, method);
		}

		static List<MonoBehaviour> Behaviours ()
		{
			return objects.Where (o => o.activeInHierarchy).SelectMany (o => o.components.OfType<MonoBehaviour> ()).ToList ();
		}

		internal static IEnumerable<Transform> Subtree (Transform t)
		{
			yield return t;
			foreach (Transform c in t.children.ToList ())
				foreach (Transform d in Subtree (c)) yield return d;
		}

		/// <summary>Brings each behaviour under go in line with its object's state: Awake once the
		/// object is first active, OnEnable/OnDisable as it goes live or not.</summary>
		internal static void Refresh (GameObject root)
		{
			foreach (Transform t in Subtree (root.transform)) {
				GameObject go = t.gameObject;
				foreach (MonoBehaviour b in go.components.OfType<MonoBehaviour> ().ToList ()) {
					bool active = go.activeInHierarchy && !b.destroyed;
					if (active && !b.awoken) { b.awoken = true; Call (b, "Awake"); }
					bool live = go.activeInHierarchy && b.enabled && !b.destroyed;
					if (live && !b.live) { b.live = true; Call (b, "OnEnable"); }
					else if (!live && b.live) { b.live = false; Call (b, "OnDisable"); }
					if (!go.activeInHierarchy) coroutines.RemoveAll (c => c.owner == b);
				}
			}
		}

		static void DestroyNow (Object o)
		{
			if (o.destroyed) return;
			var c = o as Component;
			// A destroyed component here is only marked and removed, with no OnDisable or
			// OnDestroy call. Unity calls OnDisable and OnDestroy on a destroyed MonoBehaviour
			// that was enabled and awake.
			if (c != null) {
				c.destroyed = true;
				c.gameObject.components.Remove (c);
				coroutines.RemoveAll (r => r.owner == c);
				invokes.RemoveAll (r => r.owner == c);
				return;
			}
			var go = (GameObject)o;
			go.activeSelf = false;
			// Deactivating first gives each live behaviour its OnDisable, but no OnDestroy is sent
			// here, unlike Unity.
			Refresh (go);
			foreach (Transform t in Subtree (go.transform).ToList ()) {
				t.gameObject.destroyed = true;
				objects.Remove (t.gameObject);
				foreach (Component k in t.gameObject.components) {
					k.destroyed = true;
					coroutines.RemoveAll (r => r.owner == k);
					invokes.RemoveAll (r => r.owner == k);
				}
			}
			go.transform.SetParentRaw (null);
		}

		internal static MethodInfo FindMethod (Type type, string name, int argc)
		{
			string key = type.FullName + "." + name + "/" + argc;
			MethodInfo m;
			if (methods.TryGetValue (key, out m)) return m;
			for (Type t = type; m == null && t != null && t != typeof (MonoBehaviour); t = t.BaseType)
				m = t.GetMethods (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.FirstOrDefault (x => x.Name == name && x.GetParameters ().Length == argc);
			return methods [key] = m;
		}

		internal static void Call (MonoBehaviour b, string method, params object[] args)
		{
			MethodInfo m = FindMethod (b.GetType (), method, args.Length);
			if (m == null) return;
			try {
				object r = m.Invoke (b, args);
				if (r is IEnumerator) b.StartCoroutine ((IEnumerator)r);
			} catch (TargetInvocationException e) {
				LogException (e.InnerException);
			} catch (ArgumentException e) {
				LogException (e);
			}
		}

		internal static void Send (GameObject go, string method, object[] args, bool needsReceiver = true)
		{
			if (!go.activeInHierarchy) return;
			bool found = false;
			foreach (MonoBehaviour b in go.components.OfType<MonoBehaviour> ().ToList ()) {
				if (FindMethod (b.GetType (), method, args.Length) == null) continue;
				found = true;
				Call (b, method, args);
			}
			if (!found && needsReceiver) Console.WriteLine ("Error: SendMessage " + method + " has no receiver!");
		}

		internal static void LogException (Exception e)
		{
			Console.WriteLine ("Exception: " + e.GetType ().Name + ": " + e.Message + " " + e.StackTrace?.Split ('\n').FirstOrDefault ()?.Trim ());
		}
	}
}
