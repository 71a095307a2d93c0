/*
 * Drives the game from a console: Main registers the scene builders, queues the first scene and
 * runs a frame so it loads, then hands each standard-input line to Run until input ends or
 * Application.quitting fires, and saves PlayerPrefs last. Run turns a command into an engine
 * action, or treats the word as a button that Press finds by method name, and always ends with one
 * frame, so a command's effects, scene loads included, land before the next line is read.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using PelderixAdSdk;

/// <summary>
/// Starts the game as its Unity host would: opens MainMenu, or the scene named by the first
/// argument, runs frames, and takes the player's commands from standard input, one a line.
/// </summary>
public static class Program {

	public const float frameTime = 0.02f;
	static bool quit;

	public static void Main(string[] args) {
		Scenes.Register();
		Application.quitting += () => quit = true;
		SceneManager.LoadScene(args.Length > 0 ? args[0] : "MainMenu");
		// LoadScene only queues the scene; this frame builds and wakes it before the first command
		// arrives.
		Engine.Frame(frameTime);
		string line;
		while (!quit && (line = Console.ReadLine()) != null) Run(line);
		PlayerPrefs.Save();
	}

	/// <summary>Carries out one command, then runs one frame.</summary>
	public static void Run(string line) {
		// Splitting into at most two parts keeps the rest of the line as one argument, spaces
		// included: "load GamePlay 1" gives the command load and the scene name GamePlay 1.
		var words = line.Trim().Split(' ', 2);
		string arg = words.Length > 1 ? words[1].Trim() : null;
		if (arg == null && new[] { "key", "wait", "hit", "answer", "load" }.Contains(words[0])) Console.WriteLine(words[0] + " needs an argument");
		else if (words[0] == "key") {
			if (Enum.TryParse(arg, out KeyCode key)) Input.PressKey(key); else Console.WriteLine("no key " + arg);
		} else if (words[0] == "wait") {
			// Runs Round(seconds / 0.02) − 1 frames, and Run's closing frame adds the last, so
			// "wait 2" gives 100 frames of 0.02 s in all and "wait 0.02" just one.
			if (float.TryParse(arg, NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds)) for (int i = 1; i < Math.Round(seconds / frameTime); i++) Engine.Frame(frameTime);
			else Console.WriteLine("not a number of seconds: " + arg);
		} else if (words[0] == "hit") {
			// "hit Tree" sends the first object holding HeliHealth a collision with a new object
			// tagged Tree.
			var heli = Engine.scene.Select(g => g.GetComponent<HeliHealth>()).FirstOrDefault(h => h != null);
			if (heli == null) Console.WriteLine("no helicopter in this scene");
			else heli.gameObject.SendMessage("OnCollisionEnter", new Collision(new GameObject("obstacle") { tag = arg }));
		} else if (words[0] == "answer") {
			if (AndroidDialog.showing == null) Console.WriteLine("no dialog is showing");
			else if (arg == "OK" || arg == "Cancel") AndroidDialog.Answer(Enum.Parse<MessageState>(arg));
			else Console.WriteLine("answer OK or Cancel");
		} else if (words[0] == "load") SceneManager.LoadScene(arg);
		else if (words[0] == "show") Show();
		else if (words[0] != "") Press(words[0], arg);
		Engine.Frame(frameTime);
	}

	/// <summary>A button: the public method of that name on a script of the game in this scene.</summary>
	static void Press(string method, string arg) {
		foreach (var script in Engine.scene.SelectMany(g => g.GetComponents<MonoBehaviour>())) {
			var found = script.GetType().GetMethod(method, BindingFlags.Public | BindingFlags.Instance);
			// Only a method declared in the assembly that holds GamePlayManager counts, so the
			// first script in scene order that has one decides, and the search ends there even
			// when the call is refused.
			if (found == null || found.DeclaringType.Assembly != typeof(GamePlayManager).Assembly) continue;
			var parameters = found.GetParameters();
			object value = parameters.Length == 1 ? Parse(parameters[0].ParameterType, arg) : null;
			if (parameters.Length > 1) Console.WriteLine(method + " takes " + parameters.Length + " arguments: it is no button");
			else if (parameters.Length == 1 && value == null) Console.WriteLine(method + " takes " + parameters[0].ParameterType.Name + ", not " + (arg ?? "nothing"));
			else Engine.Call(script, method, value);
			return;
		}
		Console.WriteLine("no button " + method + " in this scene");
	}

	/// <summary>
	/// A GameObject argument is looked up by name in the scene, anything else goes through
	/// Convert.ChangeType with the invariant culture, so "3" gives an int 3 and "false" a bool; a
	/// missing or unconvertible argument gives null, which Press reports.
	/// </summary>
	static object Parse(Type type, string arg) {
		if (arg == null) return null;
		if (type == typeof(GameObject)) return Engine.scene.FirstOrDefault(g => g.name == arg);
		try {
			return Convert.ChangeType(arg, type, CultureInfo.InvariantCulture);
		} catch (SystemException) {
			return null;
		}
	}

	static void Show() {
		Console.WriteLine("scene " + Engine.sceneName + ", time scale " + Time.timeScale);
		foreach (var g in Engine.scene) {
			var text = g.GetComponent<Text>();
			var image = g.GetComponent<Image>();
			var fade = g.GetComponent<iTween>();
			Console.WriteLine("  " + g.name + (g.activeSelf ? " on" : " off") + (text != null ? ": \"" + text.text + "\"" : "")
				+ (image != null && !image.enabled ? " (image hidden)" : "") + (fade != null ? " amount " + fade.amount : ""));
		}
	}
}
