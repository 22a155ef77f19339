/*
 * Counts down from maxTime in FixedUpdate each time the object is enabled and shows the time in
 * its TextMesh. Under 5 s it turns red and beeps once per whole second, and at zero it invokes
 * notifyMethod on notifyObject once.
 */
using UnityEngine;

public class TimerScript : MonoBehaviour {
	bool diable;
	public float remainingTime {
		get;
		internal set;
	}
	public float maxTime = 10.0f;

	public string notifyMethod;
	public MonoBehaviour notifyObject;

	private TextMesh textMesh;
	private Color timerDefaultColor;
	private int lastSecondValue;
	
	void Awake () {
		textMesh = GetComponent<TextMesh>();
		timerDefaultColor = textMesh.color;
	}

	void OnEnable () {
		restart();
	}

	void restart(){
		remainingTime = maxTime;
		diable = false;
		textMesh.color = timerDefaultColor;
	}
	
	void FixedUpdate () {
		if(diable){
			return;
		}

		if(remainingTime <= 0){
			remainingTime = 0;
			// Setting diable stops further ticks, so the notification fires once per enable.
			diable = true;
			notifyObject.Invoke (notifyMethod, 0);
		}else{
			remainingTime -= Time.fixedDeltaTime;
			if(remainingTime < 5){
				if(textMesh.color == timerDefaultColor){
					SoundEffects.playSound (SoundEffects.instance.showPawnInOrder);
					textMesh.color = Color.red;
					// Storing the floored seconds, for example 4 at 4.98 s, makes the next beep
					// wait until the value drops to 3.
					lastSecondValue = Mathf.FloorToInt(remainingTime);
				}else if(lastSecondValue != Mathf.FloorToInt(remainingTime)){
					SoundEffects.playSound (SoundEffects.instance.showPawnInOrder);
					lastSecondValue = Mathf.FloorToInt(remainingTime);
				}
			}
		}
		textMesh.text = TimerUtil.timeToString(remainingTime);
	}
}
