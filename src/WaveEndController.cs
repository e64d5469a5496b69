/*
 * Writes a debug message for each mouse enter, exit, press and release event that Unity sends to
 * this object, and changes no state.
 */
using System;
using UnityEngine;

[Serializable]
public class WaveEndController : MonoBehaviour
{
    public GUITexture BtnGuiTexture;

    public virtual void Awake()
    {

    }

    public virtual void Start()
    {

    }

    // Update is called once per frame  
    public virtual void Update()
    {

    }

    public virtual void OnMouseEnter()
    {
        Debug.Log("IM");
    }

    public virtual void OnMouseExit()
    {
        Debug.Log("Out");

    }

    public virtual void OnMouseDown()
    {
        Debug.Log("Clicked");

    }

    public virtual void OnMouseUp()
    {
        Debug.Log("Unlciked");
    }

    public virtual void Main() { }
}
