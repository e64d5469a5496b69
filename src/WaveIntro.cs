/*
 * Hides its direct children tagged "Enemy" at Start. Proceed then deactivates every other direct
 * child, sends SetOnlyPlayingObjects(true) to this object and its ancestors, and finally activates
 * the enemies.
 */
using System;
using UnityEngine;

[Serializable]
public class WaveIntro : MonoBehaviour
{
    public virtual void Start()
    {
        this.setEnemies(false);
    }

    public virtual void setEnemies(bool val)
    {
        // Iterating a Transform visits only direct children, so Enemy-tagged objects nested deeper
        // are not toggled.
        foreach (Transform t in this.transform)
        {
            if (t.gameObject.tag == "Enemy")
            {
                t.gameObject.SetActive(val);
            }
        }
    }

    public virtual void setAllOtherFalse()
    {
        foreach (Transform t in this.transform)
        {
            if (t.gameObject.tag != "Enemy")
            {
                t.gameObject.SetActive(false);
            }
        }
    }

    public virtual void Proceed()
    {
        this.setAllOtherFalse();
        transform.SendMessageUpwards("SetOnlyPlayingObjects", true, SendMessageOptions.DontRequireReceiver);
        this.setEnemies(true);
    }

    public virtual void Update()
    {

    }

    public virtual void Main() { }
}
