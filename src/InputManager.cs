using UnityEngine;

/// <summary>
/// Stores the name of the object tapped this frame. The scene creates it first so its Update runs
/// before every script that reads clickedButton. A tap presses the mouse and a touch together, so
/// only the mouse press is read.
/// </summary>
public class InputManager : MonoBehaviour {
	public static string clickedButton;
	public static string simulatedClickButton;

	void Update () {
		clickedButton = null;
		if (simulatedClickButton != null) {
			clickedButton = simulatedClickButton;
			simulatedClickButton = null;
			return;
		}
		if (Input.GetMouseButtonDown (0) && Camera.main != null) {
			Ray ray = Camera.main.ScreenPointToRay (Input.mousePosition);
			RaycastHit hit;
			if (Physics.Raycast (ray, out hit)) {
				clickedButton = hit.collider.gameObject.name;
			}
		}
	}
}
