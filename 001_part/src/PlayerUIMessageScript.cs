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
	/// Each call adds another pending hide, so an earlier timer can hide a newer message early.
	/// </summary>
	public void show(string message){
		gameObject.SetActive (true);
		textMesh.text = message;
		Invoke ("hide", 2);
	}

	public void show(string message, float showingTime){
		gameObject.SetActive (true);
		textMesh.text = message;
		Invoke ("hide", showingTime);
	}

	public void show(string message, Color color){
		gameObject.SetActive (true);
		textMesh.text = message;
		textMesh.color = color;
		Invoke ("hide", 2);
	}

	public void hide(){
		gameObject.SetActive (false);
	}
}
