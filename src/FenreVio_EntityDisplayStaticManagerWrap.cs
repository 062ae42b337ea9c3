/*
 * Binds the static FenreVio.EntityDisplayStaticManager as a Lua library of plain functions, with
 * no instance or self argument. Each wrapper checks its argument count, forwards the strings or
 * flag to the manager, and pushes the boolean the manager returns.
 */
using System;
using LuaInterface;

public class FenreVio_EntityDisplayStaticManagerWrap
{
	public FenreVio_EntityDisplayStaticManagerWrap()
	{
	}
	public static void Register(LuaState L)
	{
		// A static library has no self, so each function reads its first argument from slot 1.
		L.BeginStaticLibs("EntityDisplayStaticManager");
		L.RegFunction("RegEntitySt", RegEntitySt);
		L.RegFunction("RegEntityRenderInfo", RegEntityRenderInfo);
		L.RegFunction("Clear", Clear);
		L.EndStaticLibs();
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int RegEntitySt(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			string strEntityInfoPath = ToLua.CheckString(L, 1);
			bool boolObject = FenreVio.EntityDisplayStaticManager.RegEntitySt(strEntityInfoPath);
			LuaDLL.lua_pushboolean(L, boolObject);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, (string)null);
		}
	}
	/// <summary>
	/// Needs exactly five arguments: four strings and a boolean in slot 5, which must be a real Lua
	/// boolean.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int RegEntityRenderInfo(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 5);
			string entityName = ToLua.CheckString(L, 1);
			string role = ToLua.CheckString(L, 2);
			string exState = ToLua.CheckString(L, 3);
			string renderInfoStr = ToLua.CheckString(L, 4);
			bool flag = LuaDLL.luaL_checkboolean(L, 5);
			bool boolObject = FenreVio.EntityDisplayStaticManager.RegEntityRenderInfo(entityName, role, exState, renderInfoStr, flag);
			LuaDLL.lua_pushboolean(L, boolObject);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, (string)null);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int Clear(IntPtr L)
	{
		try
		{
			// Rejects any argument at all before calling the manager's Clear.
			ToLua.CheckArgsCount(L, 0);
			FenreVio.EntityDisplayStaticManager.Clear();
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, (string)null);
		}
	}
}
