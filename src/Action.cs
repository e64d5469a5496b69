/// <summary>
/// Lists three body stances, Stand, Crouch and Prone, as serializable values.
/// </summary>
[System.Serializable]
public enum Action
{
    Stand,
    Crouch,
    Prone,
}
