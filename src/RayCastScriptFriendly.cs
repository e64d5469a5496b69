/*
 * Aims a friendly unit each frame at the nearest object tagged TagName, with no Player fallback,
 * health check or bullet-hit override. While the wave manager's FadeClear is false it goes idle
 * and stops shooting every frame. Otherwise, with targets present and InRange still set,
 * CheckNearestObject picks TargetEnemy and latches CanView. Update then turns toward the target,
 * casts a ray, and either enables shooting or runs a fixed one-second hide followed by a
 * three-second fire turn.
 */
using System;
using UnityEngine;

[Serializable]
public class RayCastScriptFriendly : MonoBehaviour
{
    public int Range;
    public string TagName;
    GameObject[] TargetArrayEnemy;
    [HideInInspector] public GameObject TargetEnemy;
    RaycastHit HitedObject;
    float LowestDistanceEnemy;
    bool CanView;
    bool InRange = true;
    public AnimationControllerFriendly AnimController;
    public WaveManagerByCalbetix WaveManagerRef;
    bool DoUpdateRecursion = true;
    public bool HideNSeek; //Works Within Range and Enemy In Range

    public virtual void Start()
    {
    }

    public virtual void Update()
    {
        TargetArrayEnemy = GameObject.FindGameObjectsWithTag(TagName);
        if (WaveManagerRef.FadeClear) {
            // Once InRange is cleared by CheckNearestObject, targeting stops until
            // SetInRange(true) is received.
            if ((TargetArrayEnemy.Length > 0) && InRange)
            {
                CheckNearestObject();
                if (CanView) {
                    transform.LookAt(TargetEnemy.transform);
                    transform.rotation = Quaternion.Slerp(gameObject.transform.rotation,
                        Quaternion.LookRotation(TargetEnemy.transform.position - gameObject.transform.position),
                        Time.deltaTime);
                    RayCastTowardsLookObject();
                    if (HideNSeek) {
                        if (DoUpdateRecursion) StartCoroutine(HideNSeekEnemy());
                    } else transform.SendMessage("SetShootingAvailable", true, SendMessageOptions.DontRequireReceiver);
                }
            }
        } else {
            AnimController.AnimCurrentStatus = "Idle";
            transform
                .SendMessage("SetShootingAvailable", false, SendMessageOptions.DontRequireReceiver);
        }
    }

    public virtual void CheckNearestObject()
    {
        // Starts from the first object's distance; e.g. distances 6, 9, 3 keep the first at a=0,
        // skip 9, then pick the third with lowest 3.
        LowestDistanceEnemy =
            Vector3.Distance(TargetArrayEnemy[0].transform.position,
                gameObject.transform.position);
        for (int a = 0; a < TargetArrayEnemy.Length; a++) {
            var DistanceBetween =
                Vector3.Distance(TargetArrayEnemy[a].transform.position,
                    gameObject.transform.position);
            if (DistanceBetween < LowestDistanceEnemy) {
                LowestDistanceEnemy = DistanceBetween;
                TargetEnemy = TargetArrayEnemy[a].gameObject;
            } else if (a == 0) TargetEnemy = TargetArrayEnemy[0].gameObject;
        }

        // Unlike the enemy version, only the nearest tagged object counts, and entering range also
        // switches the animation to Firing.
        if (LowestDistanceEnemy < Range) {
            // Returns early so the state change and its animation are applied only when CanView
            // changes.
            if (CanView) return;
            CanView = true;
            AnimController.AnimCurrentStatus = "Firing";
        } else {
            if (!CanView) return;
            CanView = false;
            // Leaving range clears both latches and stops shooting, so Update no longer calls this
            // method.
            InRange = false;
            AnimController.AnimCurrentStatus = "Idle";
            transform.SendMessage("SetShootingAvailable", false, SendMessageOptions.DontRequireReceiver);
        }
    }

    public virtual void RayCastTowardsLookObject()
    {
        Vector3 fwd = (TargetEnemy.transform.position - transform.position);
        if (Physics.Raycast(transform.position, fwd, out HitedObject, Range)) {
            Debug.DrawRay(transform.position, fwd);
            if (HitedObject.collider.gameObject.tag.Equals("Player")) {
            }
        }
    }

    public virtual void SetInRange(bool Status)
    {
        InRange = Status;
    }

    public virtual System.Collections.IEnumerator HideNSeekEnemy()
    {
        DoUpdateRecursion = false;
        AnimController.AnimCurrentStatus = "Hide";
        // A fixed one-second hide, not tied to any animation length.
        yield return new WaitForSeconds(1);
        StartCoroutine(FireBullet());
    }

    public virtual System.Collections.IEnumerator FireBullet()
    {
        AnimController.AnimCurrentStatus = "Firing";
        transform.SendMessage("SetShootingAvailable", true, SendMessageOptions.DontRequireReceiver);
        yield return new WaitForSeconds(3);
        // Update starts the next turn while a target is still in view.
        DoUpdateRecursion = true;
        transform.SendMessage("SetShootingAvailable", false, SendMessageOptions.DontRequireReceiver);
    }

    public virtual void Main()
    {
    }
}
