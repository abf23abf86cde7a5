/*
 * Switches between the mode-selection panel and its neighbours. Each button shows the loading
 * screen and starts a coroutine that, after one second, deactivates the mode-selection panel and
 * script object and activates the target pair: vehicle selection for Back, MaholSelection for free
 * mode, and level selection for career.
 */
using System.Collections;
using UnityEngine;

public class ModeSelection : MonoBehaviour
{
    public GameObject loading;
    public GameObject vehcicleselectionPanel;
    public GameObject vehicleSelectionScript;
    public GameObject LevelSelectionScript;
    public GameObject LevelSelectionPanel;
    public GameObject ModeSelectionScript;
    public GameObject ModeSelectionPanel;
    public GameObject MaholSelectionScript;
    public GameObject MaholSelectionPanel;

    public void Back()
    {
        loading.SetActive(true);
        StartCoroutine(waitforback());
    }


    IEnumerator waitforback()
    {
        // WaitForSeconds uses scaled time; the loading screen is hidden only after the new panel
        // is on, so no frame shows an empty screen.
        yield return new WaitForSeconds(1.0f);
        vehcicleselectionPanel.SetActive(true);
        vehicleSelectionScript.SetActive(true);
        ModeSelectionScript.SetActive(false);
        ModeSelectionPanel.SetActive(false);
        loading.SetActive(false);
        StopCoroutine(waitforback());
    }

    public void FreeMode()
    {
        loading.SetActive(true);
        StartCoroutine(waitforfreeMode());
    }

    IEnumerator waitforfreeMode()
    {
        yield return new WaitForSeconds(1.0f);
        ModeSelectionScript.SetActive(false);
        ModeSelectionPanel.SetActive(false);
        MaholSelectionScript.SetActive(true);
        MaholSelectionPanel.SetActive(true);
        loading.SetActive(false);
        StopCoroutine(waitforfreeMode());
    }

    public void career()
    {
        loading.SetActive(true);
        StartCoroutine(waitforLevelSelection());

    }

    IEnumerator waitforLevelSelection()
    {
        yield return new WaitForSeconds(1.0f);
        LevelSelectionScript.SetActive(true);
        LevelSelectionPanel.SetActive(true);
        ModeSelectionScript.SetActive(false);
        ModeSelectionPanel.SetActive(false);
        loading.SetActive(false);
        StopCoroutine(waitforLevelSelection());
    }
}
