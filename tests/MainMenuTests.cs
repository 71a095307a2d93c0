/*
 * Drives the main menu scene through SceneTest helpers: Open loads the scene, and Do runs
 * commands, which are button handler names, "wait N" delays or "answer X" dialog replies. Each
 * test then checks which objects are active, the shared static state (Time.timeScale,
 * GameConstants, PlayerPrefs) and the tagged lines the game printed. PlayerPrefs are cleared in
 * the base constructor, and tests run one at a time because this state is static.
 */
using UnityEngine;
using Xunit;

public class MainMenuTests : SceneTest {

	[Fact]
	public void OpeningTheMenuHidesRemoveAdsAndResetsTheGame() {
		// Pauses time, picks gun 3 and sets the menu flag first, so the asserts after loading show
		// the scene start resetting each one to 1, 1 and false.
		Time.timeScale = 0;
		GameConstants.activeGun = 3;
		GameConstants.mainMenuCheck = true;
		Open("MainMenu");
		Assert.False(On("removeAdBtn"));
		Assert.Equal(1, Time.timeScale);
		Assert.Equal(1, GameConstants.activeGun);
		Assert.False(GameConstants.mainMenuCheck);
	}

	[Fact]
	public void PlayClicksShowsLoadingAndOpensTheLevelPicker() {
		Open("MainMenu");
		// Keeps the reference taken before the press, so the loading screen can still be read
		// after the press moves the scene name to LevelSelection.
		var loading = Obj("loadingScreen");
		Do("onPlayPressed");
		Assert.Contains("[sound] btnSound on Main Camera", Printed);
		Assert.True(loading.activeSelf);
		Assert.Equal("LevelSelection", Engine.sceneName);
	}

	[Fact]
	public void ExitDialogShowsAnAdClosesAndQuits() {
		Open("MainMenu");
		// Command names must match the handler names exactly as spelled.
		Do("exitpanell");
		Assert.True(On("exitpanel"));
		Assert.Contains("[ad] full-screen ad, exit", Printed);
		Do("ButtibNo");
		Assert.False(On("exitpanel"));
		Assert.Contains("[ad] big banner hidden", Printed);
		Assert.Contains("[ad] banner", Printed);
		Do("YesButton");
		Assert.Contains("[quit]", Printed);
	}

	[Fact]
	public void LinksOpenTheStorePages() {
		Open("MainMenu");
		Do("feedback");
		// The expected link is read from GameConstants, so this check follows whatever rate link
		// that field holds.
		Assert.Contains("[url] " + GameConstants.RateUsLink, Printed);
		Do("onMoreAppsPressed");
		Assert.Contains("[url] https://play.google.com/store/apps/developer", Printed);
		Assert.Contains("[sound] btnSound", Printed);
	}

	[Fact]
	public void BuyClicks() {
		Open("MainMenu");
		Do("buyIAP removeads");
		Assert.Contains("[sound] btnSound", Printed);
		Assert.Contains("IAP clicked", Printed);
	}

	[Fact]
	public void EachPurchaseGrantsItsSku() {
		Open("MainMenu");
		var menu = Script<MainMenuManager>();
		string[] cars = { GameConstants.amb1, GameConstants.amb2, GameConstants.amb3, GameConstants.heli1, GameConstants.heli2 };
		// A product ID the handler does not match must grant nothing, so the sum of skipAll and
		// amb1 stays 0.
		menu.PurchaseSuccessfullEvent("", "android.test.purchased", 0);
		Assert.Equal(0, PlayerPrefs.GetInt(GameConstants.skipAll) + PlayerPrefs.GetInt(GameConstants.amb1));
		Obj("removeAdBtn").SetActive(true);
		menu.PurchaseSuccessfullEvent("", "ralmedex.ras.removeads", 0);
		Assert.False(On("removeAdBtn"));
		// Skipping levels sets 15 total levels and skipAll, but leaves all five cars locked until
		// unlockcars runs.
		menu.PurchaseSuccessfullEvent("", "ralmedex.ras.skiplevels", 0);
		Assert.Equal(15, PlayerPrefs.GetInt("totallevelsno"));
		Assert.Equal(1, PlayerPrefs.GetInt(GameConstants.skipAll));
		Assert.All(cars, car => Assert.Equal(0, PlayerPrefs.GetInt(car)));
		menu.PurchaseSuccessfullEvent("", "ralmedex.ras.unlockcars", 0);
		Assert.All(cars, car => Assert.Equal(1, PlayerPrefs.GetInt(car)));
		// Clearing prefs and showing the button again proves that unlockall alone grants ad
		// removal, levels and cars.
		PlayerPrefs.DeleteAll();
		Obj("removeAdBtn").SetActive(true);
		menu.PurchaseSuccessfullEvent("", "ralmedex.ras.unlockall", 0);
		Assert.False(On("removeAdBtn"));
		Assert.Equal(15, PlayerPrefs.GetInt("totallevelsno"));
		Assert.Equal(1, PlayerPrefs.GetInt(GameConstants.skipAll));
		Assert.All(cars, car => Assert.Equal(1, PlayerPrefs.GetInt(car)));
	}

	[Fact]
	public void PrivacyOpensThePolicy() {
		Open("MainMenu");
		Assert.True(On("PrivacyStatusBtn"));
		// The wait gives the privacy handler's delayed step time to open the policy link.
		Do("PrivacyStatusChange", "wait 3");
		Assert.Contains("[url] https://example.com/privacy", Printed);
		Assert.DoesNotContain("To Show", Printed);
	}

	[Fact]
	public void NativeDialogAnswerClosesTheHomeAdAndRunsCross() {
		// The chained assignment sets both ad flags to false.
		MelrovikAds.AD_FullScreenHomeFlag = MelrovikAds.AD_DisableStartApp = false;
		Open("MainMenu");
		Do("OnDialogPopUp");
		Assert.Contains("[dialog] " + AdIDs.NativeTitle + ": " + AdIDs.NativeBodyText + " " + AdIDs.NativeGameName
			+ " (https://play.google.com/store/apps/details?id=" + AdIDs.NativeURL + ")", Printed);
		foreach (var answer in new[] { "OK", "Cancel" }) {
			// Times counts occurrences, so text printed twice splits into 3 pieces and gives 2.
			int shown = Times("[ad] StartApp ad");
			Obj("NativePopup").SetActive(true);
			Obj("panelhomead").SetActive(true);
			Time.timeScale = 0;
			Do("OnDialogPopUp", "answer " + answer);
			Assert.False(On("NativePopup"));
			Assert.False(On("panelhomead"));
			Assert.Equal(1, Time.timeScale);
			// An answer starts no ad at once; one more ad appears only after the one-second wait.
			Assert.Equal(shown, Times("[ad] StartApp ad"));
			Do("wait 1");
			Assert.Equal(shown + 1, Times("[ad] StartApp ad"));
		}
	}

	[Fact]
	public void HomeAdShowsTheFullScreenAdAndPauses() {
		MelrovikAds.AD_FullScreenHomeFlag = MelrovikAds.AD_DisableStartApp = false;
		Open("MainMenu");
		Do("HomeAd");
		Assert.Contains("[analytics] Facebook: ADShow fullscreen", Printed);
		Assert.Contains("[analytics] Flurry: ADShow fullscreen", Printed);
		Assert.Contains("[scene] build scene 3 loaded additively", Printed);
		Assert.Equal(0, Time.timeScale);
		// Reset first, so a true value afterwards shows the cross click set it.
		Elnovexlocal.fourthcheck = false;
		Do("OnCrossClick");
		Assert.True(Elnovexlocal.fourthcheck);
		Assert.Equal(1, Time.timeScale);
		Do("OnImageClick");
		Assert.Contains("[url] market://details?id=" + AdIDs.NativeURL, Printed);
		// Nothing shows after 1.5 seconds and the ad shows after 0.5 more, so crossShow's delay
		// falls within that window.
		Do("crossShow", "wait 1.5");
		Assert.DoesNotContain("[ad] StartApp ad", Printed);
		Do("wait 0.5");
		Assert.Contains("[ad] StartApp ad", Printed);
	}

	[Fact]
	public void CrossTakesTheAdItsFlagsAllow() {
		Open("MainMenu");
		// With the home flag set and the first image available, cross takes the full-screen image
		// path, which marks a loading scene and pauses time.
		MelrovikAds.AD_FullScreenHomeFlag = FuLLInster_ImageSaver.instance.is_firstAvailable = true;
		MelrovikAds.AD_DisableStartApp = true;
		Do("cross");
		Assert.Contains("[analytics] Flurry: ADShow fullscreen", Printed);
		Assert.True(FullInster_ImageController.isLoadingScene);
		Assert.Equal(0, Time.timeScale);
		// With no image available and that ad network disabled, cross resumes time, sets
		// ShowstartAppFlag to "no" and falls back to the native ad.
		FuLLInster_ImageSaver.instance.is_firstAvailable = false;
		Do("cross");
		Assert.Equal(1, Time.timeScale);
		Assert.Equal("no", Elnovexlocal.ShowstartAppFlag);
		Assert.Contains("[ad] Facebook native ad", Printed);
		Assert.DoesNotContain("[ad] StartApp ad", Printed);
		// Enabling the network again lets the third cross show the ad the second one held back.
		MelrovikAds.AD_DisableStartApp = false;
		Do("cross");
		Assert.Contains("[ad] StartApp ad", Printed);
	}
}
