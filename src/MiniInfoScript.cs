/*
 * Shows a short translated message that fades in, holds, then fades out, driven by repeating
 * invokes that step the text alpha.
 */
using UnityEngine;

public class MiniInfoScript : MonoBehaviour {
	TextMesh textMesh;
	float showTime = 0.0f;
	public float stepChangeValue = 0.05f;
	public float stepDeltaTime = 0.05f;
	public float defautShowTime = 1.0f;
	public static Color GREEN = new Color (0, 0.7f, 0.1f);
	public static Color RED = new Color (0.95f, 0.09f, 0);
	public static Color WHITE = new Color (1, 1, 1);
	// Use this for initialization
	void Start () {
		textMesh = GetComponent<TextMesh> ();
	}

	public void showInfo(string text){
		showInfo(text, WHITE);
	}

	public void showInfo(string text, Color color){
		showInfo(text, color, defautShowTime);
	}

	public void showInfo(string text, float time){
		showInfo(text, WHITE, time);
	}

	public void showInfo(string text, Color color, float time){
		// Cancelling every pending invoke first lets a new message interrupt any fade already
		// running.
		CancelInvoke ();
		changeAlpha (0.0f);
		// Before Start has cached the TextMesh, the message is dropped.
		if (textMesh == null) {
			return;
		}
		text = TranslatorUtil.translate (text);
		textMesh.text = text;
		textMesh.color = new Color (color.r, color.g, color.b, 0.0f);
		showTime = time;
		// With the defaults, alpha rises 0.05 every 0.05 s, so the fade-in takes about 1 s.
		// decreaseAlpha then starts after showTime and fades out at the same rate.
		InvokeRepeating ("increaseAlpha", 0, stepDeltaTime);
	}

	void increaseAlpha(){
		changeAlpha (textMesh.color.a + stepChangeValue);
		if (textMesh.color.a >= 1 && IsInvoking ("increaseAlpha")) {
			CancelInvoke ("increaseAlpha");
			InvokeRepeating ("decreaseAlpha", showTime, stepDeltaTime);
		}
	}

	void decreaseAlpha(){
		changeAlpha (textMesh.color.a - stepChangeValue);
		if (textMesh.color.a <= 0 && IsInvoking ("decreaseAlpha")) {
			CancelInvoke ("decreaseAlpha");
		}
	}

	void changeAlpha(float newValue){
		if (textMesh == null) {
			return;
		}
		Color previous = textMesh.color;
		previous.a = newValue;
		textMesh.color = previous;
	}
}
