// Stand-in for Prime31's EtceteraAndroid (Android plug-in): the in-app web view records the page
// it would open, which the host shows.
using UnityEngine;

namespace Prime31
{
	public static class EtceteraAndroid
	{
		public static string lastUrl;

		static EtceteraAndroid() { Engine.resetting += () => lastUrl = null; }

		public static void showCustomWebView(string url, bool disableTitle, bool disableBackButton) { lastUrl = url; }
	}
}
