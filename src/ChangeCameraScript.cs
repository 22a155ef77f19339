/*
 * Switches among the scene's cameras, lighting only the light paired by index with the active
 * camera, and saves the choice in PlayerPrefs. Each new touch on a land tile becomes a click on
 * that land, found by raycasting from the active camera.
 */
using UnityEngine;

public class ChangeCameraScript : MonoBehaviour {
	public int defaultCameraIndex = 0;
	public Camera[] cameras;
	public Light[] lights;
	int currentCameraIndex;

	void Start () {
		currentCameraIndex = PlayerPrefs.GetInt ("selected_camera", defaultCameraIndex);
		changeCamera ();
	}

	void Update () {
		switch (InputManager.clickedButton) {
			case "SwitchCameraButton":
				InputManager.clickedButton = null;
				currentCameraIndex ++;
				// Wraps around: with three cameras, index 2 steps to 3 and returns to 0.
				if(currentCameraIndex >= cameras.Length){
					currentCameraIndex = 0;
				}
				changeCamera();
				break;
		}
		if (Input.touchCount > 0) {
			for (int i=0; i<Input.touchCount; i++) {
				touchHold(Input.GetTouch(i).position, i);
			}
		}
	}

	void changeCamera(){
		// Enables camera i together with lights[i], so lights must hold at least as many entries
		// as cameras.
		for (int i = 0; i < cameras.Length; i++) {
			if(i == currentCameraIndex){
				cameras[i].enabled = true;
				lights[i].enabled = true;
			}else{
				cameras[i].enabled = false;
				lights[i].enabled = false;
			}
		}
		PlayerPrefs.SetInt ("selected_camera", currentCameraIndex);
	}

	public Camera getCurrentCamera(){
		return cameras [currentCameraIndex];
	}
	
	void touchHold(Vector3 position, int touchID){
		Ray ray=getCurrentCamera().ScreenPointToRay(position);
		RaycastHit hit;
		if(Physics.Raycast(ray, out hit))
		{
			try{
				bool hasTouched = false;
				if (Input.touchCount > 0 && Input.GetTouch(touchID).phase == TouchPhase.Began){
					hasTouched = true;
				}

				if(hit.collider.gameObject.tag != "LandBoardItem"){
					return;
				}

				// Tiles are identified by a numeric object name. A name that doesn't parse throws,
				// and the empty catch below drops the touch.
				int landIndex = int.Parse(hit.collider.gameObject.name);

				if(hasTouched){
					MenuController<GameMenuController>.instance.clickOnLandEvent(landIndex);
				}
			}catch(System.Exception){
			}
		}
	}
}
