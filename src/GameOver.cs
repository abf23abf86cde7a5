/*
 * Shows the result screen for an ending that earlier scenes store in PlayerPrefs: "GameOver" names
 * the outcome, while "Earning" and "Time" carry its numbers. Start adds the earning to a
 * persistent running total, fills the three text fields, plays a sound and shows the panel for
 * that outcome. For a completed or skipped level, it may also raise "UnlockedLevel". The buttons
 * then replay the level, advance "Level" by one, return to the main menu, or handle the rate
 * dialog, whose shown state is remembered in "RateUs".
 */
using UnityEngine;
using UnityEngine.UI;

public class GameOver : MonoBehaviour
{
    public GameObject crash;
    public GameObject timeUp;
    public GameObject levelComplete;
    public GameObject loading;
    public GameObject earningTxt;
    public GameObject totalEarningTxt;
    public GameObject timeTxt;
    public GameObject dialog;
    public AudioClip levelCompleteClip;
    public AudioClip CrashClip;        //Sound when player Crash
    public int totalEarning;
    private RaycastHit hit;
    private Ray myRay;
    public Text skippedLevelText;
    public GameObject levelSkippedDialog;
    public GameObject NextButtonSkip;
    // Use this for initialization
    void Start()
    {
        
        // An interstitial is requested on every arrival here, before the results are computed.
        AdsController.instance.ShowIntertestial();
        Time.timeScale = 1;
        // Every ending writes its own "Earning" before loading this scene, so each result is added
        // to the total once.
        totalEarning = PlayerPrefs.GetInt("TotalEarning") + PlayerPrefs.GetInt("Earning");
        // The sum is saved at once, so the total is kept even if the player quits from this
        // screen.
        PlayerPrefs.SetInt("TotalEarning", totalEarning);
        timeTxt.transform.GetComponent<Text>().text = " " + PlayerPrefs.GetInt("Time") + " Sec";
        earningTxt.transform.GetComponent<Text>().text = " $ " + PlayerPrefs.GetInt("Earning");
        totalEarningTxt.transform.GetComponent<Text>().text = " $ " + totalEarning;
        // The outcome checks are separate tests on one stored string, so only the matching block
        // runs; an unknown or empty value shows no panel.
        if (PlayerPrefs.GetString("GameOver") == "TimeUp")
        {
            playCrashSound();
            timeUp.SetActive(true);
        }
        if (PlayerPrefs.GetString("GameOver") == "Crash")
        {
            playCrashSound();
            crash.SetActive(true);
        }
        if (PlayerPrefs.GetString("GameOver") == "LevelComplete")
        {
            playCompleteSound();
            // Only finishing the newest unlocked level opens the next one: with UnlockedLevel 4,
            // finishing level 4 sets it to 5, while replaying level 2 changes nothing.
            if (PlayerPrefs.GetInt("UnlockedLevel") == PlayerPrefs.GetInt("Level"))
            {
                PlayerPrefs.SetInt("UnlockedLevel", PlayerPrefs.GetInt("UnlockedLevel") + 1);
            }

            // The rate dialog appears after completing levels 3, 6, 9 and so on, but only until
            // RateUs is set, which happens the first time the dialog is shown.
            if (PlayerPrefs.GetInt("Level") % 3 ==0 && PlayerPrefs.GetInt("RateUs") == 0)
            {
                dialog.SetActive(true);
                PlayerPrefs.SetInt("RateUs", 1);
            }
            levelComplete.SetActive(true);
        }

        // A skip unlocks one more level only when the skipped level is the newest unlocked one, as a
        // completion does; levels 20 and up show nothing.
        if(PlayerPrefs.GetString("GameOver") == "LevelSkipped" &&
            PlayerPrefs.GetInt("Level") <20)
        {
            skippedLevelText.text = "You Have Skip Level No " + PlayerPrefs.GetInt("Level");
            if (PlayerPrefs.GetInt("UnlockedLevel") == PlayerPrefs.GetInt("Level"))
            {
                PlayerPrefs.SetInt("UnlockedLevel", PlayerPrefs.GetInt("UnlockedLevel") + 1);
            }
            levelSkippedDialog.SetActive(true);
        }
    }




    void playCompleteSound()
    {
        gameObject.GetComponent<AudioSource>().PlayOneShot(levelCompleteClip);
    }

    void playCrashSound()
    {
        gameObject.GetComponent<AudioSource>().PlayOneShot(CrashClip);
    }

   

    public void Restart()
    {
        loading.SetActive(true);

        // Level1 is the single gameplay scene for every career level; the stored "Level", which
        // Restart leaves unchanged, decides which level plays.
        Application.LoadLevel("Level1");
    }

    public void mainMenu()
    {
        AdmobScript.instance.HideBannerView();
        loading.SetActive(true);
        Application.LoadLevel("Main Menu");
    }

    public void Next()
    {
        AdsController.instance.ShowIntertestial();
        // Next stops advancing at the last level, 20, where the button only shows an ad.
        if (PlayerPrefs.GetInt("Level") < 20)
        {
            loading.SetActive(true);
            // Raising Level before the load makes the Level1 scene set itself up for the next
            // level; Start has already raised UnlockedLevel if that was due.
            PlayerPrefs.SetInt("Level", PlayerPrefs.GetInt("Level") + 1);
            Application.LoadLevel("Level1");
        }
    }

    public void rateuslater()
    {
        // Closing with "later" needs no write, because Start already set RateUs to 1 when it
        // showed the dialog.
        dialog.SetActive(false);
    }

    public void rateusnow()
    {
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.examplestudio.midAir.RampCarStunts");
        // Either way the dialog will not appear again after a completion.
        PlayerPrefs.SetInt("RateUs", 1);
        dialog.SetActive(false);
    }

}
