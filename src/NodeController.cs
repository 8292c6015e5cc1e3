/*
 * Exposes the scaling settings and the pointer position through static properties. These read
 * whichever NodeController ran Start last, so one must be in the scene and started before Node
 * reads them.
 */
using UnityEngine;

public class NodeController : MonoBehaviour {
	public float maxRange;
	public float minMaxRange;
	public float maxScale;

	public static NodeController instance;
	public static float MaxRange {
		get {
			return instance.maxRange;
		}
	}
	public static float MinMaxRange {	
		get {
			return instance.minMaxRange;
		}
	}
	public static float MaxScale {	
		get {
			return instance.maxScale;
		}
	}
	public static Vector3 NodePointer{
		get {
			return MainController.pointerPosition;
		}
	}
	void Start () {
		instance = this;
	}
	
	// Update is called once per frame
	void Update () {
	}
}
