/*
 * Keeps statistics in PlayerPrefs under the enum member's name, such as "WonSoloGames", through
 * one lazily made instance. setIfMaximum keeps a running record and increment adds to a counter,
 * and a missing key reads as 0.
 */
using UnityEngine;

/// <summary>
/// Statistics kept in PlayerPrefs, each under its key's name.
/// </summary>
public class ScoreSystem {
	public enum IntegerMemoryKeys {
		MaxCash,
		MaxNetWorth,
		MaxCompaniesCount,
		MaxTransportsCount,
		MaxLandsCount,
		MaxHotelsCount,
		MaxHousesCount,
		MaxMonopoliesCount,
		PlayedSoloGames,
		PlayedOnlineGames,
		WonSoloGames,
		WonOnlineGames
	}

	private static ScoreSystem _instance;
	public static ScoreSystem instance {
		get {
			if (_instance == null) {
				_instance = new ScoreSystem ();
			}
			return _instance;
		}
	}

	public void setIfMaximum (IntegerMemoryKeys key, int value) {
		// Because a missing key reads 0, a first value of 0 or below is never stored.
		if (value > PlayerPrefs.GetInt (key.ToString (), 0)) {
			PlayerPrefs.SetInt (key.ToString (), value);
		}
	}

	public void increment (IntegerMemoryKeys key, int by) {
		PlayerPrefs.SetInt (key.ToString (), PlayerPrefs.GetInt (key.ToString (), 0) + by);
	}
}
