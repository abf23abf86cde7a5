using UnityEngine;

/// <summary>
/// A career parking point; reaching it completes the level.
/// </summary>
public class ParkingPoint : MonoBehaviour
{
    public HudCameraScript hud;

    void OnTriggerEnter(Collider other)
    {
        hud.endPosition = true;
    }
}
