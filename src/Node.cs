/*
 * Scales this node up as the pointer comes near, measuring distance on the horizontal plane only.
 * When it is a cave node, it forwards clicks to cave mode after waiting one frame.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Node : MonoBehaviour {
	Vector3 originalScale;
	[HideInInspector]
	public float mDistanceFromNodePointer;
	public float mRat;
	public NodeData mNodeData;
	public bool isCaveNode = false;
	public int forceStart = 0;
	public Node prevNode = null;
	public Node nextNode = null;

	// Use this for initialization
	void Start () {
		originalScale = transform.localScale;
	}
	
	// Update is called once per frame
	void Update () {
		UpdateScale();
	}
	void OnClick(){
		StartCoroutine (WaitFrameOnClick());
	}
	IEnumerator WaitFrameOnClick(){
		yield return null;
		if(isCaveNode){
			CaveMode.SelectNode(this);
		}
	}
	void UpdateScale(){
		Vector3 pointer = NodeController.NodePointer;
		pointer.y = 0;
		Vector3 me = transform.position;
		me.y = 0;

		float range = Vector3.Distance (pointer, me);
		this.mDistanceFromNodePointer = range;

		if (range > NodeController.MaxRange) {
			transform.localScale = originalScale;
			// mRat holds the eased ratio inside the band. It is -1 beyond MaxRange and -2 inside
			// MinMaxRange.
			mRat = -1;
			return;
		}
		if (range < NodeController.MinMaxRange) {
				transform.localScale = originalScale*NodeController.MaxScale;
				mRat = -2;
				return;
		}
		float rangeSize = NodeController.MaxRange - NodeController.MinMaxRange;
		float rat = (range - NodeController.MinMaxRange) / rangeSize;
		rat *= rat;
		this.mRat = rat;
		if (rat < 0 || rat > 1) {
			Debug.LogWarning("Invalid Ratio: "+rat);
		}
		// The factor MaxScale*(1-rat)+rat runs from MaxScale at rat 0 down to 1 at rat 1. With
		// MinMaxRange 1, MaxRange 5, MaxScale 3 and range 3, rat is 0.25 and the factor is 2.5.
		Vector3 tempScale = originalScale * (NodeController.MaxScale - ((rat) * (NodeController.MaxScale)) + rat);
		transform.localScale = tempScale;
	}
}
