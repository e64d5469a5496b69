/*
 * Sets the global time scale to quarter speed on every frame while this component is enabled.
 */
using System;
using UnityEngine;

[Serializable]
public class TimeSlower : MonoBehaviour
{
    public virtual void Start()
    {

    }

    public virtual void Update()
    {

        Time.timeScale = 0.25f;


    }
    public virtual void Main() { }
}
