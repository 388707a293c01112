/*
 * Runs a per-level countdown drawn with the immediate-mode GUI as minutes and seconds. Start sizes
 * the texture and font to the screen and calls the static ResetTimer, which picks the starting
 * seconds from MenuPage.currentLevel. OnGUI then subtracts frame time on each repaint while the
 * timer runs and no help is showing. On reaching zero it stops, shows the Saveme object and may
 * request an ad. AddTime resumes with sixty seconds, and savemclose loads the failed page.
 */
using UnityEngine;

public class TimeManager: MonoBehaviour {
    
    //Important Variables
    public static bool isnotReset = true;
    /// <summary>
    /// Remaining seconds; being static, it is shared by every instance and read through
    /// GetTimeFloat.
    /// </summary>
    public static float guiTime = 60;

    //Original Variables
    public GameObject Saveme;
	public static TimeManager instance;
	public GUISkin TimeSkin;
	public GUITexture TimerTexture;
    private GameObject GameM;
	public bool TempBool;

    //Normal Variables
	public static float startTime;
	public static float restSeconds;
	public static int roundedRestSeconds;
    private int displaySeconds, displayMinutes, countDownSeconds;
	public static string text;
	private Font myFont;
    private bool start;
    private float timePos = 0;
    private bool timerfalse = false;

    //Variables Object
    GUIStyle myStyle = new GUIStyle();
    //Variables
    private float GUIPageWidth = 1280;
    private float GUIPageHeight = 800;


    //Default Engine System
    void Start() {
		GuiTextureSizer (TimerTexture, 256, 64);
		instance = this;
		ResetTimer();
		ControlFontSize(TimeSkin);
        GameM = GameObject.Find("GameManager");
        TempBool = true;
    }

    //GUI Texture Resizer
    private void GuiTextureSizer(GUITexture GUITextureName, float GUITextureWidth, float GUITextureHeight)
    {
        // Scales a size given against the 1280x800 reference page to the real screen, e.g. 256x64
        // on a 1920x1080 screen gives 384x86.4.
        GUITextureName.pixelInset = new Rect(0, 0, Screen.width * (GUITextureWidth/GUIPageWidth),
        Screen.height * (GUITextureHeight/GUIPageHeight)); 
    }

    //DefEngine System
    void Update() {

    }


    //Reset Timer
    public static void ResetTimer() {
		startTime = Time.time;
        // A level outside 1 to 10 falls to default and leaves guiTime at whatever value it already
        // held.
        switch (MenuPage.currentLevel)
        {
            case 1:
                guiTime = 60;
                break;
            case 2:
                guiTime = 120;
                break;
            case 3:
                guiTime = 120;
                break;
            case 4:
                guiTime = 180;
                break;
            case 5:
                guiTime = 210;
                break;
            case 6:
                guiTime = 250;
                break;
            case 7:
                guiTime = 260;
                break;
            case 8:
                guiTime = 260;
                break;
            case 9:
                guiTime = 270;
                break;
            case 10:
                guiTime = 250;
                break;
            default:
             break;
        }
    }
        

	//Time Increases
	private void IncreaseTime() {
		guiTime += 10;
	}

	//Get Time
	public string GetTime() {
		return text;
	}

	//Get Time
	public float GetTimeFloat() {
		return guiTime;
	}

    void TimerFalse() {
        timerfalse = true;
    }
        
    //GUI Implements
    void OnGUI() {

        GUI.skin = TimeSkin;

        // The timer is neither counted down nor drawn while the HelpShowing preference holds the
        // string "true".
        if (!timerfalse && PlayerPrefs.GetString("HelpShowing") != "true")
        {
            // OnGUI runs once per GUI event, so the time is taken on the repaint event alone, once a
            // frame however many input events arrive in it.
            if (Event.current.type == EventType.Repaint)
            {
                guiTime -= Time.deltaTime;
            }
            // countDownSeconds is never assigned a nonzero value here, so this is minus guiTime,
            // which is why the parts below take Abs.
            restSeconds = countDownSeconds - guiTime;

            // Once, as the display goes from 01:01 to 01:00; roundedRestSeconds still holds the
            // last event's value here.
            if (Mathf.CeilToInt(restSeconds) == -60 && roundedRestSeconds == -61)
            {
                print("One Minute Left");
            }

            roundedRestSeconds = Mathf.CeilToInt(restSeconds);
            // Example: guiTime 75.3 gives restSeconds -75.3, rounded up to -75; -75 % 60 is -15
            // and -75 / 60 is -1, so the text reads 01:15.
            displaySeconds = System.Math.Abs(roundedRestSeconds % 60);
            displayMinutes = System.Math.Abs(roundedRestSeconds / 60);
            GUI.color = Color.white;
            text = string.Format("{0:00}:{1:00}", displayMinutes, displaySeconds);
            GUI.Label(new Rect(Screen.width / 6f, Screen.height / 14, Screen.width, Screen.height / 3), text);

            // Clamping to zero and setting timerfalse stops both the countdown and this block
            // until AddTime clears the flag.
            if (guiTime <= 0)
            {
                countDownSeconds = 0;
                restSeconds = 0;
                guiTime = 0;
                timerfalse = true;
                PlayerPrefs.SetInt("Attack", 0);
                Saveme.SetActive(true);

                if (GirlGameConfigs.mee)
                {
                    GirlGameConfigs.mee.showRotationAds(PlayerPrefs.GetInt(GameEnums.TotalUnlockedLevs),AdsPageType.prelf, false);
                }

            }
        }
    }
		

    public void Watchvid()
    {
        print("watchvid");
         
        if (GirlGameConfigs.mee)
        {
            GirlGameConfigs.mee.showAnyRewardedVideo(GTARewardType.fullhealthresume);
        }
        
    }

	public void AddTime()
	{
        // Hides the Saveme object and restarts with sixty seconds whatever the level's own
        // starting time was.
        Saveme.SetActive(false);
		 timerfalse = false;
		 startTime = Time.time;
		 guiTime = 60;
        
	}
   
     public void savemclose()
    {
        print("savemclose");
        // Loads the scene by name.
        Application.LoadLevel("LevelFailedPage");
    }

	public void MakeTempTrue()
	{
		TempBool = true;
	}




	/// <summary>
	/// Both branches set the same size, a 48th of the screen width, e.g. 40 on a 1920-wide screen.
	/// </summary>
	private void ControlFontSize(GUISkin gSkin)
	{
		if (Screen.width > 1024) {
			gSkin.label.fontSize = Screen.width / 48;
			gSkin.box.fontSize = Screen.width / 48;
			
		}else {
			gSkin.label.fontSize = Screen.width / 48;
			gSkin.box.fontSize = Screen.width / 48;
		}
	}
}
