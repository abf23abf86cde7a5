/*
 * Runs a timed career level in the Level1 scene. Start reads the one-based "Level", places the
 * chosen vehicle at the matching spawn child, shows only that level's parking point, loads the
 * level's time limit and sets the camera preset. Each frame, Update counts the timer down and
 * checks for a finish or a time-out. Either ending writes "Earning", "Time" and "GameOver" to
 * PlayerPrefs before loading the Game Over scene, which reads them. A held boost button drives the
 * car controller's gas input and pushes the rigidbody in FixedUpdate, while the pause, skip,
 * restart and menu buttons share isPause and Time.timeScale.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class HudCameraScript : MonoBehaviour
{

    public GameObject pauseMenu;
    public GameObject Vehicle;
    public GameObject OutSideCamera;

    [HideInInspector]
    public GameObject CameraTarget;

    [HideInInspector]
    public bool isPause;

    [HideInInspector]
    public bool gameOver;

    [HideInInspector]
    public int cameraPosition;

    [HideInInspector]
    public bool startPosition;

    /// <summary>
    /// Read each frame by gameCalculation: once it is true the level ends as complete. This class
    /// never sets it.
    /// </summary>
    [HideInInspector]
    public bool endPosition;

    /// <summary>
    /// Seconds left, counted down in scaled time so it stops while the time scale is 0.
    /// </summary>
    [HideInInspector]
    public float mytime;//var of timer

    /// <summary>
    /// Fraction of the time limit still left, 1 at the start; reaching 0 or below ends the level as
    /// time up.
    /// </summary>
    [HideInInspector]
    public float timeBarValue;

    /// <summary>
    /// The starting limit, kept so mytime can be turned into timeBarValue.
    /// </summary>
    [HideInInspector]
    public float totalTime;

    /// <summary>
    /// Chosen from mytime bands in gameCalculation.
    /// </summary>
    [HideInInspector]
    public int earning;

    public Text timeRemaning;
    public AudioClip click;
    bool isLevelSeven;

    public GameObject SkipLevelDialog;
    public GameObject Loading;
    public GameObject parkingPoint;
    private List<GameObject> parkingPoints = new List<GameObject>();
    public GameObject loaderspawnobj;
    public List<GameObject> Loaderspawnpoints = new List<GameObject>();
    public GameObject Loader;
    public GameObject[] LoaderList;
    public int levelpref;

    public SmoothFollowCSharp smoothFollowScript;

    //ADDED BOOST BUTTON
    public float forceValue;
    /// <summary>
    /// Start replaces this with the spawned vehicle's rigidbody, so any value set in the Inspector
    /// is overwritten.
    /// </summary>
    public Rigidbody rb;
    /// <summary>
    /// Set by the pointer handlers and read on every physics step, so the boost lasts exactly as
    /// long as the button is held.
    /// </summary>
    private bool isPressed;
    public Image raceButton;

    RCC_CarControllerV3 rcc;
    void Awake()
    {
        AdsController.instance.ShowBannerTL();
        // Makes sure the level starts unfrozen.
        Time.timeScale = 1;
    }
    //ADDED BOOST BUTTON
    void FixedUpdate()
    {
        // While the button is held, gas is forced to full and a forward acceleration of forceValue
        // is added every physics step, with ForceMode.Acceleration ignoring mass. On release, gas
        // is forced to 0, so this script sets the controller's gas input on every step.
        if (isPressed)
        {
       
            
            // The button is dimmed to 0.7 alpha while held and restored to full alpha on release.
            raceButton.color = new Color(255f, 255f, 255f, 0.7f);
            rcc.gasInput = 1;
            rb.AddForce(rb.transform.forward * forceValue, ForceMode.Acceleration);
        }
        else
        {
            rcc.gasInput = 0;
            raceButton.color = new Color(255f, 255f, 255f, 1f);
        }
    }

    /// <summary>
    /// Called from pointer events; each down must be followed by an up, or the boost stays on.
    /// </summary>
    public void OnPointerDown()
    {
        isPressed = true;
    }

    public void OnPointerUp()
    {
        isPressed = false;
    }
    void Start()
    {
        // Level is one-based here, unlike free mode, so spawn and parking lists are indexed with
        // levelpref - 1.
        levelpref = PlayerPrefs.GetInt("Level");
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        // The vehicle choice is one-based, as in free mode: 1 selects LoaderList[0].
        Loader = LoaderList[PlayerPrefs.GetInt("Vehicle") - 1];
        // rcc and rb must be set here because FixedUpdate dereferences both on every step.
        rcc = Loader.GetComponent<RCC_CarControllerV3>();
        rb = Loader.GetComponent<Rigidbody>();
        Loader.SetActive(true);
        for (int i = 0; i < loaderspawnobj.transform.childCount; i++)
        {
            Loaderspawnpoints.Add(loaderspawnobj.transform.GetChild(i).gameObject);
        }

        for (int i = 0; i < parkingPoint.transform.childCount; i++)
        {
            parkingPoints.Add(parkingPoint.transform.GetChild(i).gameObject);
        }


        // With Level 3, the third spawn child (index 2) and the third parking child are used.
        Loader.transform.position = Loaderspawnpoints[levelpref - 1].transform.position;
        Loader.transform.rotation = Loaderspawnpoints[levelpref - 1].transform.rotation;

        for (int i = 0; i < parkingPoints.Count; i++)
        {
            parkingPoints[i].SetActive(false);
        }
        parkingPoints[levelpref - 1].SetActive(true);


        // setLevelValues must run before totalTime is copied, because it fills mytime with this
        // level's limit; a Level outside 0 to 20 leaves mytime unchanged.
        setLevelValues();
        // totalTime fixes the denominator of timeBarValue: with a 45-second limit, 9 seconds left
        // gives 0.2.
        totalTime = mytime;
        timeBarValue = 1;
        timeRemaning.text = " " + (int)mytime + " Sec";
        if (PlayerPrefs.GetInt("Level") == 7)
        {
            isLevelSeven = true;
        }
        smoothFollowScript = (SmoothFollowCSharp)OutSideCamera.GetComponent("SmoothFollowCSharp");
        cameraPosition = 1;
        // As in free mode, this applies preset 1, plays the click and leaves cameraPosition at 2.
        switchCameraFunction();
    }

    public void skipLevelButtonClick()
    {
        playClickSound();
        // Freezing time also stops the timer, since mytime drops by scaled deltaTime, which is 0
        // at a time scale of 0.
        Time.timeScale = 0;
        SkipLevelDialog.SetActive(true);
    }

    public void switchCameraFunction()
    {
        playClickSound();
        CameraTarget = GameObject.FindWithTag("MainCamera");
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

    


    public void skipLevelyesButton()
    {
        // Resets the time scale before loading, and stores a zero earning and zero time with the
        // LevelSkipped outcome for Game Over to read.
        Time.timeScale = 1;
        PlayerPrefs.SetInt("Earning", 0);
        PlayerPrefs.SetInt("Time", 0);
        PlayerPrefs.SetString("GameOver", "LevelSkipped");
        Application.LoadLevel("Game Over");
    }

    public void skipLevelNoButton()
    {
        Time.timeScale = 1;
        SkipLevelDialog.SetActive(false);
        // resumeFunction also clears isPause and hides the pause menu, neither of which was
        // touched when the dialog opened.
        resumeFunction();
    }

    void Update()
    {
        gameCalculation();
        // The timer text is refreshed after the calculation and truncated to whole seconds: 12.8
        // shows as 12.
        timeRemaning.text = " " + (int)mytime + " Sec";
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

    public void Ad()
    {
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.examplestudio.GT.RampCar.TrafficRacer&hl=en");
    }


    public void gameCalculation()
    {

        //timer of game calculation here...
        if (!isPause)
        {
            // mytime keeps falling after gameOver is set; only the bar stops updating then.
            mytime = mytime - Time.deltaTime;
            if (!gameOver)
            {
                // The bar runs one frame ahead of mytime: with totalTime 60 and mytime 30 after
                // this frame's subtraction, a deltaTime of 0.02 gives 29.98 / 60, about 0.4997.
                timeBarValue = (mytime - Time.deltaTime) / totalTime;
            }
        }
        // A finish counts only while gameOver is false, so reaching the end after time has run out
        // does not count; a finish writes a flat earning of 150 and the whole seconds left.
        if (endPosition && !gameOver)
        {
            PlayerPrefs.SetInt("Earning", 150);
            PlayerPrefs.SetInt("Time", (int)mytime);
            PlayerPrefs.SetString("GameOver", "LevelComplete");
            Application.LoadLevel("Game Over");

        }

        // This check follows the finish check, so in a frame where both hold, the time-up values
        // are written last and win.
        if (timeBarValue <= 0)
        {
            gameOver = true;
            PlayerPrefs.SetInt("Earning", 0);
            PlayerPrefs.SetInt("Time", 0);
            PlayerPrefs.SetString("GameOver", "TimeUp");
            Application.LoadLevel("Game Over");

        }

        // Earning bands: 900 to 800 gives 150, 799 to 700 gives 120, and 699 to 600 gives 90.
        // Values between bands, such as 799.5, and values below 600 leave earning unchanged.
        if (mytime <= 900 && mytime >= 800)
        {
            earning = 150;
        }
        else if (mytime <= 799 && mytime >= 700)
        {
            earning = 120;
        }
        else if (mytime <= 699 && mytime >= 600)
        {
            earning = 90;
        }


    }
    public void restart()
    {
        playClickSound();
        Time.timeScale = 1;
        AdsController.instance.ShowIntertestial();
        Loading.SetActive(true);
        // The reload keeps the same stored Level, so Start sets up the same level again.
        Application.LoadLevel("Level1");
    }

    //pause function
    public void pauseFunction()
    {
        // An interstitial is requested each time the game is paused.
        AdsController.instance.ShowIntertestial();
        isPause = true;
        Time.timeScale = 0;
        pauseMenu.SetActive(true);
    }

    public void Menu()
    {
        playClickSound();
        AdmobScript.instance.HideBannerView();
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

    void setLevelValues()
    {

        // Time limits in seconds by stored Level: 60 for 0, 1 and 8 to 10, 45 for 2 to 7, 120 for
        // 11 and 12, 140 for 13 to 16, and 180 for 17 to 20.
        switch (PlayerPrefs.GetInt("Level"))
        {
            case (0):
                mytime = 60;
                break;
            case (1):
                mytime = 60;
                break;
            case (2):
                mytime = 45;
                break;
            case (3):
                mytime = 45;
                break;
            case (4):
                mytime = 45;
                break;
            case (5):
                mytime = 45;
                break;
            case (6):
                mytime = 45;
                break;
            case (7):
                mytime = 45;
                break;
            case (8):
                mytime = 60;
                break;
            case (9):
                mytime = 60;
                break;
            case (10):
                mytime = 60;
                break;
            case (11):
                mytime = 120;
                break;
            case (12):
                mytime = 120;
                break;
            case (13):
                mytime = 140;
                break;
            case (14):
                mytime = 140;
                break;
            case (15):
                mytime = 140;
                break;
            case (16):
                mytime = 140;
                break;
            case (17):
                mytime = 180;
                break;
            case (18):
                mytime = 180;
                break;
            case (19):
                mytime = 180;
                break;
            case (20):
                mytime = 180;
                break;
        }

    }



}
