/*
 * Enumerates attachment slots, numbered upward from zero.
 */
using UnityEngine;

public enum E_MountPoint
{
	e_normal = 0,
	e_right_hand,
	e_left_hand,
	e_backPack,
	/// <summary>
	/// Becomes 4, the number of slots listed before it.
	/// </summary>
	count
}
