using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;
using Xunit;

// The engine's statics are shared by every test.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts the game as the console start does and drives it with the start's commands.
/// </summary>
public class GameTests
{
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

	[Fact]
	public void SplashOpensTheMainMenuAfterFiveSeconds()
	{
		Run("wait 2.5");
		Assert.Equal("Splash", Scene());
		Run("wait 2.5");
		Assert.Equal("MainMenu", Scene());
	}
}
