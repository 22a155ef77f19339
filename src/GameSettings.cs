/// <summary>
/// Points for a finished game, indexed [number of players][finishing place, 0 for first].
/// </summary>
public static class GameSettings {
	public static int[][] soloPoints = new int[][] {
		new int[] { },
		new int[] { },
		new int[] { 3, -2 },
		new int[] { 5, 1, -2 },
		new int[] { 7, 3, -1, -3 }
	};

	public static int[][] onlinePoints = new int[][] {
		new int[] { },
		new int[] { },
		new int[] { 10, -5 },
		new int[] { 14, 2, -6 },
		new int[] { 20, 6, -4, -8 }
	};
}
