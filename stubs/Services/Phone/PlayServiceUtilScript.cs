// Stand-in for the phone's game services (leaderboards): prints the submit.
using UnityEngine;

public static class PlayServiceUtilScript {
	public static void submitScore(int score, string leaderboard) {
		Debug.Log("leaderboard " + leaderboard + ": submit " + score);
	}
}
