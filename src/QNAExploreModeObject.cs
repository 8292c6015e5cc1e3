using UnityEngine;
using System.Collections.Generic;

public class QNAExploreModeObject : MonoBehaviour {

	public MainController.MapModeVersions showDuring;
	
	public static List<QNAExploreModeObject> objects;
	
	public static void CheckAll () {
		if (objects != null) {
			// Shows each registered object only while its showDuring matches the current map mode.
			objects.ForEach(o => o.gameObject.SetActive(o.showDuring == MainController.instance.MapMode));
		}
	}
	
	void Start () {
		// The list is static and never cleared, so destroyed objects from an earlier scene stay in
		// it.
		if (objects == null) objects = new List<QNAExploreModeObject>();
		objects.Add(this);
		if (showDuring != MainController.instance.MapMode) {
			gameObject.SetActive(false);
		}
	}
}
