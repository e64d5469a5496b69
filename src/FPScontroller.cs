using UnityEngine;

/// <summary>
/// The player's motor, as the weapon animations name it; nothing here calls into it.
/// </summary>
[System.Serializable]
public class FPScontroller : MonoBehaviour
{
}
