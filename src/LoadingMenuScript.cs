/*
 * Runs the splash sequence: after 2.5 seconds an ad is requested on Android only, then after
 * another 2.5 seconds the MainMenu scene loads asynchronously.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections;

public class LoadingMenuScript : MonoBehaviour {
	// Use this for initialization
	void Start () {
		
		StartCoroutine (loading ());
	}

	IEnumerator loading()
	{
		yield return new WaitForSeconds (2.5f);
		if (Application.platform == RuntimePlatform.Android)
		{
			AdsManager.instance.showAd(adLocation.SplashAd);
		}
		yield return new WaitForSeconds (2.5f);
		SceneManager.LoadSceneAsync("MainMenu");
	}
}
