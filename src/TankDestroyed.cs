using System;
using UnityEngine;

/// <summary>
/// Holds two body objects and the material they take when the tank is destroyed.
/// </summary>
[Serializable]
public class TankDestroyed : MonoBehaviour
{
    public GameObject body_1;
    public GameObject body_2;
    public Material mat;

    public virtual void ChangeMaterial()
    {
        body_1.renderer.material = mat;
        body_2.renderer.material = mat;
    }
    public virtual void Main() { }
}
