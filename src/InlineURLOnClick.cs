/*
 * On click, opens url in an in-app Android web view through EtceteraAndroid.
 */
using UnityEngine;
using Prime31;

public class InlineURLOnClick : MonoBehaviour {

	public string url = "http://telranix.com";
	
	void OnClick() {
		EtceteraAndroid.showCustomWebView (url, false, false);
	}
}
