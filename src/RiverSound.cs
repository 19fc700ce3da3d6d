/*
 * Plays the attached AudioSource only while a collider is inside this trigger, by enabling the
 * source on entry and disabling it on exit.
 */
using UnityEngine;

public class RiverSound : MonoBehaviour
{
    private AudioSource _riverSound;


    private void Start()
    {
        _riverSound = gameObject.GetComponent<AudioSource>();

        _riverSound.enabled = false;
    }

    private void OnTriggerEnter(Collider col)
    {
            _riverSound.enabled = true;
    }

    private void OnTriggerExit(Collider col)
    {
        _riverSound.enabled = false;
    }


}
