using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;

/// <summary>
/// The host: does Unity's part for the game's scripts. It loads a scene through its builder, runs
/// the frames (60 a second of game time) and turns each typed line into input:
///   tap NAME | tap X Y | drag X1 Y1 X2 Y2 | key escape | wait SECONDS | look NAME | quit
/// Screen points are pixels of the 1280x720 screen, y up from the bottom, as Unity's are.
/// </summary>
public static class Program
{
	public static int Main (string[] args)
	{
		Scenes.Register ();
		Host.PrefsFile = Path.Combine (Environment.CurrentDirectory, "PlayerPrefs.txt");
		Host.Offline = args.Contains ("--offline");
		Host.LoadScene (args.FirstOrDefault (a => !a.StartsWith ("--")) ?? "MainMenu");
		Host.Step (1);
		string line;
		while (!Host.QuitRequested && (line = Console.ReadLine ()) != null && Run (line)) { }
		return 0;
	}

	/// <summary>Runs one command; false once it asks to quit.</summary>
	public static bool Run (string line)
	{
		string[] w = line.Trim ().Split (new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
		if (w.Length == 0) return true;
		float[] n = w.Skip (1).Select (s => float.TryParse (s, NumberStyles.Float, CultureInfo.InvariantCulture, out float f) ? f : float.NaN).ToArray ();
		string rest = string.Join (" ", w.Skip (1));
		switch (w [0]) {
		case "quit":
			return false;
		case "wait" when n.Length == 1:
			Host.Step ((int)Math.Round (n [0] * 60));
			return true;
		case "key" when rest == "escape":
			Host.SetInput (null, true);
			Host.Step (1);
			return true;
		case "tap" when n.Length == 2 && !n.Contains (float.NaN):
			Tap (new Vector2 (n [0], n [1]));
			return true;
		case "tap" when n.Length > 0:
			GameObject target = Find (rest);
			if (target == null) Console.WriteLine ("No object " + rest);
			else Tap (ScreenPoint (target));
			return true;
		case "drag" when n.Length == 4:
			Drag (new Vector2 (n [0], n [1]), new Vector2 (n [2], n [3]));
			return true;
		case "look" when n.Length > 0:
			Look (rest);
			return true;
		}
		Console.WriteLine ("Commands: tap NAME | tap X Y | drag X1 Y1 X2 Y2 | key escape | wait SECONDS | look NAME | quit");
		return true;
	}

	static void Touch (Vector2 p, TouchPhase phase)
	{
		Host.SetInput (new[] { new Touch { fingerId = 0, position = p, phase = phase } }, false);
		Host.Step (1);
	}

	/// <summary>One frame down, one frame up.</summary>
	static void Tap (Vector2 p)
	{
		Touch (p, TouchPhase.Began);
		Touch (p, TouchPhase.Ended);
	}

	/// <summary>Down at the first point, ten frames moving in a straight line, up at the second.</summary>
	static void Drag (Vector2 from, Vector2 to)
	{
		Touch (from, TouchPhase.Began);
		for (int i = 1; i <= 10; i++) Touch (from + (to - from) * (i / 10f), TouchPhase.Moved);
		Touch (to, TouchPhase.Ended);
	}

	/// <summary>An object by name or path "a/b", active ones first.</summary>
	public static GameObject Find (string name)
	{
		string[] path = name.Split ('/');
		return Host.Objects.Where (go => {
			Transform t = go.transform;
			for (int i = path.Length - 1; i >= 0; i--, t = t.parent)
				if (t == null || t.name != path [i]) return false;
			return true;
		}).OrderBy (go => go.active ? 0 : 1).FirstOrDefault ();
	}

	/// <summary>Where an enabled camera shows the object on screen.</summary>
	public static Vector2 ScreenPoint (GameObject go)
	{
		Vector3 best = Vector3.zero;
		foreach (Camera cam in Camera.allCameras) {
			Vector3 p = cam.WorldToScreenPoint (go.transform.position);
			if (p.z >= 0 && p.x >= 0 && p.x <= Screen.width && p.y >= 0 && p.y <= Screen.height) return p;
			best = p;
		}
		return best;
	}

	static void Look (string name)
	{
		GameObject go = Find (name);
		if (go == null) {
			Console.WriteLine ("No object " + name);
			return;
		}
		Transform t = go.transform;
		string line = name + ": active " + (go.active ? "yes" : "no") + ", position " + t.position + ", screen " + ScreenPoint (go)
			+ ", euler " + t.eulerAngles + ", scale " + t.lossyScale;
		TextMesh tm = go.GetComponent<TextMesh> ();
		if (tm != null) line += ", text \"" + tm.text.Replace ("\n", "\\n") + "\"";
		Renderer r = go.GetComponent<Renderer> ();
		if (r != null) line += ", renderer " + (r.enabled ? "on" : "off") + " (" + (r.material == null ? "none" : r.material.name) + ")";
		Collider c = go.GetComponent<Collider> ();
		if (c != null) line += ", collider " + (c.enabled ? "on" : "off");
		Camera cam = go.GetComponent<Camera> ();
		if (cam != null) line += ", camera " + (cam.enabled ? "on" : "off");
		Console.WriteLine (line);
	}
}
