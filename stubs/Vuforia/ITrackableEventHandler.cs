// Stand-in for Vuforia's ITrackableEventHandler (AR camera library).
namespace Vuforia
{
	public interface ITrackableEventHandler
	{
		void OnTrackableStateChanged(TrackableBehaviour.Status previousStatus, TrackableBehaviour.Status newStatus);
	}
}
