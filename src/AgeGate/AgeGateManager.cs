/*
 * Stores the player's age and the legal-age threshold in PlayerPrefs, caching each in a static
 * field where -1 means not yet loaded, and reports IsMinor by comparing the two. AgeCell holds one
 * scroller row: its Text, its year value and its current and target slot.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace AgeGate
{
    [Serializable]
    public class AgeCell
    {
        private int _Target;
        public Text cell;
        /// <summary>
        /// Setting a target first moves the old target into CurrentIndex, so a cell targeting 2
        /// that is set to 3 ends with CurrentIndex 2 and TargetIndex 3.
        /// </summary>
        public int TargetIndex {
            get { return _Target; }
            set {
                CurrentIndex = _Target;
                _Target = value;
            }
        }
        public int CurrentIndex { get; set; }
        public int YearValue { get; set; }
    }
    public class AgeGateManager
    {
        private const string USER_AGE_KEY = "Age_Gate_User_Age";
        private const string LEGAL_AGE_KEY = "Age_Gate_Legal_Age";

        private static float age = -1;
        public static float Age { 
            get {
                if (age == -1 && PlayerPrefs.HasKey (USER_AGE_KEY)) {
                    age = PlayerPrefs.GetFloat(USER_AGE_KEY);
                }
                return age;
            } set {
                age = value;
                PlayerPrefs.SetFloat (USER_AGE_KEY, age);
            }
        }

        private static float legalAge = -1;
        public static float LegalAge
        { 
            get {
                if (legalAge == -1) {
                    // Defaults to 13 when nothing is stored, so IsMinor's -1 branch runs only if
                    // -1 itself was saved.
                    legalAge = PlayerPrefs.GetFloat(LEGAL_AGE_KEY,13);
                }
                return legalAge;
            } set {
                legalAge = value;
                PlayerPrefs.SetFloat (LEGAL_AGE_KEY, legalAge);
            }
        }

        public static bool IsMinor {
            get {
                if(Debug.isDebugBuild)
                    Debug.Log ("Age: " + Age + ", LegalAge: " + LegalAge);
                if (LegalAge == -1) {
                    legalAge = 13;

                    if (Application.internetReachability != NetworkReachability.NotReachable) {
                        string value = ZalreLia.PluginsManager.GetVariableValue("Legal_Age");

                        if (!string.IsNullOrEmpty(value)) {
                            LegalAge = int.Parse (value);
                        }
                    }
                }

                // Age stays -1 until one is saved, so IsMinor is true before any selection.
                return Age < LegalAge;
            }
        }
    }
}
