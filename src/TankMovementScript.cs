/*
 * Moves this object along TargetArray waypoints in order at MoveSpeed units per second. It
 * advances the index only after reaching the current waypoint, and it stays at the last one.
 */
using System;
using UnityEngine;

[Serializable]
public class TankMovementScript : MonoBehaviour
{
    public float MoveSpeed = 0;
    public GameObject[] TargetArray;
    int TargetIndex = 0;

    public virtual void Start()
    {
    }

    public virtual void Update()
    {
        var Dir = (transform.position - TargetArray[TargetIndex].transform.position);
        Debug.Log(Dir);
        // MoveTowards lands exactly on the waypoint, so this equality is met on arrival; Unity's
        // Vector3 == also allows a tiny tolerance.
        if (Dir == Vector3.zero) {
            // At the last index nothing changes, so the object stays parked on the final waypoint.
            if (TargetIndex == (TargetArray.Length - 1)) {
            } else TargetIndex++;

            return;
        }

        transform.LookAt(TargetArray[TargetIndex].transform);
        transform.position = Vector3.MoveTowards(transform.position, TargetArray[TargetIndex].transform.position,
            MoveSpeed * Time.deltaTime);
    }

    public virtual void Main()
    {
    }
}
