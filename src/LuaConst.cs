/// <summary>
/// Lua roots, as folders under the data (the lua pack, or the loose folder under StreamingAssets).
/// </summary>
public static class LuaConst
{
	// The game's scripts, Main.lua first.
	public static string PckLuaDir = "lua";
	// ToLua's own Lua libraries (the profiler).
	public static string PckToLuaDir = "tolua";
}
