using UnityEngine;

/// <summary>
/// Sits in the first scene and starts the game's services.
/// </summary>
public class GameStartup : MonoBehaviour
{
    private void Awake()
    {
        ABVariables.initialize();
        BoACloudSaveManager.setup();
        CrossPromo.setup();
    }
}
