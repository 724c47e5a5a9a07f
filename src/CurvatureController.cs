/*
 * Writes the global shader vectors _NearCurve and _FarCurve from a chosen CurveConfig. In the
 * editor it pushes the active config every frame. In play mode, while the game runs, it eases the
 * near curve's x and y toward the active config and sets the far curve directly. Every 25 to 35
 * seconds by default, it steps activeCurve to another value. With staticCurve set,
 * staticCurveConfig is used and the play-mode update is skipped, leaving only the values written
 * in Start.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class CurveConfig
{
    //Editor Stuff
    public string name;

    public Vector4 nearCurve;
    public Vector4 farCurve;
}

[ExecuteInEditMode]
public class CurvatureController : MonoBehaviour
{
    //Curve Varibles
    public CurveTypes activeCurve;
    /// <summary>
    /// Indexed by (int)activeCurve, so entries must follow the CurveTypes order.
    /// </summary>
    public List<CurveConfig> curveConfigs = new List<CurveConfig>();
    public CurveConfig staticCurveConfig;
    public float curveSpeed = 10f;
    public float maxWaitTime = 35f;
    public float minWaitTime = 25f;

    //Internal Curve Varibles
    private Vector4 nearCurve = new Vector4();
    private Vector4 farCurve = new Vector4();

    //Shader Properties
    private int nearCurveID;
    private int farCurveID;

    //Update Varibles
    private float waitTime; //Seconds to wait for curve update
    private float timer; //Timer to keep curve changing at intervals
    private const float SPEED_FACTOR = 200f;

    //Shuffle Data
    ShuffleData left;
    ShuffleData right;

    //Static Curve
    public bool staticCurve = true;

    #region Unity Functions

    void Start()
    {
        //Get Shader Properties
        nearCurveID = Shader.PropertyToID("_NearCurve");
        farCurveID = Shader.PropertyToID("_FarCurve");

        //Set Wait Time
        waitTime = Random.Range(minWaitTime, maxWaitTime);

        left = new ShuffleData();
        right = new ShuffleData();

        // Three -1 and three +1 entries: the shuffled pick decides whether a Bottom curve steps to
        // the previous or next CurveTypes value.
        left.collection = new int[] {-1 , 1, -1, 1, -1 ,1};
        right.collection = new int[] { -1, 1, -1, 1, -1, 1 };

        // Snaps near x and y to the target so play starts without easing in; z and w of nearCurve
        // are never assigned and stay zero.
        nearCurve.x = GetActiveCurve().nearCurve.x;
        nearCurve.y = GetActiveCurve().nearCurve.y;

        UpdateCurve();
    }

    void Update()
    {
        if(Application.isPlaying)
        {
            // The timer only advances while this holds, so paused or idle time does not count
            // toward waitTime.
            if (GameManager.instance != null && !GameManager.instance._gamePaused && GameManager.instance.shouldPlayerRun && GameManager.instance.gameActive && PlayerController.instance.enabled && !staticCurve)
            {
                //Update Curve
                UpdateCurve();

                //Change Curve
                timer += Time.deltaTime;
                if (timer >= waitTime)
                {
                    waitTime = Random.Range(minWaitTime, maxWaitTime);
                    timer = 0;
                    ChangeCurve();
                }

            }
        }
        else
        {
            SetCurve();
        }
        
    }

    #endregion

    #region Private Functions

    //Changes the Curve
    void ChangeCurve()
    {
        switch (activeCurve)
        {
            case CurveTypes.RightTop:
                activeCurve = CurveTypes.RightBottom;
                break;
            case CurveTypes.LeftTop:
                activeCurve = CurveTypes.LeftBottom;
                break;
            case CurveTypes.RightBottom:
                // Adds -1 or +1 to the enum value, so the result depends on CurveTypes ordering
                // and must still index a valid curveConfigs entry.
                activeCurve += right.collection[ShuffleData.GetNextShuffledElement(right)];
                break;
            case CurveTypes.LeftBottom:
                activeCurve += left.collection[ShuffleData.GetNextShuffledElement(left)];
                break;
        }
    }

    #region Update Functions

    //Updates the curve activeCurve.nearCurve
    void UpdateCurve()
    {
        // Each frame moves deltaTime * curveSpeed / 200 of the remaining gap: at 60 fps and
        // curveSpeed 10 that is about 0.00083, so the shift is gradual.
        nearCurve.x = Mathf.Lerp(nearCurve.x, GetActiveCurve().nearCurve.x, Time.deltaTime * curveSpeed / SPEED_FACTOR);
        nearCurve.y = Mathf.Lerp(nearCurve.y, GetActiveCurve().nearCurve.y, Time.deltaTime * curveSpeed / SPEED_FACTOR);
        farCurve = GetActiveCurve().farCurve;

        //Update on Shader
        Shader.SetGlobalVector(nearCurveID, nearCurve);
        Shader.SetGlobalVector(farCurveID, farCurve);
    }

    #endregion

    #region Get Functions

    CurveConfig GetActiveCurve()
    {
        return (!staticCurve)?curveConfigs[(int)activeCurve]:staticCurveConfig;
    }

    #endregion

    #region Set Functions

    void SetCurve()
    {
        Shader.SetGlobalVector(nearCurveID, GetActiveCurve().nearCurve);
        Shader.SetGlobalVector(farCurveID, GetActiveCurve().farCurve);
    }

    #endregion

    #endregion
}
