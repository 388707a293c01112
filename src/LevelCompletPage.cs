/*
 * Runs the level-complete screen. Start, once per scene load, credits coins and the level score to
 * saved totals, advances the static current level and raises the unlocked count. It then sizes
 * every GUI texture to the screen, slides the panels in with iTween and asks for a rotation ad.
 * Each frame Update rewrites both labels, spins the fans, scrolls the sky texture and passes left
 * clicks to ButtonsFuntionality, which hit-tests each button's screen rect. The sizing helpers
 * pass results through the shared xval, xdashval, ydashval and zval fields.
 */
using UnityEngine;
using System.Collections;

public class LevelCompletPage : MonoBehaviour {
	public GameObject menuup;
	public GameObject menudown;
	public GameObject scoreObj;
	private GUITexture[] lvlCompleteguiup;
	private GUITexture[] lvlCompleteguidown;
	private GUITexture[] allscreens;
	private GameObject menuSky1;
	private GameObject left_fan;
	private GameObject right_fan;
	private GameObject downdownposs;
	private GameObject downmainposs;
	private GameObject upupposs;
	private GameObject upmainposs;
	private GameObject nextBtn;
	private GameObject retryBtn;
	private GameObject homeBtn;
	private GameObject FbBtn;
	private GameObject ShareBtn;
	private GameObject Doublescore;
	private GameObject Unlockeverything;
	public Camera cam;
	private float xval;
	private float xdashval;
	private float ydashval;
	private float zval;
	private float lvlposs;
	private bool countactive;
	public GUIText lvlScoreTxt;
	public GUIText totalScoreTxt;
	public static LevelCompletPage Inst;
	public GUIStyle guiStyle;
	public float movementSpeed = 10f;

	/// <summary>
	/// These go out as the subject and text extras of both Android share intents built on a button
	/// press.
	/// </summary>
	private static string subject = "Airplane Pilot Simulator";
	private static string body = "https://play.google.com/store/apps/details?id=com.example.flightgame";

	void Start () {
		lvlposs = 0f;
		// Start runs on each load of this scene, so every visit adds 4000 to the saved coin count.
		PlayerPrefs.SetInt("totalcoins", PlayerPrefs.GetInt("totalcoins") + 4000);
		lvlScoreTxt.fontSize = Screen.width / 45;
		totalScoreTxt.fontSize = Screen.width / 45;
		upupposs = GameObject.Find("pageupupposs");
		upmainposs = GameObject.Find("pageupmainposs");
		downdownposs = GameObject.Find("pagedowndownposs");
		downmainposs = GameObject.Find("pagedownmainposs");
		nextBtn = GameObject.Find("NextBtn");
		retryBtn = GameObject.Find("RetryBtn");
		homeBtn = GameObject.Find("HomeBtn");
		FbBtn = GameObject.Find("FbBtn");
		scoreObj = GameObject.Find("ScoreObjects");
		Doublescore = GameObject.Find("DoubleScore");
		Unlockeverything = GameObject.Find("UnlockEverything");
		lvlCompleteguidown = menudown.transform.GetComponentsInChildren<GUITexture>();
		lvlCompleteguiup = menuup.transform.GetComponentsInChildren<GUITexture>();
		allscreens = transform.GetComponentsInChildren<GUITexture>();
		menuSky1 = GameObject.Find("Plane");
		left_fan = GameObject.Find("LeftFan");
		right_fan = GameObject.Find("RightFan");
		// Adds the finished level's score to the saved total and mirrors the result in MenuPage's
		// static field.
		PlayerPrefs.SetInt(GameEnums.Totalscore, PlayerPrefs.GetInt(GameEnums.Totalscore) + MenuPage.lvlscore);
		MenuPage.totalscore = PlayerPrefs.GetInt(GameEnums.Totalscore);
		// Incremented here so the Next button builds the following level's name from it.
		MenuPage.currentLevel++;
		// This only ever raises the unlocked count; replaying an earlier level leaves a higher
		// saved value in place.
		if(MenuPage.currentLevel > PlayerPrefs.GetInt(GameEnums.TotalUnlockedLevs))
		{
			PlayerPrefs.SetInt(GameEnums.TotalUnlockedLevs, MenuPage.currentLevel);
		}
		resolutionIndependent();
		// Only y is animated, so each panel moves vertically onto its marker object's height over
		// one second.
		iTween.MoveTo(menuup, iTween.Hash("y", upmainposs.transform.position.y, "time", 1, "delay", 0.01, "easetype", "easeOutExpo"));
		iTween.MoveTo(menudown, iTween.Hash("y", downmainposs.transform.position.y, "time", 1, "delay", 0.02, "easetype", "easeOutExpo"));
		iTween.MoveTo(scoreObj, iTween.Hash("y", downmainposs.transform.position.y, "time", 1, "delay", 0.02, "easetype", "easeOutExpo"));
		Invoke("LevelComAd", 1.6f);
		lvlScoreTxt.text = MenuPage.lvlscore.ToString();
		totalScoreTxt.text = MenuPage.totalscore.ToString();
		if(GirlGameConfigs.mee)
		{
			GirlGameConfigs.mee.showRotationAds(PlayerPrefs.GetInt(GameEnums.TotalUnlockedLevs), AdsPageType.lc, false);
		}
	}

	void Update () {
		// On every frame this overwrites the texts assigned in Start with the fixed reward and the
		// saved coin count.
		lvlScoreTxt.text = "4000";
		totalScoreTxt.text = PlayerPrefs.GetInt("totalcoins").ToString();
		if(Input.GetMouseButtonDown(0))
		{
			ButtonsFuntionality(Input.mousePosition);
		}
		// 1000 degrees a second, whatever the frame rate.
		left_fan.transform.Rotate(0f, 0f, 1000f * Time.deltaTime);
		right_fan.transform.Rotate(0f, 0f, 1000f * Time.deltaTime);
		// The offset grows with Time.time, so the sky texture scrolls horizontally by
		// movementSpeed UV units per second.
		menuSky1.GetComponent<Renderer>().material.mainTextureOffset = new Vector2(Time.time * movementSpeed, 0f);
	}

	void LevelComAd()
	{
		print(" add in Level complete");
	}

	/// <summary>
	/// Every button is tested separately with no early exit, so a click inside overlapping rects
	/// triggers each of them.
	/// </summary>
	void ButtonsFuntionality(Vector2 position)
	{
		if(nextBtn.GetComponent<GUITexture>().GetScreenRect().Contains(position))
		{
			Loading.levelName = "level" + MenuPage.currentLevel;
			MenuPage.CoinsPopup = true;
			Application.LoadLevel("Loading");
			MenuPage.fromlvlpage = true;
			MenuPage.lvlcoins = 0f;
		}
		// This button requests a rewarded coin video rather than restarting the level.
		if(retryBtn.GetComponent<GUITexture>().GetScreenRect().Contains(position))
		{
			print("Watc to get 1000 coins");
			if(GirlGameConfigs.mee)
			{
				GirlGameConfigs.mee.showAnyRewardedVideo(GTARewardType.videoRewardCoins);
			}
		}
		if(Doublescore.GetComponent<GUITexture>().GetScreenRect().Contains(position))
		{
			print("Doublescore");
			if(GirlGameConfigs.mee)
			{
				GirlGameConfigs.mee.showAnyRewardedVideo(GTARewardType.x2coins);
			}
		}
		if(Unlockeverything.GetComponent<GUITexture>().GetScreenRect().Contains(position))
		{
			print("Unlockeverything");
			Prime31.GoogleIAB.purchaseProduct(GirlGameConfigs.mee.skus[3]);
		}
		// Builds a plain-text ACTION_SEND intent and starts it from Unity's current activity, so
		// Android lets the user pick an app to share with.
		if(homeBtn.GetComponent<GUITexture>().GetScreenRect().Contains(position))
		{
			print("share");
			AndroidJavaClass intentClass = new AndroidJavaClass("android.content.Intent");
			AndroidJavaObject intentObject = new AndroidJavaObject("android.content.Intent");
			intentObject.Call<AndroidJavaObject>("setAction", intentClass.GetStatic<string>("ACTION_SEND"));
			intentObject.Call<AndroidJavaObject>("setType", "text/plain");
			intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_SUBJECT"), subject);
			intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_TEXT"), body);
			AndroidJavaClass unityClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
			AndroidJavaObject currentActivity = unityClass.GetStatic<AndroidJavaObject>("currentActivity");
			currentActivity.Call("startActivity", intentObject);
		}
		if(FbBtn.GetComponent<GUITexture>().GetScreenRect().Contains(position))
		{
			Debug.Log("FbShare");
			AndroidJavaClass intentClass = new AndroidJavaClass("android.content.Intent");
			AndroidJavaObject intentObject = new AndroidJavaObject("android.content.Intent");
			intentObject.Call<AndroidJavaObject>("setAction", intentClass.GetStatic<string>("ACTION_SEND"));
			intentObject.Call<AndroidJavaObject>("setType", "text/plain");
			// Limiting the intent to the Facebook app's package sends it only there; otherwise
			// this matches the share button.
			intentObject.Call<AndroidJavaObject>("setPackage", "com.facebook.katana");
			intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_SUBJECT"), subject);
			intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_TEXT"), body);
			AndroidJavaClass unityClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
			AndroidJavaObject currentActivity = unityClass.GetStatic<AndroidJavaObject>("currentActivity");
			currentActivity.Call("startActivity", intentObject);
		}
	}

	IEnumerator forscore()
	{
		yield return new WaitForSeconds(0.9f);
		countactive = true;
		StopCoroutine("forscore");
	}

	/// <summary>
	/// Non-bg textures keep their aspect and scale by Screen.width / 1280. The helpers give
	/// ydashval = 1280 / w and zval = 1280 / h, so a 200×100 inset on a 1920-wide screen becomes
	/// 300×150 at (-150, -75), centred on the anchor.
	/// </summary>
	void resolutionIndependent()
	{
		foreach(GUITexture screen in allscreens)
		{
			if(screen.gameObject.tag != "bg")
			{
				buttoncalculations(screen.pixelInset.width, screen.pixelInset.height, 1280f, 480f);
				screen.pixelInset = new Rect(-(Screen.width / ydashval) / 2f, -(Screen.width / zval) / 2f, Screen.width / ydashval, Screen.width / zval);
			}
			else
			{
				screen.pixelInset = new Rect(-Screen.width / 2, -Screen.height / 2, Screen.width, Screen.height);
			}
		}
	}

	void xfun(float buttonwidth, float buttonheight)
	{
		xval = buttonwidth / buttonheight;
	}

	void xdashfun(float buttonwidth, float pageres, float minscreen)
	{
		xdashval = buttonwidth * minscreen / pageres;
	}

	void ydashfun(float minscreen, float xdashval)
	{
		ydashval = minscreen / xdashval;
	}

	void zfun()
	{
		zval = xval * ydashval;
	}

	/// <summary>
	/// Order matters: ydashfun reads the xdashval just set, and zfun reads xval and ydashval.
	/// Minscreen cancels out, so its value does not change the result.
	/// </summary>
	void buttoncalculations(float buttonwidth, float buttonheight, float pageres, float minscreen)
	{
		xfun(buttonwidth, buttonheight);
		xdashfun(buttonwidth, pageres, minscreen);
		ydashfun(minscreen, xdashval);
		zfun();
	}
}
