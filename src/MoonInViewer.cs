/*
 * Keeps a static list of enabled instances, so IsMoonShown is true while at least one MoonInViewer
 * is enabled anywhere.
 */
using UnityEngine;
using System.Collections.Generic;

public class MoonInViewer : MonoBehaviour {
	static List<MoonInViewer> activeMoonViewers = null;

	public static bool IsMoonShown {
		get {
			return activeMoonViewers != null && activeMoonViewers.Count > 0;
		}
	}
	void OnEnable () {
		if (activeMoonViewers == null) {
			activeMoonViewers = new List<MoonInViewer> ();
		}
		activeMoonViewers.Add (this);
	}
	void OnDisable () {
		activeMoonViewers.Remove (this);
	}
}
