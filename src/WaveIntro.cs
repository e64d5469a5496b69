using System;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

/// <summary>
/// Keeps child objects tagged "Enemy" hidden during the intro and shows them once Proceed is
/// called.
/// </summary>
[Serializable]
public class WaveIntro : MonoBehaviour
{
    public virtual void Start()
    {
        this.setEnemies(false);
    }

    public virtual void setEnemies(bool val)
    {
        Transform t;
        // Enumerating a Transform yields its direct children only, so grandchildren are neither
        // checked nor toggled.
        var enumerator = UnityRuntimeServices.GetEnumerator(this.transform);
        while (enumerator.MoveNext())
        {
            var i = enumerator.Current;
            t = (Transform)RuntimeServices.Coerce(i, typeof(Transform));

            if (t.gameObject.tag == "Enemy")
            {
                t.gameObject.SetActive(val);
                UnityRuntimeServices.Update(enumerator, t);
            }
        }
    }

    public virtual void setAllOtherFalse()
    {
        Transform t;
        var enumerator = UnityRuntimeServices.GetEnumerator(this.transform);
        while (enumerator.MoveNext())
        {
            var i = enumerator.Current;
            t = (Transform)RuntimeServices.Coerce(i, typeof(Transform));

            if (t.gameObject.tag != "Enemy")
            {
                t.gameObject.SetActive(false);
                UnityRuntimeServices.Update(enumerator, t);
            }
        }
    }

    /// <summary>
    /// Order: hide the intro children, let ancestors switch to playing objects, then show the
    /// enemies.
    /// </summary>
    public virtual void Proceed()
    {
        this.setAllOtherFalse();
        // DontRequireReceiver means no error if no ancestor handles SetOnlyPlayingObjects.
        transform.SendMessageUpwards("SetOnlyPlayingObjects", true, SendMessageOptions.DontRequireReceiver);
        this.setEnemies(true);
    }

    public virtual void Update()
    {

    }

    public virtual void Main() { }
}
