using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Opens a scene as the start builds it, with fresh PlayerPrefs, runs the player's commands
/// through the start, and reads what the player gets.
/// </summary>
public abstract class SceneTest {
	readonly StringWriter output = new StringWriter();

	protected SceneTest() {
		Environment.SetEnvironmentVariable("PLAYERPREFS_FILE", Path.Combine(Path.GetTempPath(), "rescue-tests", "prefs"));
		PlayerPrefs.DeleteAll();
		Console.SetOut(output);
		Scenes.Register();
	}

	protected string Printed => output.ToString();
	protected int Times(string line) => Printed.Split(line).Length - 1;

	protected static void Open(string scene) => Program.Run("load " + scene);

	protected static void Do(params string[] commands) {
		foreach (var command in commands) Program.Run(command);
	}

	protected static GameObject Obj(string name) => Engine.scene.First(g => g.name == name);
	protected static bool On(string name) => Obj(name).activeSelf;
	protected static T Script<T>() => Engine.scene.Select(g => g.GetComponent<T>()).First(s => s != null);
}
