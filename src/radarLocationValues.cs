using System;

[Serializable]
public enum radarLocationValues
{
	topLeft,
	topCenter,
	topRight,
	middleLeft,
	middleCenter,
	middleRight,
	bottomLeft,
	bottomCenter,
	bottomRight,
	/// <summary>
	/// Ordered row by row, top to bottom, then left to right; custom comes last.
	/// </summary>
	custom
}
