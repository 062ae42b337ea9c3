/*
 * Binds the static FenreVio.EntityMountDB as a Lua library: Reg stores three strings and returns
 * the manager's boolean, and Get looks up a string by an entity name and a second key.
 */
using System;
using LuaInterface;

public class FenreVio_EntityMountDBWrap
{
	public FenreVio_EntityMountDBWrap()
	{
	}
	public static void Register(LuaState L)
	{
		L.BeginStaticLibs("EntityMountDB");
		L.RegFunction("Reg", Reg);
		L.RegFunction("Get", Get);
		L.EndStaticLibs();
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int Reg(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 3);
			string entityname = ToLua.CheckString(L, 1);
			string fateName = ToLua.CheckString(L, 2);
			string itemName = ToLua.CheckString(L, 3);
			bool boolObject = FenreVio.EntityMountDB.Reg(entityname, fateName, itemName);
			LuaDLL.lua_pushboolean(L, boolObject);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, (string)null);
		}
	}
	/// <summary>
	/// Takes the same first two strings as Reg and pushes the string the database returns as the
	/// single result.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int Get(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			string entityname = ToLua.CheckString(L, 1);
			string fateName = ToLua.CheckString(L, 2);
			string str = FenreVio.EntityMountDB.Get(entityname, fateName);
			LuaDLL.lua_pushstring(L, str);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, (string)null);
		}
	}
}
