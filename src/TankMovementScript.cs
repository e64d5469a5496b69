using System;
using UnityEngine;

[Serializable]
public class TankMovementScript : MonoBehaviour
{
    public float MoveSpeed = 0;
    public GameObject[] TargetArray;
    int i = 0;

    public virtual void Start()
    {
    }

    /// <summary>
    /// Drives along TargetArray in order; each waypoint must be reached exactly because Dir is
    /// compared with zero.
    /// </summary>
    public virtual void Update()
    {
        var Dir = (transform.position - TargetArray[i].transform.position);
        Debug.Log(Dir);
        if (Dir == new Vector3(0, 0, 0)) {
            // At the last waypoint the index stays put, so the tank stops there.
            if (i == (TargetArray.Length - 1)) {
            } else i++;

            return;
        }

        transform.LookAt(TargetArray[i].transform);
        transform.position = Vector3.MoveTowards(transform.position, TargetArray[i].transform.position,
            MoveSpeed * Time.deltaTime);
    }

    public virtual void Main()
    {
    }
}
