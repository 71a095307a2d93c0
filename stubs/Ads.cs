// Stand-ins for the ad networks, the analytics services and the native dialog plug-in. They are
// not rebuilt: each prints what it would show and keeps the state the scripts read.
using System;
using System.Collections.Generic;
using UnityEngine;

public static class AdCalling {
	public static void showAd(string placement) => Console.WriteLine("[ad] full-screen ad, " + placement);
}

public class AdCallingHelper {
	public static AdCallingHelper AdCallingHelper_ins = new AdCallingHelper();
	public void HideBigBanner() => Console.WriteLine("[ad] big banner hidden");
}

public class AdsManagerMainMenu {
	public static AdsManagerMainMenu instance = new AdsManagerMainMenu();
	public void request_smart_banner() => Console.WriteLine("[ad] smart banner");
}

public class AdsMainManagerController {
	public static AdsMainManagerController instance = new AdsMainManagerController();
	public void Load_Banner_Ad() => Console.WriteLine("[ad] banner");
}

/// <summary>The ad manager object of the main menu.</summary>
public class Elnovexlocal : MonoBehaviour {
	public static Elnovexlocal Elnovexlocal_ins;
	public static bool admanagercreated, fourthcheck;
	public static string ShowstartAppFlag;
	public GameObject NativePopup, panelhomead;

	void Awake() {
		Elnovexlocal_ins = this;
	}

	public void ShowStartApp() => Console.WriteLine("[ad] StartApp ad");
	public void laodfbantivead() => Console.WriteLine("[ad] Facebook native ad");
}

public static class MelrovikAds {
	public static bool AD_FullScreenHomeFlag, AD_DisableStartApp;
}

public class FuLLInster_ImageSaver {
	public static FuLLInster_ImageSaver instance = new FuLLInster_ImageSaver();
	public bool is_firstAvailable;
}

public static class FullInster_ImageController {
	public static bool isLoadingScene;
}

public static class AdIDs {
	public static string NativeURL = "com.example.rescue.next", NativeTitle = "New game", NativeBodyText = "Try our next rescue game:", NativeGameName = "Rescue Next";
}

namespace PelderixAdSdk {
	public enum MessageState { OK, Cancel, Dontask }

	public static class AndroidDialog {
		public static event Action<MessageState> onDialogPopupComplete;
		/// <summary>The native dialog on screen, until the player answers it.</summary>
		public static RawIO.NativeDialog showing;

		public static void Answer(MessageState state) {
			showing = null;
			onDialogPopupComplete?.Invoke(state);
		}
	}
}

namespace PelderixAdSdk.RawIO {
	public class NativeDialog {
		readonly string title, message;
		string url;

		public NativeDialog(string title, string message) {
			this.title = title;
			this.message = message;
		}

		public void SetUrlString(string value) => url = value;

		public void init() {
			AndroidDialog.showing = this;
			Console.WriteLine("[dialog] " + title + ": " + message + " (" + url + ") OK / Cancel");
		}
	}
}

namespace Analytics {
	public class Flurry {
		public static Flurry Instance = new Flurry();
		public void LogEvent(string eventName) => Console.WriteLine("[analytics] Flurry: " + eventName);
	}
}

namespace Facebook.Unity {
	/// <summary>
	/// IsInitialized starts true here, while in the Facebook SDK it stays false until FB.Init has
	/// finished; LogAppEvent prints only the event name and ignores valueToSum and parameters.
	/// </summary>
	public static class FB {
		/// <summary>The SDK counts as initialized at start.</summary>
		public static bool IsInitialized = true;

		public static void LogAppEvent(string logEvent, float? valueToSum = null, Dictionary<string, object> parameters = null) =>
			Console.WriteLine("[analytics] Facebook: " + logEvent);
	}
}
