/*
 * A main-menu button that swaps its GUITexture between "on" and "off" images, each with a pressed
 * and a normal form. The choice comes from a static flag that every instance shares. On release it
 * flips that flag and runs an action picked by matching ButtonName. The actions send messages to
 * the sound controller of the MainMenuScript found in Start, or switch between the main and level
 * menus.
 */
using UnityEngine;

[System.Serializable]
public class TextureButtonControllerMainMenu : MonoBehaviour
{
    [System.NonSerialized]
    [HideInInspector]
    public static int ButtonTextureFlag = 1;
    public GUITexture BtnGuiTexture;
    public string ButtonName;
    public Texture2D onNorml;
    public Texture2D onClick;
    private MainMenuScript MainMenuScriptRef;
    public Texture2D offNorml;
    public Texture2D offClick;
    public GameObject LevelMenu;
    public GameObject MainMenu;
    public virtual void Awake()
    {
        // Each instance's Awake resets the shared flag to 1, so every button starts on onNorml and
        // the else branch is not reached here.
        ButtonTextureFlag = 1;
        if (ButtonTextureFlag == 1) { guiTexture.texture = onNorml; }
        else { guiTexture.texture = offNorml; }
    }
    public virtual void Start()
    {
        // ActionForButton reads soundController from this reference, so a click that comes before
        // Start has run, or with no MainMenuScript in the scene, has no target.
        MainMenuScriptRef = (MainMenuScript)FindObjectOfType(typeof(MainMenuScript));
    }
    public virtual void Update()
    {
    }
    public virtual void OnMouseDown()
    {
        if (ButtonTextureFlag == 1) { guiTexture.texture = onClick; }
        else { guiTexture.texture = offClick; }
    }
    public virtual void OnMouseUp()
    {
        // Release flips the state and shows the new state's normal image; for example, flag 1
        // becomes 0 and offNorml is shown.
        if (ButtonTextureFlag == 0)
        {
            guiTexture.texture = onNorml; ButtonTextureFlag = 1;
        }
        else
        {
            guiTexture.texture = offNorml; ButtonTextureFlag = 0;
        }
        ActionForButton();
    }
    public virtual void ActionForButton()
    {
        // Names are matched exactly; any other ButtonName does nothing, and Rate and More only
        // play the click sound.
        if (ButtonName.Equals("PlayButton"))
        {
            MainMenuScriptRef.soundController.SendMessage("PlayButtonSound");
            this.MainMenu.SetActive(false);
            LevelMenu.SetActive(true);
        }
        else if (ButtonName.Equals("VolumeButton"))
        {
            MainMenuScriptRef.soundController.SendMessage("PlayButtonSound");
            // A nonzero MusicState mutes; a missing key reads as 0 and unmutes. BgMusicState below
            // works the same way for the music.
            if (PlayerPrefs.GetInt("MusicState") != 0)
            {
                MainMenuScriptRef.soundController.SendMessage("MuteAllSounds");
            }
            else
            {
                MainMenuScriptRef.soundController.SendMessage("UnMuteAllSounds");
            }

        }

        else if (ButtonName.Equals("MusicButton"))
        {
            MainMenuScriptRef.soundController.SendMessage("PlayButtonSound");
            if (PlayerPrefs.GetInt("BgMusicState") != 0)
            {
                MainMenuScriptRef.soundController.SendMessage("StopMusic");
            }
            else
            {
                MainMenuScriptRef.soundController.SendMessage("SetMenuBgMusic");
            }
        }
        else if (ButtonName.Equals("RateButton")) { MainMenuScriptRef.soundController.SendMessage("PlayButtonSound"); }
        else if (ButtonName.Equals("MoreButton")) { MainMenuScriptRef.soundController.SendMessage("PlayButtonSound"); }
    }
    public virtual void Main()
    {
    }
}
