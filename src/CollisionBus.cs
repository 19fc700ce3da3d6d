/*
 * Handles contact for this object. Start finds the "Game Manager" object and caches its Rigidbody.
 * Triggers from objects tagged "Car" or "Opponent" take 10 from the manager's PlayerHealth, and
 * solid collisions play a sound when the "Sound" preference is 1.
 */
using UnityEngine;
using UnityEngine.UI;
public class CollisionBus : MonoBehaviour
{
    public gameManager Manager;
    public AudioSource collision_Sound;

    public GameObject[] Tyres;
    public Rigidbody rb ;
    // Use this for initialization
    void Start()
    {

        if (GameObject.Find("Game Manager"))
        {
            Manager = GameObject.Find("Game Manager").GetComponent<gameManager>();
        }

        rb = GetComponent<Rigidbody>();
        


    }

    // Update is called once per frame
    void Update()
    {
        // This is set again every frame, so any other change to angularDrag lasts at most one
        // frame.
        rb.angularDrag = 3.5f;

       

    }

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "Car" || other.gameObject.tag == "Opponent")
        {
           

  Manager.PlayerHealth -= 10;
            print("collisssssssssssssssiiiiiiiiioooooooonnnnnnnnn sound");
        }


       
    }

    void OnCollisionEnter(Collision collision)
    {
       
        // Any other stored value keeps the collision silent, including the default 0 returned when
        // the key is missing.
        if (PlayerPrefs.GetInt("Sound") == 1)
        {
            print("collisssssssssssssssiiiiiiiiioooooooonnnnnnnnn sound");
            collision_Sound.Play();
        }


    }


   


    void OnTriggerStay(Collider other)
    {


    }

    void OnTriggerExit(Collider other)
    {

      


    }

}
