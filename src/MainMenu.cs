/*
 * Runs the main menu: Start hides the lock image of each level saved as unlocked, and buttons swap
 * between the main, level-selection and quit panels. Each level button shows the loading panel,
 * loads scene index 2 and records its level number in a static field. Every button first plays
 * this object's AudioSource as feedback. The sound toggle pauses or unpauses all audio globally.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections;

public class MainMenu : MonoBehaviour {
	[Header("---Panels")]
	public GameObject MainPanel;
	public GameObject LevelSelection;
	public GameObject Quitpanel;


	public GameObject Loading;


	[Header("-----Sound On/Off")]
	public GameObject SOundOn;
	public GameObject SOundOff;

	/// <summary>
	/// Static, so it survives the scene load and stays readable after this menu object is
	/// destroyed; it is 0 until a level button is pressed.
	/// </summary>
	public static int LevelSelected;

	/// <summary>
	/// Index n-1 holds the lock overlay for level n, so at least ten entries are needed.
	/// </summary>
	public GameObject[] lockImages;

	// Use this for initialization
	void Start () {
		// GetInt returns 0 for a missing key, so a level stays locked unless its key was saved as
		// exactly 1; for example, level3 set to 1 hides lockImages[2].
		if (PlayerPrefs.GetInt ("level1") == 1) {
			lockImages[0].SetActive (false);
		}
		if (PlayerPrefs.GetInt ("level2") == 1) {
			lockImages[1].SetActive (false);
		}
		if (PlayerPrefs.GetInt ("level3") == 1) {
			lockImages[2].SetActive (false);
		}
		if (PlayerPrefs.GetInt ("level4") == 1) {
			lockImages[3].SetActive (false);
		}
		if (PlayerPrefs.GetInt ("level5") == 1) {
			lockImages[4].SetActive (false);
		}
		if (PlayerPrefs.GetInt ("level6") == 1) {
			lockImages[5].SetActive (false);
		}
		if (PlayerPrefs.GetInt ("level7") == 1) {
			lockImages[6].SetActive (false);
		}
		if (PlayerPrefs.GetInt ("level8") == 1) {
			lockImages[7].SetActive (false);
		}
		if (PlayerPrefs.GetInt ("level9") == 1) {
			lockImages[8].SetActive (false);
		}
		if (PlayerPrefs.GetInt ("level10") == 1) {
			lockImages[9].SetActive (false);
		}
	}

	// Update is called once per frame
	void Update() {
		// Escape also covers the Android back button; it only opens the quit panel and leaves
		// MainPanel as it is.
		if (Input.GetKeyDown(KeyCode.Escape)) {
			Quitpanel.SetActive (true);
		}
	}


	public void Play(){
		GetComponent<AudioSource> ().Play ();
		MainPanel.SetActive (false);
		LevelSelection.SetActive (true);
	}


	public void Back(){
		GetComponent<AudioSource> ().Play ();
		LevelSelection.SetActive (false);
		MainPanel.SetActive (true);
	}

	public void SoundOn(){
		GetComponent<AudioSource> ().Play ();
		// Pausing the listener silences all audio in the scene, and the button pair swaps so the
		// opposite toggle is offered.
		AudioListener.pause = true;
		SOundOn.SetActive (false);
		SOundOff.SetActive (true);
	}

	public void SoundOff(){
		GetComponent<AudioSource> ().Play ();
		AudioListener.pause = false;
		SOundOff.SetActive (false);
		SOundOn.SetActive (true);
	}

	public void More(){
		GetComponent<AudioSource>().Play ();
		Application.OpenURL("https://play.google.com/store/apps/details?id=Example+Developer");
	}

	public void Rateus(){
		GetComponent<AudioSource>().Play ();
		Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.offroad.prado.drive");
	}

	public void Yes(){
		GetComponent<AudioSource>().Play ();
		Application.Quit ();
	}

	public void No(){
		GetComponent<AudioSource>().Play ();
		Quitpanel.SetActive (false);
		MainPanel.SetActive (true);
	}

	public void LevelOne(){
		GetComponent<AudioSource>().Play ();
		// Only level one resets the saved count to 0.
		PlayerPrefs.SetInt ("count", 0);
		LevelSelection.SetActive (false);
		Loading.SetActive (true);
		// LoadScene completes on the next frame, so the assignment below still runs before the
		// gameplay scene starts.
		SceneManager.LoadScene(2);
		LevelSelected = 1;

	}

	public void LevelTwo(){
		GetComponent<AudioSource>().Play ();
		LevelSelection.SetActive (false);
		Loading.SetActive (true);
		SceneManager.LoadScene(2);
		LevelSelected = 2;
	}

	public void LevelThree(){
		GetComponent<AudioSource>().Play ();
		LevelSelection.SetActive (false);
		Loading.SetActive (true);
		SceneManager.LoadScene(2);
		LevelSelected = 3;
	}

	public void LevelFour(){
		GetComponent<AudioSource>().Play ();
		LevelSelection.SetActive (false);
		Loading.SetActive (true);
		SceneManager.LoadScene(2);
		LevelSelected = 4;
	}

	public void LevelFive(){
		GetComponent<AudioSource>().Play ();
		LevelSelection.SetActive (false);
		Loading.SetActive (true);
		SceneManager.LoadScene(2);
		LevelSelected = 5;
	}


	public void LevelSix(){
		GetComponent<AudioSource>().Play ();
		LevelSelection.SetActive (false);
		Loading.SetActive (true);
		SceneManager.LoadScene(2);
		LevelSelected = 6;
	}

	public void LevelSeven(){
		GetComponent<AudioSource>().Play ();
		LevelSelection.SetActive (false);
		Loading.SetActive (true);
		SceneManager.LoadScene(2);
		LevelSelected = 7;
	}

	public void LevelEight(){
		GetComponent<AudioSource>().Play ();
		LevelSelection.SetActive (false);
		Loading.SetActive (true);
		SceneManager.LoadScene(2);
		LevelSelected = 8;
	}
	public void LevelNine(){
		GetComponent<AudioSource>().Play ();
		LevelSelection.SetActive (false);
		Loading.SetActive (true);
		SceneManager.LoadScene(2);
		LevelSelected = 9;
	}
	public void LevelTen(){
		GetComponent<AudioSource>().Play ();
		LevelSelection.SetActive (false);
		Loading.SetActive (true);
		SceneManager.LoadScene(2);
		LevelSelected = 10;
	}

	/// <summary>
	/// Hides the loading panel and shows the main panel again after five seconds.
	/// </summary>
	IEnumerator Loadingscr(){
		yield return new WaitForSeconds (5f);
		Loading.SetActive (false);
		MainPanel.SetActive (true);
	}
}
