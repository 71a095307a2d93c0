/*
 * Opens the store pages for rating this game and for the developer's other apps.
 */
using UnityEngine;

public static class AGameUtils {

	public static void rateUsLink() {
		Application.OpenURL(GameConstants.RateUsLink);
	}

	public static void moreAppsLink() {
		Application.OpenURL("https://play.google.com/store/apps/developer?id=Example+Games");
	}
}
