/*
 * In online games, counts seconds after enable, beeps during the last four, then simulates a click
 * on the button named like this object. For example, with waitSeconds 10 it beeps at about 7 to 10
 * s and clicks at about 11 s.
 */
using UnityEngine;

public class WaitAndAutoClickScript : MonoBehaviour {
	public int waitSeconds;
	int countedSeconds;
	public float volumeScale = 0.9f;

	void OnEnable () {
		if (!GameManager.instance.isOnline) {
			return;	// autoclick is for online only
		}
		CancelInvoke();
		countedSeconds = 0;
		Invoke ("autoClick", 1);
	}
	
	void OnDisable () {
		CancelInvoke ();
		countedSeconds = 0;
	}

	void autoClick () {
		if(!gameObject.activeInHierarchy){
			CancelInvoke ();
			countedSeconds = 0;
			return;
		}

		if(countedSeconds >= waitSeconds - 4){
			if(countedSeconds >= waitSeconds){
				InputManager.simulatedClickButton = name;
			}else{
				SoundEffects.playSound(SoundEffects.instance.showPawnInOrder, volumeScale);
				Invoke ("autoClick", 1);
			}
		}else{
			Invoke ("autoClick", 1);
		}
		countedSeconds ++;
	}
}
