/// <summary>
/// Binds the effect manager class to Lua. Register declares it as a class deriving from
/// System.Object and attaches two methods, a tostring handler and four properties. Instance and
/// IsFull have no setter, so they are read-only from Lua. Instance methods and property accessors
/// expect the manager object at stack index 1, so Lua code fetches it through Instance and then
/// calls with colon syntax. Each binding returns the number of values it pushed, and a C# exception
/// is turned into a Lua error.
/// </summary>
public class FenreVio_GfxManagerWrap
{
	public static void Register(LuaInterface.LuaState L)
	{
		L.BeginClass(typeof(FenreVio.GfxManager), typeof(System.Object));
		L.RegFunction("PlayGfx", PlayGfx);
		L.RegFunction("StopGfx", StopGfx);
		L.RegFunction("__tostring", LuaInterface.ToLua.op_ToString);
		L.RegVar("m_ceiling", get_m_ceiling, set_m_ceiling);
		L.RegVar("Instance", get_Instance, null);
		L.RegVar("IsFull", get_IsFull, null);
		L.RegVar("fx_level", get_fx_level, set_fx_level);
		L.EndClass();
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int PlayGfx(System.IntPtr L)
	{
		try
		{
			// The count includes the receiver at index 1, so 9 means self plus eight arguments and
			// 11 means self plus ten. The count alone chooses between the two PlayGfx overloads.
			int count = LuaInterface.LuaDLL.lua_gettop(L);

			if (count == 9)
			{
				FenreVio.GfxManager obj = (FenreVio.GfxManager)LuaInterface.ToLua.CheckObject<FenreVio.GfxManager>(L, 1);
				System.String arg0 = LuaInterface.ToLua.CheckString(L, 2);
				UnityEngine.Transform arg1 = (UnityEngine.Transform)LuaInterface.ToLua.CheckObject<UnityEngine.Transform>(L, 3);
				UnityEngine.Vector3 arg2 = LuaInterface.ToLua.ToVector3(L, 4);
				UnityEngine.Vector3 arg3 = LuaInterface.ToLua.ToVector3(L, 5);
				System.Single arg4 = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 6);
				System.Single arg5 = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 7);
				bool arg6 = LuaInterface.LuaDLL.luaL_checkboolean(L, 8);
				bool arg7 = LuaInterface.LuaDLL.luaL_checkboolean(L, 9);
				// The integer returned by the manager is pushed as the call's single Lua result.
				System.Int32 o = obj.PlayGfx(arg0, arg1, arg2, arg3, arg4, arg5, arg6, arg7);
				LuaInterface.LuaDLL.lua_pushinteger(L, o);
				return 1;
			}
			else if (count == 11)
			{
				FenreVio.GfxManager obj = (FenreVio.GfxManager)LuaInterface.ToLua.CheckObject<FenreVio.GfxManager>(L, 1);
				System.String arg0 = LuaInterface.ToLua.CheckString(L, 2);
				UnityEngine.Transform arg1 = (UnityEngine.Transform)LuaInterface.ToLua.CheckObject<UnityEngine.Transform>(L, 3);
				UnityEngine.Vector3 arg2 = LuaInterface.ToLua.ToVector3(L, 4);
				UnityEngine.Vector3 arg3 = LuaInterface.ToLua.ToVector3(L, 5);
				System.Single arg4 = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 6);
				System.Single arg5 = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 7);
				bool arg6 = LuaInterface.LuaDLL.luaL_checkboolean(L, 8);
				bool arg7 = LuaInterface.LuaDLL.luaL_checkboolean(L, 9);
				// The longer form adds a third boolean at index 10 and a float at index 11. The
				// first eight values are read exactly as in the short form.
				bool arg8 = LuaInterface.LuaDLL.luaL_checkboolean(L, 10);
				System.Single arg9 = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 11);
				System.Int32 o = obj.PlayGfx(arg0, arg1, arg2, arg3, arg4, arg5, arg6, arg7, arg8, arg9);
				LuaInterface.LuaDLL.lua_pushinteger(L, o);
				return 1;
			}
		
			// Any other count matches neither overload and raises a Lua error naming the method.
			// For example, 10 values including self is rejected here.
			return LuaInterface.LuaDLL.luaL_throw(L, "invalid arguments to method: FenreVio.GfxManager.PlayGfx");
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int StopGfx(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			FenreVio.GfxManager obj = (FenreVio.GfxManager)LuaInterface.ToLua.CheckObject<FenreVio.GfxManager>(L, 1);
			// The value is truncated to int before it is handed to the manager. Nothing is pushed,
			// so 0 results are returned.
			System.Int32 arg0 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			obj.StopGfx(arg0);
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_m_ceiling(System.IntPtr L)
	{
		// o is declared outside the try so the catch can pass the possibly null receiver to
		// toluaL_exception along with the nil-index message.
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			FenreVio.GfxManager obj = (FenreVio.GfxManager)o;
			System.Int32 ret = obj.m_ceiling;
			LuaInterface.LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index m_ceiling on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_Instance(System.IntPtr L)
	{
		try
		{
			// Instance is static, so no stack argument is read. Its current value is pushed as it
			// is.
			LuaInterface.ToLua.PushObject(L, FenreVio.GfxManager.Instance);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_IsFull(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			FenreVio.GfxManager obj = (FenreVio.GfxManager)o;
			// Only a getter is registered for IsFull, so Lua has no binding through which to
			// assign it.
			System.Boolean ret = obj.IsFull;
			LuaInterface.LuaDLL.lua_pushboolean(L, ret);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index IsFull on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_fx_level(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			FenreVio.GfxManager obj = (FenreVio.GfxManager)o;
			System.Int32 ret = obj.fx_level;
			LuaInterface.LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index fx_level on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int set_m_ceiling(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			FenreVio.GfxManager obj = (FenreVio.GfxManager)o;
			// Index 1 holds the receiver and index 2 holds the new value. The value is truncated
			// to int, so 12.5 stores 12.
			System.Int32 arg0 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			obj.m_ceiling = arg0;
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index m_ceiling on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int set_fx_level(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			FenreVio.GfxManager obj = (FenreVio.GfxManager)o;
			System.Int32 arg0 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			// This setter uses the same layout as set_m_ceiling: the receiver at index 1, the
			// truncated integer at index 2, and no results returned.
			obj.fx_level = arg0;
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index fx_level on a nil value");
		}
	}
}
