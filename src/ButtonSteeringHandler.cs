/*
 * Switches between two steering input modes by swapping which control object is visible. It also
 * sets the underSteering flag on the vehicle paired with whichever level object is active.
 */
using UnityEngine;

public class ButtonSteeringHandler : MonoBehaviour
{

	[Header("Vehicles")]
	public GameObject[] _Vehicles;
	[Header("levels")]
	public GameObject[] _levels;
	public GameObject steer;
	public GameObject button;
	// Start is called before the first frame update
	void Start()
	{

	}

	public void leftrightButton()
	{
		steer.SetActive(true);
		button.SetActive(false);
		Debug.Log("---> Buttons Activated..!!");

		// Index i pairs _levels[i] with _Vehicles[i], so both arrays need at least ten entries.
		for (var i = 0; i < 10; i++)
		{
			if (_levels[i].activeSelf)
			{
				_Vehicles[i].GetComponent<RCC_CarControllerV3>().underSteering = false;
			}
		}
	}

	public void steeringButton()
	{
		button.SetActive(true);
		steer.SetActive(false);
		Debug.Log("---> Steer Activated..!!");
		for (var i = 0; i < 10; i++)
		{
			if (_levels[i].activeSelf)
			{
				_Vehicles[i].GetComponent<RCC_CarControllerV3>().underSteering = true;
			}
		}
	}
}
