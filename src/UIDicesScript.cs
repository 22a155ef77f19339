/*
 * Spins the on-screen dice while a result is pending, then after a delay sets their faces to the
 * result. It hands the roll to PawnController.RollComplete and hides the dice 2 s later.
 */
using UnityEngine;
using System.Collections;

public class UIDicesScript : MonoBehaviour {
	public Transform[] dices;
	public Vector3[] rotations;

	Vector2 diceResult = Vector2.zero;
	
	void FixedUpdate () {
		if(diceResult == Vector2.zero){
			return;
		}
		foreach (Transform dice in dices) {
			dice.RotateAround(dice.position, Vector3.up, Time.fixedDeltaTime * 800);
			dice.RotateAround(dice.position, Vector3.right, Time.fixedDeltaTime * 1400);
			dice.RotateAround(dice.position, Vector3.forward, Time.fixedDeltaTime * 300);
		}
	}

	public void roll(int rollerId, Vector2 diceResult){
		setDicesActive(true);
		this.diceResult = diceResult;
		StartCoroutine(finish(rollerId));
	}

	IEnumerator finish(int rollerId){
		// Human or disconnected rollers get 0.8 s of spin; other players get 0.5 s.
		if(rollerId == PawnController.humanId || !PawnController.getPlayer(rollerId).getModel().isConnected){
			yield return new WaitForSeconds(0.8f);
		}else{
			yield return new WaitForSeconds(0.5f);
		}
		if(Mathf.RoundToInt(diceResult.x) > 0  &&  Mathf.RoundToInt(diceResult.y) > 0){
			// rotations is indexed directly by face value, so a face of 6 needs at least 7
			// entries.
			dices[0].rotation = Quaternion.Euler(rotations[Mathf.RoundToInt(diceResult.x)]);
			dices[1].rotation = Quaternion.Euler(rotations[Mathf.RoundToInt(diceResult.y)]);
			PawnController.instance.StartCoroutine(PawnController.instance.RollComplete(rollerId, new Vector2(Mathf.RoundToInt(diceResult.x),Mathf.RoundToInt(diceResult.y))));
		}
		// Zeroing the result stops the spin in FixedUpdate. A result with a face of 0 or less
		// skips RollComplete.
		diceResult = Vector2.zero;
		Invoke ("hide", 2);
	}

	void hide () {
		setDicesActive (false);
	}

	void setDicesActive(bool state){
		CancelInvoke ();
		foreach (Transform dice in dices) {
			dice.gameObject.SetActive(state);
		}
	}
}
