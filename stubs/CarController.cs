// Stand-in for the bought car-controller asset: its settings and the controller that reads gas input.
// The real asset drives the car; here the career's boost force alone moves it.
using UnityEngine;

public class RCC_Settings
{
    public static RCC_Settings instance = new RCC_Settings();
    public bool useAccelerometerForSteering;
}

public class RCC_CarControllerV3 : MonoBehaviour
{
    public float gasInput;
}
