// Stand-in for the phone's rate-the-app dialog: the rating is never done; showing prints a line.
using UnityEngine;

public static class RateUsUtil {
	public static bool isRatingDone() {
		return false;
	}

	public static void showDialog() {
		Debug.Log("rate-us dialog would show");
	}
}
