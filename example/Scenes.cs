/*
 * Registers one builder per scene name with SceneManager, both GamePlay names sharing one.
 * Engine.Load runs a builder while wakeups are held back, so every object and field exists before
 * any Awake or OnEnable. A builder creates each script on an object named after its type and
 * presets what Fill cannot; Fill then gives each still-null public object field a new object named
 * after the field, switched off when listed.
 */
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

/// <summary>
/// Builds each scene that holds the game's scripts, the way its Unity scene would: every public
/// field a script uses gets an object named after the field, on or off as the game starts it.
/// </summary>
public static class Scenes {

	public static void Register() {
		SceneManager.builders["MainMenu"] = MainMenu;
		SceneManager.builders["LevelSelection"] = LevelSelection;
		SceneManager.builders["GamePlay"] = GamePlay;
		SceneManager.builders["GamePlay 1"] = GamePlay;
	}

	static void MainMenu() {
		var camera = new GameObject("Main Camera") { tag = "MainCamera" };
		camera.AddComponent<Camera>();
		camera.AddComponent<AudioSource>();
		Fill(Script<MainMenuManager>(), "exitpanel", "loadingScreen", "exitLayer");
		var consent = Script<ConsentAvailability>();
		consent.PrivacyPolicyURL = "https://example.com/privacy";
		Fill(consent, "PrivacyStatusBtn");
		Script<PopupView>();
		Fill(Script<Elnovexlocal>(), "NativePopup", "panelhomead");
	}

	static void LevelSelection() {
		var picker = Script<LevelSelectionController>();
		// Fill skips arrays, so they are built here: ten buttons named 1 to 10, each with a hidden
		// highlight Image as child 0, ten lock images, and eight level images, all off.
		picker.lockImg = new GameObject[10];
		picker.levelImage = new GameObject[8];
		for (int i = 0; i < 10; i++) {
			var button = new GameObject((i + 1).ToString());
			var highlight = new GameObject("highlight");
			highlight.transform.SetParent(button.transform);
			highlight.AddComponent<Image>().enabled = false;
			picker.lockImg[i] = new GameObject("lockImg" + (i + 1));
			if (i < 8) picker.levelImage[i] = Off(new GameObject("levelImage" + (i + 1)));
		}
		Fill(picker, "confirmationPannel", "loading", "unlockVideo", "levelLocked");
	}

	static void GamePlay() {
		var gpm = Script<GamePlayManager>();
		gpm.ambulances = Enumerable.Range(0, 4).Select(i => new GameObject("ambulances" + i)).ToArray();
		gpm.helis = Enumerable.Range(0, 3).Select(i => new GameObject("helis" + i)).ToArray();
		Fill(gpm, "pausePanel", "levelFailPanel", "levelCompletePanel", "rateUsPanel", "skipPanel", "sirenObj",
			"objDialog", "sceneDialog", "rewardedVideo", "rewardedVidText");
		// minimap, timeText and playerHeli exist only once Fill has run, so these lines must come
		// after it.
		gpm.minimap.AddComponent<MapCanvasController>();
		gpm.timeText.gameObject.AddComponent<LevelTime>().gpm = gpm;
		var health = gpm.playerHeli.AddComponent<HeliHealth>();
		health.gpm = gpm;
		Fill(health, "fire1", "fire2", "fire3");
	}

	static T Script<T>() where T : MonoBehaviour => new GameObject(typeof(T).Name).AddComponent<T>();

	static GameObject Off(GameObject gameObject) {
		gameObject.SetActive(false);
		return gameObject;
	}

	static void Fill(MonoBehaviour script, params string[] off) {
		// Only null fields are filled, so the arrays and values set beforehand stay; value-type
		// fields are never null and are skipped.
		foreach (var field in script.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance).Where(f => f.GetValue(script) == null)) {
			// An AudioClip is no Component, so it gets a clip named after the field and the next
			// line moves on.
			if (field.FieldType == typeof(AudioClip)) field.SetValue(script, new AudioClip { name = field.Name });
			if (field.FieldType != typeof(GameObject) && !typeof(Component).IsAssignableFrom(field.FieldType)) continue;
			var gameObject = new GameObject(field.Name);
			if (off.Contains(field.Name)) Off(gameObject);
			field.SetValue(script, field.FieldType == typeof(GameObject) ? gameObject : gameObject.AddComponent(field.FieldType));
		}
	}
}
