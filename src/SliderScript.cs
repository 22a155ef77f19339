using UnityEngine;

/// <summary>
/// A stepping value: each tap on this object moves it one step up, wrapping from maxValue back to
/// minValue. The value shows on valueText.
/// </summary>
public class SliderScript : MonoBehaviour {
	public int defaultValue;
	public int minValue;
	public int maxValue;
	public int step = 1;
	public TextMesh valueText;

	int value;

	public void setup () {
		value = defaultValue;
		show ();
	}

	void Update () {
		if (InputManager.clickedButton == name) {
			InputManager.clickedButton = null;
			SoundEffects.playSound (SoundEffects.instance.switchClick);
			value += step;
			if (value > maxValue) {
				value = minValue;
			}
			show ();
		}
	}

	void show () {
		valueText.text = value.ToString ();
	}

	public int getValue () {
		return value;
	}
}
