/*
 * Picks a legacy Animation clip on each frame from a status string set through
 * SetAnimCurrentStatus. Firing is the exception: SetShootingAnim starts the shot clip directly,
 * and Update leaves it alone.
 */
using System;
using UnityEngine;

[Serializable]
public class AnimationControllerScript : MonoBehaviour
{
    [HideInInspector]
    public string AnimCurrentStatus = "Idle";
    [HideInInspector]
    public string AnimationName = "Idle_Rifle";
    private Animation AnimationController;

    public virtual void Awake()
    {

        AnimationController = GetComponent<Animation>();
    }

    public virtual void Start()
    {

    }

    public virtual void Update()
    {
        // Set the selected animation clip to play.
        if (AnimCurrentStatus.Equals("Died"))
        {
            AnimationController.Play("Death");
        }
        else
        {
            // Returning here stops Update from replacing the "Shot_Rifle" clip that
            // SetShootingAnim started, until some other status is set.
            if (AnimCurrentStatus.Equals("Firing"))
            {

                return;
            }
            else if (AnimCurrentStatus.Equals("Idle"))
                AnimationController.Play("Idle_Rifle");
            else if (AnimCurrentStatus.Equals("Walking"))
                AnimationController.Play("Walk");
            else if (AnimCurrentStatus.Equals("Hide"))
            {
                AnimationController.Play("Down");
            }

            else if (AnimCurrentStatus.Equals("Runing"))
                AnimationController.Play("Run");
        }
    }

    public virtual void SetAnimCurrentStatus(string Status)
    {
        this.AnimCurrentStatus = Status;
    }

    /// <summary>
    /// The status is set before the clip plays, so later frames take the Firing branch and keep
    /// this clip running.
    /// </summary>
    public virtual void SetShootingAnim()
    {
        AnimCurrentStatus = "Firing";
        AnimationController.Play("Shot_Rifle");
    }

    public virtual void Main() { }
}
