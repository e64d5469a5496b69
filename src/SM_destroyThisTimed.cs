/*
 * Destroys its own GameObject destroyTime seconds after Start, five seconds by default.
 */
using System;
using UnityEngine;

[Serializable]
public class SM_destroyThisTimed : MonoBehaviour
{
    public float destroyTime = 5f;

    public virtual void Start()
    {
        Destroy(this.gameObject, this.destroyTime);
    }

    public virtual void Update()
    {

    }
    public virtual void Main() { }
}
