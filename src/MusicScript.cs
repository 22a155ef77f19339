using UnityEngine;

/// <summary>
/// Menu music that outlives scene loads. A copy made by loading the menu scene again removes
/// itself, so the first one keeps playing.
/// </summary>
public class MusicScript : MonoBehaviour {
	public static MusicScript instance;
	AudioSource audioSource;

	void Awake () {
		if (instance != null && instance != this) {
			Destroy (gameObject);
			return;
		}
		instance = this;
		DontDestroyOnLoad (gameObject);
		audioSource = GetComponent<AudioSource> ();
	}

	public void pause () {
		audioSource.Pause ();
	}

	public void resume () {
		if (!audioSource.isPlaying) {
			audioSource.Play ();
		}
	}
}
