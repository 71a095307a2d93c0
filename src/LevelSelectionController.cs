/*
 * Runs the level picker. It keeps the number of unlocked levels in PlayerPrefs "totallevelsno" and
 * hides the lock icon of each unlocked level. When an unlocked level is clicked, it stores that
 * level in "levelno" and in GameConstants.activeLevel, then loads a car or helicopter selection
 * scene. Start runs unlockLevels so the count is at least 1 before any click compares against it.
 * The count grows through watchVideo, through unlocklevel (a fixed 10) and through checkNextLevel.
 * A click on a locked level opens the levelLocked panel, which OK closes.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class LevelSelectionController : MonoBehaviour {

    /// <summary>
    /// Unlock-all confirmation dialog. unlockallvehicles shows it, and Not_unlockallvehicles or
    /// unlocklevel hides it.
    /// </summary>
    public GameObject confirmationPannel;

    private int arrowCounter;

    public GameObject levelPanel1;

    public GameObject loading;
    /// <summary>
    /// Lock overlays indexed by level number minus one. unlocklevel needs at least ten entries,
    /// while unlockLevels stops at the array length.
    /// </summary>
    public GameObject[] lockImg;
    private int levelCounter;

    private GameObject[] hvr;
    /// <summary>
    /// Images switched by unlockBox, which addresses indices 0 to 7, so eight entries are needed.
    /// </summary>
    public GameObject[] levelImage;
    /// <summary>
    /// Video offer, shown only after OnRewardedVideoLoaded reports that a video has loaded.
    /// </summary>
    public GameObject unlockVideo;
    /// <summary>
    /// Notice shown when a clicked level is above the unlocked count; OK hides it again.
    /// </summary>
    public GameObject levelLocked;
    /// <summary>
    /// Click sound played at the start of most handlers.
    /// </summary>
    public AudioSource audioSourceComponent;

    void Start() {

        // Running the unlock pass on scene start makes sure the count key is at least 1 before any
        // level button compares against it.
        unlockLevels() ;

    }



    public void unlockLevels() {

        Debug.Log("totallevelno: " + PlayerPrefs.GetInt("totallevelsno"));
        // A missing key reads as 0, so a first run stores 1 to unlock level 1.
        if (PlayerPrefs.GetInt("totallevelsno") == 0) {

            PlayerPrefs.SetInt("totallevelsno", 1);

        }

        // Hides the lock image of every level up to the unlocked count, which may pass the ten
        // levels (the purchase path stores 15).
        for (int i = 0; i < PlayerPrefs.GetInt("totallevelsno") && i < lockImg.Length;i++) {
            lockImg[i].SetActive(false);
        }

    }

    public void unlocklevel()
    {
        // Writes a fixed count of 10 whatever was stored before, so a higher count such as the 15
        // set by a purchase becomes 10.
        PlayerPrefs.SetInt("totallevelsno", 10);
        confirmationPannel.SetActive(false);
        // Hides locks 0 to 9 directly instead of calling unlockLevels. lockImg must hold at least
        // ten entries, or this throws IndexOutOfRangeException.
        lockImg[0].SetActive(false);
        lockImg[1].SetActive(false);
        lockImg[2].SetActive(false);
        lockImg[3].SetActive(false);
        lockImg[4].SetActive(false);
        lockImg[5].SetActive(false);
        lockImg[6].SetActive(false);
        lockImg[7].SetActive(false);
        lockImg[8].SetActive(false);
        lockImg[9].SetActive(false);
    }

    public void unlockallvehicles() {

        confirmationPannel.SetActive(true);

    }

    public void Not_unlockallvehicles() {

        confirmationPannel.SetActive(false);

    }



    /// <summary>
    /// Plays the click and makes sure levelno is at least 1. It then shows the loading panel and
    /// loads the scene chosen by GameConstants.activeLevel, not by levelno.
    /// </summary>
    public void select_Level() {
        audioSourceComponent.Play();

        // A levelno of 0, whether unset or stored, becomes 1 before the scene load.
        if (PlayerPrefs.GetInt("levelno") == 0) {

            PlayerPrefs.SetInt("levelno", 1);

        }

        loading.SetActive(true);

        // Levels 2, 4, 7, 9 and 10 load HeliSelection, and levels 1, 3, 5, 6 and 8 load
        // CarSelection. Any other value loads nothing, and the loading panel stays shown.
        switch (GameConstants.activeLevel) {

            case 1: SceneManager.LoadScene("CarSelection");
                break;
            case 2: SceneManager.LoadScene("HeliSelection");
                break;
            case 3: SceneManager.LoadScene("CarSelection");
                break;
            case 4: SceneManager.LoadScene("HeliSelection");
                break;
            case 5: SceneManager.LoadScene("CarSelection");
                break;
            case 6: SceneManager.LoadScene("CarSelection");
                break;
            case 7: SceneManager.LoadScene("HeliSelection");
                break;
            case 8: SceneManager.LoadScene("CarSelection");
                break;
            case 9: SceneManager.LoadScene("HeliSelection");
                break;
            case 10: SceneManager.LoadScene("HeliSelection");
                break;
            default:
                break;

        }

    }

    public void Back() {
        audioSourceComponent.Play();
        SceneManager.LoadScene("MainMenu");


    }



    /// <summary>
    /// The button passes its own GameObject. Its name must be an integer, or int.Parse throws
    /// FormatException, and its first child must carry an Image, which is enabled here.
    /// </summary>
    public void levelNoClick(GameObject levelNo) {
        audioSourceComponent.Play();

        levelNo.transform.GetChild(0).gameObject.GetComponent<Image>().enabled = true;

        int level = int.Parse(levelNo.name);

        Debug.Log("temp: " + level + " totallevelsno: " + PlayerPrefs.GetInt("totallevelsno"));
        // Example: with totallevelsno at 3, a button named "3" loads its level, while "4" opens
        // the levelLocked panel.
        if (level <= PlayerPrefs.GetInt("totallevelsno")) {

            PlayerPrefs.SetInt("levelno", level);

            Debug.Log("level Loaded is" + PlayerPrefs.GetInt("levelno"));

            // activeLevel must be set before select_Level, because the scene switch reads it;
            // LevelTime later reads the same static to pick the time limit.
            GameConstants.activeLevel = level;
            select_Level();

        } else {

            levelLocked.SetActive(true);

        }


    }

    /// <summary>
    /// For n from 1 to 8, shows the levelImage entry at n minus one and hides the other seven. An n
    /// of 9 or 10 hides all eight, and any other n shows the first.
    /// </summary>
    public void unlockBox(int n) {

        switch (n) {

            case 1:
                levelImage[0].SetActive(true);
                levelImage[1].SetActive(false);
                levelImage[2].SetActive(false);
                levelImage[3].SetActive(false);
                levelImage[4].SetActive(false);
                levelImage[5].SetActive(false);
                levelImage[6].SetActive(false);
                levelImage[7].SetActive(false);
                break;
            case 2:
                levelImage[0].SetActive(false);
                levelImage[1].SetActive(true);
                levelImage[2].SetActive(false);
                levelImage[3].SetActive(false);
                levelImage[4].SetActive(false);
                levelImage[5].SetActive(false);
                levelImage[6].SetActive(false);
                levelImage[7].SetActive(false);
                break;
            case 3:
                levelImage[0].SetActive(false);
                levelImage[1].SetActive(false);
                levelImage[2].SetActive(true);
                levelImage[3].SetActive(false);
                levelImage[4].SetActive(false);
                levelImage[5].SetActive(false);
                levelImage[6].SetActive(false);
                levelImage[7].SetActive(false);
                break;
            case 4:
                levelImage[0].SetActive(false);
                levelImage[1].SetActive(false);
                levelImage[2].SetActive(false);
                levelImage[3].SetActive(true);
                levelImage[4].SetActive(false);
                levelImage[5].SetActive(false);
                levelImage[6].SetActive(false);
                levelImage[7].SetActive(false);
                break;
            case 5:
                levelImage[0].SetActive(false);
                levelImage[1].SetActive(false);
                levelImage[2].SetActive(false);
                levelImage[3].SetActive(false);
                levelImage[4].SetActive(true);
                levelImage[5].SetActive(false);
                levelImage[6].SetActive(false);
                levelImage[7].SetActive(false);
                break;
            case 6:
                levelImage[0].SetActive(false);
                levelImage[1].SetActive(false);
                levelImage[2].SetActive(false);
                levelImage[3].SetActive(false);
                levelImage[4].SetActive(false);
                levelImage[5].SetActive(true);
                levelImage[6].SetActive(false);
                levelImage[7].SetActive(false);
                break;
            case 7:
                levelImage[0].SetActive(false);
                levelImage[1].SetActive(false);
                levelImage[2].SetActive(false);
                levelImage[3].SetActive(false);
                levelImage[4].SetActive(false);
                levelImage[5].SetActive(false);
                levelImage[6].SetActive(true);
                levelImage[7].SetActive(false);
                break;
            case 8:
                levelImage[0].SetActive(false);
                levelImage[1].SetActive(false);
                levelImage[2].SetActive(false);
                levelImage[3].SetActive(false);
                levelImage[4].SetActive(false);
                levelImage[5].SetActive(false);
                levelImage[6].SetActive(false);
                levelImage[7].SetActive(true);
                break;
            case 9:
                levelImage[0].SetActive(false);
                levelImage[1].SetActive(false);
                levelImage[2].SetActive(false);
                levelImage[3].SetActive(false);
                levelImage[4].SetActive(false);
                levelImage[5].SetActive(false);
                levelImage[6].SetActive(false);
                levelImage[7].SetActive(false);
                break;
            case 10:
                levelImage[0].SetActive(false);
                levelImage[1].SetActive(false);
                levelImage[2].SetActive(false);
                levelImage[3].SetActive(false);
                levelImage[4].SetActive(false);
                levelImage[5].SetActive(false);
                levelImage[6].SetActive(false);
                levelImage[7].SetActive(false);
                break;
            default:
                levelImage[0].SetActive(true);
                levelImage[1].SetActive(false);
                levelImage[2].SetActive(false);
                levelImage[3].SetActive(false);
                levelImage[4].SetActive(false);
                levelImage[5].SetActive(false);
                levelImage[6].SetActive(false);
                levelImage[7].SetActive(false);
                break;



        }


    }
    /// <summary>
    /// Closes the locked-level notice opened by levelNoClick.
    /// </summary>
    public void OK() {
        audioSourceComponent.Play();
        levelLocked.SetActive(false);
 }



    /// <summary>
    /// Reward for a finished video: raises the unlocked count by one, then refreshes the lock
    /// icons. There is no upper bound: counts past the ten levels leave every lock hidden.
    /// </summary>
    public void watchVideo() {
        audioSourceComponent.Play();
        int counter = PlayerPrefs.GetInt("totallevelsno");
        counter++;
        PlayerPrefs.SetInt("totallevelsno", counter);
        // unlockLevels only hides locks and never shows one again, so repeated calls can only
        // widen the unlocked range.
        unlockLevels();
        Debug.Log("OnRewardedVideoComplete");
    }



    /// <summary>
    /// Sets the shared level number without touching PlayerPrefs or checking the unlocked count.
    /// selectLevel then loads the gameplay scene directly, skipping vehicle selection.
    /// </summary>
    public void setActiveLevel(int val) {
        GameConstants.activeLevel = val;

    }

    public void selectLevel() {
        SceneManager.LoadScene("GamePlay 1");

    }

    /// <summary>
    /// Advances levelno by one, and raises the count along with it when the player was on or past
    /// the last unlocked level. Example: levelno 3 with count 3 gives 4 and 4, while levelno 2 with
    /// count 5 gives levelno 3 and count 5.
    /// </summary>
    public void checkNextLevel() {
        int counter;

        counter = PlayerPrefs.GetInt("levelno");

        if (PlayerPrefs.GetInt("levelno") >= PlayerPrefs.GetInt("totallevelsno")) {

            counter++;
            PlayerPrefs.SetInt("levelno", counter);
            PlayerPrefs.SetInt("totallevelsno", counter);
        } else {

            counter++;
            PlayerPrefs.SetInt("levelno", counter);


        }

    }




    // Implement listeners to receive video playback events.
    public void OnRewardedVideoLoaded() {
        // The offer appears only once a video has loaded; the count increase itself happens in
        // watchVideo.
        Debug.Log("OnRewardedVideoLoaded");
        unlockVideo.SetActive(true);
    }



    public void OnRewardedVideoFailedToShow() {
        Debug.Log("OnRewardedVideoFailedToShow");
    }

    public void OnRewardedVideoComplete() {

    }

    public void OnRewardedVideoFailure() {
        Debug.Log("OnRewardedVideoFailure");
    }
}
