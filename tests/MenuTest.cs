using System;
using System.IO;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

// The engine stand-in's state is static: one test at a time, each on a scene of its own.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the menu scene in a save folder of its own and keeps what it logs.
/// </summary>
public abstract class MenuTest : IDisposable
{
	protected readonly string saveFile;
	readonly StringWriter log = new StringWriter();
	readonly TextWriter console = Console.Out;
	protected MenuScene scene;

	protected MenuTest()
	{
		string folder = Directory.CreateTempSubdirectory().FullName;
		saveFile = Path.Combine(folder, "TruckSimNP.dat");
		Environment.SetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH", folder);
		Console.SetOut(log);
		Restart();
	}

	protected Globals globals { get { return scene.globals; } }
	protected string Log { get { return log.ToString(); } }
	protected int Count(string text) { return Regex.Matches(Log, Regex.Escape(text)).Count; }

	/// <summary>A fresh start on the same save; before runs ahead of the first frame.</summary>
	protected void Restart(Action<Globals> before = null)
	{
		Engine.Reset();
		for (int i = 1; i <= 5; i++)
			AssetBundleManager.Unload("https://assets.truckgame.example/liga0" + i + ".unity3d", 6, true);
		log.GetStringBuilder().Clear();
		scene = new MenuScene();
		before?.Invoke(scene.globals);
		scene.Run();
	}

	protected void Press(params string[] commands)
	{
		foreach (string command in commands)
			scene.Command(command);
	}

	protected static void Frames(int count)
	{
		for (int i = 0; i < count; i++)
			Engine.Frame();
	}

	protected static bool Shown(string name) { return GameObject.Find(name); }
	protected static bool SwitchOn(string name) { return GameObject.Find(name).GetComponent<SwichImage>().OnImage.activeSelf; }
	protected static bool Collider(string name) { return GameObject.Find(name).GetComponent<BoxCollider>().enabled; }
	protected static float Colour(string name) { return GameObject.Find(name).GetComponent<UIWidget>().color.r; }
	protected static LevelByLevelButtonHelper Level(int n) { return GameObject.Find("Level" + n).GetComponent<LevelByLevelButtonHelper>(); }
	protected string Message { get { return scene.menu.MSGHelper.MessageLabel.text; } }

	public void Dispose()
	{
		Engine.Reset();
		Console.SetOut(console);
		foreach (string setting in new string[] { "UNITY_SCREEN", "UNITY_REACHABILITY", "UNITY_PACK_FOLDER" })
			Environment.SetEnvironmentVariable(setting, null);
		Directory.Delete(Path.GetDirectoryName(saveFile), true);
	}
}
