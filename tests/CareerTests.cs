/*
 * Drives the career scenes through the same commands the game's buttons use and checks the
 * results. Level1 is entered by writing the Level and Vehicle prefs that level selection would
 * leave, and Game Over by writing the result prefs a driving scene would leave. Each helper then
 * waits 0.02 s so the scene's first frame runs before any assertion. Play's constructor clears all
 * prefs, resets the time scale and captures printed output before each test, so every test starts
 * from a fresh game.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class CareerTests : Play
{
    /// <summary>Level1 as level selection leaves it, after its first frame.</summary>
    static HudCameraScript Career(int level, int vehicle)
    {
        PlayerPrefs.SetInt("Level", level);
        PlayerPrefs.SetInt("Vehicle", vehicle);
        Player.Load("Level1");
        Run("wait 0.02");
        return Script<HudCameraScript>();
    }

    /// <summary>Game Over as a driving scene leaves it, after its first frame.</summary>
    static void ShowGameOver(string result, int level, int unlocked, int earning = 0, int time = 0)
    {
        PlayerPrefs.SetString("GameOver", result);
        PlayerPrefs.SetInt("Level", level);
        PlayerPrefs.SetInt("UnlockedLevel", unlocked);
        PlayerPrefs.SetInt("Earning", earning);
        PlayerPrefs.SetInt("Time", time);
        Player.Load("Game Over");
        Run("wait 0.02");
    }

    /// <summary>
    /// Checks what a finished level hands to Game Over: the scene has switched, and the GameOver,
    /// Earning and Time prefs hold the outcome.
    /// </summary>
    static void AssertResult(string result, int earning, int time)
    {
        Assert.Equal("Game Over", Player.scene);
        Assert.Equal(result, PlayerPrefs.GetString("GameOver"));
        Assert.Equal(earning, PlayerPrefs.GetInt("Earning"));
        Assert.Equal(time, PlayerPrefs.GetInt("Time"));
    }

    [Fact]
    public void LevelPlacesTheVehicleShowsItsParkingPointAndCountsDown()
    {
        // Level 2 with vehicle 3 should enable only Vehicle3, place it on Spawn2 and show only
        // Parking2.
        HudCameraScript hud = Career(2, 3);
        Transform car = Find("Vehicle3").transform;
        Assert.False(Active("Vehicle1") || Active("Vehicle2"));
        Assert.True(Active("Vehicle3"));
        Assert.Equal(Find("Spawn2").transform.position, car.position);
        Assert.Equal(Find("Spawn2").transform.rotation, car.rotation);
        Assert.Equal(new[] { 2 }, ParkingShown());
        Assert.Equal(45, hud.totalTime);
        // With the 0.02 s first frame included, about 5.02 s have passed, so 45 − 5.02 = 39.98 is
        // shown as the whole number 39.
        Run("wait 5");
        Assert.Equal(" 39 Sec", Text("TimeRemaining"));
    }

    [Fact]
    public void BoostGivesGasPushesForwardAndDimsTheButton()
    {
        Career(2, 1);
        // Holding the boost button for one second keeps gas at full and the button at alpha 0.7
        // while it is held.
        Run("HudCameraScript.OnPointerDown", "wait 1");
        Vector3 velocity = Find("Vehicle1").GetComponent<Rigidbody>().velocity;
        Vector3 forward = Find("Spawn2").transform.forward;
        Assert.Equal(1, Find("Vehicle1").GetComponent<RCC_CarControllerV3>().gasInput);
        Assert.Equal(0.7f, Find("BoostButton").GetComponent<Image>().color.a);
        // The dot product of the horizontal velocity with Spawn2's forward direction must be above
        // 5, so the car has moved ahead at speed.
        Assert.True(velocity.x * forward.x + velocity.z * forward.z > 5);
        // The horizontal cross product stays at 0 to three decimal places, so the car has not
        // drifted sideways.
        Assert.Equal(0, velocity.x * forward.z - velocity.z * forward.x, 3);
        Run("HudCameraScript.OnPointerUp");
        Assert.Equal(0, Find("Vehicle1").GetComponent<RCC_CarControllerV3>().gasInput);
        Assert.Equal(1f, Find("BoostButton").GetComponent<Image>().color.a);
    }

    [Fact]
    public void ReachingTheParkingPointCompletesTheLevel()
    {
        Career(2, 1);
        Run("HudCameraScript.OnPointerDown", "wait 3");
        // The boxes meet about 1.8 s into the boost, with 43 whole seconds of the 45 left.
        AssertResult("LevelComplete", 150, 43);
    }

    [Fact]
    public void TimeUpEndsTheLevelWithNoEarning()
    {
        // A non-zero Earning is stored first, so the assertion below shows that a time-up writes 0
        // over it.
        PlayerPrefs.SetInt("Earning", 150);
        Career(2, 1);
        // After 44.9 s plus the first frame, the 45 s limit has not yet run out. After another 0.2
        // s it has, and Game Over has loaded.
        Run("wait 44.9");
        Assert.Equal("Level1", Player.scene);
        Run("wait 0.2");
        AssertResult("TimeUp", 0, 0);
    }

    [Fact]
    public void PauseStopsTheTimerAndTheCarUntilResume()
    {
        HudCameraScript hud = Career(2, 1);
        // The car is moving under boost when paused, so the unchanged position shows that physics
        // stopped as well as the timer.
        Run("HudCameraScript.OnPointerDown", "wait 0.5", "HudCameraScript.PauseButton");
        float left = hud.mytime;
        Vector3 at = Find("Vehicle1").transform.position;
        Run("wait 2");
        Assert.True(Active("PauseMenu"));
        Assert.Equal(left, hud.mytime);
        Assert.Equal(at, Find("Vehicle1").transform.position);
        // After resuming, 0.1 s is enough for both the timer and the car to move again.
        Run("HudCameraScript.resumeFunction", "wait 0.1");
        Assert.False(Active("PauseMenu"));
        Assert.True(hud.mytime < left);
        Assert.NotEqual(at, Find("Vehicle1").transform.position);
    }

    [Fact]
    public void SkipFreezesTheGameNoResumesYesSkipsTheLevel()
    {
        // Non-zero Earning and Time are stored first, so a skip can be seen to reset both to 0.
        PlayerPrefs.SetInt("Earning", 150);
        PlayerPrefs.SetInt("Time", 20);
        // Opening the skip dialog stops time entirely, and choosing No closes it and restores
        // normal speed.
        Career(5, 1);
        Run("HudCameraScript.skipLevelButtonClick");
        Assert.True(Active("SkipLevelDialog"));
        Assert.Equal(0, Time.timeScale);
        Run("HudCameraScript.skipLevelNoButton");
        Assert.False(Active("SkipLevelDialog"));
        Assert.Equal(1, Time.timeScale);
        Run("HudCameraScript.skipLevelButtonClick", "HudCameraScript.skipLevelyesButton");
        AssertResult("LevelSkipped", 0, 0);
    }

    [Fact]
    public void CameraSwitchCyclesTheThreeViews()
    {
        Career(2, 1);
        SmoothFollowCSharp follow = Find("OutSideCamera").GetComponent<SmoothFollowCSharp>();
        // The camera starts at distance 6 and height 3.5. Each switch moves to the next setting:
        // (0, 10), then (9, 4), then back to the start.
        Assert.Equal((6f, 3.5f), (follow.distance, follow.height));
        Run("HudCameraScript.switchCameraFunction");
        Assert.Equal((0f, 10f), (follow.distance, follow.height));
        Run("HudCameraScript.switchCameraFunction");
        Assert.Equal((9f, 4f), (follow.distance, follow.height));
        Run("HudCameraScript.switchCameraFunction");
        Assert.Equal((6f, 3.5f), (follow.distance, follow.height));
    }

    [Fact]
    public void RestartFromPauseReloadsTheLevelMenuAndAdLeave()
    {
        Career(2, 1);
        // Restarting from pause reloads Level1 with the stored Level 2. The time scale is back to
        // 1 and the moved car is back on Spawn2.
        Run("HudCameraScript.OnPointerDown", "wait 1", "HudCameraScript.PauseButton", "HudCameraScript.restart", "wait 0.02");
        Assert.Equal("Level1", Player.scene);
        Assert.Equal(1, Time.timeScale);
        Assert.Equal(Find("Spawn2").transform.position, Find("Vehicle1").transform.position);
        Run("HudCameraScript.Ad");
        Assert.Contains("open https://play.google.com/store/apps/details?id=com.examplestudio.GT.RampCar.TrafficRacer", Printed());
        Run("HudCameraScript.Menu");
        Assert.Equal("Main Menu", Player.scene);
    }

    [Fact]
    public void LevelCompleteAddsToTheTotalUnlocksTheNewestAndOffersRatingOnce()
    {
        // With a TotalEarning of 100, a Level 3 completion that earned 150 shows a total of 100 +
        // 150 = 250. Because level 3 was the highest unlocked, UnlockedLevel rises from 3 to 4.
        PlayerPrefs.SetInt("TotalEarning", 100);
        ShowGameOver("LevelComplete", 3, 3, 150, 20);
        Assert.Equal((" $ 150", " $ 250", " 20 Sec"), (Text("Earning"), Text("TotalEarning"), Text("Time")));
        Assert.True(Active("LevelCompletePanel") && Active("RateUsDialog"));
        Assert.Contains("sound level complete", Printed());
        Assert.Equal(4, PlayerPrefs.GetInt("UnlockedLevel"));

        // An older level unlocks nothing, and the rating dialog is not offered again.
        ShowGameOver("LevelComplete", 6, 7);
        Assert.True(Active("LevelCompletePanel"));
        Assert.False(Active("RateUsDialog"));
        Assert.Equal(7, PlayerPrefs.GetInt("UnlockedLevel"));
    }

    [Fact]
    public void TimeUpCrashAndSkipShowTheirOwnResult()
    {
        // A time-up shows its own panel and plays the crash sound.
        ShowGameOver("TimeUp", 2, 2);
        Assert.True(Active("TimeUpPanel") && !Active("LevelCompletePanel"));
        Assert.Contains("sound crash", Printed());
        ShowGameOver("Crash", 2, 2);
        Assert.True(Active("CrashPanel") && !Active("TimeUpPanel"));
        // A crash leaves UnlockedLevel at 2. A skip of level 5 with 5 unlocked raises it to 6.
        Assert.Equal(2, PlayerPrefs.GetInt("UnlockedLevel"));
        ShowGameOver("LevelSkipped", 5, 5);
        Assert.True(Active("LevelSkippedDialog"));
        Assert.Equal("You Have Skip Level No 5", Text("SkippedLevelText"));
        Assert.Equal(6, PlayerPrefs.GetInt("UnlockedLevel"));
    }

    [Fact]
    public void GameOverButtonsGoOnRestartLeaveAndRate()
    {
        ShowGameOver("LevelComplete", 10, 11);
        // Next from level 10 reloads Level1 with Level 11. From level 20 it stays on Game Over and
        // leaves Level at 20.
        Run("GameOver.Next");
        Assert.Equal(("Level1", 11), (Player.scene, PlayerPrefs.GetInt("Level")));
        ShowGameOver("LevelComplete", 20, 21);
        Run("GameOver.Next");
        Assert.Equal(("Game Over", 20), (Player.scene, PlayerPrefs.GetInt("Level")));

        ShowGameOver("LevelComplete", 3, 4);
        // Both rating choices close the dialog. Only "now" stores RateUs as 1 and opens a store
        // page.
        Run("GameOver.rateuslater");
        Assert.False(Active("RateUsDialog"));
        ShowGameOver("LevelComplete", 3, 4);
        Run("GameOver.rateusnow");
        Assert.False(Active("RateUsDialog"));
        Assert.Equal(1, PlayerPrefs.GetInt("RateUs"));
        Assert.Contains("open https://play.google.com/store/apps/details?id=com.examplestudio.midAir.RampCarStunts", Printed());

        // Restart from Game Over goes back to Level1.
        Run("GameOver.Restart");
        Assert.Equal("Level1", Player.scene);
        ShowGameOver("TimeUp", 3, 4);
        Run("GameOver.mainMenu");
        Assert.Equal("Main Menu", Player.scene);
    }
}
