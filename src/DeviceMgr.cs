/*
 * Names layer numbers from 8 to 31 and defines a flags enum of reasons for keeping the screen
 * awake.
 */
using UnityEngine;
using System;

public enum e_Layer_Type
{
	UI = 8,
	Terrain = 9,
	Ornament = 10,
	NoCollideOrnament = 11,
	HostPlayer = 12,
	ElsePlayer = 13,
	NPC = 14,
	Matter = 15,
	SubObject = 16,
	StageBlock = 17,
	UI_EmbedCamera = 18,
	ShadowObject = 19,
	AlwaysRender = 20,
	RideShadow = 24,
	GodRay = 25,
	NoReflection = 26,
	Empty = 27,
	ReflectObject = 28,
	WaterArea = 29,
	ScreenQuad = 30,
	Nothing = 31
};

[Flags]
public enum StopScreenSleepReason
{
	/// <summary>
	/// Each nonzero reason is its own bit, so Setting | Patcher equals 5.
	/// </summary>
	None		= 0,
	Setting		= 1,
	PowerSave	= 1 << 1,
	Patcher		= 1 << 2,
	ExpPack		= 1 << 3
};
