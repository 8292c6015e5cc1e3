using UnityEngine;
using Vuforia;

/// <summary>
/// Sits on the placemat's trackable: usingPlacemat is true while the placemat is tracked.
/// </summary>
public class PlacematTrackerBehaviour : MonoBehaviour, ITrackableEventHandler
{
	public static bool usingPlacemat;

	void Start()
	{
		// Starts untracked, as the map pieces do.
		usingPlacemat = false;
		TrackableBehaviour trackable = GetComponent<TrackableBehaviour>();
		if (trackable)
			trackable.RegisterTrackableEventHandler(this);
	}

	public void OnTrackableStateChanged(TrackableBehaviour.Status previousStatus, TrackableBehaviour.Status newStatus)
	{
		usingPlacemat = newStatus == TrackableBehaviour.Status.DETECTED || newStatus == TrackableBehaviour.Status.TRACKED;
	}
}
