/*
 * Arranges this object's child transforms along a circle or helix when makeCircle is ticked, in
 * the editor as well as in play. Children are sorted by name, and each one gets a fraction n =
 * i/count that sets its angle, its height and an optional sphere-like radius. A second pass then
 * turns each child according to mPoint.
 */
using UnityEngine;
using System.Collections.Generic;

[ExecuteInEditMode]
public class MakeCircle : MonoBehaviour {
	public float girth = 5;
	public float height = 5;
	public float loops = 1;
	public bool spherize = false;
	public PointStyle mPoint = PointStyle.None;
	public bool makeCircle = false;

	void Start () {
	
	}
	
	void Update () {
		// makeCircle works as a one-shot button: it is cleared after one layout, so the children
		// are not placed again on every frame.
		if (makeCircle) {
			DOMATH ();
			makeCircle = false;
		}
	}

	private void DOMATH(){
		if (transform.childCount == 0) {
			Debug.LogWarning ("No Childrens :(");
			return;
		} 
		if (transform.childCount == 1) {
			Debug.LogWarning ("One Childrens. :(");
			return;
		}

		List<Transform> list = new List<Transform> ();
		for (var i = 0; i < transform.childCount; i++) {
			list.Add (transform.GetChild (i));
		}
		list.Sort (delegate(Transform x, Transform y){
			return x.name.CompareTo (y.name);
		});
		for (int i = 0; i < list.Count; i++) {
			// n never reaches 1. With 4 children n is 0, 0.25, 0.5 and 0.75, so with girth 5,
			// height 5, loops 1 and no spherize, child 1 lands at x 5, z 0, y -1.25.
			float n = (float)i / (float)list.Count;
			float s = spherize ? Mathf.Sin (Mathf.PI * n) : 1.0f;
			Debug.Log (s);
			float x = s * girth * Mathf.Sin (2 * Mathf.PI * n * loops);
			float z = s * girth * Mathf.Cos (2 * Mathf.PI * n * loops);
			float y = height * (n - 0.5f);
			list [i].localPosition = new Vector3 (x, y, z);
		}
		for (int i = 0; i < list.Count; i++) {
			switch (mPoint) {
			case PointStyle.Center:
				list [i].LookAt (transform);
				break;
			case PointStyle.Out:
				list [i].rotation = Quaternion.LookRotation (list [i].position - transform.position);
				break;
			case PointStyle.Previous:
				int index = i - 1;
				if (index < 0) {
					index = list.Count - 1;
				}
				list [i].LookAt (list [index]);
				break;
			case PointStyle.None:
			default:
				break;
			}
		}
	}

	public enum PointStyle{
		None,
		Center,
		Previous,
		Out
	}
}
