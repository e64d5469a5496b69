/*
 * Moves toward TargetSpawnPoint at Speed units per second. Once it reaches that point exactly,
 * EnemyStatus latches true and switches on RayPointRef and the LookTowards component. Both stay
 * off while the object is still travelling.
 */
using System;
using UnityEngine;

[Serializable]
public class EnemyMovementWithWaveManager : MonoBehaviour
{
    public GameObject TargetSpawnPoint;
    public float Speed;

    public GameObject RayPointRef;
    private LookTowards LookTowardsRef;

    [HideInInspector]
    public bool EnemyStatus = false;

    public virtual void Start()
    {
        this.LookTowardsRef = gameObject.GetComponent<LookTowards>();
        EnemyStatus = false;

    }

    public virtual void Update()
    {
        Vector3 distance = transform.position - TargetSpawnPoint.transform.position;

        // Exact equality is reached because MoveTowards lands on the target position once the
        // remaining distance fits within one frame's step.
        if (distance == Vector3.zero)
        {
            EnemyStatus = true;
            if (RayPointRef != null)
            {
                RayPointRef.SetActive(EnemyStatus);
                LookTowardsRef.enabled = EnemyStatus;

            }
        }
        else if (distance == Vector3.zero || EnemyStatus == true)
        {
            if (RayPointRef != null) RayPointRef.SetActive(EnemyStatus);
            LookTowardsRef.enabled = EnemyStatus;
        }
        else
        {
            EnemyStatus = false;
            if (RayPointRef != null) RayPointRef.SetActive(EnemyStatus);
            LookTowardsRef.enabled = EnemyStatus;
            transform.position = Vector3.MoveTowards(transform.position, TargetSpawnPoint.transform.position, Speed * Time.deltaTime);

        }
    }

    public virtual void Main() { }
}
