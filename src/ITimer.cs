/*
 * Declares an interface with a single OnTime callback that takes no arguments.
 */
using UnityEngine;

public interface ITimer
{
	void OnTime();
}
