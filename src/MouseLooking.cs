using UnityEngine;

/// <summary>
/// The player's mouse look, as FaderCamera names it; nothing here calls into it.
/// </summary>
[System.Serializable]
public class MouseLooking : MonoBehaviour
{
}
