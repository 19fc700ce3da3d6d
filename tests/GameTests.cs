/*
 * Drives the whole game from outside, as a player would. Each test boots to the splash, feeds
 * command lines through Program.Run, then checks the active scene, which objects are active,
 * component values, the audio and time statics and the stored preferences. Time passes only
 * through "wait", in frames of 0.02 s, so "wait 0.1" is five frames. A check placed between two
 * waits pins the moment of a change to that span. Clicks name script methods, written as
 * Script.Method where two scripts share a method name.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// The engine's statics are shared by every test.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts the game as the console start does and drives it with the start's commands.
/// </summary>
public class GameTests
{
	/// <summary>
	/// xUnit makes a new instance for each test, so this runs before every test. It puts back each
	/// static that an earlier test or the game may have changed, then boots, which loads the splash
	/// and runs its first frame.
	/// </summary>
	public GameTests()
	{
		PlayerPrefs.DeleteAll();
		Time.timeScale = 1;
		AudioListener.volume = 1;
		AudioListener.pause = false;
		Application.openedURL = null;
		Application.quitRequested = false;
		Advertisement.testVideoReady = false;
		gameManager.nextlevel = false;
		MainMenu.LevelSelected = 0;
		musicONOFF.isSound = false;
		Program.Boot();
	}

	static void Run(params string[] lines)
	{
		foreach (string line in lines)
		{
			Program.Run(line);
		}
	}

	static string Scene()
	{
		return SceneManager.GetActiveScene().name;
	}

	static bool Shown(string name)
	{
		// True only while an active object has that name, through the stub's conversion of a
		// GameObject to bool.
		return GameObject.Find(name);
	}

	static T Get<T>(string name)
	{
		// Throws when no active object has that name, so use it only for objects that are shown.
		return GameObject.Find(name).GetComponent<T>();
	}

	/// <summary>
	/// From the splash to the moment the level's track has loaded, before its first frame.
	/// </summary>
	static void Race(int bus, int level)
	{
		// The "wait 5" covers the splash; the bus and level numbers reach the click handlers as
		// their arguments.
		Run("wait 5", "click SinglePlayer", "click BusSelect " + bus, "click Play", "click LevelChecking " + level);
	}

	/// <summary>
	/// A failed race shows TimeOver, hides the race UI and stops time.
	/// </summary>
	static void AssertFailed()
	{
		Assert.True(Shown("TimeOver"));
		Assert.False(Shown("GameUI"));
		Assert.Equal(0, Time.timeScale);
	}

	[Fact]
	public void SplashOpensTheMainMenuAfterFiveSeconds()
	{
		// 2.5 s is 125 frames: the splash is still up then, and by 5 s the main menu has loaded.
		Run("wait 2.5");
		Assert.Equal("Splash", Scene());
		Run("wait 2.5");
		Assert.Equal("MainMenu", Scene());
	}

	[Fact]
	public void MainMenuSeedsAFirstLaunchAndOpensTheCompletedLevels()
	{
		Run("wait 5");
		Assert.Equal(1, PlayerPrefs.GetInt("Sound"));
		Assert.Equal(1, PlayerPrefs.GetInt("Level Number"));
		Assert.Equal(2, PlayerPrefs.GetInt("Level Completed"));
		Assert.True(Get<Button>("Level1").interactable);
		Assert.False(Get<Button>("Level2").interactable);
		Assert.True(Get<AudioSource>("MenuSound").isPlaying);
		// Setting the preference alone changes nothing here. The menu is rebuilt with
		// Engine.Load(1) and given one frame so its scripts read the new value: 5 completed opens
		// Level1 to Level4 but not Level5.
		PlayerPrefs.SetInt("Level Completed", 5);
		Engine.Load(1);
		Engine.Frame();
		Assert.True(Get<Button>("Level4").interactable);
		Assert.False(Get<Button>("Level5").interactable);
	}

	[Fact]
	public void SinglePlayerStartsTheLevelsTrackWithTheChosenBus()
	{
		Race(3, 3);
		Run("wait 0.1");
		Assert.Equal("GamePlay_Winter", Scene());
		Assert.True(Shown("Bus3"));
		Assert.False(Shown("Bus1"));
		// Level 3 sets both the health and its maximum to 60, in place of the scene's 100.
		Assert.Equal(60, Get<Slider>("HealthSlider").value);
		Assert.Equal(60, Get<Slider>("HealthSlider").maxValue);
		Assert.True(Get<AudioSource>("GameplaySound").isPlaying);
		Assert.Equal(1, AudioListener.volume);
	}

	[Fact]
	public void SinglePlayerLevelOutsideTheTwelveLoadsNothing()
	{
		// A level number past 12 leaves the loading panel up in the menu, and no track loads.
		Race(1, 13);
		Run("wait 1");
		Assert.Equal("MainMenu", Scene());
		Assert.True(Shown("Loading"));
	}

	[Fact]
	public void MultiPlayerChoosesTheOpponentBeforeTheTrack()
	{
		// In multiplayer the level click only opens the mode panel. The track loads after
		// ModeSelect, whose number is stored as "Opponent" and picks which opponent is shown.
		Run("wait 5", "click MultiPlayer", "click BusSelect 2", "click Play", "click LevelChecking 4", "wait 1");
		Assert.Equal("MainMenu", Scene());
		Assert.True(Shown("ModeSelection"));
		Run("click ModeSelect 2", "wait 0.1");
		Assert.Equal("GamePlay_Night", Scene());
		Assert.Equal(2, PlayerPrefs.GetInt("Opponent"));
		Assert.True(Shown("Opponent2"));
		Assert.False(Shown("Opponent1"));
		Assert.True(Shown("Bus2"));
	}

	[Fact]
	public void SoundOffIsStoredAndSilencesTheRace()
	{
		// The toggle starts on, so this one flip turns sound off, and its listener stores 0.
		Run("wait 5", "toggle Sound");
		Assert.Equal(0, PlayerPrefs.GetInt("Sound"));
		Assert.False(Get<AudioSource>("MenuSound").isPlaying);
		Race(1, 1);
		Run("wait 0.1");
		Assert.False(Get<AudioSource>("GameplaySound").isPlaying);
		Assert.Equal(0, AudioListener.volume);
	}

	[Fact]
	public void EscapeAsksToQuitOnceUntilNo()
	{
		Run("wait 5");
		// The menu object's own AudioSource serves as the click sound. It is stopped between keys
		// so that a new Play shows up in isPlaying.
		AudioSource click = Get<AudioSource>("Menu");
		Run("key Escape");
		Assert.True(Shown("QuitApp"));
		Assert.True(click.isPlaying);
		click.Stop();
		// A second Escape while the quit panel is open plays no click.
		Run("key Escape");
		Assert.False(click.isPlaying);
		Run("click No");
		Assert.False(Shown("QuitApp"));
		click.Stop();
		Run("key Escape");
		Assert.True(click.isPlaying);
		Assert.False(Application.quitRequested);
		Run("click Yes");
		Assert.True(Application.quitRequested);
	}

	[Fact]
	public void LinksOpenTheirAddresses()
	{
		Run("wait 5");
		// The two MainMenu-qualified names give other addresses than the unqualified More and
		// Rate. An unqualified name goes to the first active script with that method, which here
		// is a different script.
		foreach (string[] link in new[]
		{
			new[] { "Rate", "https://play.google.com/store/apps/details?id=com.example.hillbus.racing" },
			new[] { "More", "https://play.google.com/store/apps/developer?id=Example+Games" },
			new[] { "PrivacyLink", "http://studio.example/privacy.html" },
			new[] { "MainMenu.More", "https://play.google.com/store/apps/details?id=Example+Developer" },
			new[] { "MainMenu.Rateus", "https://play.google.com/store/apps/details?id=com.example.offroad.prado.drive" }
		})
		{
			Run("click " + link[0]);
			Assert.Equal(link[1], Application.openedURL);
		}
	}

	[Fact]
	public void RewardedVideoButtonShowsOnlyWhileAVideoIsReady()
	{
		Run("wait 5");
		Assert.False(Shown("RewardedVideoBtn"));
		Advertisement.testVideoReady = true;
		// One frame after the ad flag is set is enough for the reward button to appear.
		Run("wait 0.02");
		Assert.True(Shown("RewardedVideoBtn"));
	}

	[Fact]
	public void RaceCountsDownThenTimesTheRace()
	{
		Race(1, 1);
		// Counted from the end of Race, the waits bracket each switch. After 0.1 s nothing is
		// shown; Start1 appears by 0.7 s, Start2 by 1.36 s and Start3 by 2.02 s. The race UI
		// appears by 2.62 s.
		Run("wait 0.1");
		Assert.False(Shown("GameUI"));
		Assert.False(Shown("Start1"));
		Run("wait 0.6");
		Assert.True(Shown("Start1"));
		Run("wait 0.66");
		Assert.True(Shown("Start2"));
		Assert.False(Shown("Start1"));
		Run("wait 0.66");
		Assert.True(Shown("Start3"));
		Assert.False(Shown("Start2"));
		Run("wait 0.6");
		Assert.False(Shown("Start3"));
		Assert.True(Shown("GameUI"));
		Assert.Equal("01:57", Get<Text>("Timer").text);
	}

	[Fact]
	public void ObjectiveOkHidesTheObjectiveAndShowsTheRace()
	{
		Race(1, 1);
		Run("wait 0.1");
		Assert.True(Shown("Objective"));
		Run("click objOK");
		Assert.False(Shown("Objective"));
		Assert.True(Shown("GameUI"));
	}

	[Fact]
	public void WinPaysUnlocksTheNextLevelOnlyOnceAndFreezes()
	{
		PlayerPrefs.SetInt("Level Completed", 4);
		Race(1, 3);
		// The win panel appears between 0.5 and 1 s after the bus enters the finish.
		Run("wait 3", "enter Finish Bus1", "wait 0.5");
		Assert.False(Shown("ObjectiveComplete"));
		Run("wait 0.5");
		Assert.True(Shown("ObjectiveComplete"));
		// Winning level 3 with 4 completed raises the count to 5; the later win of level 1 leaves
		// it at 5.
		Assert.Equal(5, PlayerPrefs.GetInt("Level Completed"));
		Assert.Equal("200", Get<Text>("Cash").text);
		Assert.Equal(0, Time.timeScale);
		Assert.False(Shown("GameCompleted"));
		Run("click Next", "click LevelChecking 1", "wait 3", "enter Finish Bus1", "wait 1");
		Assert.Equal(5, PlayerPrefs.GetInt("Level Completed"));
		Run("click Next", "click LevelChecking 12", "wait 3", "enter Finish Bus1", "wait 1");
		// Winning level 12 shows GameCompleted, which neither earlier win did.
		Assert.True(Shown("GameCompleted"));
		Assert.Equal(1300, PlayerPrefs.GetInt("CashForGun"));
	}

	[Fact]
	public void TimeOverTrafficAndAnOpponentAtTheFinishFailTheRace()
	{
		Race(1, 1);
		// Racing 119 s stays inside the 120 s limit; 1.1 s more crosses it.
		Run("wait 119");
		Assert.False(Shown("TimeOver"));
		Run("wait 1.1");
		AssertFailed();
		Assert.Equal("00:00", Get<Text>("Timer").text);
		Run("click Main_Menu", "click SinglePlayer", "click BusSelect 2", "click Play", "click LevelChecking 1", "wait 3");
		// Four traffic hits are allowed; the fifth fails the race.
		for (int hit = 0; hit < 4; hit++)
		{
			Run("enter Bus2 TrafficCar");
		}
		Assert.False(Shown("TimeOver"));
		Run("enter Bus2 TrafficCar");
		AssertFailed();
		Run("click Main_Menu", "click MultiPlayer", "click Play", "click LevelChecking 1", "click ModeSelect 1", "wait 3");
		Assert.False(Shown("TimeOver"));
		// An opponent that reaches the finish first fails the race. Once the bus has finished, the
		// same opponent arriving no longer does.
		Run("enter Finish Opponent1");
		AssertFailed();
		Run("click Main_Menu", "click MultiPlayer", "click Play", "click LevelChecking 1", "click ModeSelect 1", "wait 3");
		Run("enter Finish Bus2", "enter Finish Opponent1", "wait 1");
		Assert.True(Shown("ObjectiveComplete"));
		Assert.False(Shown("TimeOver"));
	}

	[Fact]
	public void PauseMenuFreezesTheTimerAndLeavesTheRace()
	{
		Race(1, 2);
		// After Escape, the timer text stays the same across 2 s of frames; Resume lets it move
		// again.
		Run("wait 3", "key Escape");
		string time = Get<Text>("Timer").text;
		Run("wait 2");
		Assert.Equal(time, Get<Text>("Timer").text);
		Assert.True(Shown("PausePanel"));
		Assert.False(Shown("GameUI"));
		Run("click Resume", "wait 2");
		Assert.NotEqual(time, Get<Text>("Timer").text);
		Assert.False(Shown("PausePanel"));
		Assert.True(Shown("GameUI"));
		// The pause button also sets the volume and the time scale to 0.
		Run("click Pause");
		Assert.True(Shown("PausePanel"));
		Assert.Equal(0, AudioListener.volume);
		Assert.Equal(0, Time.timeScale);
		Run("click Restart", "wait 0.5");
		// Restart reloads level 2's track, GamePlay_Desert, with the timer back at 01:59 after
		// half a second.
		Assert.Equal("GamePlay_Desert", Scene());
		Assert.Equal("01:59", Get<Text>("Timer").text);
		Run("click Next", "wait 0.02");
		// Next opens level selection with the back-to-menu button hidden.
		Assert.True(Shown("LevelSelection"));
		Assert.False(Shown("BacktoMenuBtn"));
		Run("click LevelChecking 2", "wait 1", "click Main_Menu", "wait 0.02");
		Assert.Equal("MainMenu", Scene());
		Assert.False(Shown("LevelSelection"));
	}

	[Fact]
	public void SteeringSwitchesSetTheControlAndTheBusSteering()
	{
		Race(1, 1);
		// The unqualified clicks reach the first active script that has the method, and the
		// qualified ones below reach ButtonSteeringHandler itself. So the same method names leave
		// underSteering set the opposite way.
		Run("wait 0.1", "click leftrightButton");
		RCC_CarControllerV3 bus = Get<RCC_CarControllerV3>("Bus1");
		Assert.True(Shown("steer"));
		Assert.False(Shown("button"));
		Assert.True(bus.underSteering);
		Run("click steeringButton");
		Assert.True(Shown("button"));
		Assert.False(Shown("steer"));
		Assert.False(bus.underSteering);
		Run("click ButtonSteeringHandler.steeringButton");
		Assert.True(bus.underSteering);
		Run("click ButtonSteeringHandler.leftrightButton");
		Assert.True(Shown("steer"));
		Assert.False(Shown("button"));
		Assert.False(bus.underSteering);
	}

	[Fact]
	public void GearButtonsSwapAndClick()
	{
		Race(1, 1);
		Run("wait 0.1");
		Assert.False(Shown("GearDown"));
		Run("click geardown");
		Assert.True(Shown("GearDown"));
		Assert.True(Shown("Brake"));
		Assert.False(Shown("GearUp"));
		Assert.False(Shown("Race"));
		Assert.True(Get<AudioSource>("Canvas").isPlaying);
		Run("click gearup");
		Assert.True(Shown("GearUp"));
		Assert.True(Shown("Race"));
		Assert.False(Shown("GearDown"));
		Assert.False(Shown("Brake"));
	}

	[Fact]
	public void PauseButtonHidesAndShows()
	{
		Race(1, 1);
		Run("wait 0.1", "click Hide");
		Assert.False(Shown("PauseButton"));
		Run("click Active");
		Assert.True(Shown("PauseButton"));
	}

	[Fact]
	public void WaterSplashFollowsTheSpeedAndItsSoundStopsAfterFourSeconds()
	{
		Race(1, 1);
		Run("wait 0.1", "speed 5", "enter Bus1 Water");
		// GetComponent gives the first AudioSource on Bus1. That is the splash sound Scenes.Bus
		// disables, not the crash sound.
		AudioSource splash = Get<AudioSource>("Bus1");
		Assert.True(Shown("Bus1Splash"));
		Assert.True(splash.enabled);
		// The splash sound is still on at 3.9 s and off by 4 s.
		Run("wait 3.9");
		Assert.True(splash.enabled);
		Run("wait 0.1");
		Assert.False(splash.enabled);
		// A stay at speed 2 hides the splash and a stay at speed 3 shows it, so the threshold lies
		// between them.
		Run("speed 2", "stay Bus1 Water");
		Assert.False(Shown("Bus1Splash"));
		Run("speed 3", "stay Bus1 Water");
		Assert.True(Shown("Bus1Splash"));
		Run("exit Bus1 Water");
		Assert.False(Shown("Bus1Splash"));
		// setPosition is passed the Finish object. Bus1 moves to its z of 500 and becomes
		// kinematic.
		Run("click setPosition Finish");
		Assert.Equal(500, Get<Transform>("Bus1").position.z);
		Assert.True(Get<Rigidbody>("Bus1").isKinematic);
	}

	[Fact]
	public void CrashSoundNeedsSoundOnAndTheDragIsResetEachFrame()
	{
		Race(1, 1);
		Run("wait 0.1", "hit Bus1 TrafficCar");
		// The second AudioSource on the bus is the crash sound.
		AudioSource crash = GameObject.Find("Bus1").GetComponents<AudioSource>()[1];
		Assert.True(crash.isPlaying);
		crash.Stop();
		PlayerPrefs.SetInt("Sound", 0);
		Run("hit Bus1 TrafficCar");
		Assert.False(crash.isPlaying);
		Rigidbody body = Get<Rigidbody>("Bus1");
		// Whatever the drag is set to, the next frame puts it back to 3.5.
		body.angularDrag = 0;
		Run("wait 0.02");
		Assert.Equal(3.5f, body.angularDrag);
	}

	[Fact]
	public void BearRoarsAtAndFacesUntaggedCollidersOnly()
	{
		Race(1, 1);
		// Bus1 itself is tagged Player and draws no roar; its untagged body child does.
		Run("wait 0.1", "stay BearZone Bus1");
		Animation roar = Get<Animation>("Bear");
		Assert.False(roar.isPlaying);
		Assert.False(Get<AudioSource>("Bear").enabled);
		Run("stay BearZone Bus1Body");
		Assert.True(roar.isPlaying);
		Assert.True(Get<AudioSource>("Bear").enabled);
		// The bear at x 5 faces the body at the origin: direction (-5, 0, 0), normalized to x -1.
		Assert.Equal(-1, Get<Transform>("Bear").forward.x);
		Run("exit BearZone Bus1Body");
		Assert.False(roar.isPlaying);
		Assert.False(Get<AudioSource>("Bear").enabled);
	}

	[Fact]
	public void RiverSoundsFromEnteringToLeaving()
	{
		Race(1, 1);
		Run("wait 0.1");
		AudioSource river = Get<AudioSource>("River");
		Assert.False(river.enabled);
		Run("enter River Bus1");
		Assert.True(river.enabled);
		Run("exit River Bus1");
		Assert.False(river.enabled);
	}

	[Fact]
	public void SignCyclesItsTexturesEveryQuarterSecond()
	{
		Race(1, 1);
		Material sign = Get<Renderer>("Sign").material;
		Run("wait 0.1");
		// There is no texture at 0.1 s and SignA by 0.3 s. After that, each 0.26 s wait crosses
		// exactly one change, in the order A, B, C, A.
		Assert.Null(sign.mainTexture);
		Run("wait 0.2");
		Assert.Equal("SignA", sign.mainTexture.name);
		Run("wait 0.26");
		Assert.Equal("SignB", sign.mainTexture.name);
		Run("wait 0.26");
		Assert.Equal("SignC", sign.mainTexture.name);
		Run("wait 0.26");
		Assert.Equal("SignA", sign.mainTexture.name);
	}

	[Fact]
	public void SecondCanvasPausesResumesAndLoads()
	{
		Race(1, 2);
		// Qualified with CanvasControl so that script's own Pause, Resume and the rest are
		// reached.
		Run("wait 0.1", "click CanvasControl.Pause");
		Assert.True(Shown("PausePanel"));
		Assert.Equal(0, AudioListener.volume);
		Assert.Equal(0, Time.timeScale);
		Run("click CanvasControl.Resume");
		Assert.False(Shown("PausePanel"));
		Assert.Equal(1, AudioListener.volume);
		Assert.Equal(1, Time.timeScale);
		Run("click CanvasControl.Restart", "wait 5");
		// After 5 s, CanvasControl's Restart lands on GamePlay_Summer although the race was level
		// 2, unlike the unqualified Restart in the pause test.
		Assert.Equal("GamePlay_Summer", Scene());
		Assert.Equal("01:55", Get<Text>("Timer").text);
		Run("click CanvasControl.Next", "wait 0.5");
		Assert.Equal("01:59", Get<Text>("Timer").text);
		Run("click CanvasControl.Main_Menu");
		// Its Main_Menu loads the splash, not the main menu.
		Assert.Equal("Splash", Scene());
	}

	[Fact]
	public void SecondMenuOpensLocksPanelsSoundAndLevels()
	{
		PlayerPrefs.SetInt("level3", 1);
		Run("wait 5");
		// A stored "level3" of 1 hides Lock3, while Lock2 stays shown.
		Assert.False(Shown("Lock3"));
		Assert.True(Shown("Lock2"));
		Run("click MainMenu.Play");
		Assert.False(Shown("MainMenu"));
		Assert.True(Shown("LevelSelection"));
		Run("click MainMenu.Back");
		Assert.True(Shown("MainMenu"));
		Assert.False(Shown("LevelSelection"));
		// The sound pair swaps: SoundOn shows SoundOff and pauses the listener, and SoundOff
		// undoes both.
		Run("click SoundOn");
		Assert.True(Shown("SoundOff"));
		Assert.True(AudioListener.pause);
		Assert.True(musicONOFF.isSound);
		Run("click SoundOff");
		Assert.True(Shown("SoundOn"));
		Assert.False(AudioListener.pause);
		Assert.False(musicONOFF.isSound);
		// LevelTwo loads GamePlay_Summer and records 2 as the selected level.
		Run("click LevelTwo");
		Assert.Equal("GamePlay_Summer", Scene());
		Assert.Equal(2, MainMenu.LevelSelected);
	}
}
