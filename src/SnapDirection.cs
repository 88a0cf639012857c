/*
 * Serializable choice of snapping along the horizontal or vertical axis.
 */
using UnityEngine;
using System;

#region Enums

[Serializable]
public enum SnapDirection
{
	Horizontal = 0,
	Vertical   = 1
}

#endregion
