using UnityEngine;

/// <summary>
/// Hide and Active change only the pause button; the other fields are not used here.
/// </summary>
public class HandlingButtons : MonoBehaviour
{

	public GameObject _pauseButton;
	public GameObject _leftButton;
	public GameObject _rightButton;
	public GameObject _raceButton;
	public GameObject _brakeButton;

	public GameObject _timer;
	// Start is called before the first frame update
	void Start()
	{
	}

	public void Hide()
	{
		_pauseButton.gameObject.SetActive(false);
		Debug.Log("HIDE:----->>");
	}

	public void Active()
	{
		_pauseButton.gameObject.SetActive(true);
	}

	// Update is called once per frame
	void Update()
	{

	}

}
