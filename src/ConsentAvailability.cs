/*
 * Shows the privacy-status button on start; its handler either schedules ToShow two seconds later
 * when the GDPR flag is true, or otherwise opens the privacy policy URL.
 */
using UnityEngine;

public class ConsentAvailability : MonoBehaviour
{
    private bool? _isGdprApplicable = false;
    
    public string PrivacyPolicyURL;
    
	public GameObject PrivacyStatusBtn;
    void Start()
    {
        Debug.Log("Not Consented");
        PrivacyStatusBtn.SetActive(true);
    }

    public void PrivacyStatusChange()
    {
        Debug.Log("To Load");

        // A null flag counts as not applicable.
        if (_isGdprApplicable.HasValue ? _isGdprApplicable.Value : false)
        {
            // Invoke finds the method by its name string, so renaming ToShow breaks this call
            // without a compile error.
            Invoke("ToShow", 2f);
        }
        else
        {
            Application.OpenURL(PrivacyPolicyURL);
        }
    }

    public void ToShow()
    {
        Debug.Log("To Show");
    }
}
