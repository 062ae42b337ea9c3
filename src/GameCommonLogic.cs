/*
 * Declares enums for load priority and state, global events, platform memory and profile tiers,
 * and screen resolution, along with two int-pair structs and a generic comparison delegate.
 */
using UnityEngine;
using DigitalOpus.MB.Core;
#region enums
public enum LoadPriority
{
	eLow,
	eNormal,
	eHigh
};

public enum LoadState
{
	/// <summary>
	/// e_invalid sits at -1, below the active states 0 to 2.
	/// </summary>
	e_invalid	= -1,
	e_waiting	= 0,
	e_loading	= 1,
	e_loaded	= 2
};
public enum GAME_EVENT_TYPE
{
    NONE = -1,
};
public enum GlobalEvents
{
	e_begin	= 0,
	e_LoadScene,
	e_LoadSceneFinished,
	count
}
// Platform memory size type
public enum e_Platform_MemorySize_Type
{
	NOT_SUPPORT = 0,
	LOW = 1,
	HIGH = 2,
	VERY_HIGH = 3
}

// Platform unity profile type
public enum e_Platform_Profile_Type
{
	NOT_SUPPORT = 0,
	/// <summary>
	/// PC_MAC is 1, then each platform's LOW, MID and HIGH follow, ending with IPAD_HIGH at 10.
	/// </summary>
	PC_MAC
    ,ANDROID_LOW, ANDROID_MID, ANDROID_HIGH
    ,IPHONE_LOW, IPHONE_MID, IPHONE_HIGH
    ,IPAD_LOW, IPAD_MID, IPAD_HIGH
}

// Screen resolution 
public enum e_SG_ScreenResolution
{
	LOW = 0,
	FULL
};
#endregion
#region structures
	public struct SDataIndex
	{
			public int Pos;
			public int Len;
	}
	public struct SGScreenSize
	{
			public int w;
			public int h;
	}
#endregion

#region delegates

public delegate int CompFunc<T>(T lhs, T Rhs);

#endregion
