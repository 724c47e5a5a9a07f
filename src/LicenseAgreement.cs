using UnityEngine;
using ZalreLia;

#if UNITY_5_3_OR_NEWER || UNITY_2018
using UnityEngine.SceneManagement;
using UnityEngine.UI;
#endif
using ZalreLia.Utilities;
using UnityEngine.Networking;
public class LicenseAgreement : MonoBehaviour {

    AsyncOperation async;

    public Button AcceptBtn;
    public GameObject TickMark;

    public ScrollRect Eula_ScrollRect;
    public ScrollRect DisclaimerDescribe_ScrollRect;

    public ScrollRect PpDescribe_ScrollRect;
    public ScrollRect TermsConditions_ScrollRect;

    public GameObject PpDescribe = null;
    public GameObject DisclaimerDescribe = null;
    public GameObject TermsConditions = null;
    public GameObject Eula = null;

    public GameObject LicenseAgreementPanel;

    public void OnEnable()
    {
        TickMark.SetActive(false);
        AcceptBtn.interactable = false;
        AcceptBtn.gameObject.GetComponentInChildren<Text>().GetComponent<CustomOutline>().effectColor = new Color(0.338f, 0.338f, 0.338f, 255);
    }

    [ContextMenu("Clear Preference")]
    void ClearPref()
    {
        PlayerPrefs.DeleteAll();
    }

    void Start ()
    {
        Debug.Log("##### IN LicenseAgreement START");
        ZalreLia.UnityBGImageManager.HideAndDestroyImage();
        if (PlayerPrefs.GetInt("EULA_ACCEPTED") == 1)
        {
            RGAdMediationManager.Initialize(AgeGate.AgeGateManager.Age);
            LoadNextScene();
        }
    }

    public void TogglePpWindow()
    {
        if(PpDescribe.activeInHierarchy==false)
        {
            PpDescribe.SetActive(true);
            FirebaseAnalyticsManager.SharedInstance.SendAnalyticEvent_LegalStage(A_LegalStage.PrivacyPolicy);
        }

        else
        {
            PpDescribe.SetActive(false);
            PpDescribe_ScrollRect.verticalNormalizedPosition = 1f;
        }
        
    }
    public void ToggleTCWindow()
    {
        if (TermsConditions.activeInHierarchy == false)
        {
            TermsConditions.SetActive(true);
            FirebaseAnalyticsManager.SharedInstance.SendAnalyticEvent_LegalStage(A_LegalStage.TermsConditions);
        }

        else
        {
            TermsConditions.SetActive(false);
            TermsConditions_ScrollRect.verticalNormalizedPosition = 1f;
        }
    }

    public void ToggleEulaWindow()
    {
        if (Eula.activeInHierarchy == false)
        {
            Eula.SetActive(true);
            FirebaseAnalyticsManager.SharedInstance.SendAnalyticEvent_LegalStage(A_LegalStage.EULA);
        }

        else
        {
            Eula.SetActive(false);
            Eula_ScrollRect.verticalNormalizedPosition = 1f;
        }
    }
    public void ToggleDisclaimerWindow()
    {
        
        if (DisclaimerDescribe.activeInHierarchy == false)
        {
            DisclaimerDescribe.SetActive(true);
            FirebaseAnalyticsManager.SharedInstance.SendAnalyticEvent_LegalStage(A_LegalStage.Disclaimer);
        }
           
        else
        {
            DisclaimerDescribe.SetActive(false);
            DisclaimerDescribe_ScrollRect.verticalNormalizedPosition = 1f;  
        }
        
    }

    public void OnHyperlinBtnClick(string link)
    {
        Application.OpenURL(link);
    }

    public void OnEulaAccept()
    {
        if (AgeGate.AgeGateManager.Age >= AgeGate.AgeGateManager.LegalAge)
            FirebaseAnalyticsManager.SharedInstance.SendAnalyticEvent_UserConsent_Accept();
        
        FirebaseAnalyticsManager.SharedInstance.SendAnalyticEvent_User_Age(AgeGate.AgeGateManager.Age, AgeGate.AgeGateManager.IsMinor);
        RGAdMediationManager.Initialize(AgeGate.AgeGateManager.Age);

        PlayerPrefs.SetInt("EULA_ACCEPTED", 1);
        SceneManager.LoadScene("Splash");
        LicenseAgreementPanel.SetActive(false);
       
    }

    void LoadNextScene()
    {
        SceneManager.LoadScene("Splash");
    }

    public void OnCheckBoxTapped()
    {
        TickMark.SetActive(!TickMark.activeInHierarchy);
        AcceptBtn.interactable = TickMark.activeInHierarchy;
        if (AcceptBtn.interactable == false)
        {
            AcceptBtn.gameObject.GetComponentInChildren<Text>().GetComponent<CustomOutline>().effectColor = new Color(0.338f, 0.338f, 0.338f, 255);
        }
        else
        {
            AcceptBtn.gameObject.GetComponentInChildren<Text>().GetComponent<CustomOutline>().effectColor = new Color(0.29f, 0.427f, 0.074f, 255);
        }
       
    }

	
	void Update ()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            if (PpDescribe.activeSelf)
            {
                PpDescribe.SetActive(false);
                PpDescribe_ScrollRect.verticalNormalizedPosition = 1f;
            }
                        
            else if (DisclaimerDescribe.activeSelf)
            {
                DisclaimerDescribe.SetActive(false);
                DisclaimerDescribe_ScrollRect.verticalNormalizedPosition = 1f;
            }
            

            else if (TermsConditions.activeSelf)
            {
                TermsConditions.SetActive(false);
                TermsConditions_ScrollRect.verticalNormalizedPosition = 1f;
            }

            else if (Eula.activeSelf)
            {
                Eula.SetActive(false);
                Eula_ScrollRect.verticalNormalizedPosition = 1f;
            }

            else
            {
                Debug.Log("Device Back Key will not work on this screen");
                AndroidUtil.ShowToast("Device Back Key will not work on this screen", ToastDuration.LENGTH_SHORT, ToastPosition.CENTER_BOTTOM);
            }
        }
    }
}
