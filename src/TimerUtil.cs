using UnityEngine;

/// <summary>
/// Game-wide pause flag, set while a menu holds the game, and the timers' text format.
/// </summary>
public static class TimerUtil {
	public static bool paused;

	public static void pause () {
		paused = true;
	}

	public static void release () {
		paused = false;
	}

	/// <summary>
	/// Whole seconds as "m:ss"; negative time shows as "0:00".
	/// </summary>
	public static string timeToString (float seconds) {
		int total = Mathf.FloorToInt (Mathf.Max (0f, seconds));
		return (total / 60) + ":" + (total % 60).ToString ("00");
	}
}
