/// <summary>
/// Description: Main menu manager to handle all the main menu operations.
/// </summary>

using UnityEngine;
using UnityEngine.SceneManagement;

public class MainMenuManager : MonoBehaviour
{
    public GameObject exitLayer;
    public AudioClip btnSound;
    public GameObject removeAdBtn;
	public GameObject buyBtn;
    public GameObject exitBtn;

    public GameObject exitpanel;

    public GameObject rate;

    public GameObject loadingScreen;

    /// <summary>
    /// Awake runs before Start, so the remove-ads button is hidden from the first frame.
    /// </summary>
    private void Awake()
    {
        removeAdBtn.SetActive(false);
    }

    void Start()
    {
        // Time.timeScale is global and survives scene loads, so a value of 0 left by another scene
        // is undone here.
        Time.timeScale = 1;
        GameConstants.activeGun = 1;
        GameConstants.mainMenuCheck = false;


    }
    private void Update()
    {
    }



    public void exitpanell() {

        // The exit ad is requested before the confirmation panel opens.
        AdCalling.showAd("exit");
        exitpanel.SetActive(true);
    }

    public void YesButton() {
        Application.Quit();
    }

    /// <summary>
    /// Undoes exitpanell in order: it hides the big banner, requests the regular banner again, then
    /// hides the panel.
    /// </summary>
    public void ButtibNo() {

        AdCallingHelper.AdCallingHelper_ins.HideBigBanner();
        AdsMainManagerController.instance.Load_Banner_Ad();
        exitpanel.SetActive(false);
    }
    public void feedback()
    {
        AGameUtils.rateUsLink();
    }


    public void onPlayPressed()
    {
        // Needs a camera tagged MainCamera that has an AudioSource; otherwise Camera.main or
        // GetComponent returns null and this throws.
        Camera.main.GetComponent<AudioSource>().PlayOneShot(btnSound);
        // The loading screen is activated before LoadScene, which completes in the next frame, so
        // it is drawn while LevelSelection loads.
        loadingScreen.SetActive(true);
        SceneManager.LoadScene("LevelSelection");
    }

    public void onMoreAppsPressed()
    {
        Camera.main.GetComponent<AudioSource>().PlayOneShot(btnSound);
        AGameUtils.moreAppsLink();
    }

    public void buyIAP(string str)
    {
        Camera.main.GetComponent<AudioSource>().PlayOneShot(btnSound);
        Debug.Log("IAP clicked");
    }

    public void PurchaseSuccessfullEvent(string categoryName, string skuId, float value) {

        // Only skuId selects the reward. Each granting branch calls PlayerPrefs.Save, so the
        // values are written at once instead of only when the application quits.
        switch (skuId)
        {
            // The test SKU grants and saves nothing.
            case "android.test.purchased":
                break;
            case "ralmedex.ras.removeads":
                PlayerPrefs.Save();
                removeAdBtn.SetActive(false);
                break;
            case "ralmedex.ras.skiplevels":
                // Sets the unlocked level count to 15, above the ten levels the picker handles.
                PlayerPrefs.SetInt("totallevelsno", 15);
                PlayerPrefs.SetInt(GameConstants.skipAll, 1);
                PlayerPrefs.Save();
                break;
            case "ralmedex.ras.unlockcars":
                // Sets the five vehicle flags to 1. The unlock-all case repeats them together with
                // the level unlock and also hides the remove-ads button.
                PlayerPrefs.SetInt(GameConstants.amb1, 1);
                PlayerPrefs.SetInt(GameConstants.amb2, 1);
                PlayerPrefs.SetInt(GameConstants.amb3, 1);
                PlayerPrefs.SetInt(GameConstants.heli1, 1);
                PlayerPrefs.SetInt(GameConstants.heli2, 1);
                PlayerPrefs.Save();
                break;
            case "ralmedex.ras.unlockall":
                PlayerPrefs.SetInt("totallevelsno", 15);
                PlayerPrefs.SetInt(GameConstants.skipAll, 1);
                PlayerPrefs.SetInt(GameConstants.amb1, 1);
                PlayerPrefs.SetInt(GameConstants.amb2, 1);
                PlayerPrefs.SetInt(GameConstants.amb3, 1);
                PlayerPrefs.SetInt(GameConstants.heli1, 1);
                PlayerPrefs.SetInt(GameConstants.heli2, 1);
                PlayerPrefs.Save();
                removeAdBtn.SetActive(false);
                break;
            // An unknown SKU grants nothing but still flushes PlayerPrefs.
            default:
                Debug.Log("Used Default Success");
                PlayerPrefs.Save();
                break;
        }
    }

}
