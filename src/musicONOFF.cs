/*
 * While this component is enabled, all audio is paused and the static isSound flag reads true.
 */
using UnityEngine;
using UnityEngine.UI;

public class musicONOFF : MonoBehaviour
{

    public static bool isSound;

    void OnEnable()
    {
        AudioListener.pause = true;
        isSound = true;
    }

    void OnDisable()
    {
        AudioListener.pause = false;
        isSound = false;
    }
}
