/*
 * On a ShareButton click, hides the button and, 0.1 s later, shares a screenshot with sharingText
 * through NativeFunctions. The button shows again 1.8 s after that.
 */
using UnityEngine;

public class ShareButtonScript : MonoBehaviour {
	
	public string sharingText;

	void Update () {

		if(InputManager.clickedButton != "ShareButton"){
			return;
		}		

		SoundEffects.playSound(SoundEffects.instance.screenshotSound);
		gameObject.SetActive(false);
		Invoke ("doScreenshotAndShare", 0.1f);
	}

	void doScreenshotAndShare(){

		NativeFunctions.shareImageToFacebook(
			"Monopolist Businessman",
			sharingText,
			NativeFunctions.getScreenshot()
		);
		Invoke ("showBack", 1.8f);
	}

	void showBack(){
		gameObject.SetActive(true);
	}
}
