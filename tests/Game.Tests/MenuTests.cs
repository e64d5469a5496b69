/*
 * Checks the menu scene through the shared Play base, which resets the engine and game statics
 * before each test, so every test starts the scene itself and then drives it with host commands
 * whose results must all be empty. Assertions read back PlayerPrefs keys, the global AudioListener
 * volume, the music AudioSource, GUI texture and text names and the engine log. Timed behaviour is
 * advanced with Wait or a single Engine.Step. Prefs written before Start, as in the
 * gameplay-return and unlocked-level tests, select which start-up path the scene takes.
 */
using UnityEngine;
using Xunit;

// _LiveSceneTSS: the menu's sound, buttons, level choice, typing texts and fader.
public class MenuTests : Play
{
    /// <summary>
    /// The first AudioSource on the sound controller is the one the music assertions treat as the
    /// music channel; it is looked up afresh on each call, so it still resolves after a scene load.
    /// </summary>
    static AudioSource Music() { return Go("GameSoundController").GetComponents<AudioSource>()[0]; }

    [Fact]
    public void SoundControllerPlaysMenuMusicOnAFirstStartAndOutlivesTheScene()
    {
        Start("_LiveSceneTSS");
        var controller = Get<GameSoundControllerScript>("GameSoundController");
        // With no prefs set beforehand, a first start is expected to write both music flags as 1
        // and begin the menu clip.
        Assert.Equal(1, PlayerPrefs.GetInt("MusicState"));
        Assert.Equal(1, PlayerPrefs.GetInt("BgMusicState"));
        Assert.True(Music().isPlaying);
        Assert.Equal("bgAudioClip", Music().clip.name);
        // Messages are sent by name through the host, so these steps reach the controller's
        // handlers without any button.
        Do("send GameSoundController SetGamePlayBgMusic");
        Assert.Equal("gameplayBGAudioClip", Music().clip.name);
        Do("send GameSoundController StopMusic");
        Assert.False(Music().isPlaying);
        // StopMusic both stops playback and records BgMusicState as 0, so the off state persists
        // in prefs.
        Assert.Equal(0, PlayerPrefs.GetInt("BgMusicState"));
        Do("send GameSoundController SetMenuBgMusic");
        // Sounds needs the clip name and isPlaying, so SetMenuBgMusic must restart playback after
        // the stop above.
        Assert.True(Sounds("GameSoundController", "bgAudioClip"));
        Do("send GameSoundController MuteAllSounds");
        Assert.Equal(0, AudioListener.volume);
        Do("send GameSoundController UnMuteAllSounds", "send GameSoundController PlayButtonSound");
        Assert.Equal(1, AudioListener.volume);
        // buttonClickAudioSource is static, so the last one-shot can be read without finding an
        // object.
        Assert.Equal("buttonClickAudioClip", GameSoundControllerScript.buttonClickAudioSource.lastOneShot.name);
        Do("load _Scene1");
        // Finding the same component instance after loading another scene shows the controller
        // object is kept across loads, not recreated.
        Assert.Same(controller, Get<GameSoundControllerScript>("GameSoundController"));
    }

    [Fact]
    public void SoundControllerStartsNoMusicOnAReturnFromGameplay()
    {
        // A 1 under ControlFromGamePlay makes the start behave as a return from gameplay: no music
        // starts and MusicState is never written.
        PlayerPrefs.SetInt("ControlFromGamePlay", 1);
        Start("_LiveSceneTSS");
        Assert.False(Music().isPlaying);
        Assert.False(PlayerPrefs.HasKey("MusicState"));
    }

    [Fact]
    public void MainMenuButtonsMuteStopAndOpenTheLevelMenu()
    {
        Start("_LiveSceneTSS");
        var clicks = GameSoundControllerScript.buttonClickAudioSource;
        Do("click SoundButton");
        Assert.Equal(0, AudioListener.volume);
        Assert.Equal(0, TextureButtonControllerMainMenu.ButtonTextureFlag);
        Assert.Equal("offNorml", TextureOf("SoundButton"));
        Do("click SoundButton");
        Assert.Equal(1, AudioListener.volume);
        Do("click MusicButton");
        Assert.False(Music().isPlaying);
        Do("click MusicButton");
        Assert.True(Music().isPlaying);
        // Rate and More are each expected to play exactly one click, so the counter grows by two.
        int before = clicks.oneShots;
        Do("click RateButton", "click MoreButton");
        Assert.Equal(before + 2, clicks.oneShots);
        Do("click PlayButton");
        Assert.False(Active("MainMenu"));
        Assert.True(Active("LevelMenu"));
    }

    [Fact]
    public void VolumeButtonSwapsItsTextureAndMutesByMusicState()
    {
        Start("_LiveSceneTSS");
        Do("click VolumeButton");
        Assert.Equal("offNorml", TextureOf("VolumeButton"));
        // The volume button's state persists in VolumeButtonTextureFlag, 0 with the off texture
        // and muted, 1 with the on texture and full volume.
        Assert.Equal(0, PlayerPrefs.GetInt("VolumeButtonTextureFlag"));
        Assert.Equal(0, AudioListener.volume);
        Do("click VolumeButton");
        Assert.Equal("onNorml", TextureOf("VolumeButton"));
        Assert.Equal(1, PlayerPrefs.GetInt("VolumeButtonTextureFlag"));
        Assert.Equal(1, AudioListener.volume);
    }

    [Fact]
    public void QuickPlayShowsLoadingAndLoadsTheLevelWithGameplayMusic()
    {
        Start("_LiveSceneTSS");
        // Clicking through Engine directly lets the state before any further frame be checked: the
        // loading screen is up, the banner hide is logged and the gameplay clip is already set.
        Engine.Click(Go("QuickPlayButton"));
        Assert.False(Active("MainMenu"));
        Assert.True(Active("Loading"));
        Assert.True(Logged("HideAdmobBanner"));
        Assert.Equal("gameplayBGAudioClip", Music().clip.name);
        // One frame is enough to load build index 1, whose WaveManager must then exist.
        Engine.Step();
        Assert.Equal(1, Application.loadedLevel);
        Assert.NotNull(Go("WaveManager"));
    }

    [Fact]
    public void LevelOneIsChosenAndLockedLevelsCannotBePlayed()
    {
        Start("_LiveSceneTSS");
        Do("click PlayButton");
        // Opening the level menu stores level 1 settings by default: damage 2, level 1, bullet
        // spread 0.03.
        Assert.Equal(2, PlayerPrefs.GetInt("PlayerDamage"));
        Assert.Equal(1, PlayerPrefs.GetInt("PlayerLevel"));
        Assert.Equal(.03f, PlayerPrefs.GetFloat("EnemyBulletRandomRange"));
        Assert.Equal("Level1Description", TextureOf("Description"));
        Assert.Equal("LockTexture", TextureOf("Level2"));
        // A locked level still shows its description but keeps its lock texture, and the play
        // button then loads nothing even after 0.1 s, so the loaded level stays 0.
        Do("click Level2");
        Assert.Equal("LockTexture", TextureOf("Level2"));
        Assert.Equal("Level2Description", TextureOf("Description"));
        Do("click LevelPlayButton", "wait 0.1");
        Assert.Equal(0, Application.loadedLevel);
        Do("click BackButton");
        Assert.True(Active("MainMenu"));
        Assert.False(Active("LevelMenu"));
        Do("click PlayButton", "click Level1", "click LevelPlayButton");
        Assert.Equal(1, Application.loadedLevel);
        Assert.Equal("gameplayBGAudioClip", Music().clip.name);
    }

    /// <summary>
    /// Each row pairs a level with its stored damage and enemy bullet spread; damage rises and
    /// spread falls, e.g. level 4 stores 20 and 0.
    /// </summary>
    [Theory]
    [InlineData(2, 5, .03f)]
    [InlineData(3, 10, .01f)]
    [InlineData(4, 20, 0f)]
    public void AnUnlockedLevelStoresItsSettings(int level, int damage, float range)
    {
        // The key is built by name, e.g. Level3Unlocked for level 3, and is set before Start so
        // the scene starts with it in place.
        PlayerPrefs.SetInt("Level" + level + "Unlocked", 1);
        Start("_LiveSceneTSS");
        Do("click PlayButton", "click Level" + level);
        Assert.Equal("ButtonNormal", TextureOf("Level" + level));
        Assert.Equal(level, PlayerPrefs.GetInt("PlayerLevel"));
        Assert.Equal(damage, PlayerPrefs.GetInt("PlayerDamage"));
        Assert.Equal(range, PlayerPrefs.GetFloat("EnemyBulletRandomRange"));
        Do("click LevelPlayButton");
        Assert.Equal(1, Application.loadedLevel);
    }

    [Fact]
    public void TypingTextsTypeTheirTextBackLetterByLetter()
    {
        Start("_LiveSceneTSS");
        // Each text shows its first letter on the first frame.
        Assert.Equal("H", TextOf("TypingText"));
        Assert.Equal("W", TextOf("SecondTypingText"));
        Wait(1);
        Assert.Equal("Hold t", TextOf("TypingText"));
        // Spaces cost AutoTypeText no wait, so it ends before the other's pace would.
        Wait(1.4f);
        Assert.Equal("Hold the line", TextOf("TypingText"));
        // Hold the line has 13 characters, 11 letters and 2 spaces, so 11 one-shots means spaces
        // play no sound here.
        Assert.Equal(11, Go("TypingText").audio.oneShots);
        Assert.True(Logged("Space Prinitng"));
        // At about 2.4 s the second text has reached Wave after but is not finished.
        Assert.StartsWith("Wave after", TextOf("SecondTypingText"));
        Assert.NotEqual("Wave after wave", TextOf("SecondTypingText"));
        Wait(1);
        Assert.Equal("Wave after wave", TextOf("SecondTypingText"));
        // Wave after wave has 13 letters and 2 spaces, so its 15 one-shots mean this text sounds
        // on spaces as well.
        Assert.Equal(15, Go("SecondTypingText").audio.oneShots);
    }

    [Fact]
    public void FaderFadesToClearHidesThenFadesToBlack()
    {
        Start("_LiveSceneTSS");
        var fader = Go("Fader").guiTexture;
        // The fader spans a 1280-pixel inset and starts nearly opaque; within five seconds it is
        // fully clear and disabled.
        Assert.Equal(1280, fader.pixelInset.width);
        Assert.InRange(fader.color.a, .9f, .999f);
        Wait(5);
        Assert.False(fader.enabled);
        Assert.Equal(0, fader.color.a);
        // EndScene re-enables it and starts raising alpha again.
        Do("send Fader EndScene");
        Assert.True(fader.enabled);
        Assert.True(fader.color.a > 0);
    }
}
