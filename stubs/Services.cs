// Stand-in for Unity's services and plain components: Time, Input, Screen, Application,
// PlayerPrefs (a plain text file), Debug, GUI.Button, Handheld, RenderSettings, AudioListener,
// AudioSource, Renderer, TextMesh, Material, ParticleEmitter, the orthographic Camera and
// SceneManager. Nothing renders: what a person would see or hear of note is printed, one line each.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	/// <summary>
	/// Time.deltaTime is fixed at 1/60 s in this stub, while Unity's varies from frame to frame.
	/// The mouse calls ignore their button argument and read only touch phases, unlike Unity, which
	/// tells the mouse buttons apart. Screen reports a fixed 1280 by 720, while Unity reports the
	/// real display.
	/// </summary>
	public enum KeyCode { Escape }
	public enum TouchPhase { Began, Moved, Ended, Canceled }
	public enum RuntimePlatform { OSXEditor, Android }
	public enum NetworkReachability { NotReachable, ReachableViaLocalAreaNetwork }
	public enum FullScreenMovieControlMode { CancelOnInput }

	public struct Touch
	{
		public int fingerId { get; set; }
		public Vector2 position { get; set; }
		public TouchPhase phase { get; set; }
	}

	public static class Time
	{
		public static float time { get; internal set; }
		public static int frameCount { get; internal set; }
		public static float deltaTime { get { return 1f / 60; } }
		public static float smoothDeltaTime { get { return deltaTime; } }
	}

	public static class Input
	{
		internal static Touch[] touchList = new Touch[0];
		internal static bool escape;
		public static Touch[] touches { get { return touchList; } }
		public static Vector3 mousePosition { get { return touchList.Length > 0 ? touchList [0].position : Vector2.zero; } }
		public static bool GetMouseButtonDown (int button) { return touchList.Any (t => t.phase == TouchPhase.Began); }
		public static bool GetMouseButtonUp (int button) { return touchList.Any (t => t.phase == TouchPhase.Ended); }
		public static bool GetKey (KeyCode key) { return escape && key == KeyCode.Escape; }
	}

	public static class Screen
	{
		public static int width { get { return 1280; } }
		public static int height { get { return 720; } }
		public static bool autorotateToPortrait { get; set; }
		public static bool autorotateToPortraitUpsideDown { get; set; }
	}

	public static class Application
	{
		public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
		public static NetworkReachability internetReachability {
			get { return Host.Offline ? NetworkReachability.NotReachable : NetworkReachability.ReachableViaLocalAreaNetwork; }
		}
		public static void OpenURL (string url) { Console.WriteLine ("OpenURL: " + url); }
		public static void Quit ()
		{
			Console.WriteLine ("Application.Quit");
			Host.QuitRequested = true;
		}
		public static void LoadLevel (string name) { SceneManagement.SceneManager.LoadScene (name); }
	}

	public static class PlayerPrefs
	{
		static Dictionary<string, object> values = new Dictionary<string, object> ();
		static string file;

		internal static void Open (string path)
		{
			values.Clear ();
			file = path;
			if (path == null || !File.Exists (path)) return;
			foreach (string line in File.ReadAllLines (path)) {
				string[] p = line.Split ('\t');
				if (p.Length == 3) values [p [0]] = p [1] == "int" ? (object)int.Parse (p [2]) : p [2];
			}
		}

		static void Set (string key, object value)
		{
			values [key] = value;
			if (file != null)
				File.WriteAllLines (file, values.Select (v => v.Key + "\t" + (v.Value is int ? "int" : "string") + "\t" + v.Value));
		}

		public static bool HasKey (string key) { return values.ContainsKey (key); }
		public static void SetInt (string key, int value) { Set (key, value); }
		public static void SetString (string key, string value) { Set (key, value); }
		public static int GetInt (string key) { return GetInt (key, 0); }
		public static int GetInt (string key, int defaultValue)
		{
			object v;
			return values.TryGetValue (key, out v) && v is int ? (int)v : defaultValue;
		}
		public static string GetString (string key) { return GetString (key, ""); }
		public static string GetString (string key, string defaultValue)
		{
			object v;
			return values.TryGetValue (key, out v) && v is string ? (string)v : defaultValue;
		}
	}

	public static class Debug
	{
		public static void Log (object message) { Console.WriteLine (message); }
		/// <summary>
		/// Unity draws this line in the Scene view; this stub draws nothing.
		/// </summary>
		public static void DrawLine (Vector3 start, Vector3 end) { }
	}

	public static class GUI
	{
		/// <summary>True when a touch ends inside the rect this frame; GUI y runs down from the top.</summary>
		public static bool Button (Rect position, string text)
		{
			return Input.touches.Any (t => t.phase == TouchPhase.Ended
				&& position.Contains (new Vector2 (t.position.x, Screen.height - t.position.y)));
		}
	}

	public static class Handheld
	{
		public static void PlayFullScreenMovie (string path, Color bgColor, FullScreenMovieControlMode controlMode)
		{
			Console.WriteLine ("Movie: " + path + " plays full screen (" + controlMode + ")");
		}
	}

	public static class RenderSettings
	{
		public static float haloStrength { get; set; }
	}

	public static class AudioListener
	{
		public static float volume { get; set; } = 1;
	}

	public class AudioSource : Behaviour
	{
		public bool isPlaying { get; private set; }
		/// <summary>
		/// Unity's isPlaying turns false when the clip ends; here it stays true once Play is
		/// called.
		/// </summary>
		public void Play () { isPlaying = true; }
	}

	public class Material : Object
	{
		public Material (string name) { this.name = name; }
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material material;
		public Bounds bounds { get { return new Bounds (transform.position, Collider.Abs (transform.lossyScale)); } }
	}

	public class TextMesh : Component
	{
		public string text = "";
	}

	public class ParticleEmitter : Component
	{
		public bool emit = true;
	}

	public class Camera : Behaviour
	{
		public float orthographicSize = 5;
		public float aspect { get { return (float)Screen.width / Screen.height; } }

		public static Camera[] allCameras {
			get {
				return Host.objects.Where (o => o.activeInHierarchy).SelectMany (o => o.components.OfType<Camera> ())
					.Where (c => c.enabled).ToArray ();
			}
		}

		public Vector3 WorldToScreenPoint (Vector3 position)
		{
			Vector3 l = Quaternion.Inverse (transform.rotation) * (position - transform.position);
			return new Vector3 ((l.x / (orthographicSize * aspect) + 1) * Screen.width / 2,
				(l.y / orthographicSize + 1) * Screen.height / 2, l.z);
		}

		public Ray ScreenPointToRay (Vector3 position)
		{
			float x = (position.x / Screen.width * 2 - 1) * orthographicSize * aspect;
			float y = (position.y / Screen.height * 2 - 1) * orthographicSize;
			return new Ray (transform.position + transform.rotation * new Vector3 (x, y, 0), transform.forward);
		}
	}
}

namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		public static void LoadScene (string sceneName) { Host.pendingScene = sceneName; }
	}
}

namespace UnityEngine.UI
{
	// The namespace that MainMenuUI and CheckPointValue name; nothing in it is called.
	internal static class Namespace { }
}
