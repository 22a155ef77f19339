/*
 * On enable, deactivates this object when its flag matches the current mode, online or solo.
 */
using UnityEngine;

public class GameTypeGameObjectHider : MonoBehaviour {
	public bool dontShowInOnlineMode;
	public bool dontShowInSoloMode;

	void OnEnable () {
		if (dontShowInOnlineMode && GameManager.instance.isOnline) {
			this.gameObject.SetActive (false);
		}
		if (dontShowInSoloMode && !GameManager.instance.isOnline) {
			this.gameObject.SetActive (false);
		}
	}
}
