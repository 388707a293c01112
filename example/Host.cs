// The host: does the engine's part for the game's scripts. It makes the persistent config object,
// builds each scene's objects in code, runs the frame loop at a fixed step and feeds the commands
// read from standard input, one a line (see README.md).
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

public class Host
{
	public const float Step = 0.02f;

	public static void Main(string[] args)
	{
		Host host = new Host(args.Length > 0 ? args[0] : "level1");
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			host.Command(line);
		}
	}

	public Host(string scene)
	{
		GameObject config = new GameObject("GirlGameConfigs");
		config.AddComponent<GirlGameConfigs>();
		config.AddComponent<CallBAcksVideoInapps>();
		config.AddComponent<DontDestroyOnLoad>();
		Application.levels = new[] { "MenuPage", "Loading", "level1", "LevelCompletPage", "LevelFailedPage" };
		Application.sceneBuilder = Scene;
		Application.LoadLevel(scene);
		Run(1);
	}

	public void Command(string line)
	{
		string[] w = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
		if (w.Length == 0)
		{
			return;
		}
		Console.WriteLine("> " + line.Trim());
		try
		{
			switch (w[0])
			{
				case "wait": Run(Frames(w[1])); break;
				case "tap": Tap(w); break;
				case "key": Key(w); break;
				case "send": Send(w); break;
				case "load": Application.LoadLevel(w[1]); Run(1); break;
				case "show": Show(); break;
				default: Console.WriteLine("unknown command: " + w[0]); break;
			}
		}
		catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException || e is InvalidCastException)
		{
			Console.WriteLine("cannot read: " + line.Trim());
		}
	}

	static float Number(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }
	static int Frames(string seconds) { return (int)Math.Round(Number(seconds) / Step); }

	static void Run(int frames)
	{
		for (int i = 0; i < frames; i++)
		{
			Application.Frame(Step);
		}
	}

	// A one-frame tap on the centre of an object's GUITexture, or on a screen point.
	static void Tap(string[] w)
	{
		if (w.Length > 2)
		{
			Input.mousePosition = new Vector3(Number(w[1]), Number(w[2]), 0);
		}
		else
		{
			GUITexture button = GameObject.Find(w[1])?.GetComponent<GUITexture>();
			if (button == null)
			{
				Console.WriteLine("no button named " + w[1]);
				return;
			}
			Rect r = button.GetScreenRect();
			Input.mousePosition = new Vector3(r.x + r.width / 2, r.y + r.height / 2, 0);
		}
		Input.mouseDown = true;
		Run(1);
		Input.mouseDown = false;
	}

	// Holds a key for some seconds, or presses it for one frame.
	static void Key(string[] w)
	{
		if (!Enum.GetNames(typeof(KeyCode)).Contains(w[1]))
		{
			Console.WriteLine("unknown key: " + w[1] + " (keys: " + string.Join(" ", Enum.GetNames(typeof(KeyCode))) + ")");
			return;
		}
		KeyCode key = Enum.Parse<KeyCode>(w[1]);
		int frames = w.Length > 2 ? Frames(w[2]) : 1;
		Input.held.Add(key);
		Input.down.Add(key);
		for (int i = 0; i < frames; i++)
		{
			Run(1);
			Input.down.Clear();
		}
		Input.held.Remove(key);
	}

	// Calls a method as a UI button or the phone's plug-in would, then runs a frame.
	static void Send(string[] w)
	{
		GameObject target = GameObject.Find(w[1]);
		if (target == null)
		{
			Console.WriteLine("no object named " + w[1]);
			return;
		}
		target.SendMessage(w[2], w.Length > 3 ? w[3] : null);
		Run(1);
	}

	static string Format(Vector3 v) { return string.Format(CultureInfo.InvariantCulture, "({0:0.##}, {1:0.##}, {2:0.##})", v.x, v.y, v.z); }

	static void Show()
	{
		Console.WriteLine("scene " + Application.loadedLevelName);
		foreach (GameObject g in GameObject.all)
		{
			Console.WriteLine("  " + g.name + (g.activeSelf ? "" : " (hidden)") + " at " + Format(g.transform.position) + " rotation " + Format(g.transform.eulerAngles));
			GUIText text = g.GetComponent<GUIText>();
			if (text != null)
			{
				Console.WriteLine("    text: " + text.text);
			}
		}
		Console.WriteLine("labels: " + string.Join(" | ", GUI.drawn));
		Console.WriteLine("prefs: " + string.Join(", ", PlayerPrefs.values.Select(p => p.Key + "=" + p.Value)));
	}

	// The scenes, built in code with the names that the scripts look up; null for an unknown name.
	static Action Scene(string name)
	{
		switch (name)
		{
			case "MenuPage": return () => { };
			case "Loading": return () => new GameObject("Loading").AddComponent<Loading>();
			case "LevelCompletPage": return () => Page<LevelCompletPage>(new[] { "NextBtn", "RetryBtn", "HomeBtn", "FbBtn", "DoubleScore", "UnlockEverything" }, new string[0]);
			case "LevelFailedPage": return () => Page<LevelFailedPage>(new[] { "RetryBtn", "HomeBtn" }, new[] { "Achivement", "LeaderBoard", "Play" });
		}
		return name != null && name.StartsWith("level") && int.TryParse(name.Substring(5), out int n) && n > 0 ? Level : null;
	}

	static GameObject Make(string name, GameObject parent, float x, float y)
	{
		GameObject g = new GameObject(name);
		g.transform.parent = parent?.transform;
		g.transform.localPosition = new Vector3(x, y, 0);
		return g;
	}

	static void Level()
	{
		GameObject timer = new GameObject("TimeManager");
		TimeManager time = timer.AddComponent<TimeManager>();
		time.TimerTexture = Make("TimerTexture", timer, 0.1f, 0.9f).AddComponent<GUITexture>();
		time.TimeSkin = new GUISkin();
		time.Saveme = Make("Saveme", timer, 0.5f, 0.5f);
		time.Saveme.SetActive(false);
		new GameObject("GameManager");
		GameObject plane = new GameObject("Plane");
		plane.AddComponent<MoveAlongSide>()._speed = 5f;
		plane.AddComponent<RotatePlaneOnPress>()._degreesPerSecond = 90f;
		new GameObject("LoadSceneFromInput").AddComponent<LoadSceneFromInput>();
	}

	// An end page: the script on the root, a panel that slides down from above and one that slides
	// up from below, with 256x128 buttons three to a row, and the score texts.
	static void Page<T>(string[] upButtons, string[] downButtons) where T : MonoBehaviour, new()
	{
		GameObject root = new GameObject(typeof(T).Name);
		dynamic page = root.AddComponent<T>();
		page.menuup = Buttons(Make("menuup", root, 0, 1), upButtons, 0.75f);
		page.menudown = Buttons(Make("menudown", root, 0, -1), downButtons, 0.3f);
		GameObject score = Make("ScoreObjects", root, 0, -1);
		page.lvlScoreTxt = Make("LevelScore", score, 0.4f, 0.45f).AddComponent<GUIText>();
		page.totalScoreTxt = Make("TotalScore", score, 0.6f, 0.45f).AddComponent<GUIText>();
		page.cam = Make("Camera", root, 0, 0).AddComponent<Camera>();
		Make("bg", root, 0.5f, 0.5f).AddComponent<GUITexture>().gameObject.tag = "bg";
		Make("pageupupposs", root, 0, 1);
		Make("pageupmainposs", root, 0, 0);
		Make("pagedowndownposs", root, 0, -1);
		Make("pagedownmainposs", root, 0, 0);
		Make("Plane", root, 0, 0).AddComponent<Renderer>();
		Make("LeftFan", root, 0.1f, 0.5f);
		Make("RightFan", root, 0.9f, 0.5f);
	}

	static GameObject Buttons(GameObject panel, string[] names, float top)
	{
		for (int i = 0; i < names.Length; i++)
		{
			Make(names[i], panel, 0.3f + 0.2f * (i % 3), top - 0.2f * (i / 3)).AddComponent<GUITexture>().pixelInset = new Rect(0, 0, 256, 128);
		}
		return panel;
	}
}
