/*
 * Runs the game-over menu buttons. They swap textures on press and release, then act on
 * ButtonName. MainMenu and Replay reset time and player health and wait before loading a scene.
 * Replay also clears the static pause flag and reloads the current level, while Exit quits.
 */
using System;
using UnityEngine;

[Serializable]
public class TextureButtonController : MonoBehaviour
{
    public GameObject GameOverMenu;
    public GUITexture ButtonTextureRef;
    public string ButtonName;
    public Texture ButtonNormal;
    public Texture ButtonClicked;
    public WaveManagerByCalbetix WaveManagerRef;

    public virtual void Start()
    {
    }

    public virtual void Update()
    {
    }

    public virtual void OnMouseDown()
    {
        ButtonTextureRef.texture = ButtonClicked;
    }

    public virtual void OnMouseUp()
    {
        ButtonTextureRef.texture = ButtonNormal;
        StartCoroutine(ActionOnButtonPress());
    }

    public virtual System.Collections.IEnumerator ActionOnButtonPress()
    {
        if (ButtonName.Equals("MainMenu")) {
            // Time is restored before the wait because WaitForSeconds uses scaled time and would
            // not end under timeScale 0.
            Time.timeScale = 1;
            PlayerHealth.health = 100;
            yield return new WaitForSeconds(2);
            // Sets the same flag as the pause menu's MainMenu path before loading the menu scene.
            PlayerPrefs.SetInt("ControlFromGamePlay", 1);
            Application.LoadLevel("_LiveSceneTSS");
        } else if (ButtonName.Equals("Replay")) {
            PauseTextureontroller.Pause = false;
            Time.timeScale = 1;
            PlayerHealth.health = 100;
            yield return new WaitForSeconds(1.00f);
            Application.LoadLevel(Application.loadedLevel);
        } else if (ButtonName.Equals("Exit")) Application.Quit();
    }

    public virtual void Main()
    {
    }
}
