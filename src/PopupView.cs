/*
 * Drives native ad dialogs and the full-screen ad flow. A static instance is set in Start, and the
 * dialog handler stays hooked only while the component is enabled. Either dialog button closes the
 * popups, resumes time and, a second later, runs cross. cross either loads the full-screen ad
 * scene and pauses, or resumes and shows one of two other ads, chosen by a flag.
 */
using UnityEngine;
using UnityEngine.UI;
using PelderixAdSdk;
using PelderixAdSdk.RawIO;
using Analytics;
using UnityEngine.SceneManagement;


public class PopupView : MonoBehaviour
{

	public static PopupView PopupView_ins;

	void Start()
	{
		// HomeAd and cross go through this static, so they rely on Start having run.
		PopupView_ins = this;
		print ("Native Start");

	}
	void OnEnable()
	{
		print("Native Enabled");
		// Paired with OnDisable so handlers do not stack up when the component is re-enabled.
		AndroidDialog.onDialogPopupComplete += OnDialogPopupComplete;
	}
	void OnDisable()
	{

		AndroidDialog.onDialogPopupComplete -= OnDialogPopupComplete;
	}
	private void OnRateUSPopupComplete(MessageState state)
	{
		switch (state) 
		{
		case MessageState.OK:

			break;
		case MessageState.Cancel:

			break;
		case MessageState.Dontask:

			break;
		}
	}


	
	private void OnDialogPopupComplete(MessageState state)

	{
		switch (state) 
		{
		case MessageState.OK:
			Debug.Log("OK button pressed");
			Elnovexlocal.Elnovexlocal_ins.NativePopup.SetActive (false);
			Elnovexlocal.Elnovexlocal_ins.panelhomead.SetActive (false);
			// Time resumes before Invoke, since Invoke runs on scaled time and would not fire at
			// timeScale 0.
			Time.timeScale = 1;
			Invoke ("cross", 1f);
			break;
		case MessageState.Cancel:
			Debug.Log("Cancel button pressed");
			Elnovexlocal.Elnovexlocal_ins.NativePopup.SetActive (false);
			Elnovexlocal.Elnovexlocal_ins.panelhomead.SetActive (false);
			Time.timeScale = 1;
			Invoke ("cross", 1f);
			break;
		}
	}

	public void HomeAd()
	{
		PopupView_ins.FullScreenAd();
		print (" homead true");
		Time.timeScale = 0;
	}
	public void cross()
	{
		// Both conditions must hold for the full-screen ad; timeScale is set to 1 first and set
		// back to 0 once the ad scene starts loading.
		if (MelrovikAds.AD_FullScreenHomeFlag && FuLLInster_ImageSaver.instance.is_firstAvailable) {
			Time.timeScale = 1;
			Elnovexlocal.admanagercreated = false;
			FullInster_ImageController.isLoadingScene = true;
			PopupView_ins.FullScreenAd ();
			Time.timeScale = 0;
		} else {

			Time.timeScale = 1;
			if (MelrovikAds.AD_DisableStartApp == false) {

				Elnovexlocal.Elnovexlocal_ins.ShowStartApp();
			} else {
				Elnovexlocal.ShowstartAppFlag = "no";

				Elnovexlocal.Elnovexlocal_ins.laodfbantivead ();
			}
		}
	}

	public void crossShow()
	{
		
		Invoke("cross", 2f);

	}

	
	public void OnImageClick()
	{
		Application.OpenURL("market://details?id=" + AdIDs.NativeURL);

	}
	
	public void OnCrossClick()
	{
		Elnovexlocal.fourthcheck = true;
		Time.timeScale = 1;
	}
	private void OnMessagePopupComplete(MessageState state)
	{
		switch (state) 
		{
		case MessageState.OK:
			break;
		case MessageState.Cancel:
			break;
		}
	}

	public void OnDialogPopUp()
	{
		
		
		NativeDialog nd = new NativeDialog (AdIDs.NativeTitle,AdIDs.NativeBodyText+" " + AdIDs.NativeGameName);

		nd.SetUrlString ("https://play.google.com/store/apps/details?id="+AdIDs.NativeURL+string.Empty);
		nd.init();
	}
	public void OnRatePopUp()
	{
	}
	public void OnMessagePopUp()
	{
	}
	


	public void FullScreenAd()
	{
		#region FB_Event_ADShow_Fullscreen
		if (Facebook.Unity.FB.IsInitialized == true) {
			Facebook.Unity.FB.LogAppEvent ("ADShow fullscreen", 1f, null);	
		}
		#endregion

		#region Flurry_Event_ADShow_Fullscreen
		Analytics.Flurry.Instance.LogEvent("ADShow fullscreen");
		#endregion

		// Build index 3 loads additively on top of the current scene, which stays loaded
		// underneath.
		SceneManager.LoadSceneAsync (3, LoadSceneMode.Additive);
	}


}
