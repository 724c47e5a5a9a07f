/*
 * Drives a looping birth-year picker. Initialize fills the rows around a dash placeholder, presses
 * and held repeats call Scroll to shift every row one slot and recycle the row that falls off an
 * end, and Update eases rows toward their waypoints each frame. Year values cycle from minYear to
 * maxYear+1; one value shows as the dash and values above it display one less, so each calendar
 * year appears once. SelectAge turns the centred row into an age, saves it to AgeGateManager and
 * starts ad mediation and permission handling.
 */
using ZalreLia.AdMediation;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.Scripting;
using UnityEngine.UI;

namespace AgeGate
{
    [Serializable]
    public class SerializableEvent : UnityEvent
    {
        public string name;
    }

    public class AgeScroller : MonoBehaviour
    {
        public int minAge=1;
        public int minYear=1900;
        [HideInInspector]
        public int maxYear=-1;
        /// <summary>
        /// Together with minAge this places the dash row: dashValue = maxYear + minAge -
        /// dashAfterAge.
        /// </summary>
        public int dashAfterAge=13;
        public Color activeColor;
        public Color inActiveColor;
        public Vector3 inActiveScale=Vector3.one;
        public List<Text> cellTexts;
        public List<int> targets=new List<int>{0,1,2,3,4};
        public List<Transform> wayPoints;
        public GameObject activeButton;
        public GameObject disabledButton;
        public AudioSource tapSfx;
        public bool webSync;
        public SerializableEvent OnMinorAgeSelection;

        private List<AgeCell> cells = new List<AgeCell>();
        private float scrollSpeed = 10;
        private int startIndex;
        private int endIndex;
        private int scroller;
        private int dashValue;
        private int totalSize = -1;
        /// <summary>
        /// Index into cells of the row at the centre slot; starts at 2 because Initialize puts cell
        /// 2 there.
        /// </summary>
        private int centerCellIndex = center;
        private const string DASH_STRING = "----";
        private const int center = 2;
        private const string LEGAL_AGE_KEY = "Legal_Age";
        private static Action<bool> wl;
        private float buttonTimer = 0;
        private int buttonDown = 0;

        void Awake() {
            if (webSync) {
                if (Application.internetReachability != NetworkReachability.NotReachable) {
                    // Keeps the inspector value when the remote string does not parse as an int;
                    // the result is also saved as AgeGateManager.LegalAge.
                    dashAfterAge = int.TryParse(ZalreLia.PluginsManager.GetVariableValue(LEGAL_AGE_KEY), out int legalAge) ? legalAge : dashAfterAge;

                    AgeGateManager.LegalAge= dashAfterAge;
                }
                Initialize ();
            } else {
                Initialize ();
            }
        }

        void Update() {
            CheckInput ();
            UpdateElements ();
        }

        public void OnApplicationPause(bool pause) {
            if(pause) {
                if (tapSfx.isPlaying) {
                    tapSfx.Pause ();
                }
            } else {
                tapSfx.UnPause ();
            }
        }

        public void Initialize() {
            activeButton.SetActive (false);
            disabledButton.SetActive (true);

            // Keeps minAge below dashAfterAge, so dashValue is at most maxYear - 1 and the dash
            // never takes the top value.
            if(minAge >= dashAfterAge) {
                minAge = dashAfterAge - 1;
            }

            maxYear = DateTime.Now.Year;
            // With year 2024, minAge 1 and dashAfterAge 13: dashValue is 2012 and startIndex 2014,
            // so cells 0..4 get 2014..2010 and show 2013, 2012, ----, 2011, 2010, with the dash
            // centred and the select button off.
            dashValue = maxYear + minAge - dashAfterAge;
            startIndex = dashValue + center;

            cells = new List<AgeCell> ();
            for (int i = 0; i < cellTexts.Count; i++) {
                cells.Add (new AgeCell ());
                cells [i].cell = cellTexts [i];
                cells [i].YearValue = startIndex - i;

                cells [i].cell.text = GetCellCaption (cells [i].YearValue);
                
                // The setter copies the old target into CurrentIndex, so CurrentIndex is assigned
                // afterwards to make both equal i; with equal indices UpdateElements does no
                // colour blending.
                cells [i].TargetIndex = i;
                cells [i].CurrentIndex = i;
                cells [i].cell.transform.position = wayPoints [targets [i]].transform.position;

                if (i == center) {
                    cells [i].cell.color = activeColor;
                    cells [i].cell.transform.localScale = Vector3.one;
                } else {
                    cells [i].cell.color = inActiveColor;
                    cells [i].cell.transform.localScale = inActiveScale;
                }
            }
        }

        /// <summary>
        /// Values above dashValue are shown one lower so the dash takes no year away: with
        /// dashValue 2012, the value 2013 shows as 2012.
        /// </summary>
        private string GetCellCaption(int value) {
            if (value == dashValue) {
                return DASH_STRING;
            } else if (value < dashValue) {
                return value.ToString ();
            } else {
                return (value - 1).ToString ();
            }
        }

        private void CheckInput() {
            if (buttonDown != 0) {
                // Grows by scrollSpeed*0.5 = 5 per second, so a held button repeats a scroll every
                // 0.2 s after the immediate one from ButtonDown.
                buttonTimer += Time.deltaTime*scrollSpeed*0.5f;
                if (buttonTimer >= 1) {
                    buttonTimer = 0;

                    if(GetSFXState())
                        tapSfx.Play ();
                    Scroll (buttonDown);
                }
            }
        }

        private void UpdateElements() {
            for (int i = 0; i < cells.Count; i++) {
                // A difference of cells.Count-1 means the row wrapped from one end to the other,
                // so it jumps to its waypoint instead of sliding across the strip. Otherwise it
                // eases by scrollSpeed*deltaTime, about 17% of the remaining gap per frame at 60
                // fps, and rows entering or leaving the centre blend colour and scale.
                if (Mathf.Abs (cells [i].TargetIndex - cells [i].CurrentIndex) != cells.Count - 1) {
                    cells [i].cell.transform.position = Vector3.Lerp (cells [i].cell.transform.position, wayPoints [cells [i].TargetIndex].transform.position, scrollSpeed * Time.deltaTime);
                    if (cells [i].TargetIndex == center && cells [i].TargetIndex != cells [i].CurrentIndex) {
                        cells [i].cell.color = Color.Lerp (cells [i].cell.color, activeColor, scrollSpeed * Time.deltaTime);
                        cells [i].cell.transform.localScale = Vector3.Lerp (cells [i].cell.transform.localScale, Vector3.one, scrollSpeed * Time.deltaTime);
                    }
                    
                    if (cells [i].CurrentIndex == center && cells [i].TargetIndex != cells [i].CurrentIndex) {
                        cells [i].cell.color = Color.Lerp (cells [i].cell.color, inActiveColor, scrollSpeed * Time.deltaTime);
                        cells [i].cell.transform.localScale = Vector3.Lerp (cells [i].cell.transform.localScale, inActiveScale, scrollSpeed * Time.deltaTime);
                    }
                } else {
                    cells [i].cell.transform.position = wayPoints [cells [i].TargetIndex].transform.position;
                }
            }
        }

        private int GetNextYearValue(int dir,int index) {
            // Values wrap within minYear..maxYear+1: with minYear 1900 and maxYear 2024, 2026
            // becomes 1900 and 1899 becomes 2025.
            int value = dir+cells [index].YearValue;

            if (value > maxYear+1)
            {
                value = minYear+ value - maxYear-2;
            } else if(value < minYear)
            {
                value = maxYear+1 -minYear+ value + 1;
            }
            return value;
        }

        private void Scroll(int dir=1) {
            scroller += dir;
            activeButton.SetActive (true);
            disabledButton.SetActive (false);
            for (int i = 0; i < cells.Count; i++) {
                // A positive dir moves every row to a higher slot; slot 0 holds the highest year,
                // so +1 brings the next higher year to the centre.
                int value = cells [i].TargetIndex + dir;

                // A row pushed past either end is reused at the opposite end with its year moved
                // five values, so with five rows the years stay contiguous: after Initialize, -1
                // turns cell 0's 2014 into 2009 at slot 4.
                if (value < 0) {
                    cells[i].TargetIndex = targets.Count - 1;
                    cells [i].YearValue = GetNextYearValue (-5,i);
                    cells [i].cell.text = GetCellCaption (cells [i].YearValue);

                } else if (value > cells.Count-1) {
                    cells[i].TargetIndex = 0;
                    cells [i].YearValue = GetNextYearValue (5,i);
                    cells [i].cell.text = GetCellCaption (cells [i].YearValue);
                } else {
                    // centerCellIndex follows the row that moves into slot 2; the select button is
                    // disabled again whenever that row is the dash.
                    centerCellIndex = value == center ? i : centerCellIndex;
                    cells [i].TargetIndex = value;
                    if (cells [i].YearValue == dashValue && value == center) {
                        activeButton.SetActive (false);
                        disabledButton.SetActive (true);
                    }
                }
            }
        }

        /// <summary>
        /// Scrolls once at press time; CheckInput then repeats in the same direction until
        /// ButtonReleased sets buttonDown back to 0.
        /// </summary>
        public void ButtonDown(int down) {
            buttonDown = down;
            if(GetSFXState())
                tapSfx.Play ();
            Scroll (down);
        }

        public void ButtonReleased() {
            buttonDown = 0;
            buttonTimer = 0f;
        }

        public void SelectAge() {
            if(GetSFXState())
                tapSfx.Play ();
            OnSelectAgeAndroidPermission ();

            gameObject.SetActive (false);
        }

        public void OnHyperlinBtnClick(string link) {

            if (GetSFXState())
            {
                tapSfx.Play();
            }

            Application.OpenURL(link);
        }

        public void OnSelectAgeAndroidPermission()
        {
            // The dash row and rows above it map back one year to match their captions: a centred
            // value of 2014 means born 2013, so in 2024 Age is 11. Only calendar years are used.
            int userYear = cells[centerCellIndex].YearValue >= dashValue ? cells[centerCellIndex].YearValue-1 : cells[centerCellIndex].YearValue;
            AgeGateManager.Age = DateTime.Now.Year - userYear;
            Debug.LogError("User Age is " + AgeGateManager.Age);
           
            RGAdMediationManager.Initialize(AgeGateManager.Age);

            // The check uses AgeGateManager.LegalAge, which equals dashAfterAge only when Awake
            // synced it. Minors raise OnMinorAgeSelection; adults with the ZAPR SDK enabled get
            // utility classes initialised and optional permissions requested.
            if (AgeGateManager.Age < AgeGateManager.LegalAge && OnMinorAgeSelection != null) {
                OnMinorAgeSelection.Invoke();
            }
            else if(AgeGateManager.Age >= AgeGateManager.LegalAge && ZalreLia.AdMediation.AdMediationManager.IsSDkEnabled(ZalreLia.AdMediation.AdSdk.ZAPR, AgeGateManager.Age))
            {
                Debug.LogError("Zaper disable dont ask permission_1" + AgeGateManager.Age);
                ZalreLia.Utilities.AndroidPermissionUtil.onAllRequiredPermissionGrantedCallback = delegate (bool result) {
                };
                ZalreLia.ZalreLiaManager.InitializeUtilClasses();
                ZalreLia.Utilities.AndroidPermissionUtil.AskOnlyOptionalPermissions(null);
            }

            else{
                Debug.LogError("Zaper disable dont ask permission" + AgeGateManager.Age);
            }
        }

        /// <summary>
        /// Sound is on unless the "sfx" key exists and holds 0.
        /// </summary>
        public bool GetSFXState() {
            if (PlayerPrefs.HasKey ("sfx")) {
                if (PlayerPrefs.GetInt ("sfx") == 0)
                    return false;
            }

            return true;
        }
    }
}
