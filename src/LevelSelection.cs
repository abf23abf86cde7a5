/*
 * Drives the career level-selection panel. On enable, it reads the stored "UnlockedLevel",
 * treating 0 as a first run that unlocks level 1. It then clears the lock overlay on that many
 * level buttons and resets the chosen level to 1. A level is chosen either by a mouse release over
 * a button collider in Update or by LoadLevel with a name ending in the level digits. Both paths
 * store "Level" and go through nextButtonFunction, which loads the Level1 scene when the level is
 * unlocked and shows the lock dialog otherwise. Back returns to vehicle selection after a
 * one-second delay.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class LevelSelection : MonoBehaviour
{
    public AudioClip click;
    public GameObject[] Levels;
    public Button[] levelButton;
    public GameObject backButton;
    public GameObject loading;
    public ScrollRect scroll;
    public int pageNo;
    private RaycastHit hit;
    private Ray myRay;
    private int unlockLevelNum;
    public int levelNum = 1;
    public GameObject lockDialog;
    public GameObject lockDialogOkButton;
    public GameObject levelSelectionPanel;
    public GameObject levelSelectionScript;
    public GameObject VSelectionPanel;
    public GameObject VSelectionScript;

    void OnEnable()
    {
        // An unset key reads as 0, so the first visit stores 1 and also writes an entry under key
        // "1".
        if (PlayerPrefs.GetInt("UnlockedLevel") == 0)
        {
            PlayerPrefs.SetInt("UnlockedLevel", 1);
            PlayerPrefs.SetString("1", "1 0");
            unlockLevelNum = PlayerPrefs.GetInt("UnlockedLevel");
        }
        else
        {
            unlockLevelNum = PlayerPrefs.GetInt("UnlockedLevel");
        }
        pageNo = 1;
        levelNum = 1;
        unlockLevels(unlockLevelNum);
        setLevelDefault();
    }

    void playClickSound()
    {
        gameObject.GetComponent<AudioSource>().PlayOneShot(click);
    }

    void Update()
    {
        // Every frame a ray is cast from the mouse through the main camera, and a release over any
        // collider is checked against the level buttons.
        myRay = Camera.main.ScreenPointToRay(Input.mousePosition);
        if (Physics.Raycast(myRay, out hit))
        {
            if (Input.GetMouseButtonUp(0))
            {
                buttonUpFunction(hit);
            }
        }
    }

    void buttonUpFunction(RaycastHit mhit)
    {
        for (int i = 0; i < levelButton.Length; i++)
        {
            // Matching uses the button's own GameObject, so the collider must sit on the button
            // itself; button i selects level i + 1.
            if (mhit.collider.gameObject == levelButton[i].gameObject)
            {
                setLevelDefault();
                levelNum = i + 1;
                PlayerPrefs.SetInt("Level", levelNum);
                nextButtonFunction();
            }
        }
    }

    public void nextButtonFunction()
    {
        AdmobScript.instance.HideBannerView();
        playClickSound();
        // unlockLevelNum is the count of unlocked levels: with 5 unlocked, levels 1 to 5 load and
        // level 6 shows the lock dialog.
        if (unlockLevelNum >= levelNum)
        {
            loading.SetActive(true);
            Application.LoadLevel("Level1");
        }
        else
        {
            lockDialog.SetActive(true);
        }
    }


    void unlockLevels(int num)
    {
        // Hides the lock overlay on the first num buttons; the stored count can pass the button count
        // (the unlock button, completing the last level), so it stops at the last button.
        for (int i = 0; i < num && i < levelButton.Length; i++)
        {
            // Child 0 of each button carries the lock image; setting its alpha to 0 hides it while
            // leaving it in place.
            levelButton[i].transform.GetChild(0).GetComponent<Image>().color = new Color32(255, 255, 255, 0);
        }
    }

    void setLevelDefault()
    {
        PlayerPrefs.SetInt("Level", 1);
    }


    public void LoadLevel(string levelName)
    {
        playClickSound();
        setLevelDefault();
        string levelDigits;
        // Names longer than six characters give their last two characters as the number, and
        // shorter ones only the last: "Level12" gives 12 and "Level7" gives 7. The name must end
        // in digits, or int.Parse throws.
        if (levelName.Length > 6)
        {
            levelDigits = string.Empty + levelName[levelName.Length - 2] + levelName[levelName.Length - 1];
        }
        else
        {
            levelDigits = string.Empty + levelName[levelName.Length - 1];
        }

        levelNum = int.Parse(levelDigits);
        PlayerPrefs.SetInt("Level", levelNum);
        if (unlockLevelNum >= levelNum)
        {
            lockDialog.SetActive(false);
        }
        else
        {
            lockDialog.SetActive(true);
        }
        nextButtonFunction();
    }
    public void OkButtonClick()
    {
        playClickSound();
        lockDialog.SetActive(false);
    }

    public void BackButton()
    {
        playClickSound();
        loading.SetActive(true);
        StartCoroutine("WaitforBack");
    }
    IEnumerator WaitforBack()
    {
        // Waits one second behind the loading screen, then swaps this panel and its script object
        // for the vehicle-selection pair.
        yield return new WaitForSeconds(1.0f);
        VSelectionScript.SetActive(true);
        VSelectionPanel.SetActive(true);
        levelSelectionScript.SetActive(false);
        levelSelectionPanel.SetActive(false);
        loading.SetActive(false);
        StopCoroutine(WaitforBack());
    }

    public void unlocklevelbutton()
    {
        playClickSound();
        // Each press raises UnlockedLevel by one and records a flag under "unlockleveladd"; the
        // new count is applied to the buttons at once.
        PlayerPrefs.SetInt("UnlockedLevel", PlayerPrefs.GetInt("UnlockedLevel") + 1);
        PlayerPrefs.SetInt("unlockleveladd", 1);
        unlockLevelNum = PlayerPrefs.GetInt("UnlockedLevel");
        unlockLevels(unlockLevelNum);
    }
}
