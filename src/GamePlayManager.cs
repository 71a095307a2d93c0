/*
 * Runs one gameplay scene. On start it resets the shared GameConstants flags, fills the mission
 * dialog text for the active level and shows the chosen ambulance and helicopter models; after
 * that it reacts to UI buttons and to game events. A level ends through showLevelCompletePanel or
 * showLevelFailPanel, which freeze the game with Time.timeScale = 0 and turn off the Escape pause.
 * Each scene-changing button sets timeScale back to 1 before loading, because timeScale is global
 * and the freeze would otherwise carry into the next scene. Level progress and purchases persist
 * in PlayerPrefs, while GameConstants holds static state such as activeLevel across scene loads.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Analytics;
using TMPro;


public class GamePlayManager : MonoBehaviour {

	public GameObject heliCopter, heliCam, heli_controls,heliArrow,minimap,playerCar,playerHeli;
	public GameObject carCam, car_controls,carArrow,main_UI,pausePanel,levelFailPanel,levelCompletePanel,rateUsPanel,skipPanel;
	public LevelManager lm;
	public Text timeText;
	public AudioSource btnSource,fireSound;
	int ss, mm,seconds;
	public GameObject sirenObj;
	public GameObject objDialog;
	public Text dialogText;
	public GameObject sceneDialog;
	public Text sceneObjdialogText;
	public GameObject rewardedVideo;
	bool oneTimeCheck;
	public AudioSource gpSound;
	public GameObject nextBtn;
	public AudioListener listener;

	public Text rewardedVidText;


	public GameObject closeSkipBtn;

	public GameObject timeObj;

	public GameObject[] ambulances;
	public GameObject[] helis;

	// Use this for initialization
	void Awake(){
		// Cleared in Awake so a rewarded-video flag left by an earlier scene is reset before any
		// Start in this scene can read it.
		GameConstants.rewardVideoCheck = false;
	}
	void Start () {

		// These static flags survive scene loads, so each is reset here for a fresh run;
		// pauseCheck set to true lets Escape open the pause panel until the level ends.
		GameConstants.firstObjectiveCleared = false;
		GameConstants.secondObjectiveCleared = false;
		GameConstants.isSirenOn = false;
		GameConstants.oneTimeCheck = false;
		GameConstants.isGameCompleted = false;
		GameConstants.pauseCheck = true;
		// Needed because timeScale may still be 0 from the panel that led to this scene.
		Time.timeScale = 1.0f;
		if(GameConstants.activeLevel == 10)
		{
			nextBtn.SetActive(false);
		}

		setDialogTexts ();
		showActiveVehicle ();
	}

	public void showActiveVehicle()
	{
		// activeAmb selects which of the four ambulances stays active: case 1 shows index 1, case
		// 2 and any unmatched value (0 included) show index 0, and cases 3 and 4 show indexes 2
		// and 3. The array must hold at least four entries.
		switch(GameConstants.activeAmb)
		{
		case 1:
			ambulances [0].SetActive (false);
			ambulances [1].SetActive (true);
			ambulances [2].SetActive (false);
			ambulances [3].SetActive (false);
			break;

		case 2:
			ambulances [0].SetActive (true);
			ambulances [1].SetActive (false);
			ambulances [2].SetActive (false);
			ambulances [3].SetActive (false);
			break;

		case 3:
			ambulances [0].SetActive (false);
			ambulances [1].SetActive (false);
			ambulances [2].SetActive (true);
			ambulances [3].SetActive (false);
			break;

		case 4:
			ambulances [0].SetActive (false);
			ambulances [1].SetActive (false);
			ambulances [2].SetActive (false);
			ambulances [3].SetActive (true);
			break;
		default:
			ambulances [0].SetActive (true);
			ambulances [1].SetActive (false);
			ambulances [2].SetActive (false);
			ambulances [3].SetActive (false);
			break;
		}

		// Same pattern for helicopters: case 1 shows index 1, case 2 and the default show index 0,
		// and case 3 shows index 2. helis must hold at least three entries.
		switch(GameConstants.activeHeli)
		{
		case 1:
			helis [0].SetActive (false);
			helis [1].SetActive (true);
			helis [2].SetActive (false);
			break;

		case 2:
			helis [0].SetActive (true);
			helis [1].SetActive (false);
			helis [2].SetActive (false);
			break;

		case 3:
			helis [0].SetActive (false);
			helis [1].SetActive (false);
			helis [2].SetActive (true);
		
			break;
		default:
			helis [0].SetActive (true);
			helis [1].SetActive (false);
			helis [2].SetActive (false);
			break;
		}
	}

	void Update () {
		// Escape, which is also the Android back button, pauses only while pauseCheck is true, so
		// after a win or a loss the key does nothing.
		if(Input.GetKeyDown(KeyCode.Escape))
		if(GameConstants.pauseCheck)
		{
			showPausePanel (true);
		}
	}

	public void setDialogTexts()
	{
		// For a level outside 1 to 10, both texts keep whatever the scene set.
		switch (GameConstants.activeLevel) {
		case 1:
			sceneObjdialogText.text = "A Civilian just had a Stroke in middle of City, he needs Quick Medical Attention, Help Him Fast!";
			dialogText.text = "Rescue and Give Aid to the Heart Stroke Patient and Take him to Hospital!";
			break;
		case 2:
			sceneObjdialogText.text = "Fire has Erupted in one of the Apartment Complex, Rescue and Aid the Civilians at the top Building which are injured and need Help!";
			dialogText.text = "Rescue the Injured Civilian at top of Burning Apartment Complex!";
			break;
		case 3:
			sceneObjdialogText.text = "A Police Officer is Shot and Critically Injured During a Bank Shootout, Rescue And give Aid to The Police Officer!";
			dialogText.text = "Rescue and Give Aid to the Police Officer and Take him to Hospital!";
			break;
		case 4:
			sceneObjdialogText.text = "A Car has Fallen of Hill in Offroad Area of City, the Driver is critically Injured, Rescue and Help Him!";
			dialogText.text = "Rescue and Give Aid to the Car Driver in Hilly Area and Take him to Hospital!";
			break;
		case 5:
			Debug.Log("inside");
			sceneObjdialogText.text = "There is an Accident in the Stadium, The Patient is critically injured, Help Him!";
			dialogText.text = "Rescue and Give Aid to the Car Driver and Take him to Hospital!";
			break;
		case 6:
			sceneObjdialogText.text = "A Car has Fallen of Track in Offroad Area, the Driver is critically Injured, Rescue and Help Him!";
			dialogText.text = "Rescue and Give Aid to the Car Driver in Hilly Area and Take him to Hospital!";
			break;
		case 7:
			sceneObjdialogText.text = "Fire has Erupted in one of the Office Complex,All Employees have Escaped except One, Rescue and Aid the Civilians at the top Building which is injured!";
			dialogText.text = "Rescue the Injured Civilian at top of Burning Office Complex!";
			break;
		case 8:
			sceneObjdialogText.text = "Multiple Accidents Happened on the Motorway Due to Fog, One Driver is critcally Injured, Help Him Quickly!";
			dialogText.text = "Rescue and Give Aid to the Car Driver and Take him to Hospital!";
			break;
		case 9:
			sceneObjdialogText.text = "A Person Drowned in the Lake and is not breathing, Rescue and Give Aid to Him Fast!";
			dialogText.text = "Rescue and Give Aid to the Car Driver and Take him to Hospital!";
			break;
		case 10:
			sceneObjdialogText.text = "Multiple Civillians are critically Injured due to Land Sliding in Offroad Area, Rescue and Give Aid to Them!";
			dialogText.text = "Rescue and Give Aid to the Car Drivers in Hilly Area and Take them to Hospital!";
			break;
		default:
			break;
		}
	}

	public GameObject traffic;

	/// <summary>
	/// Switching to the car points the minimap at playerCar. Switching away hides only the car
	/// camera and controls and leaves the car object active in the world, whereas togglePlayerHeli
	/// also deactivates the helicopter.
	/// </summary>
	public void togglePlayerCar(bool value){

		if (value) {
			minimap.GetComponent<MapCanvasController> ().playerTransform = playerCar.transform;
			playerCar.SetActive (true);
			carCam.SetActive (true);
			car_controls.SetActive (true);
		} else {
			carCam.SetActive (false);
			car_controls.SetActive (false);
		}
	}

	public void togglePlayerHeli(bool value){

		if (value) {
			// The minimap tracks playerHeli, which is a separate reference from the heliCopter
			// object activated below.
			minimap.GetComponent<MapCanvasController> ().playerTransform = playerHeli.transform;
			heliCopter.SetActive (true);
			heliCam.SetActive (true);
			heli_controls.SetActive (true);
		} else {
			heliCopter.SetActive (false);
			heliCam.SetActive (false);
			heli_controls.SetActive (false);
		}
	}

	/// <summary>
	/// The static flag mirrors the siren object's state and is reset to off in Start.
	/// </summary>
	public void toggleSiren(){
		if (!GameConstants.isSirenOn) {
			sirenObj.SetActive (true);
			GameConstants.isSirenOn = true;
		} else {
			sirenObj.SetActive (false);
			GameConstants.isSirenOn = false;
		}
	}

	/// <summary>
	/// Fades fully out over 1.5 s; removeFade is invoked after the same 1.5 s and fades back in, so
	/// the whole dip lasts about 3 s.
	/// </summary>
	public void startFade(){
		iTween.CameraFadeAdd();
		iTween.CameraFadeTo(iTween.Hash("amount", 1f, "time", 1.5f));
		Invoke("removeFade",1.5f);
	}

	public void removeFade(){
		iTween.CameraFadeAdd();
		iTween.CameraFadeTo(iTween.Hash("amount", 0f, "time", 1.5f));
	}

	/// <summary>
	/// If rewardVideoCheck was set, hides the prompt and consumes the flag; otherwise shows the
	/// prompt.
	/// </summary>
	public void showRewardedVideo(){
		if (GameConstants.rewardVideoCheck) {
			rewardedVidText.gameObject.SetActive (false);
			GameConstants.rewardVideoCheck = false;
		} else {
			rewardedVidText.gameObject.SetActive (true);
		}
	}

	/// <summary>
	/// A watched video skips the level: activeLevel and the stored progress advance before level
	/// selection loads.
	/// </summary>
	public void onRewardedVideoComplete(){
				checkNextLevel ();
				gotoNextLevel();
	}

	public void closeSkipPanel(){
		btnSource.Play ();
		skipPanel.SetActive (false);
		rewardedVidText.gameObject.SetActive (false);
		levelFailPanel.SetActive (true);
	}

	/// <summary>
	/// Always hides the fail panel first, which also freezes time and turns off the pause. When the
	/// skip-all value stored in PlayerPrefs is 1, the level is skipped outright and val is ignored.
	/// </summary>
	public void showskipPanel(bool val){
		showLevelFailPanel (false);

		if (PlayerPrefs.GetInt(GameConstants.skipAll,0) == 1) {

			checkNextLevel ();
			gotoNextLevel();
		} else {

			if(val){

				skipPanel.SetActive (true);
			}else {

				skipPanel.SetActive (false);
			}
		}
	}

	/// <summary>
	/// isGameCompleted lets restart undo the level advance made by checkNextLevel. Time is frozen
	/// even when val is false.
	/// </summary>
	public void showLevelCompletePanel(bool val){
		GameConstants.isGameCompleted = true;
		GameConstants.pauseCheck = false;
		if (val) {
			levelCompletePanel.SetActive (true);
			checkNextLevel ();
			gpSound.Stop ();
			showRateUspanel ();
			AdCalling.showAd ("gp");

			// Each completion adds 100 currency and saves at once; for example, 250 stored becomes
			// 350.
			PlayerPrefs.SetInt (GameConstants.currency, PlayerPrefs.GetInt (GameConstants.currency, 0) + 100);
			PlayerPrefs.Save ();
		} else {
			levelCompletePanel.SetActive (false);
		}
		Time.timeScale = 0f;
	}

	/// <summary>
	/// Unlike the complete panel, this leaves activeLevel and isGameCompleted untouched, so restart
	/// replays the same level.
	/// </summary>
	public void showLevelFailPanel(bool val){
		GameConstants.pauseCheck = false;
		if (val) {
			levelFailPanel.SetActive (true);
			gpSound.Stop ();
			AdCalling.showAd ("gp");

			PlayerPrefs.Save ();
		} else {
			levelFailPanel.SetActive (false);
		}
		Time.timeScale = 0f;
	}

	/// <summary>
	/// With check true the game pauses and an ad is shown; with false the large banner is hidden,
	/// time resumes and a smart banner is requested.
	/// </summary>
	public void showPausePanel(bool check){
		btnSource.Play ();
		if (check) {
			
			Time.timeScale = 0f;
			pausePanel.SetActive (true);
			AdCalling.showAd ("selection");

		} else {
			AdCallingHelper.AdCallingHelper_ins.HideBigBanner ();
			Time.timeScale = 1.0f;
			pausePanel.SetActive (false);
			AdsManagerMainMenu.instance.request_smart_banner ();
		}
	}
	public void gotoMainMenu(){
		AdCallingHelper.AdCallingHelper_ins.HideBigBanner ();
		btnSource.Play ();
		Time.timeScale = 1.0f;
		SceneManager.LoadScene ("MainMenu");
	}

	/// <summary>
	/// rateUsPanel is opened only during level complete, so time is kept at 0 here.
	/// </summary>
	public void rateUs(){
		btnSource.Play ();
		Time.timeScale = 0f;
		Application.OpenURL(GameConstants.RateUsLink);
		rateUsPanel.SetActive (false);
	}


	public void closeRateUsPanel(){
		btnSource.Play ();
		Time.timeScale = 0f;
		rateUsPanel.SetActive (false);
	}

	public void restart(){
		AdCallingHelper.AdCallingHelper_ins.HideBigBanner ();
		btnSource.Play ();
		Time.timeScale = 1.0f;

		// showLevelCompletePanel has already advanced activeLevel through checkNextLevel, so it is
		// stepped back here; for example, winning level 4 leaves activeLevel at 5, and restart
		// loads level 4 again.
		if (GameConstants.isGameCompleted) {
			GameConstants.activeLevel--;
		}
		SceneManager.LoadScene ("GamePlay");
	}

	public void gotoMainMenuWithAd(){
		AdCallingHelper.AdCallingHelper_ins.HideBigBanner ();
		btnSource.Play ();
		Time.timeScale = 1.0f;
		SceneManager.LoadScene ("MainMenu");
	}

	public void restartWithAd(){

		AdCallingHelper.AdCallingHelper_ins.HideBigBanner ();
		btnSource.Play ();
		Time.timeScale = 1.0f;

		SceneManager.LoadScene ("GamePlay");
	}

	public void restartWithAd2(){
		btnSource.Play ();
		Time.timeScale = 1.0f;

		SceneManager.LoadScene ("Tutorial");
	}



	/// <summary>
	/// Does not change activeLevel; callers run checkNextLevel first.
	/// </summary>
	public void gotoNextLevel(){
		AdCallingHelper.AdCallingHelper_ins.HideBigBanner ();
		btnSource.Play ();
		Debug.Log ("chala");
		Time.timeScale = 1.0f;
		SceneManager.LoadScene ("LevelSelection");
	}

	/// <summary>
	/// Advances activeLevel and raises the stored unlock count only when playing at the frontier.
	/// For example, with activeLevel 4 and a stored count of 4 (0 if unset), both become 5;
	/// replaying level 2 with a stored count of 5 sets activeLevel to 3 and leaves the count at 5.
	/// </summary>
	public void checkNextLevel(){
	
		Debug.Log ("chala");
		if (GameConstants.activeLevel >= PlayerPrefs.GetInt ("totallevelsno")) {
			Debug.Log ("checkNextLevel true Before: " + PlayerPrefs.GetInt ("totallevelsno", 0));
			GameConstants.activeLevel++;
			PlayerPrefs.SetInt ("totallevelsno", GameConstants.activeLevel);
			PlayerPrefs.Save ();
			Debug.Log ("checkNextLevel true After: " + PlayerPrefs.GetInt ("totallevelsno", 0));

		} else {
			Debug.Log ("checkNextLevel false");
			GameConstants.activeLevel++;

		}
	}

	/// <summary>
	/// Once the player has rated (rateUs stored as 1), this is skipped. Otherwise the counter
	/// cycles: starting from 1, calls one and two raise it to 2 and 3, and the third call shows the
	/// panel and resets it to 1.
	/// </summary>
	public void showRateUspanel(){
		if (PlayerPrefs.GetInt ("rateUs", 0) != 1) {
			if (GameConstants.rateUsCount == 3) {
				rateUsPanel.SetActive (true);
				GameConstants.rateUsCount = 1;
			} else {
				GameConstants.rateUsCount++;
			}
		}
	}








	/// <summary>
	/// Every SKU, matched or not, stores the skip-all flag as 1, which showskipPanel reads to skip
	/// levels.
	/// </summary>
	public void PurchaseSuccessfullEvent(string categoryName,string skuId,float value){

		switch (skuId) {
		case "android.test.purchased":
			PlayerPrefs.SetInt (GameConstants.skipAll, 1);
			PlayerPrefs.Save ();
			break;
		case "dts.ras.skiplevels":
			PlayerPrefs.SetInt (GameConstants.skipAll, 1);
			PlayerPrefs.Save ();
			break;
			default:	PlayerPrefs.SetInt (GameConstants.skipAll, 1);
			PlayerPrefs.Save ();
			break;
		}
	}














	/// <summary>
	/// A win opens the complete panel, with its reward and level advance.
	/// </summary>
	public void levelComplete(){
		showLevelCompletePanel (true);
	}

	public void levelFail(){
		// The main HUD is hidden before the fail panel appears.
		main_UI.SetActive (false);

		showLevelFailPanel (true);
	}
}
