/*
 * Each frame, including in the editor, sizes a clipped panel's clip width or height to a fraction
 * of the screen in UI units, minus an offset.
 */
using UnityEngine;

[RequireComponent(typeof(UIPanel))]
[ExecuteInEditMode]
public class UIPanelClipByScreen : MonoBehaviour {

	UIPanel mPanel;

	public bool useXScale = false;
	public float xOffset = 0.0f;
	public float xPerc;
	
	public bool useYScale = false;
	public float yOffset = 0.0f;
	public float yPerc;
	// Use this for initialization
	void OnEnable ()
	{
		mPanel = GetComponent<UIPanel>();
	}

	void Update()
	{

		xPerc = Mathf.Clamp01(xPerc);
		yPerc = Mathf.Clamp01(yPerc);

		if(mPanel.clipping == UIDrawCall.Clipping.None)
			return;

		// Converts screen pixels to UI units: an activeHeight of 720 on a 1920x1080 screen gives
		// 0.667, so xPerc 0.5 with xOffset 40 sets the width to 1280 * 0.5 - 40 = 600.
		float pixelRatio = FindObjectOfType<UIRoot>().activeHeight / (float)Screen.height;
		
		
		Vector4 cRange = mPanel.clipRange;
		
		if(useXScale)
		{
			cRange.z = (Screen.width * pixelRatio) *xPerc - xOffset;
		}
		if(useYScale)
		{
			cRange.w = (Screen.height * pixelRatio) *yPerc - yOffset;
			
		}
		mPanel.clipRange = cRange;
	}

}
