/*
 * Acts as a trigger zone that reports to a gameManager found by name at start: the first Player
 * entry marks the level completed, and any Opponent entry sets the manager's boundry flag.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
public class PlayerController : MonoBehaviour
{
    public gameManager Manager;
    public bool iscomplete;
    // Use this for initialization
    void Start ()
    {
        iscomplete = false;
        if(GameObject.Find("Game Manager"))
        {
            Manager= GameObject.Find("Game Manager").GetComponent<gameManager>();
        }
        
    }
    void OnTriggerEnter(Collider obj)
    {
        // The iscomplete flag limits levelCompleted to one call.
        if(obj.gameObject.tag=="Player" && !iscomplete)
        {
            iscomplete = true;
            Manager.levelCompleted();
        }
        else if (obj.gameObject.tag == "Opponent")
        {
            Manager.boundry = true;
            Debug.Log("Rocksssssssssssssssssssssssssssssss" + Manager.boundry);
        }
       
        
        
    }

    // Update is called once per frame
    void Update () {
		
	}
}
