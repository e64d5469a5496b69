/*
 * Patrols back and forth between Target1 and Target2 at Speed units per second, telling its own
 * components through SendMessage to walk or idle. While SetEnemyInRange(true) is in effect,
 * movement stops, but arrival is still checked.
 */
using System;
using UnityEngine;

[Serializable]
public class EnemyMovement : MonoBehaviour
{
    public float Speed = 0f;
    private GameObject Target;
    public GameObject Target1;
    public GameObject Target2;
    private bool EnemyInRange = false;

    public virtual void Start()
    {

        Target = Target1;
    }

    public virtual void Update()
    {
        Vector3 distance = transform.position - Target.transform.position;

        // Arrival counts only when the offset from the target is between 0 and 0.5 on both x and
        // z; y is ignored. For example, an offset of (0.3, 2, 0.4) counts as arrived, but (-0.1,
        // 0, 0) does not.
        if (distance.x <= 0.5f && distance.x >= 0 && distance.z <= 0.5f && distance.z >= 0)
        {
            distance = Vector3.zero;
        }
        if (distance == Vector3.zero)
        {
            gameObject.SendMessage("SetWalking", false, SendMessageOptions.DontRequireReceiver);
            gameObject.SendMessage("SetAnimCurrentStatus", "Idle", SendMessageOptions.DontRequireReceiver);
            // On arrival it turns to face the other target and swaps to it, so the next frame
            // walks back.
            if (Target.Equals(Target1))
            {
                transform.LookAt(Target2.transform);
                Target = Target2;
            }
            else
            {
                transform.LookAt(Target1.transform);
                Target = Target1;
            }

        }
        else if (!EnemyInRange)
        {
            gameObject.SendMessage("SetWalking", true, SendMessageOptions.DontRequireReceiver);
            gameObject.SendMessage("SetAnimCurrentStatus", "Walking", SendMessageOptions.DontRequireReceiver);
            transform.position = Vector3.MoveTowards(transform.position, Target.transform.position, Speed * Time.deltaTime);

        }
    }

    public virtual void SetEnemyInRange(bool Status)
    {
        this.EnemyInRange = Status;
    }

    public virtual void Main() { }
}
