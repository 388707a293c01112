/*
 * Drives the host through its text commands against the in-memory engine stubs, then checks
 * scenes, prefs, coins and the printed log. Objects, prefs and console output all live in statics,
 * so HostTest resets them before each test, and parallel runs are turned off. Start builds a host
 * on a scene and runs commands; Do goes on with the same host. Waits are given in seconds and
 * become frames of 0.02 s, so "wait 2" runs 100 frames.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts the host afresh on a scene, with empty prefs, and reads what it printed.
public abstract class HostTest
{
	readonly StringWriter output = new StringWriter();
	Host host;

	protected HostTest()
	{
		// Destroys every object, the kept config object too, so each host builds a new one;
		// ToArray is needed because Destroy removes from GameObject.all while the list is walked.
		foreach (GameObject g in GameObject.all.ToArray())
		{
			UnityEngine.Object.Destroy(g);
		}
		PlayerPrefs.DeleteAll();
		// These statics outlive a test, so the values that tests set are put back here.
		MenuPage.currentLevel = 1;
		MenuPage.lvlscore = 0;
		GirlGameConfigs.no4Popups = false;
		// Debug.Log writes to the console, so Log sees both the host's echoed commands and the
		// scripts' messages.
		Console.SetOut(output);
	}

	protected string Log { get { return output.ToString(); } }
	protected static int Coins { get { return PlayerPrefs.GetInt("totalcoins"); } }

	protected void Start(string scene, params string[] commands)
	{
		// The constructor loads the scene and runs one frame, so the scene's Start methods have
		// already run when the commands begin.
		host = new Host(scene);
		Do(commands);
	}

	protected void Do(params string[] commands)
	{
		foreach (string c in commands)
		{
			host.Command(c);
		}
	}
}

public class LevelCompletPageTests : HostTest
{
	[Fact]
	public void CreditsUnlocksSlidesInAndNextReachesTheNextLevelThroughLoading()
	{
		MenuPage.currentLevel = 2;
		MenuPage.lvlscore = 500;
		// 0.3 s is 15 frames, long enough for the panel to have left y 1 but not yet to have
		// settled.
		Start("LevelCompletPage", "wait 0.3");
		float midway = GameObject.Find("menuup").transform.position.y;
		Do("wait 1.5");
		Assert.InRange(midway, 0.001f, 0.5f);
		// Exact zero holds because the tween sets its target y once its time has run out.
		Assert.Equal(0f, GameObject.Find("menuup").transform.position.y);
		Assert.Equal(0f, GameObject.Find("menudown").transform.position.y);
		Assert.Equal(4000, Coins);
		Assert.Equal(500, PlayerPrefs.GetInt(GameEnums.Totalscore));
		Assert.Equal(3, PlayerPrefs.GetInt(GameEnums.TotalUnlockedLevs));
		Assert.Equal("4000", GameObject.Find("TotalScore").GetComponent<GUIText>().text);
		Assert.Contains("showRotationAds_Start=lc", Log);
		// NextBtn sits at 0.3, 0.75 in the settled menuup panel, so its 256x128 inset starts at
		// 384, 600 and the tap lands at 512, 664.
		Do("tap NextBtn");
		// The load happens at the end of the tap's frame; Loading's Start only runs on a later
		// frame, which wait 0.1 gives.
		Assert.Equal("Loading", Application.loadedLevelName);
		Do("wait 0.1");
		Assert.Equal("level3", Application.loadedLevelName);
	}

	[Fact]
	public void ReplayingAnEarlierLevelNeverLowersTheUnlockCount()
	{
		PlayerPrefs.SetInt(GameEnums.TotalUnlockedLevs, 9);
		MenuPage.currentLevel = 2;
		Start("LevelCompletPage", "wait 0.1");
		Assert.Equal(9, PlayerPrefs.GetInt(GameEnums.TotalUnlockedLevs));
	}

	[Fact]
	public void VideoPurchaseAndShareButtons()
	{
		// Two seconds let the panels settle, since a tap aims at a button's current screen
		// rectangle.
		Start("LevelCompletPage", "wait 2", "tap RetryBtn");
		Assert.Equal(5000, Coins);
		Do("tap DoubleScore");
		Assert.Equal(9000, Coins);
		Do("tap UnlockEverything");
		Assert.Contains("purchase of unlockeverything not paid", Log);
		Assert.Equal(2, PlayerPrefs.GetInt(GameEnums.TotalUnlockedLevs));
		// testPaysNext covers one purchase only, so it is set just before the paid tap, and the
		// tap before it stays unpaid.
		Prime31.GoogleIAB.testPaysNext = true;
		Do("tap UnlockEverything");
		Assert.Equal(15, PlayerPrefs.GetInt(GameEnums.TotalUnlockedLevs));
		Assert.Equal(1, PlayerPrefs.GetInt("unlockedflight5"));
		Do("tap HomeBtn", "tap FbBtn");
		Assert.Contains("putExtra(android.content.Intent.EXTRA_TEXT, https://play.google.com/store/apps/details?id=com.example.flightgame)", Log);
		Assert.Contains("setPackage(com.facebook.katana)", Log);
	}
}

public class LevelFailedPageTests : HostTest
{
	[Fact]
	public void CreditsAndRetryReloadsTheSameLevel()
	{
		MenuPage.currentLevel = 4;
		MenuPage.lvlscore = 300;
		Start("LevelFailedPage", "wait 2");
		Assert.Equal(100, Coins);
		Assert.Equal(300, PlayerPrefs.GetInt(GameEnums.Totalscore));
		Assert.Equal(0, PlayerPrefs.GetInt(GameEnums.TotalUnlockedLevs));
		// The extra frames let a load that goes through the Loading scene reach the level.
		Do("tap RetryBtn", "wait 0.1");
		Assert.Equal("level4", Application.loadedLevelName);
		Assert.Equal(0, MenuPage.lvlscore);
	}

	[Fact]
	public void HomeReachesMenuPage()
	{
		Start("LevelFailedPage", "wait 2", "tap HomeBtn", "wait 0.1");
		Assert.Equal("MenuPage", Application.loadedLevelName);
	}

	[Fact]
	public void VideoAndPurchaseButtons()
	{
		Start("LevelFailedPage", "wait 2", "tap Play", "tap Achivement", "tap LeaderBoard");
		Assert.Equal(1100, Coins);
		Assert.Contains("purchase of unlockeverything not paid", Log);
		Assert.Contains("purchase of unlocklevels not paid", Log);
		Prime31.GoogleIAB.testPaysNext = true;
		Do("tap LeaderBoard");
		Assert.Equal(15, PlayerPrefs.GetInt(GameEnums.TotalUnlockedLevs));
	}
}

public class TimerTests : HostTest
{
	[Fact]
	public void ShowsTheLevelsTimeAndPausesWhileHelpShows()
	{
		MenuPage.currentLevel = 5;
		Start("level5", "wait 10.5");
		// GUI.drawn is cleared before each OnGUI pass, so it holds only the labels of the last
		// repaint, and Single checks that there is exactly one.
		Assert.Equal("03:19", GUI.drawn.Single());
		PlayerPrefs.SetString("HelpShowing", "true");
		// Time keeps advancing here, so the unchanged text is what shows the pause.
		Do("wait 5");
		Assert.Equal("03:19", TimeManager.text);
	}

	[Fact]
	public void SaveMeAtZeroThenVideoAddsAMinuteAndCloseFails()
	{
		// 61 s is 3050 frames.
		Start("level1", "wait 61");
		GameObject saveme = TimeManager.instance.Saveme;
		Assert.True(saveme.activeSelf);
		Assert.Contains("showRotationAds_Start=prelf", Log);
		Do("send TimeManager Watchvid");
		Assert.False(saveme.activeSelf);
		// send runs a frame after the call, so the range leaves room for that frame's countdown.
		Assert.InRange(TimeManager.guiTime, 59.9f, 60f);
		Do("wait 61", "send TimeManager savemclose");
		Assert.Equal("LevelFailedPage", Application.loadedLevelName);
	}
}

public class CallBacksTests : HostTest
{
	[Fact]
	public void EachRewardTypePaysItsCoins()
	{
		Start("level1");
		// This gives the reward path a popup to close, which the last assertion checks.
		WatchVideoPop pop = new GameObject("WatchVideoPop").AddComponent<WatchVideoPop>();
		var rewards = new[] { (GTARewardType.video1, 1000), (GTARewardType.videoRewardCoins, 1000), (GTARewardType.videoRewardCoinsDouble, 2000), (GTARewardType.x2coins, 4000), (GTARewardType.unlockWeapon, 0), (GTARewardType.unlockmissions, 0) };
		foreach ((GTARewardType type, int coins) in rewards)
		{
			// Coins are zeroed each round, so each total is that reward type's payout alone;
			// AdNetwork answers at once, so no frame is needed.
			PlayerPrefs.SetInt("totalcoins", 0);
			GirlGameConfigs.mee.showAnyRewardedVideo(type);
			Assert.Equal(coins, Coins);
		}
		Assert.False(pop.gameObject.activeSelf);
	}

	[Fact]
	public void AVideoClosedEarlyPaysNothing()
	{
		Start("level1");
		// Only the next video reads the flag, and it clears it.
		AdNetwork.closeNextVideoEarly = true;
		GirlGameConfigs.mee.showAnyRewardedVideo(GTARewardType.video1);
		Assert.Equal(0, Coins);
		Assert.Contains("Not rewarded..!", Log);
	}

	[Fact]
	public void OnlyAPaidPurchaseGrantsItsProduct()
	{
		Start("level1");
		string[] skus = GirlGameConfigs.mee.skus;
		// Without testPaysNext the purchase stub returns before purchaseSucceeded, so nothing is
		// granted.
		Prime31.GoogleIAB.purchaseProduct(skus[7]);
		Assert.Equal(0, Coins);
		int[] coins = { 10000, 50000, 125000, 200000 };
		for (int i = 0; i < 4; i++)
		{
			PlayerPrefs.SetInt("totalcoins", 0);
			Prime31.GoogleIAB.testPaysNext = true;
			Prime31.GoogleIAB.purchaseProduct(skus[4 + i]);
			Assert.Equal(coins[i], Coins);
		}
		Prime31.GoogleIAB.testPaysNext = true;
		Prime31.GoogleIAB.purchaseProduct(skus[2]);
		Assert.Equal(1, PlayerPrefs.GetInt("unlockedflight3"));
		Assert.Equal(0, PlayerPrefs.GetInt(GameEnums.TotalUnlockedLevs));
	}

	[Fact]
	public void RemovingAdsStopsTheRotationAds()
	{
		Start("level1");
		Prime31.GoogleIAB.testPaysNext = true;
		Prime31.GoogleIAB.purchaseProduct(GirlGameConfigs.mee.skus[0]);
		// Cleared so that only the NoAdsDone pref can stop showRotationAds, which checks both.
		GirlGameConfigs.no4Popups = false;
		Do("load LevelCompletPage", "wait 0.1");
		Assert.Equal("true", PlayerPrefs.GetString(GirlGameConfigs.NoAdsDone));
		Assert.DoesNotContain("showRotationAds_Start", Log);
	}

	[Fact]
	public void PromoCodeFirstUseReuseAndInvalid()
	{
		// SendMessage passes the third word as the method's argument, converted to its parameter
		// type.
		Start("level1", "send GirlGameConfigs onPromoCodeCallBack yes");
		Assert.Contains("Successfully Promo Code activated..!", Log);
		Assert.Equal(1000, Coins);
		Do("send GirlGameConfigs onPromoCodeCallBack yes", "send GirlGameConfigs onPromoCodeCallBack bribevia393");
		Assert.Contains("Promo Code already used..!", Log);
		Assert.Contains("Promo Code Invalid..!", Log);
		Assert.Equal(550, PlayerPrefs.GetInt(GameEnums.TotalUnlockedLevs));
		Assert.Equal(1000, Coins);
	}
}

public class LevelTests : HostTest
{
	[Theory]
	[InlineData("Alpha1", "MenuPage")]
	[InlineData("Alpha2", "Loading")]
	[InlineData("Alpha3", "level1")]
	[InlineData("Alpha4", "LevelCompletPage")]
	[InlineData("Alpha5", "LevelFailedPage")]
	public void KeysOneToFiveLoadTheScenesInBuildOrder(string key, string scene)
	{
		// Alpha1 to Alpha5 are expected to load Application.levels in the order the host sets; a
		// key press runs one frame, so Loading is seen before its Start moves on.
		Start("level2", "key " + key);
		Assert.Equal(scene, Application.loadedLevelName);
	}

	[Fact]
	public void ArrowsMoveAndJLIKRotateThePlane()
	{
		// Each held second is 50 frames; the host gives the plane speed 5 and 90 degrees a second,
		// and the expected values follow these, with opposite keys cancelling out.
		Start("level1", "key RightArrow 1", "key DownArrow 0.5", "key J 1", "key L 0.5", "key I 0.5");
		Transform plane = GameObject.Find("Plane").transform;
		Assert.Equal(5f, plane.position.x, 3);
		Assert.Equal(-2.5f, plane.position.y, 3);
		Assert.Equal(45f, plane.eulerAngles.x, 3);
		Assert.Equal(45f, plane.eulerAngles.z, 3);
	}

	[Fact]
	public void TheConfigObjectOutlivesALoad()
	{
		Start("level1");
		GameObject plane = GameObject.Find("Plane");
		Do("load MenuPage");
		// Assert.False works through Object's implicit bool, which is false once an object is
		// destroyed.
		Assert.False(plane);
		Assert.True(GirlGameConfigs.mee);
		Assert.Same(GirlGameConfigs.mee.gameObject, GameObject.Find("GirlGameConfigs"));
	}

	[Fact]
	public void UnknownInputPrintsOneLineEach()
	{
		Start("level1", "fly", "key Q", "tap Nobody", "send Nobody x", "wait");
		// Each of the five commands prints its echo and one message; a bare wait fails on the
		// missing argument and prints cannot read.
		Assert.Equal(10, Log.Split('\n', StringSplitOptions.RemoveEmptyEntries).Length);
	}
}

/// <summary>
/// Not a HostTest: it drives the transition directly and sets Time.deltaTime itself instead of
/// running frames.
/// </summary>
public class AnimationTransitionTests
{
	[Fact]
	public void StepsAFrameACallTowardTheTargetBothWaysAndRestsOnIt()
	{
		AnimationTransition transition = new AnimationTransition();
		AnimationSequence seq = transition.g_commonWallAniSeq;
		seq.m_frames = new UnityEngine.Object[11];
		Time.deltaTime = 0.1f;
		for (int i = 1; i <= 5; i++)
		{
			transition.TransitionForward(null, 0.5, 1.1);
			Assert.Equal(i, seq.GetCurrAnimationIndex());
		}
		transition.TransitionForward(null, 0.5, 1.1);
		Assert.Equal(5, seq.GetCurrAnimationIndex());
		for (int i = 4; i >= 2; i--)
		{
			transition.TransitionForward(null, 0.2, 1.1);
			Assert.Equal(i, seq.GetCurrAnimationIndex());
		}
		transition.TransitionForward(null, 0.2, 1.1);
		Assert.Equal(2, seq.GetCurrAnimationIndex());
		seq.SetAnimatingForward(false);
		// Stepping backward, Update stops at index 0 however many intervals one second covers.
		seq.Update(1f);
		Assert.Equal(0, seq.GetCurrAnimationIndex());
	}
}
