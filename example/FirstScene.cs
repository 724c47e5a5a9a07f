using AgeGate;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

// The first scene: in one canvas, the licence screen and over it the age gate (a wheel of birth years on a full-screen
// background that catches the taps), in uGUI.
public static partial class Scenes
{
    static void FirstScene()
    {
        new GameObject("iPhoneXLayout").AddComponent<iPhoneXLayout>();
        new GameObject("DataRetentionManager").AddComponent<DataRetentionManager>();
        GameObject canvas = new GameObject("Canvas");
        canvas.AddComponent<Canvas>();

        LicenseAgreement licence = Child(canvas, "LicenseAgreement").AddComponent<LicenseAgreement>();
        GameObject panel = licence.LicenseAgreementPanel = licence.gameObject;
        licence.PpDescribe = TextWindow(panel, "PrivacyPolicy", licence.TogglePpWindow, out licence.PpDescribe_ScrollRect);
        licence.TermsConditions = TextWindow(panel, "TermsConditions", licence.ToggleTCWindow, out licence.TermsConditions_ScrollRect);
        licence.Eula = TextWindow(panel, "EULA", licence.ToggleEulaWindow, out licence.Eula_ScrollRect);
        licence.DisclaimerDescribe = TextWindow(panel, "Disclaimer", licence.ToggleDisclaimerWindow, out licence.DisclaimerDescribe_ScrollRect);
        licence.TickMark = Child(UButton(panel, "CheckBox", licence.OnCheckBoxTapped), "TickMark");
        licence.AcceptBtn = UButton(panel, "Accept", licence.OnEulaAccept).GetComponent<Button>();
        GameObject acceptLabel = Child(licence.AcceptBtn.gameObject, "AcceptLabel");
        acceptLabel.AddComponent<Text>().text = "ACCEPT";
        acceptLabel.AddComponent<CustomOutline>();
        GameObject minorNotice = Child(panel, "MinorNotice");
        minorNotice.SetActive(false);

        AgeScroller ages = Child(canvas, "AgeGate").AddComponent<AgeScroller>();
        ages.gameObject.AddComponent<Image>();
        ages.webSync = true;
        ages.activeColor = Color.white;
        ages.inActiveColor = Color.gray;
        ages.tapSfx = ages.gameObject.AddComponent<AudioSource>();
        for (int i = 0; i < 5; i++)
        {
            GameObject wayPoint = Child(ages.gameObject, "WayPoint" + i);
            wayPoint.transform.localPosition = new Vector3(0, 100 * (2 - i), 0);
            ages.wayPoints.Add(wayPoint.transform);
            ages.cellTexts.Add(Child(ages.gameObject, "Year" + i).AddComponent<Text>());
        }
        HoldButton(ages.gameObject, "UpButton", () => ages.ButtonDown(1), ages.ButtonReleased);
        HoldButton(ages.gameObject, "DownButton", () => ages.ButtonDown(-1), ages.ButtonReleased);
        ages.activeButton = UButton(ages.gameObject, "SelectAge", ages.SelectAge);
        ages.disabledButton = Child(ages.gameObject, "SelectAgeDisabled");
        ages.OnMinorAgeSelection.AddListener(() => minorNotice.SetActive(true));
    }

    /// <summary>A licence text: the link that opens it, and its window (closed) with a scrolled text and a close button.</summary>
    static GameObject TextWindow(GameObject panel, string name, UnityAction toggle, out ScrollRect scroll)
    {
        UButton(panel, name, toggle);
        GameObject window = Child(panel, name + "Text");
        window.AddComponent<LicenseAgreementSubScreen>();
        scroll = window.AddComponent<ScrollRect>();
        UButton(window, name + "Close", toggle);
        window.SetActive(false);
        return window;
    }

    static GameObject UButton(GameObject parent, string name, UnityAction onClick)
    {
        GameObject button = Child(parent, name);
        button.AddComponent<Button>().onClick.AddListener(onClick);
        return button;
    }

    static void HoldButton(GameObject parent, string name, UnityAction hold, UnityAction release)
    {
        HoldableButton button = Child(parent, name).AddComponent<HoldableButton>();
        button.OnButtonHold.AddListener(hold);
        button.OnButtonReleased.AddListener(release);
    }
}
