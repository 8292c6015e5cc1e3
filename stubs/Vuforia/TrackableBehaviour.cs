// Stand-in for Vuforia's TrackableBehaviour (AR camera library): a printed piece the camera can
// track. The host reports what the camera sees with SetStatus, which tells every registered
// handler.
using System.Collections.Generic;
using UnityEngine;

namespace Vuforia
{
	public class TrackableBehaviour : MonoBehaviour
	{
		public enum Status
		{
			UNKNOWN,
			UNDEFINED,
			NOT_FOUND,
			DETECTED,
			TRACKED,
			EXTENDED_TRACKED,
		}

		[System.NonSerialized]
		readonly List<ITrackableEventHandler> handlers = new List<ITrackableEventHandler>();

		public Status CurrentStatus { get; private set; }

		public void RegisterTrackableEventHandler(ITrackableEventHandler handler)
		{
			if (!handlers.Contains(handler)) handlers.Add(handler);
		}

		public void SetStatus(Status status)
		{
			Status previous = CurrentStatus;
			CurrentStatus = status;
			foreach (ITrackableEventHandler h in handlers.ToArray())
			{
				try { h.OnTrackableStateChanged(previous, status); }
				catch (System.Exception e) { Debug.LogException(e); }
			}
		}
	}
}
