using UnityEngine;

/// <summary>
/// The level state that the pages and the timer share; the menu itself is not in this code.
/// </summary>
public class MenuPage : MonoBehaviour {
	// The level being played, from 1.
	public static int currentLevel = 1;
	public static int lvlscore;
	public static int totalscore;
	public static float lvlcoins;
	public static bool CoinsPopup;
	public static bool fromlvlpage;
}
