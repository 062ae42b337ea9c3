/*
 * Two-valued load result; by default numbering success is 0 and fail is 1.
 */
using UnityEngine;
using GameToolAbout;

namespace GameToolAbout
{
	public enum LoadRet
	{
		success,
		fail,
	}
}
