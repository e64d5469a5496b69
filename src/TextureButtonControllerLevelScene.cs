/*
 * Runs the level-select buttons. A level button shows its description and, if unlocked, writes
 * that level's PlayerDamage, PlayerLevel and EnemyBulletRandomRange to PlayerPrefs. It then arms
 * the shared Play button by renaming that button's controller to "PlayButton". A locked level
 * renames it to "False", which makes its press do nothing. A level counts as unlocked when its
 * "LevelNUnlocked" key exists, whatever its value. The Level1 button applies its own settings in
 * Start, so a selection exists before any click.
 */
using System;
using UnityEngine;

[Serializable]
public class TextureButtonControllerLevelScene : MonoBehaviour
{
    public GUITexture ButtonTextureRef;
    public string ButtonName;
    public Texture ButtonNormal;
    public Texture ButtonClicked;
    public GUITexture Description;
    public Texture LockTexture;
    public Texture[] DescriptionTextArray;
    [NonSerialized] static bool CanPlay;
    public GameObject MainMenu;
    public GameObject LevelMenu;
    GameSoundControllerScript soundController;
    public TextureButtonControllerLevelScene PlayButtonTextureController;
    public GUITexture PlayButton;
    public GameObject loading;

    public virtual void Start()
    {
        soundController = (GameSoundControllerScript)FindObjectOfType(typeof(GameSoundControllerScript));
        if (ButtonName.Equals("Level1")) {
            ActionOnButtonPress();
            Description.texture = DescriptionTextArray[0];
        }

        // Only levels 2 to 4 can show the lock texture, and each button tests only its own key.
        if (!PlayerPrefs.HasKey("Level2Unlocked") && ButtonName.Equals("Level2")) {
            ButtonTextureRef.texture = LockTexture;
        } else if (!PlayerPrefs.HasKey("Level3Unlocked") && ButtonName.Equals("Level3"))
            ButtonTextureRef.texture = LockTexture;
        else if (!PlayerPrefs.HasKey("Level4Unlocked") && ButtonName.Equals("Level4"))
            ButtonTextureRef.texture = LockTexture;
    }

    public virtual void Update()
    {
    }

    public virtual void OnMouseDown()
    {
        // A Play button renamed to "False" plays no click sound.
        if (!ButtonName.Equals("False")) soundController.SendMessage("PlayButtonSound");
        // Locked buttons keep showing the lock texture when pressed.
        if (!ButtonTextureRef.texture.Equals(LockTexture)) ButtonTextureRef.texture = ButtonClicked;
    }

    public virtual void OnMouseUp()
    {
        if (!ButtonName.Equals("False") && !ButtonTextureRef.texture.Equals(LockTexture))
            ButtonTextureRef.texture = ButtonNormal;
        // Runs on every release; the name "False" matches no branch, so a disarmed Play button
        // does nothing.
        ActionOnButtonPress();
    }

    public virtual void ActionOnButtonPress()
    {
        if (ButtonName.Equals("Level1")) {
            PlayerPrefs.SetInt("PlayerDamage", 2);
            // The Play button's action is picked by its controller's ButtonName, so this rename is
            // what lets it load the game.
            PlayButtonTextureController.ButtonName = "PlayButton";
            PlayButton.texture = PlayButtonTextureController.ButtonNormal;
            Description.texture = DescriptionTextArray[0];
            CanPlay = true;
            PlayerPrefs.SetInt("PlayerLevel", 1);
            PlayerPrefs.SetFloat("EnemyBulletRandomRange", .03f);
        } else if (ButtonName.Equals("Level2")) {
            Description.texture = DescriptionTextArray[1];
            if (PlayerPrefs.HasKey("Level2Unlocked")) {
                // PlayerDamage rises by level: 2, 5, 10 and 20 for levels 1 to 4.
                PlayerPrefs.SetInt("PlayerDamage", 5);
                PlayButtonTextureController.ButtonName = "PlayButton";
                PlayButton.texture = PlayButtonTextureController.ButtonNormal;
                PlayerPrefs.SetInt("PlayerLevel", 2);
                CanPlay = true;
                PlayerPrefs.SetFloat("EnemyBulletRandomRange", .03f);
            } else {
                PlayButtonTextureController.ButtonName = "False";
                // The disarmed Play button shows its clicked texture.
                PlayButton.texture = PlayButtonTextureController.ButtonClicked;
            }
        } else if (ButtonName.Equals("Level3")) {
            Description.texture = DescriptionTextArray[2];
            if (PlayerPrefs.HasKey("Level3Unlocked")) {
                PlayerPrefs.SetInt("PlayerDamage", 10);
                PlayButtonTextureController.ButtonName = "PlayButton";
                PlayButton.texture = PlayButtonTextureController.ButtonNormal;
                PlayerPrefs.SetInt("PlayerLevel", 3);
                CanPlay = true;
                PlayerPrefs.SetFloat("EnemyBulletRandomRange", .01f);
            } else {
                PlayButtonTextureController.ButtonName = "False";
                PlayButton.texture = PlayButtonTextureController.ButtonClicked;
            }
        } else if (ButtonName.Equals("Level4")) {
            Description.texture = DescriptionTextArray[3];
            if (PlayerPrefs.HasKey("Level4Unlocked")) {
                PlayerPrefs.SetInt("PlayerDamage", 20);
                PlayButtonTextureController.ButtonName = "PlayButton";
                PlayButton.texture = PlayButtonTextureController.ButtonNormal;
                PlayerPrefs.SetInt("PlayerLevel", 4);
                CanPlay = true;
                PlayerPrefs.SetFloat("EnemyBulletRandomRange", 0.00f);
            } else {
                PlayButtonTextureController.ButtonName = "False";
                PlayButton.texture = PlayButtonTextureController.ButtonClicked;
            }
        } else if (ButtonName.Equals("PlayButton")) {
            Application.LoadLevel("_Scene1");
            // GetInt returns 0 when the key is missing, so gameplay music starts only if
            // BgMusicState was saved as nonzero.
            if (PlayerPrefs.GetInt("BgMusicState") != 0) soundController.SetGamePlayBgMusic();
        } else if (ButtonName.Equals("BackButton")) {
            // Back hides the level menu and shows the main menu; no PlayerPrefs are changed.
            LevelMenu.SetActive(false);
            MainMenu.SetActive(true);
        }
    }

    public virtual void Main()
    {
    }
}
