/*
 * While an untagged collider stays inside its trigger, the bear roars, turns toward that collider
 * and enables its audio. When the collider leaves, the animation stops and the audio is disabled.
 */
using UnityEngine;

public class BearScript : MonoBehaviour {

	public GameObject _bear;
	Animation _ani;
	// Use this for initialization
	void Start () {
		_ani = _bear.GetComponent<Animation>();
	}
	void OnTriggerStay(Collider col){
		
		if(col.CompareTag("Untagged")){
			_ani.Play("4LegsRoar");
			_bear.transform.LookAt (col.transform.position);
			_bear.GetComponent<AudioSource>().enabled = true;
		}
	}

	void OnTriggerExit(Collider col){
		
		if(col.CompareTag("Untagged")){
			_ani.Play("4LegsRoar");
			_ani.Stop ();
			_bear.GetComponent<AudioSource>().enabled = false;
		}
	}




}
