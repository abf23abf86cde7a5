/*
 * Runs the main menu. On wake, it requests a top-right banner and an interstitial and keeps the
 * screen awake. Play shows the loading screen and, after four seconds, swaps the main menu panel
 * and script objects for vehicle selection while keeping level selection off. Escape or the Exit
 * button opens an exit dialog whose yes button quits the app, and the remaining buttons open store
 * pages.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class MainMenu : MonoBehaviour
{
    Camera mainCamera;
    public GameObject exitDialog;
    public AudioClip click;
    public AudioClip SettingsClick;
    public GameObject Loading;
    public GameObject mainMenuPanel;
    public GameObject vehicleSelectionPanel;
    public GameObject mainMenuScript;
    public GameObject levelSelectionScript;
    public GameObject vehicleSelectionScript;

    void Awake()
    {
        AdsController.instance.ShowBannerTR();
        AdsController.instance.ShowIntertestial();
        mainCamera = Camera.main;
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
    }

    void Update()
    {
        // Escape is also the Android back key, so pressing back opens the exit dialog, which stays
        // open until the No button hides it.
        if (Input.GetKey(KeyCode.Escape))
        {
            exitDialog.SetActive(true);
        }
    }
    void playClickSound()
    {
        gameObject.GetComponent<AudioSource>().PlayOneShot(click);
    }

    void SettingsClickSound()
    {
        gameObject.GetComponent<AudioSource>().PlayOneShot(SettingsClick);
    }

    public void Exit()
    {

        exitDialog.SetActive(true);
    }

    public void ExitDialogYesButton()
    {
        playClickSound();
        // Application.Quit has no effect when running in the editor.
        Application.Quit();
    }

    public void ExitDialogNoButton()
    {
        playClickSound();
        exitDialog.SetActive(false);
    }

    public void RateUsButton()
    {
        playClickSound();
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.examplestudio.midAir.RampCarStunts");

    }

    public void MainMenuAd()
    {
        playClickSound();
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.otherstudio.GTRocketcarDriverstunts&hl=en");
    }

    public void PlayButton()
    {
        // The interstitial is requested before the click sound and the loading screen.
        AdsController.instance.ShowIntertestial();
        playClickSound();
        Loading.SetActive(true);
        StartCoroutine(wait());

    }
    public void MoreAppsButton()
    {
        playClickSound();
        Application.OpenURL("https://play.google.com/store/apps/developer?id=examplestudiotech");
    }


    IEnumerator wait()
    {
        // The wait uses scaled time, so it finishes only while time is running.
        yield return new WaitForSeconds(4.0f);
        mainMenuScript.SetActive(false);
        vehicleSelectionScript.SetActive(true);
        levelSelectionScript.SetActive(false);
        mainMenuPanel.SetActive(false);
        vehicleSelectionPanel.SetActive(true);
        Loading.SetActive(false);
        StopCoroutine("wait");
    }
}
