/*
 * Declares the e_OpenAbRet codes, with Fail at -1, and program update outcomes starting at 0.
 */
using UnityEngine;


public enum e_OpenAbRet
{
	Fail	= -1,
	Sep		= 0,
	Pack	= 1,
}

public enum ProgrameUpdateResult
{
	NotSuccess = 0,
	Success,
	Skip,
	Fail
}
