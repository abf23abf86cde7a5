/*
 * Keeps the screen awake and loads the Main Menu scene 3.5 seconds after start.
 */
using UnityEngine;

public class SplashController : MonoBehaviour
{
    void Start()
    {
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        Invoke("LoadSplash", 3.5f);
    }

    void LoadSplash()
    {
        Application.LoadLevel("Main Menu");
    }
}
