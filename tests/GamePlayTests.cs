/*
 * Plays levels of the GamePlay scene and checks the outcome in GameConstants, PlayerPrefs,
 * Time.timeScale, the texts and on/off state of objects named as Scenes builds them, and the lines
 * the engine, ad and analytics classes print. Play stores the level in GameConstants.activeLevel
 * before the scene opens, because the scene's scripts read it when the level starts. GameConstants
 * and PlayerPrefs are static and outlive each scene, so tests set the values they depend on before
 * playing.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class GamePlayTests : SceneTest {

	static string TextOf(string name) => Obj(name).GetComponent<Text>().text;

	static void Play(int level) {
		GameConstants.activeLevel = level;
		Open("GamePlay");
	}

	[Fact]
	public void StartingALevelShowsItsTextsAndTheChosenVehicles() {
		// Stale values are set on purpose: starting the level clears the siren and reward flags
		// and restores time scale 1; activeAmb 3 shows ambulances2 and activeHeli 2 shows helis0,
		// as in the next test's table.
		GameConstants.isSirenOn = GameConstants.rewardVideoCheck = true;
		GameConstants.activeAmb = 3;
		GameConstants.activeHeli = 2;
		Time.timeScale = 0;
		Play(10);
		Assert.False(GameConstants.isSirenOn || GameConstants.rewardVideoCheck);
		Assert.Equal(1, Time.timeScale);
		Assert.False(On("nextBtn"));
		Assert.StartsWith("Multiple Civillians", TextOf("sceneObjdialogText"));
		Assert.StartsWith("Rescue and Give Aid to the Car Drivers", TextOf("dialogText"));
		Assert.True(On("ambulances2"));
		Assert.True(On("helis0"));
	}

	[Fact]
	public void EachChoiceShowsItsAmbulanceHelicopterAndFire() {
		// For choice c, ambulance[c] is the one active ambulance, heli[c] the one helicopter and
		// fire[c] the fire lit by the third hit; choice 4 has no helicopter entry and gets helis0
		// and fire1, while choice 3 shows ambulances2, helis2 and fire3.
		int[] ambulance = { 0, 1, 0, 2, 3 }, heli = { 0, 1, 0, 2 }, fire = { 1, 1, 2, 3 };
		for (int choice = 0; choice < 5; choice++) {
			GameConstants.activeAmb = choice;
			GameConstants.activeHeli = choice;
			Play(1);
			Do("hit Tree", "hit Tree", "hit Tree");
			Assert.Equal(new[] { ambulance[choice] }, Enumerable.Range(0, 4).Where(i => On("ambulances" + i)));
			Assert.Equal(new[] { choice < 4 ? heli[choice] : 0 }, Enumerable.Range(0, 3).Where(i => On("helis" + i)));
			Assert.Equal(new[] { choice < 4 ? fire[choice] : 1 }, Enumerable.Range(1, 3).Where(i => On("fire" + i)));
		}
	}

	[Fact]
	public void CountdownRunsAndFailsTheLevelOnceAtZero() {
		Play(1);
		Assert.Equal(240, PlayerPrefs.GetInt("Time"));
		Do("wait 2");
		Assert.Equal("3:57", TextOf("timeText"));
		// 0.03 s is under two frames of 0.02 s, so the countdown hits zero within the next second;
		// the fail set timeScale to 0, so it is put back to 1 to run more frames and prove the
		// fail ad came only once.
		Script<LevelTime>().levelTime = 0.03f;
		Do("wait 1");
		Assert.True(On("levelFailPanel"));
		Time.timeScale = 1;
		Do("wait 1");
		Assert.Equal(1, Times("[ad] full-screen ad, gp"));
	}

	[Fact]
	public void EachLevelGetsItsTime() {
		foreach (var (level, seconds) in new[] { (0, 2000), (10, 240), (11, 600) }) {
			Play(level);
			Assert.Equal(seconds, PlayerPrefs.GetInt("Time"));
		}
	}

	[Fact]
	public void TimerShowsMinutesFromOneMinute() {
		Play(1);
		// Time scale 0 freezes the countdown, so the value just set is what shows: 60 s as 1:00,
		// 59 s as just 59.
		Time.timeScale = 0;
		foreach (var (seconds, shown) in new[] { (60f, "1:00"), (59f, "59") }) {
			Script<LevelTime>().levelTime = seconds;
			Do("wait 0.02");
			Assert.Equal(shown, TextOf("timeText"));
		}
	}

	[Fact]
	public void BackKeyPausesALevelStartedAfterAFailedOne() {
		Play(1);
		// After a fail and a restart, Escape must still pause the level and stop time; closing the
		// pause panel resumes at scale 1 and asks for a banner.
		Do("levelFail", "restartWithAd", "key Escape");
		Assert.True(On("pausePanel"));
		Assert.Equal(0, Time.timeScale);
		Assert.Contains("[ad] full-screen ad, selection", Printed);
		Do("showPausePanel false");
		Assert.False(On("pausePanel"));
		Assert.Equal(1, Time.timeScale);
		Assert.Contains("[ad] smart banner", Printed);
	}

	[Fact]
	public void VehiclesSwitchCamerasControlsAndTheMinimap() {
		Play(1);
		var map = Script<MapCanvasController>();
		Do("togglePlayerCar false", "togglePlayerHeli true");
		Assert.False(On("carCam") || On("car_controls"));
		Assert.True(On("heliCopter") && On("heliCam") && On("heli_controls"));
		Assert.Same(Obj("playerHeli").transform, map.playerTransform);
		Do("togglePlayerHeli false", "togglePlayerCar true");
		Assert.False(On("heliCopter") || On("heliCam") || On("heli_controls"));
		Assert.True(On("playerCar") && On("carCam") && On("car_controls"));
		Assert.Same(Obj("playerCar").transform, map.playerTransform);
	}

	[Fact]
	public void SirenTurnsOnAndOff() {
		Play(1);
		Do("toggleSiren");
		Assert.True(On("sirenObj"));
		Do("toggleSiren");
		Assert.False(On("sirenObj"));
	}

	[Fact]
	public void FadeGoesOutAndComesBack() {
		Play(1);
		Do("startFade", "wait 1.4");
		Assert.InRange(Script<iTween>().amount, 0.9f, 1f);
		Do("wait 1.8");
		Assert.Equal(0, Script<iTween>().amount);
	}

	[Fact]
	public void CompletingTheFrontierLevelUnlocksTheNextAndPays() {
		// With two levels unlocked, level 2 is the frontier: completing it unlocks level 3, makes
		// it active, leaves currency at 100 and stops time.
		PlayerPrefs.SetInt("totallevelsno", 2);
		Play(2);
		Do("levelComplete");
		Assert.True(On("levelCompletePanel"));
		Assert.Equal(3, PlayerPrefs.GetInt("totallevelsno"));
		Assert.Equal(3, GameConstants.activeLevel);
		Assert.Equal(100, PlayerPrefs.GetInt(GameConstants.currency));
		Assert.Contains("[ad] full-screen ad, gp", Printed);
		Assert.Equal(0, Time.timeScale);
	}

	[Fact]
	public void CompletingAReplayLeavesTheUnlockedCount() {
		PlayerPrefs.SetInt("totallevelsno", 3);
		Play(1);
		Do("levelComplete");
		Assert.Equal(3, PlayerPrefs.GetInt("totallevelsno"));
		Assert.Equal(2, GameConstants.activeLevel);
	}

	[Fact]
	public void RateUsShowsOnEveryThirdCompletionUntilRated() {
		// From rateUsCount 1 the panel stays off for two completions and shows on the third, with
		// the count back at 1; once rateUs is 1 in PlayerPrefs it no longer shows, even at count
		// 3.
		GameConstants.rateUsCount = 1;
		Play(1);
		Do("levelComplete", "levelComplete");
		Assert.False(On("rateUsPanel"));
		Do("levelComplete");
		Assert.True(On("rateUsPanel"));
		Assert.Equal(1, GameConstants.rateUsCount);
		Obj("rateUsPanel").SetActive(false);
		GameConstants.rateUsCount = 3;
		PlayerPrefs.SetInt("rateUs", 1);
		Do("levelComplete");
		Assert.False(On("rateUsPanel"));
	}

	[Fact]
	public void FailingShowsTheFailPanel() {
		Play(1);
		Do("levelFail");
		Assert.False(On("main_UI"));
		Assert.True(On("levelFailPanel"));
		Assert.Contains("[ad] full-screen ad, gp", Printed);
		Assert.Equal(0, Time.timeScale);
	}

	[Fact]
	public void ThirdHitNotOnStartOrEndSetsTheHelicopterOnFireAndFails() {
		GameConstants.activeHeli = 1;
		Play(1);
		// Hits tagged Start or End are not counted, so two Tree hits leave the helicopter intact;
		// the third lights fire1 for activeHeli 1, and the fail panel is still off 2.9 s later but
		// on after 0.1 s more.
		Do("hit Start", "hit End", "hit Tree", "hit Tree");
		Assert.False(On("fire1"));
		Do("hit Tree", "wait 2.9");
		Assert.True(On("fire1"));
		Assert.False(On("levelFailPanel"));
		Do("wait 0.1");
		Assert.True(On("levelFailPanel"));
	}

	[Fact]
	public void SkipGoesOnWhenBoughtElseOffersAVideo() {
		Play(1);
		Do("levelFail", "showskipPanel true");
		Assert.False(On("levelFailPanel"));
		Assert.True(On("skipPanel"));
		Do("showRewardedVideo");
		Assert.True(On("rewardedVidText"));
		Do("closeSkipPanel");
		Assert.False(On("skipPanel") || On("rewardedVidText"));
		Assert.True(On("levelFailPanel"));
		GameConstants.rewardVideoCheck = true;
		Do("showRewardedVideo");
		Assert.False(On("rewardedVidText") || GameConstants.rewardVideoCheck);
		Do("onRewardedVideoComplete");
		Assert.Equal(2, GameConstants.activeLevel);
		Assert.Equal("LevelSelection", Engine.sceneName);
		PlayerPrefs.SetInt(GameConstants.skipAll, 1);
		Play(5);
		Do("showskipPanel true");
		Assert.Equal(6, GameConstants.activeLevel);
		Assert.Equal("LevelSelection", Engine.sceneName);
	}

	[Fact]
	public void LeavingOpensTheRightScene() {
		foreach (var (button, scene) in new[] { ("gotoMainMenu", "MainMenu"), ("gotoMainMenuWithAd", "MainMenu"),
			("restartWithAd", "GamePlay"), ("restartWithAd2", "Tutorial"), ("gotoNextLevel", "LevelSelection") }) {
			Play(1);
			Time.timeScale = 0;
			Do(button);
			Assert.Equal(scene, Engine.sceneName);
			Assert.Equal(1, Time.timeScale);
		}
		Play(3);
		Do("levelComplete", "restart");
		Assert.Equal(3, GameConstants.activeLevel);
		Assert.Equal("GamePlay", Engine.sceneName);
	}

	[Fact]
	public void RateUsPanelRatesOrCloses() {
		Play(1);
		Obj("rateUsPanel").SetActive(true);
		Do("rateUs");
		Assert.Contains("[url] " + GameConstants.RateUsLink, Printed);
		Assert.False(On("rateUsPanel"));
		Obj("rateUsPanel").SetActive(true);
		Do("closeRateUsPanel");
		Assert.False(On("rateUsPanel"));
	}

	[Fact]
	public void EveryPurchaseGrantsTheSkip() {
		Play(1);
		// Prefs are wiped before each call, so skipAll 1 is set afresh by every SKU, even an
		// unknown one.
		foreach (var sku in new[] { "android.test.purchased", "dts.ras.skiplevels", "other" }) {
			PlayerPrefs.DeleteAll();
			Script<GamePlayManager>().PurchaseSuccessfullEvent("", sku, 0);
			Assert.Equal(1, PlayerPrefs.GetInt(GameConstants.skipAll));
		}
	}
}
