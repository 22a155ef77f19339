// Stand-in for the dice asset's DiceController: makes dice from a template and throws them,
// playing the physics engine's part (the landing face is picked at random).
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DiceController : MonoBehaviour {
	// Inactive die with six face children named "Side1".."Side6".
	public GameObject diceTemplate;
	// The table's collider, tagged "Dice Table".
	public Collider table;
	public float tumbleTime = 1.5f;

	static readonly Color[] colours = { Color.white, Color.red, Color.green, Color.blue, Color.yellow, Color.black };

	List<GameObject> dice = new List<GameObject>();
	int throwNr;

	public void Reset() {
		throwNr++;
		foreach (GameObject die in dice) {
			Destroy(die);
		}
		dice.Clear();
	}

	public void AddDice(int type, int colour, int count) {
		for (int i = 0; i < count; i++) {
			GameObject die = (GameObject)Instantiate(diceTemplate);
			die.name = "Dice" + dice.Count;
			MeshRenderer meshRenderer = die.GetComponent<MeshRenderer>();
			if (meshRenderer != null && meshRenderer.material != null) {
				// Each die gets its own material, as Unity's renderer.material would give it.
				meshRenderer.material = new Material(meshRenderer.material);
				meshRenderer.material.color = colours[Mathf.Abs(colour) % colours.Length];
			}
			die.SetActive(true);
			dice.Add(die);
		}
	}

	public void Roll() {
		throwNr++;
		foreach (GameObject die in dice) {
			die.GetComponent<Dice>().roll = 0;
		}
		StartCoroutine(land(throwNr));
	}

	IEnumerator land(int nr) {
		yield return new WaitForSeconds(tumbleTime);
		if (nr != throwNr) {
			yield break;
		}
		int total = 0;
		foreach (GameObject die in dice) {
			Transform face = die.transform.Find("Side" + Random.Range(1, 7));
			if (face != null) {
				face.gameObject.SendMessage("OnTriggerEnter", table);
			}
			die.SendMessage("OnCollisionEnter", new Collision(new Vector3(0, Random.Range(0f, 6f), 0), table));
			int roll = die.GetComponent<Dice>().roll;
			if (roll == 0) {
				Debug.LogWarning("dice: " + die.name + " has no face on the table");
				yield break;
			}
			total += roll;
		}
		Debug.Log("dice rolled " + total);
		if (dice.Count >= 2) {
			gameObject.SendMessage("RollCompleteMessageFromRealDices", new Vector2(dice[0].GetComponent<Dice>().roll, dice[1].GetComponent<Dice>().roll));
		}
		gameObject.SendMessage("RollComplete", total);
	}
}
