/*
 * Three serializable axis choices; MouseXAndY is first, so it is the default.
 */
using System;

[Serializable]
public enum RotationAxes
{
    MouseXAndY,
    MouseX,
    MouseY
}
