/*
 * On enable, sets this label's line width to the screen width minus offset.
 */
using UnityEngine;

public class LineWidthByScreen : MonoBehaviour {

	public int offset = 40;

	void OnEnable () {
		this.GetComponent<UILabel>().lineWidth = Screen.width - offset;
	}
}
