/*
 * Two serializable pick-up modes, Replace and Add; Replace is the zero default.
 */
using System;

[Serializable]
public enum PickUpStyle
{
    Replace,
    Add
}
