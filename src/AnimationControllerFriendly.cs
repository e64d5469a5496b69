/*
 * Plays a legacy Animation clip on every frame, chosen by a status string that other components
 * set through SetAnimCurrentStatus, usually by SendMessage. Awake picks the firing pose once, so a
 * character fires either standing or squatting for its whole life. While firing, it also sends
 * SetShootingRate to its own GameObject.
 */
using System;
using UnityEngine;

[Serializable]
public class AnimationControllerFriendly : MonoBehaviour
{
    [HideInInspector]
    public string AnimCurrentStatus = "Idle";
    [HideInInspector]
    public string AnimationName = "MR_IDLE";
    int FiringPose = 1;
    private Animation AnimationController;

    public virtual void Awake()
    {

        AnimationController = GetComponent<Animation>();
        // The integer Range excludes its maximum, so FiringPose is 1 or 2 and fixes this
        // character's firing pose.
        FiringPose = UnityEngine.Random.Range(1, 3);
    }

    public virtual void Start()
    {

    }

    /// <summary>
    /// The status is compared with case-sensitive Equals against fixed strings. A status that
    /// matches none of them starts no new clip this frame.
    /// </summary>
    public virtual void Update()
    {
        // Set the selected animation clip to play.
        if (AnimCurrentStatus.Equals("Died"))
        {
            this.AnimationController.Play("MR_Daying_on_belt");
        }

        else if (AnimCurrentStatus.Equals("Firing"))
        {
            if (FiringPose == 1)
            {
                // A standing shooter draws a new rate of 1, 2 or 3 on every firing frame, since
                // the integer Range excludes 4. The squatting pose sends a fixed rate of 1.
                int selectedShootingRate = UnityEngine.Random.Range(1, 4);
                this.gameObject.SendMessage("SetShootingRate", selectedShootingRate, SendMessageOptions.DontRequireReceiver);
                this.AnimationController.Play("MR_Fire_standing");
            }
            else if (FiringPose == 2)
            {
                this.gameObject.SendMessage("SetShootingRate", 1, SendMessageOptions.DontRequireReceiver);
                this.AnimationController.Play("Fire_squat");
            }
        }

        else if (AnimCurrentStatus.Equals("Idle"))
        {
            this.AnimationController.Play("MR_IDLE");
        }

        else if (AnimCurrentStatus.Equals("Walking"))
        {
            this.AnimationController.Play("MR_Walking");
        }

        else if (AnimCurrentStatus.Equals("Runing"))
        {
            this.AnimationController.Play("MR_Run");
        }

        else if (AnimCurrentStatus.Equals("Reloading"))
        {
            this.AnimationController.Play("Reload_standing");
        }

        else if (AnimCurrentStatus.Equals("Hide"))
        {
            this.AnimationController.Play("MR_From_standing_to_squat");
        }

    }

    /// <summary>
    /// The next Update reads this value, so names must match the compared strings exactly,
    /// including "Runing".
    /// </summary>
    public virtual void SetAnimCurrentStatus(string Status)
    {
        this.AnimCurrentStatus = Status;
    }

    public virtual void Main() { }
}
