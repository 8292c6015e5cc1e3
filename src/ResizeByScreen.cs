/*
 * Sizes a UI element to a fraction of the screen, in UIRoot units and minus padding, when it is
 * enabled. A UIWidget without a UIPanel gets its width and height set. A UIPanel with clipping
 * gets its clip range set. Any other object gets its localScale set, x for width and z for height.
 * The UIRoot is found once and cached in a static field shared by all instances.
 */
using UnityEngine;

[ExecuteInEditMode()]
public class ResizeByScreen : MonoBehaviour {

	public bool scaleWidth;
	public int widthPadding;
	public bool scaleHeight;
	public int heightPadding;
	public bool zOne;
	
	public float percentWidth = 1f;
	public float percentHeight = 1f;

	public bool setHeightToWidth;
	
	public bool yIsZ;
	
	float scaleFactor;
	
	UIWidget widget;
	UIPanel panel;
	
	/// <summary>
	/// Shared by all instances. Unity's null check treats a destroyed root as null, so a new root
	/// is looked up after a scene change.
	/// </summary>
	static UIRoot uiRoot;
	
	void OnEnable () {
		widget = GetComponent <UIWidget>();
		panel = GetComponent <UIPanel>();
		if (widget != null) {
			// Widgets are reset to unit scale so that their size comes only from width and height.
			transform.localScale = Vector3.one;
		}
		if (uiRoot == null) {
			uiRoot = FindObjectOfType(typeof(UIRoot)) as UIRoot;
		}
		if (widget != null && panel == null) {
			CheckSizeWidget();
		} else if (panel != null) {
			CheckSizePanel();
		} else {
			CheckSize();
		}
	}

	void CheckSize () {
		// Example: activeHeight 720 on a 1440-pixel-tall screen gives 0.5. With percentWidth 1, a
		// 2560-pixel width and widthPadding 40, the width is 1280 - 40 = 1240.
		scaleFactor = uiRoot.activeHeight / (float)Screen.height;
		if (scaleWidth) {
			// The width branch returns early, but ResizeMe sets both axes anyway.
			if (transform.localScale.x != Screen.width * scaleFactor * percentWidth - widthPadding) {
				ResizeMe();
				return;
			}
		}
		if (scaleHeight) {
			if (transform.localScale.z != Screen.height * scaleFactor * percentHeight - heightPadding) {
				ResizeMe();
			}
		}
	}
	
	void ResizeMe () {
		Vector3 v = transform.localScale;
		if (scaleWidth) {
			v.x = Screen.width * scaleFactor * percentWidth - widthPadding;
		}
		if (scaleHeight) {
			// The height goes into z and can be copied to y; zOne then forces z back to 1 after
			// the copy, so this order keeps y at the computed height.
			v.z = Screen.height * scaleFactor * percentHeight - heightPadding;
			if (yIsZ) {
				v.y = v.z;
			}
			if (zOne) {
				v.z = 1;
			}
		} else if (setHeightToWidth) {
			v.z = Screen.width * scaleFactor * percentWidth - widthPadding;
			if (yIsZ) {
				v.y = v.z;
			}
			if (zOne) {
				v.z = 1;
			}
		}
		transform.localScale = v;
	}

	void CheckSizeWidget () {
		scaleFactor = uiRoot.activeHeight / (float)Screen.height;
		if (scaleWidth) {
			if (widget.width != Screen.width * scaleFactor * percentWidth - widthPadding) {
				ResizeMeWidget();
			}
		}
		if (scaleHeight) {
			if (widget.height != Screen.height * scaleFactor * percentHeight - heightPadding) {
				ResizeMeWidget();
			}
		}
	}
	
	void ResizeMeWidget () {
		if (scaleWidth) {
			// The cast truncates, so 1240.7 becomes 1240, while CheckSizeWidget compares against
			// the untruncated value.
			widget.width = (int)(Screen.width  * scaleFactor * percentWidth - widthPadding);
		}
		if (scaleHeight) {
			widget.height = (int)(Screen.height * scaleFactor * percentHeight - heightPadding);
		}
	}
	
	void CheckSizePanel () {
		scaleFactor = uiRoot.activeHeight / (float)Screen.height;
		
		
		// Panels without clipping are left as they are. The z and w of the clip range hold its
		// width and height.
		if (panel.clipping != UIDrawCall.Clipping.None) {
			Vector4 clipRange = panel.clipRange;
			if (scaleWidth) {
				clipRange.z = Screen.width * scaleFactor *percentWidth - widthPadding;
			}
			if (scaleHeight) {
				clipRange.w = Screen.height * scaleFactor *percentHeight - heightPadding;
			}
			panel.clipRange = clipRange;
		}
	}
}
