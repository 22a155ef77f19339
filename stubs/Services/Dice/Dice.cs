// Stand-in for the dice asset's Dice component: holds the face that landed.
using UnityEngine;

public class Dice : MonoBehaviour {
	// 0 until a face has landed on the table.
	public int roll;
}
