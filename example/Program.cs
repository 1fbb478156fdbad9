// The start: plays the engine's part. It builds each scene that the scripts load, from named blank
// placeholders, loads "Splash", runs frames and takes typed commands, one a line.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public static class Host
{
	/// <summary>
	/// Length of one host frame; "wait 2" runs Math.Round(2 / (1/30f)) = 60 frames.
	/// </summary>
	const float frame = 1 / 30f;

	public static void Main()
	{
		Start("Splash");
		// Engine.quit, set by Application.Quit, is tested before each read, so a quit caused by a
		// command ends the loop without waiting for another line.
		for (string line; !Engine.quit && (line = Console.ReadLine()) != null && line.Trim() != "quit";)
			Run(line);
	}

	/// <summary>Forgets every object, then loads the scene and runs its first frame.</summary>
	public static void Start(string scene)
	{
		Engine.Reset();
		// Must come before LoadLevel, which sets a pending load only for a name in Engine.scenes
		// and otherwise just prints a notice.
		Register();
		Application.LoadLevel(scene);
		// LoadLevel only queues the name; the scene is built at the end of this frame, and Step
		// then runs one more frame, the scene's first.
		Step(frame);
	}

	/// <summary>Runs a frame; when it loaded a scene, that scene runs its first frame too.</summary>
	static void Step(float dt)
	{
		Engine.Frame(dt);
		// A load at the end of the frame just run leaves isLoadingLevel true until the next frame
		// ends; the extra frame gives the new scene its Start and first Update before the next
		// command.
		if (Application.isLoadingLevel)
			Engine.Frame(frame);
	}

	public static void Run(string line)
	{
		// Only the first space splits, so a name after the command may hold spaces; a blank line
		// falls to the help text.
		string[] words = line.Trim().Split(' ', 2);
		string arg = words.Length > 1 ? words[1] : "";
		switch (words[0])
		{
			case "wait":
				// "wait 1.5" gives 45 frames; a load made meanwhile runs from the next of them, so
				// no Step is needed, and while Time.timeScale is 0 these frames pass no game time.
				for (int i = (int)Math.Round(float.Parse(arg) / frame); i > 0 && !Engine.quit; i--)
					Engine.Frame(frame);
				break;
			case "click":
				// Find sees only objects active in their hierarchy, so a button inside an inactive
				// panel counts as missing.
				Button button = GameObject.Find(arg)?.GetComponent<Button>();
				if (button == null || !button.enabled)
					Console.WriteLine("no active button " + arg);
				else if (!button.interactable)
					Console.WriteLine(arg + " is off");
				else
				{
					// Guard prints an exception from the handler instead of ending the host; the
					// following Step carries out any load the handler asked for.
					Engine.Guard(button.onClick);
					Step(frame);
				}
				break;
			case "escape":
				// Engine.Frame clears Input.keys after OnGUI, so GetKeyDown sees the key during
				// this one frame only.
				Input.keys.Add(KeyCode.Escape);
				Step(frame);
				break;
			case "swipe":
				// With Screen.width at 800, "swipe left" goes from x 700 to 100 and any other word
				// from 100 to 700, each phase in its own frame.
				float from = arg == "left" ? 700 : 100;
				Touch(TouchPhase.Began, from);
				Touch(TouchPhase.Ended, Screen.width - from);
				break;
			case "goto":
				GameObject target = GameObject.Find(arg) ?? GameObject.Find(arg + "(Clone)");
				CarGameplay car = (CarGameplay)UnityEngine.Object.FindObjectOfType(typeof(CarGameplay));
				if (target == null || car == null)
				{
					Console.WriteLine("no car or no active " + arg);
					break;
				}
				// Off everything for a frame, so that coming back onto the same object counts again.
				car.transform.position = new Vector3(0, -1000, 0);
				// Time.deltaTime is 0 here, so timers and motion stand still while the physics
				// pass drops the car's old contacts.
				Engine.Frame(0);
				// Sitting exactly on the target overlaps its collider, if it has one, so the
				// physics pass in this Step sends the enter message.
				car.transform.position = target.transform.position;
				Step(frame);
				break;
			case "show":
				Show();
				break;
			default:
				Console.WriteLine("commands: wait S, click NAME, escape, swipe left|right, goto NAME, show, quit");
				break;
		}
	}

	static void Touch(TouchPhase phase, float x)
	{
		Input.touches = new[] { new Touch { phase = phase, position = new Vector2(x, Screen.height / 2) } };
		Step(frame);
	}

	static void Show()
	{
		Console.WriteLine("scene " + Application.loadedLevelName);
		foreach (GameObject go in Engine.Live())
		{
			Text text = go.GetComponent<Text>();
			Image image = go.GetComponent<Image>();
			Button button = go.GetComponent<Button>();
			Renderer renderer = go.GetComponent<Renderer>();
			string parts = (text ? " \"" + text.text + "\"" : "")
				+ (image ? " image " + (image.enabled ? image.overrideSprite?.name ?? "blank" : "off") : "")
				+ (button ? " button " + (button.interactable ? "on" : "off") : "")
				+ (renderer ? " material " + (renderer.enabled ? renderer.material?.name : "off") : "");
			if (parts != "")
				Console.WriteLine("  " + go.name + ":" + parts);
		}
	}

	static void Register()
	{
		Engine.scenes["Splash"] = Splash;
		Engine.scenes["MainMenu"] = MainMenu;
		Engine.scenes["Vehicleselect"] = Vehicleselect;
		Engine.scenes["LevelSelection"] = LevelSelection;
		// Level1 to Level20 share one builder, so every level gets the same layout.
		for (int i = 1; i <= 20; i++)
			Engine.scenes["Level" + i] = Level;
	}

	/// <summary>
	/// The constructor puts the object in the scene at once; a top-level one is destroyed, children
	/// too, by the next load unless DontDestroyOnLoad kept it.
	/// </summary>
	static GameObject Make(string name, GameObject parent = null, string tag = "Untagged")
	{
		GameObject go = new GameObject(name) { tag = tag };
		go.transform.parent = parent?.transform;
		return go;
	}

	static T Add<T>(string name, GameObject parent = null) where T : Component, new()
	{
		// AddComponent sends Awake at once, before the builder sets any field of the script; Start
		// comes in the next frame, after the wiring.
		return Make(name, parent).AddComponent<T>();
	}

	static T Art<T>(string name) where T : UnityEngine.Object, new()
	{
		return new T { name = name };
	}

	static Button Btn(string name, Action click, GameObject parent = null)
	{
		Button button = Add<Button>(name, parent);
		button.onClick = click;
		return button;
	}

	/// <summary>Buttons named after the script's public methods that they call.</summary>
	static void Btns(GameObject parent, object script, params string[] methods)
	{
		// GetMethod finds only a public method, and Invoke passes no arguments; an unknown name
		// makes the click throw inside Guard, which prints it. Each pass has its own foreach
		// variable, so each lambda keeps its own name.
		foreach (string method in methods)
			Btn(method, () => script.GetType().GetMethod(method).Invoke(script, null), parent);
	}

	static GameObject Panel(string name, bool active = true)
	{
		GameObject panel = Make(name);
		// Children of an inactive panel are skipped by Find, updates and physics until the panel
		// is switched on.
		panel.SetActive(active);
		return panel;
	}

	static void Splash()
	{
		Make("Splash").AddComponent<Splash>();
		Make("LoadingScreen").AddComponent<LoadingScreen>().loadingTexture = Art<Texture>("loading");
	}

	static void MainMenu()
	{
		GameObject menu = Make("MainMenu");
		menu.AddComponent<AudioSource>();
		MainMenuBttn_Click script = menu.AddComponent<MainMenuBttn_Click>();
		script.warning_panel = Panel("warning_panel", false);
		Btns(script.warning_panel, script, "warning_cancel", "Quit_app");
		Btns(null, script, "play", "Moregames", "soundOnOff", "resetGame");
		// Works only because Btns above made the active top-level soundOnOff; placed earlier, Find
		// returns null and this line throws.
		script.soudnBttn = GameObject.Find("soundOnOff").AddComponent<Image>();
		script.soundBttnTexture = new[] { Art<Sprite>("sound_on"), Art<Sprite>("sound_off") };
		Add<Text>("ScoreText");
	}

	static void Vehicleselect()
	{
		CarSelection script = Add<CarSelection>("CarSelection");
		script._Camera = Make("Camera");
		script.smooth = 2;
		script.specs = new[] { Add<Image>("spec1"), Add<Image>("spec2"), Add<Image>("spec3") };
		script.TotalCoin = Add<Text>("TotalCoin");
		script.insufficient = Add<Text>("insufficient", Panel("notice_panel", false));
		script.insufficient.text = "Not enough coins";
		script.lockIcon = new[] { Add<Image>("lock") };
		script.lockIcon[0].overrideSprite = Art<Sprite>("lock");
		script.CostText = new[] { Add<Text>("cost", Panel("cost_panel")).gameObject };
		script.BuyText = new[] { Add<Text>("buy_text", Panel("buy_panel")).gameObject };
		script.BuyText[0].GetComponent<Text>().text = "Buy";
		script.car = new[] { Art<Sprite>("sprite_car1"), Art<Sprite>("sprite_car2"), Art<Sprite>("sprite_car3") };
		script.car_ = Add<Image>("car");
		Btn("Next", script.left_bttn);
		Btn("Prev", script.right_bttn);
		for (int i = 1; i <= 3; i++)
		{
			// The for variable is shared by all passes, so without this copy every car button
			// would call busselection(4).
			int number = i;
			Btn("car" + i, () => script.busselection(number));
		}
		script.buy = Btn("Buy", script.Buy_bttn);
		Btn("Drive", script.Drive_bttn);
		Btn("Back", script.Back_bttn);
	}

	static void LevelSelection()
	{
		GameObject selection = Make("LevelSelection");
		selection.AddComponent<AudioSource>();
		LevelSelection script = selection.AddComponent<LevelSelection>();
		script.smooth = 2;
		script.minSwipeDistX = script.minSwipeDistY = 50;
		script.btnContainer = Add<Image>("levels");
		for (int i = 1; i <= 20; i++)
		{
			// No handler yet, since the handler needs the button itself; button is declared inside
			// the loop, so each handler reports its own level object.
			Button button = Btn("level" + i, null, script.btnContainer.gameObject);
			button.onClick = () => script.levelButtonDown(new BaseEventData { selectedObject = button.gameObject });
			Add<Text>("label" + i, button.gameObject);
		}
		Btn("left", script.left_bttn);
		Btn("right", script.right_bttn);
		Btn("Play", script.Play);
		Btn("Back", script.LevelSelection_Back);
	}

	static void Level()
	{
		GameObject gameObject = Make("GamePlay");
		GamePlay script = gameObject.AddComponent<GamePlay>();
		gameObject.AddComponent<AD>();
		gameObject.AddComponent<soundControll>();
		gameObject.AddComponent<TrollyManagement>();
		gameObject.AddComponent<AudioSource>();
		script.arrow = Make("arrow", gameObject);

		GameObject[] ui = script.UI = new GameObject[13];
		(int index, string name, string[] buttons)[] panels =
		{
			(0, "win_panel", new[] { "Next", "Retry", "Level", "Menu" }),
			(1, "failed_panel", new[] { "Retry", "Level", "Menu" }),
			(2, "final_panel", new[] { "Retry", "Level", "Menu" }),
			(3, "pause_panel", new[] { "Resume", "Retry", "Menu" }),
			(4, "timeup_panel", new[] { "Retry", "Level", "Menu" }),
			(5, "hud_buttons", new[] { "Pause", "ResetVehicle" }),
			(8, "escape_panel", new[] { "warning_cancel", "Quit_app" }),
			(9, "hud", new string[0]),
			(10, "tutorial_panel", new[] { "hideTutorial" }),
			(11, "morelife_panel", new[] { "getMoreLife", "cancelMoreLife" }),
			(12, "moretime_panel", new[] { "getMoreTime", "cancelMoreTime" }),
		};
		foreach (var panel in panels)
		{
			ui[panel.index] = Make(panel.name);
			Btns(ui[panel.index], script, panel.buttons);
		}
		// All four panels get a score_txt, and Find returns the first live one in creation order.
		foreach (int i in new[] { 0, 1, 2, 4 })
			Add<Text>("score_txt", ui[i]);
		foreach (string name in new[] { "coin_txt", "P_txt", "Distance_mesh" })
			Add<Text>(name, ui[9]);
		Add<Image>("CollisionSprite", ui[9]).overrideSprite = Art<Sprite>("collision");
		Add<Text>("timer_txt", ui[9]).gameObject.AddComponent<timer>();
		script.tut = new[] { Add<Image>("tut0", ui[10]).gameObject, Add<Image>("tut1", ui[10]).gameObject };
		GameObject houseAd = Make("RandomAd", ui[3]);
		houseAd.AddComponent<Image>();
		houseAd.AddComponent<RandomAd>().AdList = new[] { Art<Sprite>("house_ad1"), Art<Sprite>("house_ad2"), Art<Sprite>("house_ad3") };

		// Prefab takes the object out of Engine.objects before components are added, so they get
		// no Awake; clones get Awake as their copies attach.
		GameObject explosion = Engine.Prefab("explosion_asteroid");
		explosion.AddComponent<Renderer>().material = Art<Material>("explosion");
		script.Players = new GameObject[3];
		for (int i = 0; i < 3; i++)
		{
			// Clone copies components memberwise, so each car clone keeps the three control
			// scripts disabled and shares this one explosion prefab.
			GameObject car = script.Players[i] = Engine.Prefab("car" + (i + 1));
			car.tag = "Player";
			car.AddComponent<Rigidbody>();
			car.AddComponent<Collider>();
			car.AddComponent<CarGameplay>().partical_prefab = explosion;
			car.AddComponent<CarController>().enabled = false;
			car.AddComponent<CarAudio>().enabled = false;
			car.AddComponent<CarUserControl>().enabled = false;
		}

		script._EnemyPosition = Make("_EnemyPosition");
		Place(Make("start", script._EnemyPosition), 0, "marker");
		Place(Make("target", script._EnemyPosition), 100, "marker", 30);
		// Physics pairs only colliders of bodies with a Rigidbody against the others, so a car
		// clone overlapping a spot clone sends OnTriggerEnter to both, reaching ParkingTrigger.
		GameObject spot = Engine.Prefab("spot");
		spot.AddComponent<Collider>().isTrigger = true;
		spot.AddComponent<ParkingTrigger>();
		spot.AddComponent<fnishline>();
		spot.AddComponent<Renderer>().material = Art<Material>("spot");
		script.Enemy_ = new[] { spot };
		script.EnemyContainer = Make("EnemyContainer");

		GameObject coins = Make("CoinManeger");
		coins.AddComponent<CoinManeger>();
		for (int i = 1; i <= 3; i++)
		{
			// z is 15, 20 and 25 for coin1 to coin3.
			GameObject coin = Place(Make("coin" + i, coins, "pickup"), 10 + 5 * i, "coin");
			coin.AddComponent<Collider>().isTrigger = true;
			coin.AddComponent<coin_rotate>();
		}
		Place(Make("checkpoint", null, "checkpoint"), 50, "checkpoint").AddComponent<Collider>().isTrigger = true;
		Place(Make("water", null, "water"), 70, "water").AddComponent<Collider>().isTrigger = true;
		// Only the wall's collider is solid, so a car meeting it gets OnCollisionEnter, with a
		// contact point halfway between the two positions.
		Place(Make("wall", null, "collision"), -20, "wall").AddComponent<Collider>();

		redLight lights = Add<redLight>("redLight");
		lights.lights = new GameObject[3];
		lights.materialsOn = new Material[3];
		lights.materialsOff = new Material[3];
		for (int i = 0; i < 3; i++)
		{
			lights.materialsOn[i] = Art<Material>("light" + i + "_on");
			lights.materialsOff[i] = Art<Material>("light" + i + "_off");
			lights.lights[i] = Make("light" + i, lights.gameObject);
			lights.lights[i].AddComponent<Renderer>().material = lights.materialsOff[i];
		}
	}

	/// <summary>Puts a marker with a renderer at z along the level's road, x to its side.</summary>
	static GameObject Place(GameObject go, float z, string material, float x = 0)
	{
		// Sets the world position; under _EnemyPosition, which stays at the origin, it equals the
		// local one.
		go.transform.position = new Vector3(x, 0, z);
		go.AddComponent<Renderer>().material = Art<Material>(material);
		return go;
	}
}
