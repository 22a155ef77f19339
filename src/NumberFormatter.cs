using UnityEngine;

public static class NumberFormatter {
	/// <summary>
	/// Rounds to the nearest 10.
	/// </summary>
	public static int roundMoney (float money) {
		return Mathf.RoundToInt (money / 10f) * 10;
	}
}
