using System.Collections.Generic;

/// <summary>
/// In-memory integers shared between scripts during one run, such as the last dice roll.
/// </summary>
public static class Registry {
	static Dictionary<string, int> ints = new Dictionary<string, int> ();

	public static void setInt (string key, int value) {
		ints[key] = value;
	}

	public static int getInt (string key) {
		int value;
		return ints.TryGetValue (key, out value) ? value : 0;
	}
}
