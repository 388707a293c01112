/*
 * Receives completion callbacks from rewarded video, in-app purchase, rotation ad and promo code
 * flows, and turns them into saved progress. The reward from the video callback depends on
 * GirlGameConfigs.currentRewardDetrails, so that value must be set before the video is shown.
 * Purchases are matched by product id against the skus array in order. Coins are kept as a running
 * total under the totalcoins key in PlayerPrefs, which AddCoinsCallBack and several branches
 * update by reading, adding and writing back.
 */
using UnityEngine;
public class CallBAcksVideoInapps : MonoBehaviour {
	//video callbacks
	public void VideoWatchedCallBacks(bool watchedFully=true)
	{

		Debug.LogError("VideoWatchedCallBacks="+watchedFully);
		// A skipped or interrupted video only shows a toast and grants nothing.
		if (!watchedFully)
		{
			GirlGameConfigs.jarToast("Not rewarded..!");
			return;
		}
		if (GirlGameConfigs.currentRewardDetrails == GTARewardType.video1 || GirlGameConfigs.currentRewardDetrails == GTARewardType.videoRewardCoins) {
			AddCoinsCallBack (GirlGameConfigs.mee.videoRewardCoinsToAdd);
		}else if(GirlGameConfigs.currentRewardDetrails == GTARewardType.videoRewardCoinsDouble)
        {
			// The doubled reward grants twice the configured amount (for example, 50 becomes 100),
			// then closes the watch-video popup if one is open.
			AddCoinsCallBack(GirlGameConfigs.mee.videoRewardCoinsToAdd * 2);
			if (WatchVideoPop.Instance) 
				WatchVideoPop.Instance.CloseMe();
        }
		else if (GirlGameConfigs.currentRewardDetrails == GTARewardType.unlockWeapon) {

		}else if (GirlGameConfigs.currentRewardDetrails == GTARewardType.unlockmissions) {
		}
		else if (GirlGameConfigs.currentRewardDetrails == GTARewardType.fullhealthresume) {
			TimeManager.instance.AddTime();
		}else if (GirlGameConfigs.currentRewardDetrails == GTARewardType.x2coins) {
			// The fixed 4000 is written straight to PlayerPrefs, so unlike the AddCoinsCallBack
			// branches no coins toast is shown.
			PlayerPrefs.SetInt ("totalcoins", PlayerPrefs.GetInt ("totalcoins") + 4000);
		}
	}

	//Inapp Success callbacks
	public void InappSuccessCallBacks(Prime31.GooglePurchase purchase)
	{
		Debug.LogError ("InappSuccessCallBacks");
		// Indexing skus needs at least eight entries whenever a purchase id reaches the later
		// comparisons.
		if (purchase.productId == GirlGameConfigs.mee.skus[0]) {
			Debug.Log ("Removed Ads.done.");
			PlayerPrefs.SetString (GirlGameConfigs.NoAdsDone, "true");
			GirlGameConfigs.no4Popups = true;

		} else if (purchase.productId == GirlGameConfigs.mee.skus[1]) {
			Debug.Log ("Unlock your product here");

			PlayerPrefs.SetInt (GameEnums.TotalUnlockedLevs, 15);


		} else if (purchase.productId == GirlGameConfigs.mee.skus[2]) {
			Debug.Log ("Unlock your product here");
			PlayerPrefs.SetInt ("unlockedflight2", 1);
			PlayerPrefs.SetInt ("unlockedflight3", 1);
			PlayerPrefs.SetInt ("unlockedflight4", 1);
			PlayerPrefs.SetInt ("unlockedflight5", 1);
		} else if (purchase.productId == GirlGameConfigs.mee.skus[3]) {
			Debug.Log ("Unlock your product here");
			// This product combines the level unlock of skus[1] with the flight unlocks of
			// skus[2].
			PlayerPrefs.SetInt (GameEnums.TotalUnlockedLevs, 15);
			PlayerPrefs.SetInt ("unlockedflight2", 1);
			PlayerPrefs.SetInt ("unlockedflight3", 1);
			PlayerPrefs.SetInt ("unlockedflight4", 1);
			PlayerPrefs.SetInt ("unlockedflight5", 1);
		}else if (purchase.productId == GirlGameConfigs.mee.skus[4]) {
			Debug.Log ("Unlock your product here");
			PlayerPrefs.SetInt ("totalcoins", PlayerPrefs.GetInt ("totalcoins") + 10000);
		}else if (purchase.productId == GirlGameConfigs.mee.skus[5]) {
			Debug.Log ("Unlock your product here");
			PlayerPrefs.SetInt ("totalcoins", PlayerPrefs.GetInt ("totalcoins") + 50000);
		}else if (purchase.productId == GirlGameConfigs.mee.skus[6]) {
			Debug.Log ("Unlock your product here");
			PlayerPrefs.SetInt ("totalcoins", PlayerPrefs.GetInt ("totalcoins") + 125000);
		}else if (purchase.productId == GirlGameConfigs.mee.skus[7]) {
			Debug.Log ("Unlock your product here");
			PlayerPrefs.SetInt ("totalcoins", PlayerPrefs.GetInt ("totalcoins") + 200000);
		}else if (purchase.productId == GirlGameConfigs.discountID) {
			Debug.Log ("Unlock Pro.done............Discount Rewards hear");
		}
	}

	//Rotation Ads callsbacks
	public void showRotationAds_Start()
	{
		Debug.Log ("showRotationAds_Start="+GirlGameConfigs.currentPageType);
	}
	public void showRotationAds_End()
	{
		Debug.Log ("showRotationAds_End = "+GirlGameConfigs.currentPageType);
	}
	/// <summary>
	/// Each grant reads the stored total, adds the amount and writes it back, and the value is not
	/// clamped.
	/// </summary>
	public void AddCoinsCallBack(int addedcoins)
	{
		GirlGameConfigs.jarToast("Coins added... "+addedcoins);
		PlayerPrefs.SetInt ("totalcoins", PlayerPrefs.GetInt ("totalcoins") + addedcoins);
	}
	public void onPromoCodeCallBack(string dataa)
	{

		if (dataa == "yes") {
			// The empty default marks a promo code as never used, so a code counts only once per
			// saved PlayerPrefs store.
			if (string.IsNullOrEmpty (PlayerPrefs.GetString ("IsPromocodeUsed", string.Empty))) {
				PlayerPrefs.SetString ("IsPromocodeUsed", "Used");
				GirlGameConfigs.jarToast ("Successfully Promo Code activated..!");
				AddCoinsCallBack (GirlGameConfigs.mee.videoRewardCoinsToAdd);
			} else {
				GirlGameConfigs.jarToast ("Promo Code already used..!");
			}
		} else {
			GirlGameConfigs.jarToast ("Promo Code Invalid..!");
		}
		// This check runs independently of the branch above, so its toast follows the earlier one.
		if (dataa == "bribevia393") {
			PlayerPrefs.SetInt ("UnlockedL", 550);
			GirlGameConfigs.jarToast ("All Level Unlocked...Go to menu and come back..");
		}
	}
}
