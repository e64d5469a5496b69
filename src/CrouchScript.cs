/*
 * Drives a touch button that shows one of four textures on press and release, and on each release
 * sets the player's FPSinput.IsCrouch. CrouchTextureFlag is static, so every instance shares it,
 * and each Awake resets it to 1.
 */
using System;
using UnityEngine;

[Serializable]
public class CrouchScript : MonoBehaviour
{
    public GUITexture BtnGuiTexture;
    public Texture2D onNorml;
    public Texture2D onClick;
    public Texture2D offNorml;
    public Texture2D offClick;
    [NonSerialized]
    [HideInInspector]
    public static int CrouchTextureFlag = 1;
    [HideInInspector]
    public FPSinput PlayerFPSInput;

    public virtual void Awake()
    {
        this.PlayerFPSInput = GameObject.FindGameObjectWithTag("Player").GetComponent<FPSinput>();
        CrouchTextureFlag = 1;
        if (CrouchTextureFlag == 1)
            GetComponent<GUITexture>().texture = onNorml;
        else
            GetComponent<GUITexture>().texture = offNorml;
    }

    public virtual void OnMouseDown()
    {
        // Flag 1 selects the "on" texture pair and 0 the "off" pair. A press shows the clicked
        // texture of the current pair.
        if (CrouchTextureFlag == 1)
            GetComponent<GUITexture>().texture = onClick;
        else
            GetComponent<GUITexture>().texture = offClick;
    }

    public virtual void OnMouseUp()
    {
        if (CrouchTextureFlag == 0)
        {
            GetComponent<GUITexture>().texture = onNorml;
            CrouchTextureFlag = 1;
        }
        else
        {
            GetComponent<GUITexture>().texture = offNorml;
            CrouchTextureFlag = 0;
        }
        this.ActionForButton();
    }

    /// <summary>
    /// IsCrouch is set to true whatever the flag is after the flip; nothing in this class sets it
    /// back to false.
    /// </summary>
    public virtual void ActionForButton()
    {
        this.PlayerFPSInput.IsCrouch = true;
    }

    public virtual void Main() { }
}
