/*
 * Drives the main menu scene: it moves the player between panels (main menu, store, level
 * selection, mode selection, loading, quit dialog) by toggling GameObjects, and stores choices
 * such as play mode, level, bus, opponent and sound in PlayerPrefs. Awake seeds the PlayerPrefs
 * defaults and Start unlocks level buttons from them, so Awake must run first. Single-player picks
 * go from Play to LevelChecking, which loads a scene directly. Multiplayer picks go through
 * ModeSelection, where ModeSelect loads the scene. Update polls every frame for the Escape key, a
 * next-level request and rewarded-ad availability.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;
using Heyzap;
public class MenuController : MonoBehaviour
{
	public GameObject MainMenu;

	public GameObject CarSelectionPanel;

	public GameObject LiveMenu;

	public GameObject ModeSelection;

	public GameObject Store;

	public GameObject LevelSelection;

	public GameObject Loading;

	public GameObject QuitApp;

	public GameObject BacktoMenuBtn;

	/// <summary>
	/// Guards Escape handling: after one press is handled it stays true until a menu action resets
	/// it, so holding or repeating Escape does not reopen the dialog or navigate twice.
	/// </summary>
	public bool isReady;

	public bool quitApp;

	public AudioSource MenuSound;

	public GameObject RewardedVideoBtn;

	/// <summary>
	/// Either "MainMenu" or "LevelSelection"; Update reads it to decide what Escape does.
	/// </summary>
	public string Selection;

	public Toggle Sound;

	public int ads;

	/// <summary>
	/// Index i is level i+1; Start enables the first "Level Completed" minus one of these buttons.
	/// </summary>
	public Button[] Levels;

	public AudioSource ButtonSound;

	private void Awake()
	{
		AdsManager.instance.InitializeAds();
		AdsManager.instance.requestBanner();
		// Resets time scale to normal speed so menu UI and loading run unpaused.
		Time.timeScale = 1f;
		Selection = "MainMenu";
		quitApp = false;
		isReady = false;
		// PlayerPrefs.GetInt returns 0 for a missing key, so each zero check below seeds a default
		// on a fresh install: sound on, level 1, and a completed counter of 2.
		if (PlayerPrefs.GetInt("Fisrt Time Play") == 0)
		{
			PlayerPrefs.SetInt("Sound", 1);
			PlayerPrefs.SetInt("Fisrt Time Play", 1);
		}
		if (PlayerPrefs.GetInt("Level Number") == 0)
		{
			PlayerPrefs.SetInt("Level Number", 1);
		}
		if (PlayerPrefs.GetInt("Level Completed") == 0)
		{
			PlayerPrefs.SetInt("Level Completed", 2);
		}
		// Syncs the toggle with the saved sound setting before any panel is shown.
		if (PlayerPrefs.GetInt("Sound") == 1)
		{
			Sound.isOn = true;
		}
		else
		{
			Sound.isOn = false;
		}
		MainMenu.SetActive(true);
		LevelSelection.SetActive(false);
		Loading.SetActive(false);
		QuitApp.SetActive(false);
		// Prefers an AudioSource on this object; otherwise keeps whatever was assigned in the
		// inspector, which may be null, and ButtonClick checks for that.
		if (GetComponent<AudioSource>() != null)
		{
			ButtonSound = GetComponent<AudioSource>();
		}
	}

	private void Start()
	{
		ads = 1;
		Debug.Log("Adsssssssssssssssssssssssssssssssssssssssssssssssssssssssssss");
		if (ads % 2 == 0)
		{
			AdsManager.instance.showAd(adLocation.MainMenu);
		}
		ads++;
		// With the default "Level Completed" of 2 the loop runs for i = 0 only, unlocking just the
		// first level button; a value of 5 unlocks indices 0 to 3.
		for (int i = 0; i < PlayerPrefs.GetInt("Level Completed") - 1; i++)
		{
			Levels[i].interactable = true;
		}
		if (PlayerPrefs.GetInt("Sound") == 1)
		{
			MenuSound.Play();
		}
		else
		{
			MenuSound.Stop();
		}
		PlayerPrefs.SetInt("isMain", 1);
	}

	private void Update()
	{
		// While the flag is set, the level selection is forced open every frame and the back
		// button stays hidden.
		if (gameManager.nextlevel)
		{
			LevelSelection.SetActive(true);
			BacktoMenuBtn.SetActive(false);
		}
		if (Input.GetKeyDown(KeyCode.Escape) && !quitApp)
		{
			ButtonClick();
			quitApp = true;
			// From the main menu Escape opens the quit dialog and leaves quitApp true until No()
			// clears it; from level selection BackToMenu clears it at once.
			if (Selection == "MainMenu")
			{
				QuitApp.SetActive(true);
			}
			else if (Selection == "LevelSelection")
			{
				BackToMenu();
			}
		}
		// The rewarded-video button shows if any of the three ad providers has a rewarded ad
		// ready, re-checked each frame.
		if (GoogleMobileAdsDemoScript.instance.isRewardedVideoLoaded() || Advertisement.IsReady() || HZIncentivizedAd.IsAvailable())
		{
			RewardedVideoBtn.SetActive(true);
		}
		else
		{
			RewardedVideoBtn.SetActive(false);
		}
	}

	public void rewardVideo()
	{
		AdsManager.instance.showAd(adLocation.RewardedVideo);
		Debug.Log("caaaaaaaaaaaaaaaaaaaash" + PlayerPrefs.GetInt("CashForGun"));
	}

	public void SinglePlayer()
	{
		ButtonClick();
		MainMenu.SetActive(false);
		Store.SetActive(true);
		// A value of 1 marks single-player; LevelChecking reads this key to choose between loading
		// directly and opening mode selection.
		PlayerPrefs.SetInt("SinglePlayer", 1);
		Debug.Log("single playerrrrrrrrrrrrr" + PlayerPrefs.GetInt("SinglePlayer"));
		Debug.Log("Level Number Pref" + PlayerPrefs.GetInt("SinglePlayer"));
		AdsManager.instance.showAd(adLocation.Store);
		quitApp = false;
	}

	public void MultiPlayer()
	{
		ButtonClick();
		MainMenu.SetActive(false);
		Store.SetActive(true);
		// A value of 2 routes LevelChecking to ModeSelection instead of loading a scene.
		PlayerPrefs.SetInt("SinglePlayer", 2);
		Debug.Log("single playerrrrrrrrrrrrr" + PlayerPrefs.GetInt("SinglePlayer"));
		AdsManager.instance.showAd(adLocation.Store);
		quitApp = false;
	}

	public void Play()
	{
		ButtonClick();
		MainMenu.SetActive(false);
		Store.SetActive(false);
		Debug.Log("llllllllllllllllllllllllllllllllllllllll" + PlayerPrefs.GetInt("SelectedBus"));
		LevelSelection.SetActive(true);
		AdsManager.instance.showAd(adLocation.LevelSelection);
		quitApp = false;
		// Lets Escape return from the level list through BackToMenu.
		Selection = "LevelSelection";
	}

	public void Rate()
	{
		ButtonClick();
		Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.hillbus.racing");
	}

	public void PrivacyLink()
	{
		ButtonClick();
		Application.OpenURL("http://studio.example/privacy.html");
	}

	public void More()
	{
		ButtonClick();
		Application.OpenURL("https://play.google.com/store/apps/developer?id=Example+Games");
	}

	/// <summary>
	/// Reads the toggle's new state and saves it, so ButtonClick and the next Awake and Start
	/// follow the same setting.
	/// </summary>
	public void SoundToggle()
	{
		if (Sound.isOn)
		{
			MenuSound.Play();
			ButtonClick();
			PlayerPrefs.SetInt("Sound", 1);
		}
		else
		{
			MenuSound.Stop();
			PlayerPrefs.SetInt("Sound", 0);
		}
	}

	public void BackToMenu()
	{
		ButtonClick();
		CarSelectionPanel.SetActive(true);
		LevelSelection.SetActive(false);
		quitApp = false;
		Selection = "MainMenu";
	}

	public void BackToLevels()
	{
		ButtonClick();
		LevelSelection.SetActive(true);
		ModeSelection.SetActive(false);
		quitApp = false;
		Selection = "LevelSelection";
	}

	/// <summary>
	/// Saves the chosen level first, because both this branch chain and ModeSelect read "Level
	/// Number" back from PlayerPrefs.
	/// </summary>
	public void LevelChecking(int levelNumber)
	{
		ButtonClick();
		PlayerPrefs.SetInt("Level Number", levelNumber);
		Loading.SetActive(true);
		if (PlayerPrefs.GetInt("SinglePlayer") == 1)
		{
			AdsManager.instance.showAd(adLocation.Loading);
			// Levels 1 to 12 map onto five scenes, e.g. level 7 loads "GamePlay_Winter"; any other
			// number loads nothing while Loading stays visible.
			if (PlayerPrefs.GetInt("Level Number") == 1)
			{
				Loading.GetComponent<bl_SceneLoader>().LoadLevel("GamePlay_Summer");
			}
			else if (PlayerPrefs.GetInt("Level Number") == 2)
			{
				Loading.GetComponent<bl_SceneLoader>().LoadLevel("GamePlay_Desert");
			}
			else if (PlayerPrefs.GetInt("Level Number") == 3)
			{
				Loading.GetComponent<bl_SceneLoader>().LoadLevel("GamePlay_Winter");
			}
			else if (PlayerPrefs.GetInt("Level Number") == 4)
			{
				Loading.GetComponent<bl_SceneLoader>().LoadLevel("GamePlay_Night");
			}
			else if (PlayerPrefs.GetInt("Level Number") == 5)
			{
				Loading.GetComponent<bl_SceneLoader>().LoadLevel("GamePlay_Autumn");
			}
			else if (PlayerPrefs.GetInt("Level Number") == 6)
			{
				Loading.GetComponent<bl_SceneLoader>().LoadLevel("GamePlay_Summer");
			}
			else if (PlayerPrefs.GetInt("Level Number") == 7)
			{
				Loading.GetComponent<bl_SceneLoader>().LoadLevel("GamePlay_Winter");
			}
			else if (PlayerPrefs.GetInt("Level Number") == 8)
			{
				Loading.GetComponent<bl_SceneLoader>().LoadLevel("GamePlay_Desert");
			}
			else if (PlayerPrefs.GetInt("Level Number") == 9)
			{
				Loading.GetComponent<bl_SceneLoader>().LoadLevel("GamePlay_Autumn");
			}
			else if (PlayerPrefs.GetInt("Level Number") == 10)
			{
				Loading.GetComponent<bl_SceneLoader>().LoadLevel("GamePlay_Night");
			}
			else if (PlayerPrefs.GetInt("Level Number") == 11)
			{
				Loading.GetComponent<bl_SceneLoader>().LoadLevel("GamePlay_Summer");
			}
			else if (PlayerPrefs.GetInt("Level Number") == 12)
			{
				Loading.GetComponent<bl_SceneLoader>().LoadLevel("GamePlay_Desert");
			}
		}
		else if (PlayerPrefs.GetInt("SinglePlayer") == 2)
		{
			ModeSelection.SetActive(true);
		}
		// Runs for both modes, hiding the level list and setting Escape back to main-menu
		// behaviour.
		LevelSelection.SetActive(false);
		Selection = "MainMenu";
	}

	public void ModeSelect(int mode)
	{
		Debug.Log("Modeeeeeeeeeeeeeeeeeeeeeeeeeeeeeeeeeeeeee" + PlayerPrefs.GetInt("Level Number"));
		ButtonClick();
		ModeSelection.SetActive(false);
		Loading.SetActive(true);
		// Only modes 1 and 2 are written; any other value leaves the previously stored "Opponent"
		// unchanged.
		if (mode == 1)
		{
			PlayerPrefs.SetInt("Opponent", 1);
		}
		else if (mode == 2)
		{
			PlayerPrefs.SetInt("Opponent", 2);
		}
		AdsManager.instance.showAd(adLocation.Loading);
		// Uses the same level-to-scene mapping as LevelChecking, with the level number saved
		// there.
		if (PlayerPrefs.GetInt("Level Number") == 1)
		{
			Loading.GetComponent<bl_SceneLoader>().LoadLevel("GamePlay_Summer");
		}
		else if (PlayerPrefs.GetInt("Level Number") == 2)
		{
			Loading.GetComponent<bl_SceneLoader>().LoadLevel("GamePlay_Desert");
		}
		else if (PlayerPrefs.GetInt("Level Number") == 3)
		{
			Loading.GetComponent<bl_SceneLoader>().LoadLevel("GamePlay_Winter");
		}
		else if (PlayerPrefs.GetInt("Level Number") == 4)
		{
			Loading.GetComponent<bl_SceneLoader>().LoadLevel("GamePlay_Night");
		}
		else if (PlayerPrefs.GetInt("Level Number") == 5)
		{
			Loading.GetComponent<bl_SceneLoader>().LoadLevel("GamePlay_Autumn");
		}
		else if (PlayerPrefs.GetInt("Level Number") == 6)
		{
			Loading.GetComponent<bl_SceneLoader>().LoadLevel("GamePlay_Summer");
		}
		else if (PlayerPrefs.GetInt("Level Number") == 7)
		{
			Loading.GetComponent<bl_SceneLoader>().LoadLevel("GamePlay_Winter");
		}
		else if (PlayerPrefs.GetInt("Level Number") == 8)
		{
			Loading.GetComponent<bl_SceneLoader>().LoadLevel("GamePlay_Desert");
		}
		else if (PlayerPrefs.GetInt("Level Number") == 9)
		{
			Loading.GetComponent<bl_SceneLoader>().LoadLevel("GamePlay_Autumn");
		}
		else if (PlayerPrefs.GetInt("Level Number") == 10)
		{
			Loading.GetComponent<bl_SceneLoader>().LoadLevel("GamePlay_Night");
		}
		else if (PlayerPrefs.GetInt("Level Number") == 11)
		{
			Loading.GetComponent<bl_SceneLoader>().LoadLevel("GamePlay_Summer");
		}
		else if (PlayerPrefs.GetInt("Level Number") == 12)
		{
			Loading.GetComponent<bl_SceneLoader>().LoadLevel("GamePlay_Desert");
		}
	}

	public void BusSelect(int bus)
	{
		ButtonClick();
		PlayerPrefs.SetInt("SelectedBus", bus);
	}

	public void ButtonClick()
	{
		// Plays only when an AudioSource exists and sound is enabled in PlayerPrefs, so every menu
		// action can call it unconditionally.
		if (ButtonSound != null && PlayerPrefs.GetInt("Sound") == 1)
		{
			ButtonSound.Play();
		}
	}

	public void Yes()
	{
		ButtonClick();
		Application.Quit();
	}

	/// <summary>
	/// Closes the quit dialog, restores the main and live menus, and re-arms Escape handling.
	/// </summary>
	public void No()
	{
		ButtonClick();
		MainMenu.SetActive(true);
		LiveMenu.SetActive(true);
		QuitApp.SetActive(false);
		quitApp = false;
	}
}
