// Stand-ins for the store assets the scripts use, not the assets themselves: the vehicle-physics
// car controller (no physics: the console start's speed command sets the speed), the loading
// screen (loads the scene at once, with no screen) and the tweening library (its namespace alone:
// gameManager imports it and calls nothing of it).
using UnityEngine;
using UnityEngine.SceneManagement;

public class RCC_CarControllerV3 : MonoBehaviour
{
	public bool underSteering;
	/// <summary>
	/// In km/h.
	/// </summary>
	public float speed;
}

public class bl_SceneLoader : MonoBehaviour
{
	public void LoadLevel(string level)
	{
		SceneManager.LoadScene(level);
	}
}

namespace DG.Tweening
{
}
