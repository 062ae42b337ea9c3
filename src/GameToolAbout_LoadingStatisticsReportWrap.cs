/*
 * Exposes LoadingStatisticsReport to Lua through ToLua. Register declares the class, its methods,
 * a __tostring handler and a read-only instance property. Each method callback checks the argument
 * count and types on the Lua stack, with the report itself in slot 1 so Lua calls use colon
 * syntax, and returns 0, so Lua receives no values. Exceptions raised while checking become Lua
 * errors through toluaL_exception. get_instance is the only callback that pushes a result.
 */
using System;
using LuaInterface;

public class GameToolAbout_LoadingStatisticsReportWrap
{
	public static void Register(LuaState L)
	{
		L.BeginClass(typeof(GameToolAbout.LoadingStatisticsReport), typeof(System.Object), null);
		L.RegFunction("BeginSnap", BeginSnap);
		L.RegFunction("EndSnap", EndSnap);
		L.RegFunction("SaveLog", SaveLog);
		L.RegFunction("AddKeyNode", AddKeyNode);
		L.RegFunction("KeyNodeBegin", KeyNodeBegin);
		L.RegFunction("KeyNodeEnd", KeyNodeEnd);
		L.RegFunction("AddLoadingTask", AddLoadingTask);
		L.RegFunction("AddLoadingTaskToModule", AddLoadingTaskToModule);
		L.RegFunction("ModelNodeBegin", ModelNodeBegin);
		L.RegFunction("ModelNodeEnd", ModelNodeEnd);
		L.RegFunction("__tostring", ToLua.op_ToString);
		// instance has a getter only; no setter is registered for Lua assignments.
		L.RegVar("instance", get_instance, null);
		L.EndClass();
	}

	/// <summary>
	/// MonoPInvokeCallback lets this static method be passed to native Lua as a callback on AOT
	/// platforms such as IL2CPP.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int BeginSnap(IntPtr L)
	{
		try
		{
			// Exactly self and one string are accepted. Any other count, or a non-string, raises a
			// Lua error through the catch below.
			ToLua.CheckArgsCount(L, 2);
			GameToolAbout.LoadingStatisticsReport obj = (GameToolAbout.LoadingStatisticsReport)ToLua.CheckObject<GameToolAbout.LoadingStatisticsReport>(L, 1);
			string arg0 = ToLua.CheckString(L, 2);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int EndSnap(IntPtr L)
	{
		try
		{
			// Takes only the report itself.
			ToLua.CheckArgsCount(L, 1);
			GameToolAbout.LoadingStatisticsReport obj = (GameToolAbout.LoadingStatisticsReport)ToLua.CheckObject<GameToolAbout.LoadingStatisticsReport>(L, 1);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SaveLog(IntPtr L)
	{
		try
		{
			// Takes only the report itself.
			ToLua.CheckArgsCount(L, 1);
			GameToolAbout.LoadingStatisticsReport obj = (GameToolAbout.LoadingStatisticsReport)ToLua.CheckObject<GameToolAbout.LoadingStatisticsReport>(L, 1);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int AddKeyNode(IntPtr L)
	{
		try
		{
			// The number of stack values picks the overload: 2 means self and title, and 3 adds a
			// load path. Any other count throws a Lua error naming the method.
			int count = LuaDLL.lua_gettop(L);

			if (count == 2)
			{
				GameToolAbout.LoadingStatisticsReport obj = (GameToolAbout.LoadingStatisticsReport)ToLua.CheckObject<GameToolAbout.LoadingStatisticsReport>(L, 1);
				string arg0 = ToLua.CheckString(L, 2);
				return 0;
			}
			else if (count == 3)
			{
				GameToolAbout.LoadingStatisticsReport obj = (GameToolAbout.LoadingStatisticsReport)ToLua.CheckObject<GameToolAbout.LoadingStatisticsReport>(L, 1);
				string arg0 = ToLua.CheckString(L, 2);
				string arg1 = ToLua.CheckString(L, 3);
				return 0;
			}

			return LuaDLL.luaL_throw(L, "invalid arguments to method: GameToolAbout.LoadingStatisticsReport.AddKeyNode");
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int KeyNodeBegin(IntPtr L)
	{
		try
		{
			// Stack size picks the overload: self plus title (2), plus load path (3), or plus
			// module (4). Other counts fall through to luaL_throw.
			int count = LuaDLL.lua_gettop(L);

			if (count == 2)
			{
				GameToolAbout.LoadingStatisticsReport obj = (GameToolAbout.LoadingStatisticsReport)ToLua.CheckObject<GameToolAbout.LoadingStatisticsReport>(L, 1);
				string arg0 = ToLua.CheckString(L, 2);
				return 0;
			}
			else if (count == 3)
			{
				GameToolAbout.LoadingStatisticsReport obj = (GameToolAbout.LoadingStatisticsReport)ToLua.CheckObject<GameToolAbout.LoadingStatisticsReport>(L, 1);
				string arg0 = ToLua.CheckString(L, 2);
				string arg1 = ToLua.CheckString(L, 3);
				return 0;
			}
			else if (count == 4)
			{
				GameToolAbout.LoadingStatisticsReport obj = (GameToolAbout.LoadingStatisticsReport)ToLua.CheckObject<GameToolAbout.LoadingStatisticsReport>(L, 1);
				string arg0 = ToLua.CheckString(L, 2);
				string arg1 = ToLua.CheckString(L, 3);
				string arg2 = ToLua.CheckString(L, 4);
				return 0;
			}

			return LuaDLL.luaL_throw(L, "invalid arguments to method: GameToolAbout.LoadingStatisticsReport.KeyNodeBegin");
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int KeyNodeEnd(IntPtr L)
	{
		try
		{
			// Same dispatch as KeyNodeBegin: 2, 3 or 4 values, and any other count is rejected.
			int count = LuaDLL.lua_gettop(L);

			if (count == 2)
			{
				GameToolAbout.LoadingStatisticsReport obj = (GameToolAbout.LoadingStatisticsReport)ToLua.CheckObject<GameToolAbout.LoadingStatisticsReport>(L, 1);
				string arg0 = ToLua.CheckString(L, 2);
				return 0;
			}
			else if (count == 3)
			{
				GameToolAbout.LoadingStatisticsReport obj = (GameToolAbout.LoadingStatisticsReport)ToLua.CheckObject<GameToolAbout.LoadingStatisticsReport>(L, 1);
				string arg0 = ToLua.CheckString(L, 2);
				string arg1 = ToLua.CheckString(L, 3);
				return 0;
			}
			else if (count == 4)
			{
				GameToolAbout.LoadingStatisticsReport obj = (GameToolAbout.LoadingStatisticsReport)ToLua.CheckObject<GameToolAbout.LoadingStatisticsReport>(L, 1);
				string arg0 = ToLua.CheckString(L, 2);
				string arg1 = ToLua.CheckString(L, 3);
				string arg2 = ToLua.CheckString(L, 4);
				return 0;
			}

			return LuaDLL.luaL_throw(L, "invalid arguments to method: GameToolAbout.LoadingStatisticsReport.KeyNodeEnd");
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int AddLoadingTask(IntPtr L)
	{
		try
		{
			// Self and a load path.
			ToLua.CheckArgsCount(L, 2);
			GameToolAbout.LoadingStatisticsReport obj = (GameToolAbout.LoadingStatisticsReport)ToLua.CheckObject<GameToolAbout.LoadingStatisticsReport>(L, 1);
			string arg0 = ToLua.CheckString(L, 2);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int AddLoadingTaskToModule(IntPtr L)
	{
		try
		{
			// Self, load path, then module name, in that order.
			ToLua.CheckArgsCount(L, 3);
			GameToolAbout.LoadingStatisticsReport obj = (GameToolAbout.LoadingStatisticsReport)ToLua.CheckObject<GameToolAbout.LoadingStatisticsReport>(L, 1);
			string arg0 = ToLua.CheckString(L, 2);
			string arg1 = ToLua.CheckString(L, 3);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int ModelNodeBegin(IntPtr L)
	{
		try
		{
			// Self, key, then load path.
			ToLua.CheckArgsCount(L, 3);
			GameToolAbout.LoadingStatisticsReport obj = (GameToolAbout.LoadingStatisticsReport)ToLua.CheckObject<GameToolAbout.LoadingStatisticsReport>(L, 1);
			string arg0 = ToLua.CheckString(L, 2);
			string arg1 = ToLua.CheckString(L, 3);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int ModelNodeEnd(IntPtr L)
	{
		try
		{
			// Self, key, then load path, matching ModelNodeBegin.
			ToLua.CheckArgsCount(L, 3);
			GameToolAbout.LoadingStatisticsReport obj = (GameToolAbout.LoadingStatisticsReport)ToLua.CheckObject<GameToolAbout.LoadingStatisticsReport>(L, 1);
			string arg0 = ToLua.CheckString(L, 2);
			string arg1 = ToLua.CheckString(L, 3);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_instance(IntPtr L)
	{
		try
		{
            // Pushes the shared static instance and reports one return value.
            ToLua.PushObject(L, GameToolAbout.LoadingStatisticsReport.instance);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}
}
