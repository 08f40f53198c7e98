// A console that does the host's part for the game's three scenes. It builds each level
// as named objects with blank art, plays an Android phone that answers the game's Java-side calls,
// and turns typed commands into taps, frames and key presses.
using System;
using System.IO;
using System.Linq;
using Facebook;
using UnityEngine;

public static class Host
{
	/// <summary>
	/// One collection shared by every sprite the builders make. A new sprite keeps spriteId 0, so
	/// it reads as "blank" until a scene sets it, and Show looks the id up in these eleven names.
	/// </summary>
	private static readonly tk2dSpriteCollectionData art = new tk2dSpriteCollectionData
	{
		spriteNames = new[] { "blank", "f1", "f2", "f3", "f4", "f5", "FA1", "FA2", "FA3", "FA4", "FA5" }
	};
	/// <summary>
	/// Armed by Phone when the game asks for a progress dialog. Step then watches for the
	/// screenshot file and, once the file appears, sends screenShotCapture a single time and clears
	/// the flag.
	/// </summary>
	private static bool capturing;

	private static string screenshot => Path.Combine(Application.persistentDataPath, "screenshot.png");

	/// <summary>
	/// Runs before the first use of Host, so tests that only call Run get the same setup as Main.
	/// Levels other than 4, 5 and 6 load as empty scenes, and every Java-side call reaches Phone.
	/// </summary>
	static Host()
	{
		Application.platform = RuntimePlatform.Android;
		Application.levels[4] = BuildCutting;
		Application.levels[5] = BuildFries;
		Application.levels[6] = BuildFinal;
		AndroidJavaObject.answer = Phone;
	}

	public static void Main()
	{
		string line;
		// Reads until the end of input; a failing command is caught per line, so later lines still
		// run.
		while ((line = Console.ReadLine()) != null)
			try
			{
				Run(line);
			}
			catch (Exception e)
			{
				// As Unity's console does, an error is printed and the game goes on.
				Console.WriteLine(e.GetType().Name + ": " + e.Message);
			}
	}

	public static void Run(string command)
	{
		// Blank or all-space input gives no words, so FirstOrDefault is null and nothing happens.
		// A missing argument throws IndexOutOfRangeException and a bad number throws
		// FormatException; only Main catches them.
		string[] words = command.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		switch (words.FirstOrDefault())
		{
			case null:
				break;
			case "shape":
				// Sets at most one flag: "shape 2" sets shape2 alone, while any number outside 1
				// to 5, such as 0, clears all five.
				int shape = int.Parse(words[1]);
				GameManager.Instance.shape1 = shape == 1;
				GameManager.Instance.shape2 = shape == 2;
				GameManager.Instance.shape3 = shape == 3;
				GameManager.Instance.shape4 = shape == 4;
				GameManager.Instance.shape5 = shape == 5;
				break;
			case "level":
				// LoadLevel only records the index. The swap happens at the end of Step's frame,
				// and Step then runs the new scene's first frame before the next command.
				Application.LoadLevel(int.Parse(words[1]));
				Step();
				break;
			case "tap":
				// Find skips objects that are hidden directly or through a hidden parent, and ?.
				// covers a name that isn't there. In both cases a frame still passes.
				tk2dButton button = GameObject.Find(words[1])?.GetComponent<tk2dButton>();
				if (button == null)
					Console.WriteLine(words[1] + " is hidden or has no button: nothing happens");
				else
					button.Press();
				Step();
				break;
			case "wait":
				// Seconds become frames at 1/60 s each: "wait 4" gives 240 frames and "wait 0.1"
				// gives 6. A value under half a frame rounds to 0, so no frame runs.
				for (int frame = (int)Math.Round(float.Parse(words[1]) / Time.deltaTime); frame > 0; frame--)
					Step();
				break;
			case "back":
				// Step empties held after the frame, so Escape reads as down for exactly one
				// frame.
				Input.held.Add(KeyCode.Escape);
				Step();
				break;
			case "eat":
				FSCMainScript.Instance.AddMask(float.Parse(words[1]), float.Parse(words[2]));
				Step();
				break;
			case "login":
				// Only the word "no" declines; any other word lets later logins succeed. No frame
				// runs.
				FB.DeclinesLogin = words[1] == "no";
				break;
			case "show":
				Show(words[1]);
				break;
			default:
				Console.WriteLine("commands: shape N, level N, tap NAME, wait SECONDS, back, eat X Y, login yes|no, show NAME");
				break;
		}
	}

	/// <summary>One frame, with the key held only for it; a level loaded at its end opens in the next.</summary>
	private static void Step()
	{
		// Taken before the capture check, so a level that loads in this frame still gets its own
		// first frame below.
		bool loaded = Application.RunFrame();
		Input.held.Clear();
		if (capturing && File.Exists(screenshot))
		{
			capturing = false;
			// Sent between frames, after the game has written the file during a frame.
			GameObject.Find("FSCMainScript").SendMessage("screenShotCapture");
		}
		// Recursion gives the new scene a frame for Start and a first Update. If that frame loads
		// another level, it recurses again.
		if (loaded)
			Step();
	}

	/// <summary>The phone's answers to the game's calls.</summary>
	private static void Phone(string method)
	{
		if (method == "isNetworkOnline")
			GameObject.Find("FSCMainScript").SendMessage("CallFBInit");
		if (method == "showProgressDialog")
		{
			// Removes any earlier shot, so only a file written after this dialog request triggers
			// the capture step. File.Delete does nothing when the file is absent.
			File.Delete(screenshot);
			capturing = true;
		}
	}

	private static void Show(string name)
	{
		// Searches All instead of using Find, so hidden objects can be reported too.
		GameObject obj = GameObject.All.FirstOrDefault(o => o.name == name);
		if (obj == null)
		{
			Console.WriteLine(name + " is not in this scene");
			return;
		}
		tk2dSprite sprite = obj.GetComponent<tk2dSprite>();
		// Prints one line, for example "On: shown, position (0, 0, 0), scale (1, 1, 1), sprite
		// blank, answers taps", and adds each part only when that component is present.
		Console.WriteLine(name + ": " + (obj.activeInHierarchy ? "shown" : "hidden")
			+ ", position " + obj.transform.position + ", scale " + obj.transform.localScale
			+ (sprite != null ? ", sprite " + sprite.Collection.spriteNames[sprite.spriteId] : "")
			+ (obj.GetComponent<tk2dButton>() != null ? ", answers taps" : "")
			+ (obj.GetComponent<iTween>() != null ? ", tweening" : "")
			+ (obj.audio != null ? ", sound " + (obj.audio.isPlaying ? "playing" : "stopped") : "")
			+ (obj.particleSystem != null ? ", particles " + (obj.particleSystem.isPlaying ? "playing" : "stopped") : ""));
	}

	private static void BuildCutting()
	{
		GameObject script = new GameObject("Cutting");
		script.AddComponent<Cutting>();
		Sprites("Fries1", "Fries2", "Fries3", "Fries4", "FriesMixture", "FriesMixture1", "FriesMixture2", "Welldondialog", "IndicationHand", "Machine");
		// Each "name:message" pair makes the object name a button that sends message to the
		// Cutting object, so "On:on" sends "on".
		Buttons(script, "On:on", "Potato1:Potato1", "Potato2:Potato2", "Potato3:Potato3", "back:back", "forward:forward");
		Sounds("Machinsound", "Completesound");
		Particles("PotatoPartical");
	}

	private static void BuildFries()
	{
		GameObject script = new GameObject("FriesScene");
		script.AddComponent<FriesScene>();
		Sprites("FriesMain1", "FriesMain2", "Welldondialog");
		Buttons(script, "FriesMain:FriesMove", "Ovenon:on", "back:back", "forward:forward");
		Sounds("FrySound", "Completesound");
		Particles("PotatoPartical", "Oildrop");
	}

	private static void BuildFinal()
	{
		GameObject script = new GameObject("FSCMainScript");
		script.AddComponent<FSCMainScript>();
		// Both buttons sit under one "buttons" parent, so hiding that parent hides them through
		// activeInHierarchy.
		Transform group = new GameObject("buttons").transform;
		foreach (GameObject button in Buttons(script, "capture:CaptureButtonUp", "facebook:FacebookButtonUp"))
			button.transform.parent = group;
		Sprites("DepthMask");
		Sounds("EatSound");
		Particles("Eatpartical");
	}

	private static GameObject[] Sprites(params string[] names)
	{
		return names.Select(name =>
		{
			GameObject obj = new GameObject(name);
			obj.AddComponent<Renderer>();
			obj.AddComponent<tk2dSprite>().Collection = art;
			return obj;
		}).ToArray();
	}

	/// <summary>Each button as "name:message", sent to the scene's script object.</summary>
	private static GameObject[] Buttons(GameObject script, params string[] buttons)
	{
		return buttons.Select(pair =>
		{
			// Sprites is given a single name, so [0] is that one object. A pair with no colon
			// throws at [1] when ToArray runs.
			GameObject obj = Sprites(pair.Split(':')[0])[0];
			tk2dButton button = obj.AddComponent<tk2dButton>();
			button.targetObject = script;
			button.messageName = pair.Split(':')[1];
			return obj;
		}).ToArray();
	}

	private static void Sounds(params string[] names)
	{
		foreach (string name in names)
			new GameObject(name).AddComponent<AudioSource>();
	}

	private static void Particles(params string[] names)
	{
		foreach (string name in names)
		{
			GameObject obj = new GameObject(name);
			obj.AddComponent<Renderer>();
			obj.AddComponent<ParticleSystem>();
		}
	}
}
