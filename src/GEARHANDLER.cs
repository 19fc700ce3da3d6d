/*
 * Toggles a two-state gear display: gearup shows the up and race controls, geardown shows the down
 * and brake controls, and both play this object's AudioSource.
 */
using UnityEngine;

public class GEARHANDLER : MonoBehaviour
{


	public GameObject race;
	public GameObject brake;
	// Start is called before the first frame update
	public GameObject gearUP;
	public GameObject gearDOWN;
	void Start()
	{
		// Start shows the up state but leaves race as it was set in the scene.
		gearUP.SetActive(true);
		gearDOWN.SetActive(false);
		brake.SetActive(false);

	}
	public void gearup()
	{
		gearDOWN.SetActive(false);
		race.SetActive(true);
		brake.SetActive(false);
		gearUP.SetActive(true);
		GetComponent<AudioSource>().Play();

	}
	public void geardown()
	{

		gearDOWN.SetActive(true);
		gearUP.SetActive(false);
		race.SetActive(false);
		brake.SetActive(true);
		GetComponent<AudioSource>().Play();
	}
}
