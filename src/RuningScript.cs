/*
 * Runs this object toward Target each frame. While running, it disables the enemy or friendly
 * aiming script, chosen by the "Enemy" or "Friendly" tag. On arrival it enables that script again
 * and stops moving.
 */
using System;
using UnityEngine;

[Serializable]
public class RuningScript : MonoBehaviour
{
    public float Speed;
    public GameObject Target;
    public RayCastScript RayCastScriptRefEnemy;
    public RayCastScriptFriendly RayCastScriptRefFriendly;
    bool Collided = false;

    public virtual void Start()
    {
    }

    public virtual void Update()
    {
        Vector3 Dir = (transform.position - Target.transform.position);
        // Arrival means the offset's x and z each lie within 0 to 0.5, with y ignored; e.g. (0.3,
        // 2, 0.1) counts as arrived but (-0.1, 0, 0) does not.
        if (!(Dir.x > .5f) && !(Dir.x < 0) && !(Dir.z > .5f) && !(Dir.z < 0))
            Dir = Vector3.zero;
        if (Dir == Vector3.zero) {
            if (gameObject.tag.Equals("Enemy"))
                RayCastScriptRefEnemy.enabled = true;
            else if (gameObject.tag.Equals("Friendly"))
                RayCastScriptRefFriendly.enabled = true;
            return;
        }

        transform.LookAt(Target.transform);
        if (gameObject.tag.Equals("Enemy"))
            RayCastScriptRefEnemy.enabled = false;
        else if (gameObject.tag.Equals("Friendly"))
            RayCastScriptRefFriendly.enabled = false;
        gameObject.SendMessage("SetAnimCurrentStatus", "Runing", SendMessageOptions.DontRequireReceiver);
        // MoveTowards never passes the target, so the offset ends at exactly zero, which meets the
        // arrival test.
        transform.position = Vector3.MoveTowards(transform.position, Target.transform.position,
            Speed * Time.deltaTime);
    }

    public virtual void Main()
    {
    }
}
