using UnityEngine;

/// <summary>
/// Free-mode map picker: keeps the chosen map for FreeModeScript and loads the FreeMode scene.
/// </summary>
public class EnvironmentSelectionScript : MonoBehaviour
{
    // Zero-based, as FreeModeScript indexes its spawn and parking lists with it.
    public static int freeModeLevelNumber;
    public GameObject loading;

    public void SelectEnvironment(int map)
    {
        freeModeLevelNumber = map;
        loading.SetActive(true);
        Application.LoadLevel("FreeMode");
    }
}
