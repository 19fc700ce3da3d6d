/*
 * Drives a vehicle's water effects: entering a Water trigger enables the splash sound for four
 * seconds and shows the splash object, which stays visible only while the RCC controller reports a
 * speed above 2; leaving any trigger hides it. It also exposes the Rigidbody and RCC controller
 * and can snap the vehicle to a transform.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;


public class VehicleController : MonoBehaviour
{
    bool check;
    private Rigidbody _rigidBody;
    private RCC_CarControllerV3 _rccController;
    public GameObject _watersplash;
   
   

    private IEnumerator restartSplashSound()
    {
        yield return new WaitForSeconds(4f);
        gameObject.GetComponent<AudioSource>().enabled = false;
    }

    void Start()
    {
        check = false;
        _rigidBody = GetComponent<Rigidbody>();

        if (GetComponent<RCC_CarControllerV3>())
        {
            _rccController = GetComponent<RCC_CarControllerV3>();
        }

        // set water splash visibility false;
        _watersplash.SetActive(false);
    }


    void OnTriggerEnter(Collider col)
    {
        if (col.CompareTag("Water"))
        {
            _watersplash.SetActive(true);
            gameObject.GetComponent<AudioSource>().enabled = true;
            StartCoroutine(restartSplashSound());

            // Without an RCC controller the speed test is skipped and the splash stays shown; at a
            // speed of 2 or below it is hidden right after being shown.
            if (_rccController && _rccController.speed <= 2f)
            {
                _watersplash.SetActive(false);
                
            }
            else {
                _watersplash.SetActive(true);
            }
        }
    }

    void OnTriggerStay(Collider col)
    {
        if (col.CompareTag("Water"))
        {
            if (_rccController && _rccController.speed <= 2f)
            {
                _watersplash.SetActive(false);
            }
            else
            {
                _watersplash.SetActive(true);
            }
        }
    }

    void OnTriggerExit(Collider col)
    {
        _watersplash.SetActive(false);
    }

    public Rigidbody getRigidBody()
    {
        return _rigidBody;
    }

    public RCC_CarControllerV3 getRCCController() {
        return _rccController;
    }

    public void setPosition(Transform tr) {
        gameObject.transform.position = tr.position;
        // Making the body kinematic stops physics from moving it away from the new position.
        _rigidBody.isKinematic = true;
    }
    


}
