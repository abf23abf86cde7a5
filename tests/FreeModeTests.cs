/*
 * Reaches the FreeMode scene both through the menu flow and by loading it directly. The checks
 * cover which vehicle, spawn and parking point appear, how steering is set up, and the pause menu
 * buttons.
 */
using UnityEngine;
using Xunit;

public class FreeModeTests : Play
{
    [Fact]
    public void ChosenMapOpensFreeModeWithItsPointsAndTheStoredSteering()
    {
        // Tilt first, as the setting starts off.
        foreach (int control in new[] { 0, 1 })
        {
            // Control 0 should turn on accelerometer steering and 1 should turn it off.
            PlayerPrefs.SetInt("Control", control);
            Player.Load("Main Menu");
            Run("MainMenu.PlayButton", "wait 4", "VehicleSelection.SelectVehicle 2", "ModeSelection.FreeMode", "wait 1");
            // Map 1 shows Parking2, while freeModeLevelNumber 2 below shows Parking3.
            Script<EnvironmentSelectionScript>().SelectEnvironment(1);
            Assert.True(Active("Loading"));
            Run("wait 1");
            Assert.Equal("FreeMode", Player.scene);
            Assert.True(Active("Vehicle2") && !Active("Vehicle1") && !Active("Vehicle3"));
            Assert.Equal(Find("Spawn2").transform.position, Find("Vehicle2").transform.position);
            Assert.Equal(new[] { 2 }, ParkingShown());
            Assert.Equal(control == 0, RCC_Settings.instance.useAccelerometerForSteering);
        }
    }

    [Fact]
    public void PauseRestartAdAndMenuInFreeMode()
    {
        // Skips the menus by setting the Vehicle pref and the static map number that map selection
        // would leave.
        PlayerPrefs.SetInt("Vehicle", 1);
        EnvironmentSelectionScript.freeModeLevelNumber = 2;
        Player.Load("FreeMode");
        Run("FreeModeScript.PauseButton");
        Assert.True(Active("PauseMenu"));
        Assert.Equal(0, Time.timeScale);
        Run("FreeModeScript.resumeFunction");
        Assert.False(Active("PauseMenu"));
        Assert.Equal(1, Time.timeScale);

        Run("FreeModeScript.PauseButton", "FreeModeScript.restart", "wait 0.02");
        Assert.Equal("FreeMode", Player.scene);
        Assert.Equal(1, Time.timeScale);
        Assert.Equal(new[] { 3 }, ParkingShown());
        Run("FreeModeScript.Ad");
        Assert.Contains("open https://play.google.com/store/apps/details?id=com.examplestudio.GT.RampCar.TrafficRacer", Printed());
        Run("FreeModeScript.Menu");
        Assert.Equal("Main Menu", Player.scene);
    }
}
