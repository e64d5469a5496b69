/*
 * Handles a GUITexture button by mouse and by touch: pressing shows OnClick, releasing shows
 * OnNorml, and releasing also runs the action named by btn_type. "Fire" sets the static
 * WeaponScript.firePressed, but only once WaveManagerRef.FadeClear is true, and the first such
 * press also starts the wave manager's timer. "Change" sets WeaponManager.changePressed.
 */
using System;
using UnityEngine;

[Serializable]
public class TouchButtons : MonoBehaviour
{
    public WaveManagerByCalbetix WaveManagerRef;
    /// <summary>
    /// Each button has its own flag, so the first accepted fire press on this button sets StartTime
    /// and Once on the wave manager. Later presses only fire.
    /// </summary>
    bool Once = true;
    public string btn_type;
    public Texture2D OnNorml;
    public Texture2D OnClick;

    private Enemy EnemyScriptRef;

    public virtual void Start()
    {
    }


    public virtual void OnMouseDown()
    {
        GetComponent<GUITexture>().texture = OnClick;
    }

    public virtual void OnMouseUp()
    {
        GetComponent<GUITexture>().texture = OnNorml;
        ActionContorlSinglePress();
    }

    public virtual void Update()
    {
        if (Input.touches.Length <= 0)
        {
            return;
        }
        else
        {
            for (int i = 0; i < Input.touchCount; i++)
            {
                // Each touch over the button is checked on its own. A stationary touch shows the
                // pressed texture, and an ending touch restores the normal one and runs the
                // action, so two fingers lifting on the same frame run it twice.
                if (gameObject.GetComponent<GUITexture>().HitTest(Input.GetTouch(i).position))
                {
                    if (Input.GetTouch(i).phase == TouchPhase.Stationary)
                    {
                        GetComponent<GUITexture>().texture = OnClick;
                    }
                    if (Input.GetTouch(i).phase == TouchPhase.Ended)
                    {
                        GetComponent<GUITexture>().texture = OnNorml;
                        ActionContorlSinglePress();
                    }
                }
            }
        }
    }

    public virtual void ActionContorlOnLongPress()
    {
        if (btn_type == "Fire" && WaveManagerRef.FadeClear)
        {
            if (Once)
            {
                WaveManagerRef.StartTime = true;
                WaveManagerRef.Once = true;
                Once = false;
            }
            WeaponScript.firePressed = true;
        }

        if (btn_type == "Change")
        {
            WeaponManager.changePressed = true;
        }
    }
    public virtual void ActionContorlSinglePress()
    {
        if (btn_type == "Fire" && WaveManagerRef.FadeClear)
        {
            if (Once)
            {
                WaveManagerRef.StartTime = true;
                WaveManagerRef.Once = true;
                Once = false;
            }
            WeaponScript.firePressed = true;
        }

        if (btn_type == "Change")
        {
            WeaponManager.changePressed = true;
        }
    }
    public virtual void Main() { }
}
