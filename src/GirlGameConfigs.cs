using UnityEngine;

/// <summary>
/// The config on the persistent object, beside CallBAcksVideoInapps: product ids, the reward and
/// page being served, and the calls to the ad network and the store.
/// </summary>
public class GirlGameConfigs : MonoBehaviour {
	public static GirlGameConfigs mee;
	public static GTARewardType currentRewardDetrails;
	public static AdsPageType currentPageType;
	// PlayerPrefs key, "true" once ads are removed.
	public static string NoAdsDone = "NoAdsDone";
	public static bool no4Popups;
	public static string discountID = "discount";
	public int videoRewardCoinsToAdd = 1000;
	// Remove ads, unlock levels, unlock planes, unlock everything, then 10000, 50000, 125000 and 200000 coins.
	public string[] skus = {"removeads", "unlocklevels", "unlockplanes", "unlockeverything", "coins10000", "coins50000", "coins125000", "coins200000"};

	void Awake () {
		mee = this;
		Prime31.GoogleIAB.purchaseSucceeded = purchase => GetComponent<CallBAcksVideoInapps>().InappSuccessCallBacks(purchase);
	}

	// The console stands in for the phone's toast.
	public static void jarToast(string message) {
		Debug.Log("Toast: " + message);
	}

	public void showAnyRewardedVideo(GTARewardType type) {
		currentRewardDetrails = type;
		AdNetwork.ShowRewardedVideo(GetComponent<CallBAcksVideoInapps>().VideoWatchedCallBacks);
	}

	public void showRotationAds(int level, AdsPageType page, bool flag) {
		currentPageType = page;
		if (no4Popups || PlayerPrefs.GetString(NoAdsDone) == "true") {
			return;
		}
		CallBAcksVideoInapps callBacks = GetComponent<CallBAcksVideoInapps>();
		AdNetwork.ShowInterstitial(callBacks.showRotationAds_Start, callBacks.showRotationAds_End);
	}
}
