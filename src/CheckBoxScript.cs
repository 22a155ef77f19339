using UnityEngine;

/// <summary>
/// A tap on this object toggles the value; valueText shows "ON" or "OFF".
/// </summary>
public class CheckBoxScript : MonoBehaviour {
	public bool defaultValue;
	public TextMesh valueText;

	bool value;

	public void setup () {
		value = defaultValue;
		show ();
	}

	void Update () {
		if (InputManager.clickedButton == name) {
			InputManager.clickedButton = null;
			SoundEffects.playSound (SoundEffects.instance.switchClick);
			value = !value;
			show ();
		}
	}

	void show () {
		valueText.text = value ? "ON" : "OFF";
	}

	public bool getValue () {
		return value;
	}
}
