using UnityEngine;

public class PlayerUIMessageScript : MonoBehaviour {
	TextMesh textMesh;
	// Use this for initialization
	void Start () {
		textMesh = GetComponent<TextMesh> ();
		gameObject.SetActive (false);
	}
	
	// Update is called once per frame
	void Update () {
	}

	/// <summary>
	/// Each call replaces the pending hide, so the newest message shows for its full time.
	/// </summary>
	public void show(string message){
		gameObject.SetActive (true);
		textMesh.text = message;
		CancelInvoke ("hide");
		Invoke ("hide", 2);
	}

	public void show(string message, float showingTime){
		gameObject.SetActive (true);
		textMesh.text = message;
		CancelInvoke ("hide");
		Invoke ("hide", showingTime);
	}

	public void show(string message, Color color){
		gameObject.SetActive (true);
		textMesh.text = message;
		textMesh.color = color;
		CancelInvoke ("hide");
		Invoke ("hide", 2);
	}

	public void hide(){
		gameObject.SetActive (false);
	}
}
