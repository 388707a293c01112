// Stand-in for the ad network: plays no real ad. A rewarded video counts as watched to the end
// unless a test sets closeNextVideoEarly; an interstitial only calls its start and end back.
using System;
using UnityEngine;

public static class AdNetwork
{
	// Set only by tests.
	public static bool closeNextVideoEarly;

	public static void ShowRewardedVideo(Action<bool> onClosed)
	{
		bool watchedFully = !closeNextVideoEarly;
		closeNextVideoEarly = false;
		Debug.Log("AdNetwork: rewarded video closed, watched fully: " + watchedFully);
		onClosed(watchedFully);
	}

	public static void ShowInterstitial(Action onStart, Action onEnd)
	{
		onStart();
		Debug.Log("AdNetwork: interstitial shown");
		onEnd();
	}
}
