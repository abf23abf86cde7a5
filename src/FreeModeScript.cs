/*
 * Sets up a free-mode drive. It picks the vehicle from LoaderList using the stored one-based
 * "Vehicle" choice, places it at the spawn child chosen by
 * EnvironmentSelectionScript.freeModeLevelNumber, and shows only the matching parking point. It
 * also cycles the outside camera through three follow presets and sets accelerometer steering from
 * the stored "Control" value. Pause, resume, restart and menu share isPause and Time.timeScale,
 * and both scene-loading paths set the time scale back to 1 first.
 */
using System.Collections.Generic;
using UnityEngine;

public class FreeModeScript : MonoBehaviour
{
    public GameObject pauseMenu;
    public GameObject Vehicle;
    public GameObject OutSideCamera;
    [HideInInspector]
    public GameObject CameraTarget;
    [HideInInspector]
    public bool isPause;
    [HideInInspector]
    public int cameraPosition;
    public AudioClip click;
    public GameObject Loading;
    public GameObject parkingPoint;
    private List<GameObject> parkingPoints = new List<GameObject>();
    public GameObject loaderspawnobj;
    public List<GameObject> Loaderspawnpoints = new List<GameObject>();
    public GameObject Loader;
    public GameObject[] LoaderList;
    public int levelpref;

    public SmoothFollowCSharp smoothFollowScript;


    private void Awake()
    {
        // Makes sure the scene starts running even if a time scale of 0 was left set elsewhere.
        Time.timeScale = 1;
        
    }

    public void Ad()
    {
        // Only opens an external store page; no game state changes.
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.examplestudio.GT.RampCar.TrafficRacer&hl=en");
    }

    // Use this for initialization
    void Start()
    {
        // levelpref is a zero-based index into both the spawn and parking lists, so environment
        // number 0 selects the first child of each.
        levelpref = EnvironmentSelectionScript.freeModeLevelNumber;
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        // The stored vehicle choice is one-based: "Vehicle" 1 maps to LoaderList[0], so the key
        // must hold at least 1 before this scene loads.
        Loader = LoaderList[PlayerPrefs.GetInt("Vehicle") - 1];
        Loader.SetActive(true);

        // Spawn points and parking points are the direct children of their parent objects, and
        // hierarchy order decides which index belongs to which environment.
        for (int i = 0; i < loaderspawnobj.transform.childCount; i++)
        {
            Loaderspawnpoints.Add(loaderspawnobj.transform.GetChild(i).gameObject);
        }

        for (int i = 0; i < parkingPoint.transform.childCount; i++)
        {
            parkingPoints.Add(parkingPoint.transform.GetChild(i).gameObject);
        }

        // Rotation is copied along with position so the vehicle faces the way the spawn marker
        // does.
        Loader.transform.position = Loaderspawnpoints[levelpref].transform.position;
        Loader.transform.rotation = Loaderspawnpoints[levelpref].transform.rotation;

        // Every parking point is hidden first and then only the one at levelpref is shown.
        for (int k = 0; k < parkingPoints.Count; k++)
        {
            parkingPoints[k].SetActive(false);
        }
        parkingPoints[levelpref].SetActive(true);
        smoothFollowScript = (SmoothFollowCSharp)OutSideCamera.GetComponent("SmoothFollowCSharp");
        // Starting at 1 and calling switchCameraFunction applies preset 1 (distance 6, height 3.5)
        // and leaves cameraPosition at 2, so the first button press moves to the overhead view.
        cameraPosition = 1;
        switchCameraFunction();
        // Control 1 turns accelerometer steering off and 0 turns it on; any other value leaves
        // RCC_Settings as it was.
        if (PlayerPrefs.GetInt("Control") == 1)
        {
            RCC_Settings.instance.useAccelerometerForSteering = false;
        }
        if (PlayerPrefs.GetInt("Control") == 0)
        {
            RCC_Settings.instance.useAccelerometerForSteering = true;
        }
    }

    public void switchCameraFunction()
    {
        // The click also plays on the call made from Start, not only on button presses.
        playClickSound();
        CameraTarget = GameObject.FindWithTag("MainCamera");
        // Applies the preset for the current value and then advances it, wrapping 3 back to 1.
        // Preset 2 puts the camera straight above (distance 0, height 10). Values outside 1 to 3
        // change nothing and never advance.
        switch (cameraPosition)
        {
            case 1:
                smoothFollowScript.distance = 6;
                smoothFollowScript.height = 3.5f;
                cameraPosition++;
                break;
            case 2:
                smoothFollowScript.distance = 0;
                smoothFollowScript.height = 10;
                cameraPosition++;
                break;
            case 3:
                smoothFollowScript.distance = 9;
                smoothFollowScript.height = 4;
                cameraPosition = 1;
                break;

        }
    }

    //Pause function
    public void PauseButton()
    {
        playClickSound();
        pauseFunction();
    }

    void playClickSound()
    {
        gameObject.GetComponent<AudioSource>().PlayOneShot(click);
    }

    public void restart()
    {
        playClickSound();
        // Time.timeScale persists across scene loads, so it is reset here in case the restart
        // comes from the pause menu.
        Time.timeScale = 1;
        Loading.SetActive(true);
        Application.LoadLevel("FreeMode");
    }

    //pause function
    public void pauseFunction()
    {
        isPause = true;
        // A time scale of 0 freezes physics and scaled time while the menu is up; resumeFunction
        // undoes all three steps.
        Time.timeScale = 0;
        pauseMenu.SetActive(true);
    }

    public void Menu()
    {
        playClickSound();
        Time.timeScale = 1;
        Application.LoadLevel("Main Menu");
    }

    //resume function
    public void resumeFunction()
    {
        isPause = false;
         pauseMenu.SetActive(false);
        Time.timeScale = 1;
    }
}
