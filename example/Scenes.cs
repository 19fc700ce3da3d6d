// The scenes in build order, as the engine's scene files would hold them: which objects each
// scene has, their components, and how the scripts' fields are wired.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
	public static void Register()
	{
		// The array index is the build index, so Load(0) builds Splash. The five gameplay scenes
		// share one builder and differ only in the name that SceneManager.LoadScene looks up.
		Engine.scenes = new (string, Action)[]
		{
			("Splash", Splash), ("MainMenu", Menu), ("GamePlay_Summer", GamePlay), ("GamePlay_Desert", GamePlay),
			("GamePlay_Winter", GamePlay), ("GamePlay_Night", GamePlay), ("GamePlay_Autumn", GamePlay)
		};
	}

	/// <summary>
	/// The constructor adds the object to Engine.objects. While a scene is being built, SetActive
	/// calls no script callbacks. Engine.Load wakes the scripts of active objects only after the
	/// builder returns, so every field wired below is set before any Awake.
	/// </summary>
	static GameObject Make(string name, bool active = true)
	{
		GameObject o = new GameObject(name);
		o.SetActive(active);
		return o;
	}

	/// <summary>
	/// Each added component gets its own new object named after it, which is how tests and commands
	/// find it.
	/// </summary>
	static T Add<T>(string name) where T : Component, new()
	{
		return Make(name).AddComponent<T>();
	}

	/// <summary>
	/// The Collider lets the object be the second word of enter, stay and exit, which read it with
	/// GetComponent&lt;Collider&gt;.
	/// </summary>
	static GameObject Tagged(string name, string tag, bool active)
	{
		GameObject o = Make(name, active);
		o.tag = tag;
		o.AddComponent<Collider>();
		return o;
	}

	/// <summary>
	/// A child is active in the hierarchy only while its parent is, so a bus's splash and body are
	/// hidden with the bus.
	/// </summary>
	static GameObject Child(string name, GameObject parent)
	{
		GameObject o = Make(name);
		o.transform.parent = parent.transform;
		return o;
	}

	static void Splash()
	{
		Add<LoadingMenuScript>("Splash");
	}

	static void Menu()
	{
		// Both menu scripts sit on this one object, and several of their fields below point at the
		// same panels.
		GameObject menu = Make("Menu");
		MenuController controller = menu.AddComponent<MenuController>();
		MainMenu second = menu.AddComponent<MainMenu>();
		menu.AddComponent<AudioSource>();
		controller.MainMenu = second.MainPanel = Make("MainMenu");
		controller.LiveMenu = Make("LiveMenu");
		// One inactive object serves as both the store and the car selection panel.
		controller.Store = controller.CarSelectionPanel = Make("Store", false);
		controller.ModeSelection = Make("ModeSelection", false);
		controller.LevelSelection = second.LevelSelection = Make("LevelSelection", false);
		controller.Loading = second.Loading = Make("Loading", false);
		controller.Loading.AddComponent<bl_SceneLoader>();
		controller.QuitApp = second.Quitpanel = Make("QuitApp", false);
		controller.BacktoMenuBtn = Make("BacktoMenuBtn");
		controller.RewardedVideoBtn = Make("RewardedVideoBtn");
		controller.MenuSound = Add<AudioSource>("MenuSound");
		controller.Sound = Add<Toggle>("Sound");
		// The listener ignores the new value and just calls SoundToggle, once for each real change
		// of isOn.
		controller.Sound.onValueChanged.AddListener(on => controller.SoundToggle());
		// Makes Level1 to Level12, each locked until a menu script opens it.
		controller.Levels = Enumerable.Range(1, 12).Select(i => Add<Button>("Level" + i)).ToArray();
		foreach (Button level in controller.Levels)
		{
			level.interactable = false;
		}
		second.SOundOn = Make("SoundOn");
		second.SOundOff = Make("SoundOff", false);
		second.SOundOff.AddComponent<musicONOFF>();
		second.lockImages = Enumerable.Range(1, 10).Select(i => Make("Lock" + i)).ToArray();
	}

	static void GamePlay()
	{
		GameObject managerObject = Make("Game Manager");
		gameManager manager = managerObject.AddComponent<gameManager>();
		managerObject.AddComponent<AudioSource>();
		manager.GameTime = 120;
		// The inspector's health and slider, kept where no bus of 1 to 4 is chosen.
		manager.PlayerHealth = 100;
		manager.GameUI = Make("GameUI");
		manager.PausePanel = Make("PausePanel");
		manager.ObjectiveComplete = Make("ObjectiveComplete");
		manager.ObjectiveFailed = Make("ObjectiveFailed");
		manager.TimeOver = Make("TimeOver");
		manager.GameCompleted = Make("GameCompleted");
		manager.Objective = Make("Objective");
		manager.Loading = Make("Loading");
		manager.Loading.AddComponent<bl_SceneLoader>();
		manager.steer = Make("steer");
		manager.button = Make("button");
		manager.Timer = Add<Text>("Timer");
		manager.Cash = Add<Text>("Cash");
		manager.HealthSlider = Add<Slider>("HealthSlider");
		manager.HealthSlider.maxValue = 100;
		manager.gameplaySound = Add<AudioSource>("GameplaySound");
		// The countdown images Start1 to Start3 start hidden.
		manager.startimage = Enumerable.Range(1, 3).Select(i => Make("Start" + i, false)).ToArray();
		// Bus1 to Bus4 are each hidden and tagged Player; the race shows the chosen one.
		manager.Player_Cars = Enumerable.Range(1, 4).Select(Bus).ToArray();
		manager.Opponent = Enumerable.Range(1, 2).Select(i => Tagged("Opponent" + i, "Opponent", false)).ToArray();
		PlayerController finish = Add<PlayerController>("Finish");
		finish.gameObject.AddComponent<Collider>();
		finish.transform.position = new Vector3(0, 0, 500);
		Tagged("TrafficCar", "Car", true);
		Tagged("Water", "Water", true);
		BearScript bear = Add<BearScript>("BearZone");
		bear.gameObject.AddComponent<Collider>();
		bear._bear = Make("Bear");
		// With the bear at x 5 and a bus body at the origin, LookAt gives (-5, 0, 0), which
		// normalizes to (-1, 0, 0).
		bear._bear.transform.position = new Vector3(5, 0, 0);
		bear._bear.AddComponent<Animation>();
		bear._bear.AddComponent<AudioSource>().enabled = false;
		GameObject river = Make("River");
		river.AddComponent<RiverSound>();
		river.AddComponent<AudioSource>();
		river.AddComponent<Collider>();
		blink sign = Add<blink>("Sign");
		sign.gameObject.AddComponent<Renderer>();
		sign.a = new Texture { name = "SignA" };
		sign.b = new Texture { name = "SignB" };
		sign.c = new Texture { name = "SignC" };
		GameObject canvas = Make("Canvas");
		CanvasControl control = canvas.AddComponent<CanvasControl>();
		control.PausePanel = manager.PausePanel;
		control.Loading = manager.Loading;
		canvas.AddComponent<HandlingButtons>()._pauseButton = Make("PauseButton");
		GEARHANDLER gears = canvas.AddComponent<GEARHANDLER>();
		gears.race = Make("Race");
		gears.brake = Make("Brake");
		gears.gearUP = Make("GearUp");
		gears.gearDOWN = Make("GearDown");
		canvas.AddComponent<AudioSource>();
		ButtonSteeringHandler steering = canvas.AddComponent<ButtonSteeringHandler>();
		steering.steer = manager.steer;
		steering.button = manager.button;
		// Makes Level1 to Level10 under the canvas. Only the one matching the stored "Level
		// Number", read as the scene is built, starts active, so 0 or a number above 10 leaves all
		// hidden.
		steering._levels = Enumerable.Range(1, 10).Select(i => Make("Level" + i, i == PlayerPrefs.GetInt("Level Number"))).ToArray();
		int selected = PlayerPrefs.GetInt("SelectedBus");
		// A stored bus of 1 to 4 picks Player_Cars[selected - 1], so 3 gives Bus3; 0 (unset) or
		// any other value falls back to Bus1.
		GameObject bus = manager.Player_Cars[selected >= 1 && selected <= 4 ? selected - 1 : 0];
		// All ten level entries point at the same chosen bus.
		steering._Vehicles = Enumerable.Repeat(bus, 10).ToArray();
	}

	static GameObject Bus(int number)
	{
		GameObject bus = Tagged("Bus" + number, "Player", false);
		bus.AddComponent<Rigidbody>();
		bus.AddComponent<RCC_CarControllerV3>();
		// GetComponent<AudioSource> on the bus returns this first, disabled source; the crash
		// sound is the second.
		bus.AddComponent<AudioSource>().enabled = false;
		CollisionBus crash = bus.AddComponent<CollisionBus>();
		crash.collision_Sound = bus.AddComponent<AudioSource>();
		crash.Tyres = new GameObject[0];
		bus.AddComponent<VehicleController>()._watersplash = Child("Bus" + number + "Splash", bus);
		// The body keeps the default "Untagged" tag, unlike the bus itself, which is tagged
		// Player.
		Child("Bus" + number + "Body", bus).AddComponent<Collider>();
		return bus;
	}
}
