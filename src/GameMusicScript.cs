/*
 * Every 29 frames, enables this object's AudioSource while TimerUtil reports the game paused, and
 * disables it otherwise.
 */
using UnityEngine;

public class GameMusicScript : MonoBehaviour {
	AudioSource audioSource;
	int counter = 1;

	void Update () {
		counter ++;
		if (counter % 30 == 0) {
			audioSwitcher();
			counter = 1;
		}
	}

	void audioSwitcher(){
		if (audioSource == null) {
			audioSource = GetComponent<AudioSource>();
		}
		if (TimerUtil.paused) {
			audioSource.enabled = true;
		} else {
			audioSource.enabled = false;
		}
	}
}
