/*
 * Cycles this object's renderer material through textures a, b and c, switching every quarter
 * second in an endless coroutine started once in Start.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class blink : MonoBehaviour {

    public Texture a;
    public Texture b;
    public Texture c;

    // Use this for initialization
    void Start()
    {
        StartCoroutine(CycleTextures(0.25f));
    }

    private IEnumerator CycleTextures(float waitTime)
    {
        while (true)
        {
            yield return new WaitForSeconds(waitTime);
            // Each step waits before assigning, so the material keeps its initial texture for the
            // first 0.25 seconds.
            GetComponent<Renderer>().material.mainTexture = a;

            yield return new WaitForSeconds(waitTime);
            GetComponent<Renderer>().material.mainTexture = b;

            yield return new WaitForSeconds(waitTime);
            GetComponent<Renderer>().material.mainTexture = c;

        }
    }


    // Update is called once per frame
    void Update () {
		
	}
}
