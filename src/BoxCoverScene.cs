/*
 * Hides the box cover scene once on Awake and disables this component, sending OnTrackingLost
 * first if the tracker reports tracking.
 */
using UnityEngine;

public class BoxCoverScene : MonoBehaviour {
    public MapPieceTrackableEventHandler mTrackerScript;
    public GameObject mScene;

    bool isUnlocked;

    void Awake()
    {
        // Set true unconditionally, so TrStatus always runs in Awake.
        isUnlocked = true;
        mTrackerScript = GetComponent<MapPieceTrackableEventHandler>();
        if (isUnlocked)
        {
            TrStatus();
        }
    }

    void TrStatus()
    {
        if (mTrackerScript.isTracking)
        {
            SendMessage("OnTrackingLost");
        }
            mScene.SetActive(false);
            // Because Awake disables the component, Update only runs if something enables it
            // again.
            enabled = false;
    }

    void Update()
    {
        TrStatus();
    }
}
