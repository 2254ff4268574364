// The host's part, which Unity's scene files and player do for the game: builds the scenes
// "MainMenu" and "Test", loads the menu and plays the player's commands read from standard input.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// Builds the two scenes as the editor would hold them and plays commands, one a line: click, press,
/// release, tap, key, wait and show.
/// </summary>
public static class Host
{
	static readonly string[] Evidence = { "BOOK", "PENCIL", "LENS", "KNIFE", "TOWEL", "TOOTHBRUSH", "AXE", "TISSUE", "GLASS", "CANE", "PISTOL", "MAG", "GUITAR", "BOTTLE", "BAT", "COLA", "BAG", "SILENCER", "AMMO", "LETTER", "MOBILE", "BRUSH" };

	/// <summary>
	/// Pointer down (true) and up (false) handlers by button name, as an event trigger holds them.
	/// </summary>
	static Dictionary<string, Action<bool>> Holds = new Dictionary<string, Action<bool>>();

	public static void Main()
	{
		Start();
		string line;
		while(Application.isPlaying && (line = Console.ReadLine()) != null)
		{
			Run(line);
		}
	}

	/// <summary>
	/// Starts the game as the player does: no finger down and the menu loaded.
	/// </summary>
	public static void Start()
	{
		Application.isPlaying = true;
		Input.touching = false;
		Application.sceneBuilder = name =>
		{
			Holds.Clear();
			if(name == "MainMenu")
			{
				BuildMenu();
			}
			else
			{
				BuildTest();
			}
		};
		Engine.LoadScene("MainMenu");
	}

	public static void Run(string line)
	{
		// Split with a count of 2 keeps everything after the first space as one argument, so "wait
		// 1.5" gives ["wait", "1.5"]. An empty line gives [""], which falls through every branch
		// and prints nothing.
		string[] words = line.Trim().Split(' ', 2);
		string arg = words.Length > 1 ? words[1].Trim() : "";
		float seconds;
		KeyCode key;
		if(words[0] == "show")
		{
			Show();
		}
		else if(words[0] == "wait" && float.TryParse(arg, NumberStyles.Float, CultureInfo.InvariantCulture, out seconds))
		{
			// The number of frames is seconds over FrameTime, rounded. For example, "wait 1" runs
			// 1 / 0.02 = 50 frames, and "wait 0.005" runs none.
			for(int frame = 0; frame < Math.Round(seconds / Engine.FrameTime); frame++)
			{
				Engine.Frame();
			}
		}
		else if(words[0] == "key" && Enum.TryParse(arg, out key))
		{
			// The key counts as held for exactly one frame, then it is released again, so GetKey
			// is true only during that frame's FixedUpdate and Update.
			Input.heldKey = key;
			Engine.Frame();
			Input.heldKey = KeyCode.None;
		}
		else if(words[0] == "tap" && Find<SphereCollider>(arg) != null)
		{
			// This uses the first active camera in scene order. In "Test" that is MainCamera while
			// Criminal_Camera stays inactive.
			Camera camera = Engine.Objects.Where(o => o.activeInHierarchy).Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c != null);
			// WorldToScreenPoint and ScreenPointToRay are inverses here. A camera at (100, 0, -10)
			// facing +z maps an object at (102, 2, 5) to (2, 2, 15). The ray then starts at (102,
			// 2, -10) and runs along +z through the object's centre.
			Input.mousePosition = camera.WorldToScreenPoint(Find<SphereCollider>(arg).transform.position);
			// The finger goes down for one frame and lifts on the next. In that second frame
			// touchingLastFrame is true and touching is false, so GetMouseButtonUp(0) holds.
			Input.touching = true;
			Engine.Frame();
			Input.touching = false;
			Engine.Frame();
		}
		else if((words[0] == "click" || words[0] == "press" || words[0] == "release") && Find<Button>(arg) != null)
		{
			// If a name is used twice, such as "Menu" in "Test", Find returns the active button
			// first.
			Button button = Find<Button>(arg);
			bool usable = button.gameObject.activeInHierarchy && button.interactable;
			// A click on an inactive or locked button does nothing, but a frame still runs.
			if(words[0] == "click" && usable)
			{
				button.onClick.Invoke();
			}
			else if(words[0] != "click")
			{
				// The finger state follows press and release even when the button is unusable or
				// has no handler, so GetButton("Fire1") changes either way.
				Input.touching = words[0] == "press";
				if(usable && Holds.ContainsKey(arg))
				{
					// The handler gets true on press and false on release. Only "Speed" registers
					// one, at scene build.
					Holds[arg](Input.touching);
				}
			}
			Engine.Frame();
		}
		else if(words[0] != "")
		{
			// This line is reached for an unknown command, for an argument that does not parse,
			// and for a name with no matching component.
			Console.WriteLine("Not known or not there: " + line.Trim());
		}
	}

	/// <summary>
	/// Prints each active object: a Text with its text, a Button that is not interactable marked.
	/// </summary>
	static void Show()
	{
		// Objects print in creation order, because Engine.Objects grows as each GameObject is
		// constructed.
		foreach(GameObject o in Engine.Objects.Where(o => o.activeInHierarchy))
		{
			Text text = o.GetComponent<Text>();
			Button button = o.GetComponent<Button>();
			Console.WriteLine(o.name + (text != null ? ": " + text.text : "") + (button != null && !button.interactable ? " (locked)" : ""));
		}
	}

	/// <summary>
	/// The component of the object of that name, an active one first, as the player would find it.
	/// </summary>
	static T Find<T>(string name) where T : Component
	{
		// OrderBy is stable, so active objects come first and ties keep scene order.
		return Engine.Objects.Where(o => o.name == name && o.GetComponent<T>() != null).OrderBy(o => !o.activeInHierarchy).Select(o => o.GetComponent<T>()).FirstOrDefault();
	}

	static GameObject Make(string name, GameObject parent = null, bool active = true, float x = 0, float y = 0, float z = 0)
	{
		GameObject o = new GameObject(name);
		// The parent is set before the position, so x, y and z are world coordinates. The position
		// setter stores them as an offset from the parent.
		o.transform.parent = parent == null ? null : parent.transform;
		o.transform.position = new Vector3(x, y, z);
		// Components added while a scene is being built get no Awake or OnEnable yet, because Sync
		// returns at once while loading. LoadScene sends those messages after the builder
		// finishes.
		o.SetActive(active);
		return o;
	}

	static Button MakeButton(string name, GameObject parent, UnityAction onClick)
	{
		Button button = Make(name, parent).AddComponent<Button>();
		button.onClick.AddListener(onClick);
		return button;
	}

	static GameObject Collide(GameObject o, float radius, bool isTrigger = false)
	{
		// If either sphere is a trigger, both objects receive OnTriggerEnter instead of
		// OnCollisionEnter when they start to overlap.
		SphereCollider collider = o.AddComponent<SphereCollider>();
		collider.radius = radius;
		collider.isTrigger = isTrigger;
		return o;
	}

	static void BuildMenu()
	{
		MainMenuScript menu = Make("GameManager").AddComponent<MainMenuScript>();
		menu.GUI_Canvas = Make("GUI_Canvas");
		menu.MainCamera = Make("MainCamera", null, true, 0, 0, -10);
		menu.MainCamera.AddComponent<Camera>();
		menu.Sound = Make("Sound");
		menu.Music = Make("Music");
		menu.Music.AddComponent<AudioSource>();
		menu.DollarsText1 = Make("DollarsText1", menu.GUI_Canvas).AddComponent<Text>();
		menu.DollarsText2 = Make("DollarsText2", menu.GUI_Canvas).AddComponent<Text>();
		menu.SoundON_Btn = MakeButton("SoundON_Btn", menu.GUI_Canvas, menu.SoundON_FNC).gameObject;
		menu.SoundOFF_Btn = MakeButton("SoundOFF_Btn", menu.GUI_Canvas, menu.SoundOFF_FNC).gameObject;
		menu.MusicON_Btn = MakeButton("MusicON_Btn", menu.GUI_Canvas, menu.MusicON_FNC).gameObject;
		menu.MusicOFF_Btn = MakeButton("MusicOFF_Btn", menu.GUI_Canvas, menu.MusicOFF_FNC).gameObject;
		// The lambda reads Selection_Panel_1 when clicked, not when built, so assigning that panel
		// later still works.
		MakeButton("Play", menu.GUI_Canvas, () => menu.Selection_Panel_1.SetActive(true));
		MakeButton("RateUs", menu.GUI_Canvas, menu.RateUs_FNC);
		MakeButton("More", menu.GUI_Canvas, menu.More_FNC);
		MakeButton("ShowAd", menu.GUI_Canvas, menu.Show_Ad);
		menu.Selection_Panel_1 = Make("Selection_Panel_1", menu.GUI_Canvas, false);
		menu.Selection_Panel_2 = Make("Selection_Panel_2", menu.GUI_Canvas, false);
		MakeButton("Next", menu.Selection_Panel_1, () => menu.Selection_Panel_2.SetActive(true));
		MakeButton("Back", menu.Selection_Panel_1, menu.Selection_Back);
		// Locks holds one entry for each of marks 2 to 10, at index mark - 2.
		menu.Locks = new GameObject[9];
		for(int i = 1; i <= 10; i++)
		{
			// The copy gives each listener its own number. The for variable is shared across
			// iterations, so capturing i directly would leave every listener seeing 11.
			int mark = i;
			GameObject panel = mark <= 5 ? menu.Selection_Panel_1 : menu.Selection_Panel_2;
			Button button = MakeButton("Mark" + mark, panel, () => menu.Loading_FNC(mark));
			// Mark1 is the only mark interactable when the menu is built.
			button.interactable = mark == 1;
			// Reflection fills the public fields Mark1 to Mark10 by name.
			typeof(MainMenuScript).GetField("Mark" + mark).SetValue(menu, button);
			if(mark > 1)
			{
				menu.Locks[mark - 2] = Make("Lock" + mark, panel);
			}
		}
		menu.QuitPanel = Make("QuitPanel", menu.GUI_Canvas, false);
		MakeButton("Yes", menu.QuitPanel, menu.Yes_FNC);
		menu.LoadingScreen = Make("LoadingScreen", menu.GUI_Canvas, false);
	}

	/// <summary>
	/// The drive from the start to the crime scene 20 ahead, the crime room far off to the side, and
	/// the scripted actors, whose events all happen within 8 s.
	/// </summary>
	static void BuildTest()
	{
		GameObject canvas = Make("Canvas");
		GameObject vehicle = Collide(Make("Vehicle"), 1);
		vehicle.tag = "Player";
		Make("Pointer", vehicle).AddComponent<PointerScript>();
		RaceScript race = Make("RaceScript").AddComponent<RaceScript>();
		race.car = vehicle.AddComponent<jCar>();
		// Parking is a trigger of radius 2 at z = 20. The Vehicle, radius 1 at the origin, starts
		// to overlap it once their centres are within 3, that is, at z 17 or more.
		ParkingScript parking = Collide(Make("Parking", null, true, 0, 0, 20), 2, true).AddComponent<ParkingScript>();
		parking.gameObject.tag = "Accd";
		Make("Hospital", null, true, -20).tag = "Hosp";
		parking.Vehicle = vehicle;
		parking.Police_Car = Make("Police_Car", null, true, 3);
		parking.Anim_Police = Make("Anim_Police", null, false, 0, 0, 20);
		parking.Anim_Police.AddComponent<PoliceManScript>();
		parking.MainCamera = Make("MainCamera", null, true, 0, 5, -10);
		parking.MainCamera.AddComponent<Camera>();
		// The crime room is inactive, so all its evidence children are too. Their colliders count
		// for taps and physics only once the room is shown.
		parking.Criminal_Room = Make("Criminal_Room", null, false, 100);
		for(int i = 0; i < Evidence.Length; i++)
		{
			// Six items per row, 2 apart, at the room's x of 100. For example, item 7 sits at
			// (102, 2, 5). A spacing of 2 exceeds the sum of two 0.5 radii, so no two items ever
			// overlap.
			Collide(Make(Evidence[i], parking.Criminal_Room, true, 100 + i % 6 * 2, i / 6 * 2, 5), 0.5f);
		}
		parking.Criminal_Camera = Make("Criminal_Camera", null, false, 100, 0, -10);
		Camera crimeCamera = parking.Criminal_Camera.AddComponent<Camera>();

		TimerScript timer = Make("Timer").AddComponent<TimerScript>();
		timer.startime = true;
		timer.InGame_panel = Make("InGame_panel", canvas);
		timer.Timer_Text = Make("Timer_Text", timer.InGame_panel).AddComponent<Text>();
		parking.Pause_Button = Make("Pause_Button", timer.InGame_panel).AddComponent<Button>().gameObject;
		// Speed has no click listener. It responds only to press and release, through Holds.
		Make("Speed", timer.InGame_panel).AddComponent<Button>();
		Holds["Speed"] = race.OnSpeedBtn;
		parking.Invesgt_Panel = Make("Invesgt_Panel", canvas, false);
		MakeButton("Investigate", parking.Invesgt_Panel, parking.Start_Inves_fnc);
		// One array is shared, so parking and timer see the same evidence panels.
		parking.Level_Obj_Panel = timer.Object_Panels = new GameObject[10];
		for(int i = 1; i <= 10; i++)
		{
			ObjectCollectionScript evidence = Make("Evidence_Panel_" + i, canvas, false).AddComponent<ObjectCollectionScript>();
			evidence.Crime_Camera = crimeCamera;
			// Each panel gets four inactive children, Case{i}_Check1 to Case{i}_Check4.
			evidence.checks = Enumerable.Range(1, 4).Select(slot => Make("Case" + i + "_Check" + slot, evidence.gameObject, false)).ToArray();
			timer.Object_Panels[i - 1] = evidence.gameObject;
		}
		timer.GameOver_panel = Make("GameOver_panel", canvas, false);
		timer.Review_Panel = Make("Review_Panel", canvas, false);
		GameControlScript control = Make("GameControl").AddComponent<GameControlScript>();
		control.Timer = timer;
		control.LevelComplete_panel = Make("LevelComplete_panel", canvas, false);
		// Both end panels have a button named "Menu", and a click reaches whichever one is active.
		MakeButton("Menu", timer.GameOver_panel, control.Menu_FNC);
		MakeButton("Menu", control.LevelComplete_panel, control.Menu_FNC);
		MakeButton("Rate", timer.Review_Panel, control.Review_FNC);

		// A car that drives into a trigger, one that drives into the player's car if it has not
		// left, and a walker 5 units to the side of the crash.
		Collide(Make("Task1_Car", null, true, -30, 0, 30), 1).AddComponent<Task1MoveCar>().MovingSpeed = 5;
		// With radius 1 on each side, Task1_Car enters the barrier trigger once their centres are
		// within 2.
		Collide(Make("Barrier", null, true, -30, 0, 35), 1, true);
		// Task2_Car starts at x = 10 facing -x. It touches the Vehicle at the origin once their
		// centres are within 2, if the Vehicle is still there.
		Task2MoveCar crash = Collide(Make("Task2_Car", null, true, 10), 1).AddComponent<Task2MoveCar>();
		crash.transform.forward = new Vector3(-1, 0, 0);
		crash.MovingSpeed = 5;
		crash.gameObject.AddComponent<AudioSource>();
		crash.Exp = Make("Explosion", null, false, 1);
		crash.Exp.AddComponent<ExplosionScript>();
		Task3HumanMovements walker = Make("Walker", null, true, 0, 0, -5).AddComponent<Task3HumanMovements>();
		walker.gameObject.AddComponent<Animator>();
		walker.MovingSpeed = 1;
		walker.DeadPerson = Make("DeadPerson", null, false, 0, 0, -3);
	}
}
