/*
 * A volume toggle whose on/off state lives in the PlayerPrefs key VolumeButtonTextureFlag instead
 * of a field, so it persists across scenes. Awake picks the starting texture. Update looks up the
 * sound controller, and release flips the stored flag, plays a click and sends a mute or unmute
 * message.
 */
using UnityEngine;

[System.Serializable]
public class VolumeButtonControllerMainMenu1 : MonoBehaviour
{
    public GUITexture BtnGuiTexture;
    public Texture2D onNorml;
    public Texture2D onClick;
    public Texture2D offNorml;
    public Texture2D offClick;
    private GameSoundControllerScript GameSoundController;
    public virtual void Awake()
    {
        // Unless ControlFromGamePlay is nonzero, the stored flag is forced to 1, so the button
        // opens in the on state.
        if (PlayerPrefs.GetInt("ControlFromGamePlay") == 0) { PlayerPrefs.SetInt("VolumeButtonTextureFlag", 1); }
        if (PlayerPrefs.GetInt("VolumeButtonTextureFlag") != 0)
        {
            guiTexture.texture = onNorml;
        }
        else
        {
            guiTexture.texture = offNorml;
        }
    }
    public virtual void Start()
    {

    }
    public virtual void Update()
    {
        // The lookup repeats every frame, so OnMouseUp always uses the most recent instance found.
        GameSoundController = (GameSoundControllerScript)FindObjectOfType(typeof(GameSoundControllerScript));
    }
    public virtual void OnMouseDown()
    {
        if (PlayerPrefs.GetInt("VolumeButtonTextureFlag") != 0)
        {
            guiTexture.texture = onClick;
        }
        else
        {
            guiTexture.texture = offClick;
        }
    }
    public virtual void OnMouseUp()
    {
        // Flips the stored value: 0 becomes 1 with onNorml, and anything else becomes 0 with
        // offNorml.
        if (PlayerPrefs.GetInt("VolumeButtonTextureFlag") == 0)
        {
            guiTexture.texture = onNorml;
            PlayerPrefs.SetInt("VolumeButtonTextureFlag", 1);
        }
        else
        {
            guiTexture.texture = offNorml;
            PlayerPrefs.SetInt("VolumeButtonTextureFlag", 0);
        }
        GameSoundController.SendMessage("PlayButtonSound");
        // Mute or unmute is chosen from MusicState, not from the flag just written.
        if (PlayerPrefs.GetInt("MusicState") != 0)
        {
            GameSoundController.SendMessage("MuteAllSounds");
        }
        else
        {
            GameSoundController.SendMessage("UnMuteAllSounds");
        }
    }
    public virtual void Main()
    {
    }
}
