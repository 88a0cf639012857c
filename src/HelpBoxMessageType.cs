using System;

/// <summary>
/// Message HelpBox type.
/// </summary>
[Serializable]
public enum HelpBoxMessageType
{
	/// <summary>
	/// None is zero, so it is the value of an unset field.
	/// </summary>
	None,
	Info,
	Warning,
	Error
}
