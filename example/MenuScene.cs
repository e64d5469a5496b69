/*
 * Builds the _LiveSceneTSS menu scene: sound, ad and fader objects, a main menu of texture
 * buttons, an inactive level menu and an inactive loading screen. Each button component receives
 * its own GUITexture and the menu objects it switches between, so those menus are created before
 * any button.
 */
using UnityEngine;

public static partial class Scenes
{
    // _LiveSceneTSS: the main menu, the level menu and the loading screen.
    static void Menu()
    {
        Add<GameSoundControllerScript>(Obj("GameSoundController"), s =>
        {
            s.bgAudioClip = Clip("bgAudioClip"); s.gameplayBGAudioClip = Clip("gameplayBGAudioClip"); s.buttonClickAudioClip = Clip("buttonClickAudioClip");
        });
        Add<MainMenuScript>(Obj("MainMenuScript"));
        Add<AdMobNorreRixController>(Obj("AdMobNorreRixController"));
        var fader = Obj("Fader");
        // The fader's GUITexture is placed at screen fraction (0, 0) and tinted black.
        Gui(fader, 0, 0, "FaderTexture").color = Color.black;
        Add<Fader>(fader);

        var mainMenu = Obj("MainMenu");
        var levelMenu = Obj("LevelMenu", active: false);
        var loading = Obj("Loading", active: false);
        Gui(loading, .5f, .5f, "LoadingScreen");

        string[] names = { "PlayButton", "SoundButton", "MusicButton", "RateButton", "MoreButton" };
        // This array runs parallel to names: the SoundButton object gets the action VolumeButton,
        // and all the others reuse their object's name.
        string[] actions = { "PlayButton", "VolumeButton", "MusicButton", "RateButton", "MoreButton" };
        for (int i = 0; i < names.Length; i++)
        {
            var button = Obj(names[i], mainMenu);
            // The buttons step across the row at x .1, .25, .4, .55 and .7, at height .3.
            var gui = Gui(button, .1f + .15f * i, .3f, "onNorml");
            Add<TextureButtonControllerMainMenu>(button, c =>
            {
                // The callback reads i while Add is running it, before the loop moves on. A
                // deferred callback would see i as 5.
                c.BtnGuiTexture = gui; c.ButtonName = actions[i]; c.onNorml = (Texture2D)gui.texture; c.onClick = Tex("onClick");
                c.offNorml = Tex("offNorml"); c.offClick = Tex("offClick"); c.LevelMenu = levelMenu; c.MainMenu = mainMenu;
            });
        }
        var quick = Obj("QuickPlayButton", mainMenu);
        var quickGui = Gui(quick, .5f, .6f, "onNorml");
        Add<PlayButtonTextureScriptMainMenu>(quick, c =>
        {
            c.BtnGuiTexture = quickGui; c.ButtonName = "PlayButton"; c.onNorml = (Texture2D)quickGui.texture; c.onClick = Tex("onClick");
            // Quick play's LevelMenu field holds the Loading object, not the level menu.
            c.LevelMenu = loading; c.MainMenu = mainMenu;
        });
        var volume = Obj("VolumeButton", mainMenu);
        var volumeGui = Gui(volume, .9f, .9f, "onNorml");
        Add<VolumeButtonControllerMainMenu1>(volume, c =>
        {
            c.BtnGuiTexture = volumeGui; c.onNorml = (Texture2D)volumeGui.texture; c.onClick = Tex("onClick");
            c.offNorml = Tex("offNorml"); c.offClick = Tex("offClick");
        });
        var typing = Obj("TypingText", mainMenu);
        Text(typing, "Hold the line");
        Audio(typing);
        Add<AutoTypeText>(typing, t => t.sound = Clip("sound"));
        var second = Obj("SecondTypingText", mainMenu);
        Text(second, "Wave after wave");
        Audio(second);
        Add<SecondAutoTypeText>(second, t => t.sound = Clip("sound"));

        var description = Gui(Obj("Description", levelMenu), .5f, .5f, "DescriptionText");
        var descriptions = new Texture[] { Tex("Level1Description"), Tex("Level2Description"), Tex("Level3Description"), Tex("Level4Description") };
        var lockTexture = Tex("LockTexture");
        TextureButtonControllerLevelScene play = null;
        string[] buttons = { "LevelPlayButton", "BackButton", "Level1", "Level2", "Level3", "Level4" };
        for (int i = 0; i < buttons.Length; i++)
        {
            var button = Obj(buttons[i], levelMenu);
            var gui = Gui(button, .1f + .15f * i, .2f, "ButtonNormal");
            var c = Add<TextureButtonControllerLevelScene>(button, b =>
            {
                // The first button's object is LevelPlayButton but its ButtonName is PlayButton;
                // the rest use their object names. Positions run from x .1 to .85 in steps of .15.
                b.ButtonTextureRef = gui; b.ButtonName = i == 0 ? "PlayButton" : buttons[i]; b.ButtonNormal = gui.texture;
                b.ButtonClicked = Tex("ButtonClicked"); b.Description = description; b.LockTexture = lockTexture;
                b.DescriptionTextArray = descriptions; b.MainMenu = mainMenu; b.LevelMenu = levelMenu; b.loading = loading;
            });
            // The first controller built becomes play for every button, itself included, so each
            // PlayButton is LevelPlayButton's GUITexture.
            play = play ?? c;
            c.PlayButtonTextureController = play;
            c.PlayButton = play.ButtonTextureRef;
        }
    }
}
