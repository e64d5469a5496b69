using UnityEngine;

/// <summary>
/// Player stance: a crouch request lowers the player, the next raises it back.
/// </summary>
[System.Serializable]
public class FPSinput : MonoBehaviour
{
    [HideInInspector]
    public bool IsCrouch;
    public float crouchHeight = 0.8f;
    [HideInInspector]
    public Action stance = Action.Stand;

    public virtual void Update()
    {
        if (!IsCrouch) return;
        IsCrouch = false;
        Vector3 pos = transform.position;
        if (stance == Action.Stand)
        {
            stance = Action.Crouch;
            pos.y -= crouchHeight;
        }
        else
        {
            stance = Action.Stand;
            pos.y += crouchHeight;
        }
        transform.position = pos;
    }

    public virtual void Main() { }
}
