/*
 * Runs a gameplay GUI texture button. Pressing shows the clicked texture, and releasing restores
 * the normal texture and starts the action chosen by ButtonName. "Pause" stops scaled time and
 * turns off the wave manager, the on-screen controls and every enemy bullet that exists at that
 * moment. It also places the pause menu's camera to match the player camera. "Resume" undoes those
 * steps and sets time back to 1. "MainMenu" resets time, player health and the static Pause flag,
 * which TextureButtonController also clears, then loads the menu scene.
 */
using System;
using UnityEngine;

[Serializable]
public class PauseTextureontroller : MonoBehaviour
{
    public GUITexture ButtonTextureRef;
    public string ButtonName;
    public Texture ButtonNormal;
    public Texture ButtonClicked;
    public GameObject PauseMenu;
    public GameObject ControllsRef;
    public GameObject WeaponManager;
    GameSoundControllerScript soundController;
    /// <summary>
    /// Static so that the Resume button, a separate component, can see the bullets collected by the
    /// Pause button's press.
    /// </summary>
    static GameObject[] BulletsRef;
    [NonSerialized] public static bool Pause;
    public GameObject WaveManagerObject;

    public virtual void Start()
    {
        soundController = (GameSoundControllerScript)FindObjectOfType(typeof(GameSoundControllerScript));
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
        if (ButtonName.Equals("Pause")) {
            GameObject.Find("AdMobNorreRixController").SendMessage("AdmobInterShow");
            // With timeScale 0, scaled-time motion and any WaitForSeconds stop until Resume or
            // MainMenu sets it back to 1.
            Time.timeScale = 0;
            Camera PlayerCamera = (Camera)GameObject.FindGameObjectWithTag("Player").GetComponentInChildren(typeof(Camera));
            WaveManagerObject.SetActive(false); //Disable Wave Manager To Avoid Null Pointer Exception
            Pause = true;
            PauseMenu.SetActive(true);
            Vector3 VirtualPos = PlayerCamera.transform.position;
            // The menu camera keeps the player camera's x and z and rotation, but sits at an
            // absolute height of 10.
            VirtualPos.y = 10;
            PauseMenu.GetComponentInChildren(typeof(Camera)).transform.position = VirtualPos;
            PauseMenu.GetComponentInChildren(typeof(Camera)).transform.rotation = PlayerCamera.transform.rotation;
            // Only bullets that exist at this moment are hidden; the Resume button shows these again.
            BulletsRef = GameObject.FindGameObjectsWithTag("Enemybullet");
            for (int a = 0; a < BulletsRef.Length; a++) BulletsRef[a].SetActive(false);
            ControllsRef.SetActive(false);
        } else if (ButtonName.Equals("Resume")) {
            WaveManagerObject.SetActive(true); //Enable Wave Manager To Again Fire Bullets

            Pause = false;
            PauseMenu.SetActive(false);
            // Each entry is tested first because a bullet may have been destroyed while paused; a
            // destroyed Unity object tests false.
            for (int i = 0; i < BulletsRef.Length; i++) if (BulletsRef[i]) BulletsRef[i].SetActive(true);
            ControllsRef.SetActive(true);
            Time.timeScale = 1;
        } else if (ButtonName.Equals("MainMenu")) {
            Pause = false;
            Time.timeScale = 1;
            PlayerHealth.health = 100;
            // timeScale was set to 1 just above, so this scaled-time wait can finish; under
            // timeScale 0 it would never end.
            yield return new WaitForSeconds(.5f);
            PlayerPrefs.SetInt("ControlFromGamePlay", 1);
            Application.LoadLevel("_LiveSceneTSS");
        }
    }

    public virtual void Main()
    {
    }
}
