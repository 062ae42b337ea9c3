/*
 * Declares initialization steps, overall game states and controller modes.
 */
using UnityEngine;

internal enum e_InitStep
{
	None,
	Engine,
	Update,
	Game
};

public enum e_GameState
{
	Invalid,
	Init,
	BeforeLogin,
	AfterLogin,
	Loading,
	Game
}

public enum e_ControllerState
{
	normal,
	replay,
	count
}
