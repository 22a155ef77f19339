// Stand-in for the phone's native bridge for analytics and ads: prints what would happen.
using System;
using UnityEngine;

public static class NativeController {
	public static void trackEvent(string name) {
		Debug.Log("analytics: " + name);
	}

	public static void loadAndShowInterstitial() {
		Debug.Log("interstitial would show");
	}

	public static void loadAndShowInterstitial(int frequency) {
		Debug.Log("interstitial would show (frequency " + frequency + ")");
	}

	public static bool isRewardedInterstitialReady() {
		return false;
	}

	public static void showRewardedInterstitial(Action onReward) {
		Debug.Log("rewarded video would show; no reward given");
	}
}
