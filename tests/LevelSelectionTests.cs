/*
 * Opens LevelSelection as Scenes builds it and checks the lock images, the unlocked count kept in
 * PlayerPrefs under totallevelsno, the level kept under levelno, and which scene each button
 * opens. Level n's button is the object named n and its lock is lockImg followed by n.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class LevelSelectionTests : SceneTest {

	/// <summary>
	/// Both ends count: AnyLockOn(1, 10) covers lockImg1 to lockImg10.
	/// </summary>
	static bool AnyLockOn(int from, int to) => Enumerable.Range(from, to - from + 1).Any(n => On("lockImg" + n));

	[Fact]
	public void FirstRunUnlocksLevelOne() {
		Open("LevelSelection");
		Assert.Equal(1, PlayerPrefs.GetInt("totallevelsno"));
		Assert.False(On("lockImg1"));
		Assert.True(On("lockImg2"));
	}

	[Fact]
	public void UnlockedCountsPastTheTenLevelsHideEveryLock() {
		// Fifteen unlocked is past the ten buttons; watchVideo must print no exception and every
		// lock stays off.
		PlayerPrefs.SetInt("totallevelsno", 15);
		Open("LevelSelection");
		Do("watchVideo");
		Assert.DoesNotContain("[exception]", Printed);
		Assert.False(AnyLockOn(1, 10));
	}

	[Fact]
	public void PickingALevelOpensItsVehicleSelectionOnlyWhenUnlocked() {
		// With two unlocked, level 3 is locked: its highlight lights and levelLocked shows; level
		// 2 opens HeliSelection and level 1 CarSelection.
		PlayerPrefs.SetInt("totallevelsno", 2);
		Open("LevelSelection");
		var highlight = Obj("3").transform.GetChild(0).GetComponent<Image>();
		Do("levelNoClick 3");
		Assert.True(highlight.enabled);
		Assert.True(On("levelLocked"));
		Do("OK");
		Assert.False(On("levelLocked"));
		Do("levelNoClick 2");
		Assert.Equal(2, PlayerPrefs.GetInt("levelno"));
		Assert.Equal(2, GameConstants.activeLevel);
		Assert.Equal("HeliSelection", Engine.sceneName);
		Do("load LevelSelection", "levelNoClick 1");
		Assert.Equal("CarSelection", Engine.sceneName);
	}

	[Fact]
	public void UnlockAllAsksThenUnlocksTheTenLevels() {
		Open("LevelSelection");
		Do("unlockallvehicles");
		Assert.True(On("confirmationPannel"));
		Do("Not_unlockallvehicles");
		Assert.False(On("confirmationPannel"));
		Do("unlockallvehicles", "unlocklevel");
		Assert.False(On("confirmationPannel"));
		Assert.Equal(10, PlayerPrefs.GetInt("totallevelsno"));
		Assert.False(AnyLockOn(1, 10));
	}

	[Fact]
	public void VideoUnlocksTheNextLevel() {
		Open("LevelSelection");
		Do("OnRewardedVideoLoaded");
		Assert.True(On("unlockVideo"));
		Do("watchVideo");
		Assert.Equal(2, PlayerPrefs.GetInt("totallevelsno"));
		Assert.False(On("lockImg2"));
		Assert.True(On("lockImg3"));
	}

	[Fact]
	public void PreviewShowsTheLevelsImage() {
		Open("LevelSelection");
		// Only eight level images exist, so previewing level 9 leaves all of them off.
		Do("unlockBox 3");
		Assert.Equal(new[] { 3 }, Enumerable.Range(1, 8).Where(n => On("levelImage" + n)));
		Do("unlockBox 9");
		Assert.DoesNotContain(Enumerable.Range(1, 8), n => On("levelImage" + n));
	}

	[Fact]
	public void BackOpensTheMenu() {
		Open("LevelSelection");
		Do("Back");
		Assert.Equal("MainMenu", Engine.sceneName);
	}

	[Fact]
	public void SelectLevelOpensTheActiveLevel() {
		Open("LevelSelection");
		Do("setActiveLevel 4", "selectLevel");
		Assert.Equal(4, GameConstants.activeLevel);
		Assert.Equal("GamePlay 1", Engine.sceneName);
		Assert.StartsWith("A Car has Fallen of Hill", Obj("sceneObjdialogText").GetComponent<Text>().text);
	}

	[Fact]
	public void NextLevelMovesTheUnlockedCountOnlyAtTheFrontier() {
		// levelno 2 is below the unlocked 3, so the first step moves only levelno; at 3 it equals
		// the count, so the second step moves both to 4.
		PlayerPrefs.SetInt("totallevelsno", 3);
		PlayerPrefs.SetInt("levelno", 2);
		Open("LevelSelection");
		Do("checkNextLevel");
		Assert.Equal(3, PlayerPrefs.GetInt("levelno"));
		Assert.Equal(3, PlayerPrefs.GetInt("totallevelsno"));
		Do("checkNextLevel");
		Assert.Equal(4, PlayerPrefs.GetInt("levelno"));
		Assert.Equal(4, PlayerPrefs.GetInt("totallevelsno"));
	}
}
