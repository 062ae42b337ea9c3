/*
 * Declares two three-step quality enums, each valued 0, 1 and 2.
 */
using UnityEngine;

public enum QualityLevel
{
	low = 0,
	middle,
	high	
}

public enum QualitySettingLevel
{
	Low	= 0,
	Medium,
	High
}
