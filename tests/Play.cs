using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

/// <summary>
/// Starts a scene the way the example host does, on a fresh engine, fresh game statics and a
/// fresh PlayerPrefs file, and drives it with the host's own commands.
/// </summary>
public static class Play
{
	public static StringWriter Output;

	/// <summary>setup runs on the fresh PlayerPrefs before the scene loads, as an earlier run would
	/// have left them.</summary>
	public static void Start (string scene, bool offline = false, Action setup = null)
	{
		Host.Reset ();
		// The game's statics as a fresh start of the program has them.
		MainMenuUI.menulevel = MainMenuUI.MenuLevel.MainMenu;
		MainMenuUI.storelevel = MainMenuUI.StoreLevel.InApp;
		rotatecircle.isSpined = false;
		rotatecircle.strSpine = null;
		TruckSelection.selectedTruck = TruckSelection.Truck.Truck1;
		carscript.isGameOver = carscript.blnPause = false;
		carscript.carInitialSpeed = 0;
		Host.PrefsFile = Path.Combine (Path.GetTempPath (), "prefs-" + Guid.NewGuid () + ".txt");
		setup?.Invoke ();
		Host.Offline = offline;
		Output = new StringWriter ();
		Console.SetOut (Output);
		Scenes.Register ();
		Host.LoadScene (scene);
		Host.Step (1);
	}

	public static void Do (params string[] lines)
	{
		foreach (string line in lines) Program.Run (line);
	}

	public static GameObject Find (string name) { return Program.Find (name); }
	public static string Text (string name) { return Find (name).GetComponent<TextMesh> ().text; }
	public static bool Shown (string name) { return Find (name).active; }
}
