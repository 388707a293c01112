/*
 * Runs the level-failed screen. Start credits coins and the level score to saved totals without
 * touching the level counters, scales the GUI textures, slides the panels in, starts forscore and
 * requests a rotation ad. Update rewrites the labels, spins the fans, scrolls the sky and routes
 * left clicks to ButtonsFuntionality. OnGUI counts lvlposs up once forscore has set countactive.
 */
using UnityEngine;
using System.Collections;

public class LevelFailedPage : MonoBehaviour {
	public GameObject menuup;
	public GameObject menudown;
	public GameObject scoreObj;
	private GUITexture[] levelFailguiup;
	private GUITexture[] levelFailguidown;
	private GUITexture[] allscreens;
	private GameObject menuSky1;
	private GameObject left_fan;
	private GameObject right_fan;
	private GameObject downdownposs;
	private GameObject downmainposs;
	private GameObject upupposs;
	private GameObject upmainposs;
	public Camera cam;
	private float xval;
	private float xdashval;
	private float ydashval;
	private float zval;
	private GameObject retryBtn;
	private GameObject homeBtn;
	private float lvlposs;
	private bool countactive;
	public GUIText lvlScoreTxt;
	public GUIText totalScoreTxt;
	public GUIStyle guiStyle;
	public float movementSpeed = 10f;

	void Start () {
		// Each load of this scene adds 100 to the saved coin count.
		PlayerPrefs.SetInt("totalcoins", PlayerPrefs.GetInt("totalcoins") + 100);
		lvlposs = 0f;
		upupposs = GameObject.Find("pageupupposs");
		upmainposs = GameObject.Find("pageupmainposs");
		downdownposs = GameObject.Find("pagedowndownposs");
		downmainposs = GameObject.Find("pagedownmainposs");
		retryBtn = GameObject.Find("RetryBtn");
		homeBtn = GameObject.Find("HomeBtn");
		scoreObj = GameObject.Find("ScoreObjects");
		lvlScoreTxt.fontSize = Screen.width / 45;
		totalScoreTxt.fontSize = Screen.width / 45;
		levelFailguidown = menudown.transform.GetComponentsInChildren<GUITexture>();
		levelFailguiup = menuup.transform.GetComponentsInChildren<GUITexture>();
		allscreens = transform.GetComponentsInChildren<GUITexture>();
		menuSky1 = GameObject.Find("Plane");
		left_fan = GameObject.Find("LeftFan");
		right_fan = GameObject.Find("RightFan");
		// Unlike the complete page, currentLevel is not advanced here, so Retry reloads the same
		// level.
		PlayerPrefs.SetInt(GameEnums.Totalscore, PlayerPrefs.GetInt(GameEnums.Totalscore) + MenuPage.lvlscore);
		MenuPage.totalscore = PlayerPrefs.GetInt(GameEnums.Totalscore);
		print(menuSky1 + "....menuSky1...");
		resolutionIndependent();
		iTween.MoveTo(menuup, iTween.Hash("y", upmainposs.transform.position.y, "time", 1, "delay", 0.02, "easetype", "easeOutExpo"));
		iTween.MoveTo(menudown, iTween.Hash("y", downmainposs.transform.position.y, "time", 1, "delay", 0.02, "easetype", "easeOutExpo"));
		iTween.MoveTo(scoreObj, iTween.Hash("y", downmainposs.transform.position.y, "time", 1, "delay", 0.02, "easetype", "easeOutExpo"));
		StartCoroutine("forscore");
		lvlScoreTxt.text = MenuPage.lvlscore.ToString();
		totalScoreTxt.text = MenuPage.totalscore.ToString();
		Invoke("LevelFailAd", 1.2f);
		if(GirlGameConfigs.mee)
		{
			GirlGameConfigs.mee.showRotationAds(PlayerPrefs.GetInt(GameEnums.TotalUnlockedLevs), AdsPageType.lf, false);
		}
	}

	void LevelFailAd()
	{
		print(" add in Level Fail");
	}

	void Update () {
		// Replaces Start's texts every frame with the fixed 100 reward and the saved coin total.
		lvlScoreTxt.text = "100";
		totalScoreTxt.text = PlayerPrefs.GetInt("totalcoins").ToString();
		if(Input.GetMouseButtonDown(0))
		{
			ButtonsFuntionality(Input.mousePosition);
		}
		left_fan.transform.Rotate(0f, 0f, 1000f * Time.deltaTime);
		right_fan.transform.Rotate(0f, 0f, 1000f * Time.deltaTime);
		menuSky1.GetComponent<Renderer>().material.mainTextureOffset = new Vector2(Time.time * movementSpeed, 0f);
	}

	void ButtonsFuntionality(Vector2 position)
	{
		// The target goes in the static Loading.levelName before the Loading scene is opened; both
		// buttons also zero the run's coins and score so the next run starts from nothing.
		if(retryBtn.GetComponent<GUITexture>().GetScreenRect().Contains(position))
		{
			Loading.levelName = "level" + MenuPage.currentLevel;
			MenuPage.CoinsPopup = true;
			Application.LoadLevel("Loading");
			MenuPage.lvlcoins = 0f;
			MenuPage.lvlscore = 0;
		}
		if(homeBtn.GetComponent<GUITexture>().GetScreenRect().Contains(position))
		{
			Loading.levelName = "MenuPage";
			MenuPage.CoinsPopup = false;
			Application.LoadLevel("Loading");
			MenuPage.fromlvlpage = false;
			MenuPage.lvlcoins = 0f;
			MenuPage.lvlscore = 0;
		}
		// These three buttons are found by name on each click rather than cached in Start.
		if(GameObject.Find("Achivement").GetComponent<GUITexture>().GetScreenRect().Contains(position))
		{
			print("unlockeverything");
			// Index 3 of the SKU list, the same product the complete page's unlock button buys.
			Prime31.GoogleIAB.purchaseProduct(GirlGameConfigs.mee.skus[3]);
		}
		if(GameObject.Find("LeaderBoard").GetComponent<GUITexture>().GetScreenRect().Contains(position))
		{
			print("UNlockallKLEvels");
			Prime31.GoogleIAB.purchaseProduct(GirlGameConfigs.mee.skus[1]);
		}
		if(GameObject.Find("Play").GetComponent<GUITexture>().GetScreenRect().Contains(position))
		{
			Debug.Log("Watch To Get 1000 Coins");
			if(GirlGameConfigs.mee)
			{
				GirlGameConfigs.mee.showAnyRewardedVideo(GTARewardType.videoRewardCoins);
			}
		}
	}

	void OnGUI()
	{
		// OnGUI can run several times per frame, once per GUI event, so lvlposs climbs by 0.5 per
		// event and reaches its cap of 40 after 80 calls.
		if(lvlposs < 40f && countactive)
		{
			lvlposs += 0.5f;
		}
	}

	/// <summary>
	/// Sets countactive 0.9 seconds after Start launches it by name, which lets OnGUI begin
	/// counting.
	/// </summary>
	IEnumerator forscore()
	{
		yield return new WaitForSeconds(0.9f);
		countactive = true;
		StopCoroutine("forscore");
	}

	/// <summary>
	/// Same scaling as the complete page: width and height become inset size × Screen.width / 1280,
	/// so a 1280-wide screen keeps the authored size, while bg textures fill the screen.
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
	/// Each helper writes a shared field the next one reads, so the call order must stay as is.
	/// </summary>
	void buttoncalculations(float buttonwidth, float buttonheight, float pageres, float minscreen)
	{
		xfun(buttonwidth, buttonheight);
		xdashfun(buttonwidth, pageres, minscreen);
		ydashfun(minscreen, xdashval);
		zfun();
	}
}
