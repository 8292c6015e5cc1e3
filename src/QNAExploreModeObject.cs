using UnityEngine;
using System.Collections.Generic;

public class QNAExploreModeObject : MonoBehaviour {

	public MainController.MapModeVersions showDuring;
	
	public static List<QNAExploreModeObject> objects;
	
	public static void CheckAll () {
		if (objects != null) {
			// Objects destroyed with an earlier scene are dropped first.
			objects.RemoveAll(o => o == null);
			// Shows each registered object only while its showDuring matches the current map mode.
			objects.ForEach(o => o.gameObject.SetActive(o.showDuring == MainController.instance.MapMode));
		}
	}
	
	void Start () {
		// The list is static, so it outlives a scene; CheckAll drops the destroyed objects.
		if (objects == null) objects = new List<QNAExploreModeObject>();
		objects.Add(this);
		if (showDuring != MainController.instance.MapMode) {
			gameObject.SetActive(false);
		}
	}
}
