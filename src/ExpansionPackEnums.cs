using UnityEngine;

#region enums

// Expansion pack's local record state. Download state and install state.
internal enum ExpansionPackRecordState
{
	/// <summary>
	/// Downloaded but not installed, so contents in the pack cannot be used.
	/// </summary>
	Downloaded = 1,
	/// <summary>
	/// Downloaded and installed, so contents in the pack can be used.
	/// </summary>
	Installed = 2
}

/// <summary>
/// Expansion pack's download and install state.
/// </summary>
public enum ExpansionPackStateType
{
	/// <summary>
	/// Expansion pack file was not found, so needs to be downloaded.
	/// </summary>
	Missing = -1,
	/// <summary>
	/// No state.
	/// </summary>
	None = 0,
	/// <summary>
	/// Expansion pack was downloaded, but not installed yet.
	/// </summary>
	Downloaded = 0x1,
	/// <summary>
	/// Downloaded and installed.
	/// </summary>
	Installed = 0x2
}

/// <summary>
/// Elements that decide to enable expansion pack feature.
/// </summary>
public enum e_ExpPackValidCondition
{
	/// <summary>
	/// Fixed values 0 and 1 keep stored numbers meaning the same if members are added.
	/// </summary>
	Always	= 0,
	HDUI	= 1,
}
#endregion
