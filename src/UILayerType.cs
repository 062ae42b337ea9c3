/*
 * Orders UI layers by signed value, from BottomMost at -10 to TopMost at 10.
 */
using UnityEngine;

public enum UILayerType
{
	BottomMost		= -10,
	UnderNormal		= -5,
	Normal			= 0,
	AboveNormal		= 5,
	TopMost			= 10
}
