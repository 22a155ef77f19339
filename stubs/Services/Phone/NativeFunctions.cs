// Stand-in for the phone's native screenshot and sharing functions: the screenshot is the text on
// screen, and sharing prints what would be shared.
using UnityEngine;

public static class NativeFunctions {
	public static string getScreenshot() {
		return EngineHost.screen();
	}

	public static void shareImageToFacebook(string title, string text, string image) {
		Debug.Log("share to Facebook: " + title + " | " + text + "\n" + image);
	}
}
