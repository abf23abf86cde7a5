using UnityEngine;

/// <summary>
/// Stores the chosen vehicle and moves on to mode selection.
/// </summary>
public class VehicleSelection : MonoBehaviour
{
    public GameObject vehicleSelectionPanel;
    public GameObject vehicleSelectionScript;
    public GameObject ModeSelectionScript;
    public GameObject ModeSelectionPanel;

    /// <summary>
    /// The vehicle is one-based, as the driving scenes index LoaderList with "Vehicle" - 1.
    /// </summary>
    public void SelectVehicle(int vehicle)
    {
        PlayerPrefs.SetInt("Vehicle", vehicle);
        ModeSelectionScript.SetActive(true);
        ModeSelectionPanel.SetActive(true);
        vehicleSelectionScript.SetActive(false);
        vehicleSelectionPanel.SetActive(false);
    }
}
