/*
 * Drives the in-game pause menu: pausing freezes time and mutes audio, and every other action
 * restores both before resuming or changing scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;


public class CanvasControl : MonoBehaviour {
	[Header("---Panel")]
	public GameObject PausePanel;


	public GameObject Loading;
	// Use this for initialization
	void Start () {
		Time.timeScale = 1;
		Loading.SetActive (false);
	}

	public void Pause(){
	PausePanel.SetActive (true);
		AudioListener.volume = 0;
		// timeScale is global and survives scene loads, so each exit path sets it back to 1.
		Time.timeScale = 0;
	}

	public void Restart(){
		AudioListener.volume = 1;
		Time.timeScale = 1;
		PausePanel.SetActive (false);
		Loading.SetActive (true);
		// Restart and Next both load this same scene name through the Loading object's loader.
		Loading.GetComponent<bl_SceneLoader> ().LoadLevel ("GamePlay_Summer");

	}

	public void Main_Menu(){
		AudioListener.volume = 1;
		Time.timeScale = 1;
		SceneManager.LoadScene (0);
	}

	public void Resume(){
		AudioListener.volume = 1;
		Time.timeScale = 1;
		PausePanel.SetActive (false);
	}

	public void Next(){
		AudioListener.volume = 1;
		Time.timeScale = 1;
		Loading.SetActive (true);
		Loading.GetComponent<bl_SceneLoader> ().LoadLevel ("GamePlay_Summer");
	}
}
