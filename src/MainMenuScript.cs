using UnityEngine;

/// <summary>
/// Gives the main menu's buttons the scene's sound controller.
/// </summary>
[System.Serializable]
public class MainMenuScript : MonoBehaviour
{
    [HideInInspector]
    public GameSoundControllerScript soundController;

    public virtual void Awake()
    {
        soundController = (GameSoundControllerScript)FindObjectOfType(typeof(GameSoundControllerScript));
    }

    public virtual void Main()
    {
    }
}
