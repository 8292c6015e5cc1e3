/*
 * Reacts to Vuforia tracking of this target. When the target is found it notifies MainController
 * and, on authorized or exempt devices, shows a one-time VR-unlock screen. When it is lost it
 * snaps the object back to its starting pose and notifies MainController. Start records that pose
 * before forcing an initial lost state, and forceOn and forceOff let the inspector trigger either
 * path once.
 */
using UnityEngine;

/// <summary>
/// A custom handler that implements the ITrackableEventHandler interface.
/// </summary>
public class MapPieceTrackableEventHandler : MonoBehaviour,
                                       Vuforia.ITrackableEventHandler
{
    #region PRIVATE_MEMBER_VARIABLES
 
    private Vuforia.TrackableBehaviour mTrackableBehaviour;

	public bool forceOn = false;
	public bool forceOff = false;
	public bool isTracking = false;
	public Vector3 startPosition;
	public Quaternion startRotation;

	public GameObject authCheck;
	public GameObject vrUnlockedScreen;
    #endregion // PRIVATE_MEMBER_VARIABLES
    #region UNTIY_MONOBEHAVIOUR_METHODS
    
    void Start()
    {
		startPosition = transform.position;
		startRotation = transform.rotation;

        mTrackableBehaviour = GetComponent<Vuforia.TrackableBehaviour>();
        if (mTrackableBehaviour)
        {
            mTrackableBehaviour.RegisterTrackableEventHandler(this);
        }
		// Every target starts in the lost state, so its pose is reset and MainController hears
		// about it before any tracking event arrives.
		OnTrackingLost ();
    }
	void Update () {
		if (forceOn) {
			OnTrackingFound ();
			forceOn = false;
		}
		if (forceOff) {
			OnTrackingLost ();
			forceOff = false;
		}
	}
    #endregion // UNTIY_MONOBEHAVIOUR_METHODS

    #region PUBLIC_METHODS

    /// <summary>
    /// Implementation of the ITrackableEventHandler function called when the
    /// tracking state changes.
    /// </summary>
    public void OnTrackableStateChanged(
                                    Vuforia.TrackableBehaviour.Status previousStatus,
                                    Vuforia.TrackableBehaviour.Status newStatus)
    {
        // Any status other than DETECTED or TRACKED is handled as lost.
        if (newStatus == Vuforia.TrackableBehaviour.Status.DETECTED ||
            newStatus == Vuforia.TrackableBehaviour.Status.TRACKED)
        {
            OnTrackingFound();
        }
        else
        {
            OnTrackingLost();
        }
    }

    #endregion // PUBLIC_METHODS

    #region PRIVATE_METHODS


    private void OnTrackingFound()
	{
		isTracking = true;
		MainController.TrackerFound (gameObject);
		bool authDevice = (PlayerPrefs.GetInt ("isAuthorizedDevice") != 0);
		// GetInt returns 0 for a missing key, so a device that never set isAuthorizedDevice counts
		// as unauthorized. In that case authCheck is shown and the VR unlock below is skipped.
		if(!authDevice && !DorviviaAppServices.IsExempt)
		{
			if(authCheck){
				authCheck.SetActive(true);
			}
			return;
		}
		bool vrUnlocked = (PlayerPrefs.GetInt ("isVRUnlocked") != 0);
		// The flag is saved only when a screen is assigned, so the unlock screen shows once per
		// device. With no screen assigned, the flag stays unset.
		if(!vrUnlocked && vrUnlockedScreen != null){
			PlayerPrefs.SetInt("isVRUnlocked",1);
			PlayerPrefs.Save ();
			vrUnlockedScreen.SetActive(true);
		}
    }


    private void OnTrackingLost()
	{
		transform.position = startPosition;
		transform.rotation = startRotation;
		isTracking = false;
		MainController.TrackerLost (gameObject);
    }

    #endregion // PRIVATE_METHODS
}
