/*
 * Aims an enemy each frame. Update finds the objects tagged TagName and picks the nearest one, or
 * the Player, as Target. It then turns toward Target and casts a ray. Next it either enables
 * shooting through SendMessage or, when HideNSeek is set, runs a hide-then-fire turn. Below 50
 * health it does nothing, and while the wave manager's FadeClear is false it goes idle and stops
 * shooting unless it is walking. Other components drive it through IsBulletHit, SetInRange and
 * SetWalking. CanView and InRange act as latches set and cleared in CheckNearestObject.
 */
using System;
using UnityEngine;

[Serializable]
public class RayCastScript : MonoBehaviour
{
    public int Range;
    public string TagName;
    GameObject[] TargetArray;
    [HideInInspector] public GameObject Target;
    RaycastHit HitedObject;
    float DistanceLowestValue;
    public GameObject Player;
    bool CanView;
    bool InRange = true;
    public AnimationControllerScript AnimController;
    bool BulletHit;
    bool Walking;
    EnemyScript EnemyScriptRef;
    public WaveManagerByCalbetix WaveManagerRef;
    public bool HideNSeek; //Works Within Range and Enemy In Range
    bool DoUpdateRecursion = true;
    public float EnemyDownAnimationSpeed = 1;
    public float EnemyFiringAnimationSpeed = 1;

    public virtual void Start()
    {
        EnemyScriptRef = gameObject.GetComponent<EnemyScript>();
    }

    public virtual void Update()
    {
        // This return comes before any other step, so an enemy under 50 health stops aiming and
        // never changes its animation or shooting state here.
        if (EnemyScriptRef.EnemyHealth < 50) return; //Fallling down towards ground
        TargetArray = GameObject.FindGameObjectsWithTag(TagName);
        if (!WaveManagerRef.FadeClear) {
            if (!Walking) {
                AnimController.AnimCurrentStatus = "Idle";
                transform.SendMessage("SetShootingAvailable", false, SendMessageOptions.DontRequireReceiver);
            }

            return;
        }

        // BulletHit is only ever set to true, by IsBulletHit, so after the first hit every later
        // frame takes the else branch and aims at Player.
        if (!BulletHit) {
            if ((TargetArray.Length > 0) && InRange) {
                CheckNearestObject();
                if (CanView) {
                    transform.LookAt(Target.transform);
                    transform.rotation = Quaternion.Slerp(gameObject.transform.rotation,
                        Quaternion.LookRotation(Target.transform.position - gameObject.transform.position),
                        Time.deltaTime);
                    RayCastTowardsLookObject();
                    if (HideNSeek) {
                        // DoUpdateRecursion is cleared by HideNSeekEnemy and set again when the
                        // firing ends, so one hide and fire turn runs at a time.
                        if (DoUpdateRecursion) StartCoroutine(HideNSeekEnemy());
                    } else transform.SendMessage("SetShootingAvailable", true, SendMessageOptions.DontRequireReceiver);
                }
            } else {
                // After CheckNearestObject clears InRange, the first branch is skipped, and a
                // non-walking enemy stays idle until SetInRange(true) is received.
                if (!Walking && !InRange) {
                    AnimController.AnimCurrentStatus = "Idle";
                    transform.SendMessage("SetShootingAvailable", false, SendMessageOptions.DontRequireReceiver);
                } else if ((Player != null) && (TargetArray.Length <= 0)) {
                    Target = Player;
                    transform.LookAt(Target.transform);
                    transform.rotation = Quaternion.Slerp(gameObject.transform.rotation,
                        Quaternion.LookRotation(Target.transform.position - gameObject.transform.position),
                        Time.deltaTime);
                    RayCastTowardsLookObject();
                    if (HideNSeek) {
                        if (DoUpdateRecursion) StartCoroutine(HideNSeekEnemy());
                    } else transform.SendMessage("SetShootingAvailable", true, SendMessageOptions.DontRequireReceiver);
                }
            }
        } else {
            if (Player != null) {
                if (BulletHit || (TargetArray.Length <= 0)) {
                    Target = Player;
                    transform.LookAt(Target.transform);
                    transform.rotation = Quaternion.Slerp(gameObject.transform.rotation,
                        Quaternion.LookRotation(Target.transform.position - gameObject.transform.position),
                        Time.deltaTime);
                    RayCastTowardsLookObject();
                    if (HideNSeek) {
                        if (DoUpdateRecursion) StartCoroutine(HideNSeekEnemy());
                    } else transform.SendMessage("SetShootingAvailable", true, SendMessageOptions.DontRequireReceiver);
                }
            }
        }
    }

    public virtual void CheckNearestObject()
    {
        // Relies on the caller's check that at least one tagged object exists, since index 0 is
        // read without a length test.
        TargetArray = GameObject.FindGameObjectsWithTag(TagName);
        DistanceLowestValue =
            Vector3.Distance(
                TargetArray[0].transform.position, gameObject.transform.position);
        for (int a = 0; a < TargetArray.Length; a++) {
            var DistanceBetween =
                Vector3.Distance(TargetArray[a].transform.position, gameObject.transform.position);
            // Example: distances 8, 5, 12 start the lowest at 8, keep the first object at a=0,
            // switch to the second at a=1 (5 < 8), and ignore 12; a Player at distance 5 then wins
            // the tie below.
            if (DistanceBetween < DistanceLowestValue) {
                DistanceLowestValue = DistanceBetween;
                Target = TargetArray[a].gameObject;
            } else if (a == 0) Target = TargetArray[0].gameObject;
        }

        float DisBetweenPLayerNObjec =
            Vector3.Distance(Player.transform.position, gameObject.transform.position);
        if ((DisBetweenPLayerNObjec < DistanceLowestValue) || (DisBetweenPLayerNObjec == DistanceLowestValue))
            Target = Player;
        // It counts as in range if either the Player or the nearest tagged object is closer than
        // Range.
        if ((DisBetweenPLayerNObjec < Range) || (DistanceLowestValue < Range)) {
            // The early returns mean SetEnemyInRange is sent only when CanView changes, not every
            // frame.
            if (CanView) return;
            gameObject.SendMessage("SetEnemyInRange", true, SendMessageOptions.DontRequireReceiver);
            CanView = true;
        } else {
            if (!CanView) return;
            gameObject.SendMessage("SetEnemyInRange", false, SendMessageOptions.DontRequireReceiver);
            InRange = false;
            CanView = false;
            AnimController.AnimCurrentStatus = "Idle";
        }
    }

    public virtual void RayCastTowardsLookObject()
    {
        Vector3 fwd = (Target.transform.position - transform.position);
        // The ray length is Range, and the debug ray is drawn only when something is hit within
        // it.
        if (Physics.Raycast(transform.position, fwd, out HitedObject, Range)) {
            Debug.DrawRay(transform.position, fwd);
            if (HitedObject.collider.gameObject.tag.Equals("Player")) {
            }
        }
    }

    public virtual void IsBulletHit(bool Status)
    {
        // Sets BulletHit whatever Status is, and points Target at Player right away.
        BulletHit = true;
        Target = Player;
    }

    public virtual void SetInRange(bool Status)
    {
        InRange = Status;
    }

    public virtual void SetWalking(bool Status)
    {
        Walking = Status;
    }

    public virtual System.Collections.IEnumerator HideNSeekEnemy()
    {
        // Clearing this first keeps Update from starting another turn until FireBullet sets it
        // again.
        DoUpdateRecursion = false;
        AnimController.AnimCurrentStatus = "Hide";
        // The hide lasts the length of the default clip on this object's legacy Animation
        // component.
        yield return new WaitForSeconds(animation.clip.length);
        StartCoroutine(FireBullet());
    }

    /// <summary>
    /// Fires for 3 seconds, then leaves it to Update to hide again while a target is in view.
    /// </summary>
    public virtual System.Collections.IEnumerator FireBullet()
    {
        AnimController.AnimCurrentStatus = "Firing";
        transform.SendMessage("SetShootingAvailable", true, SendMessageOptions.DontRequireReceiver);
        yield return new WaitForSeconds(3);
        // Shooting stays enabled for 3 scaled seconds before being turned off.
        DoUpdateRecursion = true;
        transform.SendMessage("SetShootingAvailable", false, SendMessageOptions.DontRequireReceiver);
    }

    public virtual void Main()
    {
    }
}
