using LuaInterface;
using UnityEngine;

/// <summary>
/// Owns the game's Lua state: Init binds the C# classes and runs Main.lua's Main; the ticks call
/// the script's Update/LateUpdate/FixedUpdate when it defines them.
/// </summary>
public class LuaClient
{
	public static LuaClient Instance = new LuaClient();

	protected LuaState luaState;
	LuaFunction updateFunc, lateUpdateFunc, fixedUpdateFunc;

	public LuaState Lua { get { return luaState; } }

	public bool Init()
	{
		try
		{
			luaState = new LuaState();
			LuaBinder.Bind(luaState);
			DelegateFactory.Init();
			SysWarp.Bind(luaState);
			LuaFileUtils.pckLuaRoot = LuaConst.PckLuaDir;
			luaState.DoFile("Main.lua");
			LuaFunction main = luaState.GetFunction("Main");
			main.Call();
			main.Dispose();
			updateFunc = luaState.GetFunction("Update", false);
			lateUpdateFunc = luaState.GetFunction("LateUpdate", false);
			fixedUpdateFunc = luaState.GetFunction("FixedUpdate", false);
			Debug.Log("Lua started");
			return true;
		}
		catch (LuaException e)
		{
			Debug.LogError(e.Message);
			return false;
		}
	}

	public void Tick()
	{
		if (updateFunc != null) updateFunc.Call(Time.deltaTime);
		if (luaState != null)
		{
			luaState.Collect();
			luaState.CheckTop();
		}
	}

	public void LateTick()
	{
		if (lateUpdateFunc != null) lateUpdateFunc.Call();
	}

	public void FixTick()
	{
		if (fixedUpdateFunc != null) fixedUpdateFunc.Call(Time.fixedDeltaTime);
	}

	public void OnApplicationPause(bool pause)
	{
		LuaFunction func = luaState == null ? null : luaState.GetFunction("OnApplicationPause", false);
		if (func != null)
		{
			func.Call(pause);
			func.Dispose();
		}
	}

	// Called both from CGame.Exit and on quit; the second call finds nothing to release.
	public void Release()
	{
		if (luaState == null) return;
		updateFunc = lateUpdateFunc = fixedUpdateFunc = null;
		luaState.Dispose();
		luaState = null;
		Debug.Log("Lua released");
	}
}
