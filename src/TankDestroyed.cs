using System;
using UnityEngine;

/// <summary>
/// Holds two body objects and a material set in the Inspector; no behaviour here.
/// </summary>
[Serializable]
public class TankDestroyed : MonoBehaviour
{
    public GameObject body_1;
    public GameObject body_2;
    public Material mat;
    public virtual void Main() { }
}
