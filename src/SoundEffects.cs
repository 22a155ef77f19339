/*
 * Plays game sounds through one shared instance, which is the last SoundEffects to run Awake.
 * Short sounds go to the first AudioSource with PlayOneShot, so they can overlap. A looping sound
 * goes to the second AudioSource, which plays one clip at a time. Every static call quietly does
 * nothing while no instance exists.
 */
using UnityEngine;

public class SoundEffects : MonoBehaviour {
	public static SoundEffects instance;

	public AudioClip buttonClick;
	public AudioClip buttonClick2;
	public AudioClip buttonClickFail;
	public AudioClip switchClick;
	public AudioClip showPawnInOrder;
	public AudioClip setPlayerTurn;
	public AudioClip humanPlayerTurnNotifySound;
	public AudioClip chance;
	public AudioClip fly;
	public AudioClip police;
	public AudioClip sell;
	public AudioClip unmortgage;
	public AudioClip tradeOffer;
	public AudioClip tradeSuccess;
	public AudioClip message;
	public AudioClip bell;
	public AudioClip win;
	public AudioClip loose;
	public AudioClip screenshotSound;

	AudioSource soundSource;
	AudioSource loopSource;

	/// <summary>
	/// The first AudioSource plays one-shot sounds, the second the loop.
	/// </summary>
	void Awake () {
		instance = this;
		AudioSource[] sources = GetComponents<AudioSource> ();
		soundSource = sources[0];
		// This needs at least two AudioSources on the object before Awake, as
		// MenuScene.addSoundEffects adds them.
		loopSource = sources[1];
		loopSource.loop = true;
	}

	public static void playSound (AudioClip clip) {
		playSound (clip, 1f);
	}

	public static void playSound (AudioClip clip, float volume) {
		if (clip == null || instance == null) {
			return;
		}
		instance.soundSource.PlayOneShot (clip, volume);
	}

	public static void playLoop (AudioClip clip, float volume) {
		if (instance == null) {
			return;
		}
		// Stopping first replaces any running loop, so a null clip works as a stop that also
		// records the volume.
		instance.loopSource.Stop ();
		instance.loopSource.clip = clip;
		instance.loopSource.volume = volume;
		if (clip != null) {
			instance.loopSource.Play ();
		}
	}

	public static void stopLoop () {
		if (instance == null) {
			return;
		}
		instance.loopSource.Stop ();
	}
}
