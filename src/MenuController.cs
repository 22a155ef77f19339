using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Base of the scene menu hubs: keeps the scene's instance, defers a scene load by one frame and
/// routes the back key.
/// </summary>
public abstract class MenuController<T> : MonoBehaviour where T : MenuController<T> {
	public static T instance;

	public bool isLoadingScene;
	string sceneToLoad;

	protected void Awake () {
		instance = (T)this;
	}

	public void loadScene (string name) {
		sceneToLoad = name;
		isLoadingScene = true;
	}

	protected void lateOpenScene () {
		SceneManager.LoadScene (sceneToLoad);
	}

	protected void backButtonHandler () {
		if (Input.GetKeyDown (KeyCode.Escape)) {
			backButtonPressed ();
		}
	}

	protected abstract void backButtonPressed ();
}
