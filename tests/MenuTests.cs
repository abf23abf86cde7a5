/*
 * Walks the menu flow from Splash through the main menu, vehicle, mode and level selection. Each
 * step checks which panel and script objects are active before and after its loading delay.
 * ToModeSelection reaches mode selection with vehicle 1 by allowing 4 s for both the splash and
 * the Play loading screen. Lock images act as the lock state: alpha 0 means unlocked and alpha 1
 * means locked.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests : Play
{
    static void ToModeSelection()
    {
        Player.Load("Splash");
        Run("wait 4", "MainMenu.PlayButton", "wait 4", "VehicleSelection.SelectVehicle 1");
    }

    static float LockAlpha(int level)
    {
        return Find("Lock" + level).GetComponent<Image>().color.a;
    }

    [Fact]
    public void SplashHoldsThreeAndAHalfSecondsThenOpensTheMenu()
    {
        Player.Load("Splash");
        Run("wait 3");
        Assert.Equal("Splash", Player.scene);
        Run("wait 1");
        Assert.Equal("Main Menu", Player.scene);
    }

    [Fact]
    public void EscapeAndExitShowTheExitDialogNoClosesItYesQuits()
    {
        Player.Load("Main Menu");
        Run("key Escape");
        Assert.True(Active("ExitDialog"));
        Run("MainMenu.ExitDialogNoButton");
        Assert.False(Active("ExitDialog"));
        Run("MainMenu.Exit");
        Assert.True(Active("ExitDialog"));
        Run("MainMenu.ExitDialogYesButton");
        Assert.True(Player.quit);
        Assert.Contains("quit", Printed());
    }

    [Fact]
    public void MenuStoreLinksOpen()
    {
        Player.Load("Main Menu");
        Run("MainMenu.RateUsButton", "MainMenu.MainMenuAd", "MainMenu.MoreAppsButton");
        // Only store-page open commands are kept. The three buttons must open three different
        // pages.
        string[] links = Printed().Split('\n').Where(l => l.StartsWith("open https://play.google.com/store/apps/")).ToArray();
        Assert.Equal(3, links.Distinct().Count());
    }

    [Fact]
    public void PlayShowsLoadingForFourSecondsThenVehicleSelection()
    {
        Player.Load("Main Menu");
        // At 3.9 s the loading screen still sits over the main menu. By 4.0 s vehicle selection
        // has replaced both.
        Run("MainMenu.PlayButton", "wait 3.9");
        Assert.True(Active("Loading") && Active("MainMenuPanel"));
        Run("wait 0.1");
        Assert.True(Active("VehicleSelectionPanel") && Active("VehicleSelectionScript"));
        Assert.False(Active("MainMenuPanel") || Active("MainMenuScript") || Active("Loading"));
    }

    [Fact]
    public void ChosenVehicleIsStoredOneBasedAndModeSelectionOpens()
    {
        Player.Load("Main Menu");
        Run("MainMenu.PlayButton", "wait 4", "VehicleSelection.SelectVehicle 2");
        Assert.Equal(2, PlayerPrefs.GetInt("Vehicle"));
        Assert.True(Active("ModeSelectionPanel") && Active("ModeSelectionScript"));
        Assert.False(Active("VehicleSelectionPanel") || Active("VehicleSelectionScript"));
    }

    [Theory]
    [InlineData("ModeSelection.career", "LevelSelection")]
    [InlineData("ModeSelection.FreeMode", "MaholSelection")]
    [InlineData("ModeSelection.Back", "VehicleSelection")]
    public void ModeButtonsSwitchPanelsAfterASecondOfLoading(string button, string next)
    {
        ToModeSelection();
        // Each mode button shows loading for one second: it is still up at 0.9 s and gone by 1.0
        // s.
        Run(button, "wait 0.9");
        Assert.True(Active("Loading") && Active("ModeSelectionPanel"));
        Run("wait 0.1");
        Assert.True(Active(next + "Panel") && Active(next + "Script"));
        Assert.False(Active("Loading") || Active("ModeSelectionPanel") || Active("ModeSelectionScript"));
    }

    [Fact]
    public void LockedLevelsShowTheLockDialogAndUnlockedOnesLoad()
    {
        ToModeSelection();
        Run("ModeSelection.career", "wait 1");
        // From fresh prefs only level 1 is unlocked.
        Assert.Equal(0, LockAlpha(1));
        Assert.Equal(1, LockAlpha(2));
        // Choosing a locked level opens the lock dialog and does not leave the menu.
        Run("LevelSelection.LoadLevel Level3");
        Assert.True(Active("LockDialog"));
        Assert.Equal("Main Menu", Player.scene);
        Run("LevelSelection.OkButtonClick");
        Assert.False(Active("LockDialog"));
        // Unlocking from a locked level's dialog stores that level as Level and opens the next
        // locked one, level 2.
        Run("LevelSelection.LoadLevel Level12", "LevelSelection.unlocklevelbutton");
        Assert.Equal(12, PlayerPrefs.GetInt("Level"));
        Assert.Equal(0, LockAlpha(2));
        // Presses past the last level open them all and leave the picker working.
        Run(Enumerable.Repeat("LevelSelection.unlocklevelbutton", 20).ToArray());
        Assert.Equal(0, LockAlpha(20));

        // Back to vehicle selection, then in again: the locks come from the stored UnlockedLevel.
        Run("LevelSelection.BackButton", "wait 1");
        Assert.True(Active("VehicleSelectionPanel") && !Active("LevelSelectionPanel"));
        Run("VehicleSelection.SelectVehicle 1", "ModeSelection.career", "wait 1");
        Assert.Equal(0, LockAlpha(2));
        // Every level is played in the Level1 scene, with the chosen number passed through the
        // Level pref.
        Run("touch Level2");
        Assert.Equal(2, PlayerPrefs.GetInt("Level"));
        Assert.Equal("Level1", Player.scene);
        Assert.DoesNotContain("Exception", Printed());
    }
}
