/// <summary>
/// PlayerPrefs keys.
/// </summary>
public class GameEnums {
	// The same key that the promo code's level unlock writes.
	public const string TotalUnlockedLevs = "UnlockedL";
	public const string Totalscore = "Totalscore";
}

// The page that asks for a rotation ad: level complete, level failed, and before level failed.
public enum AdsPageType { lc, lf, prelf }

public enum GTARewardType { video1, videoRewardCoins, videoRewardCoinsDouble, unlockWeapon, unlockmissions, fullhealthresume, x2coins }
