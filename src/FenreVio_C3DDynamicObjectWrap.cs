/*
 * Exposes the dynamic object type to Lua through tolua and follows the same stack conventions as
 * the other wraps: the instance sits at index 1, each callback returns how many values it pushed,
 * and exceptions become Lua errors. Besides a zero-argument New and the int-returning key method,
 * it exposes m_afterCreate, a field holding a Lua function that Lua code can read and replace.
 */
using System;
using LuaInterface;
using UnityEngine;
using Object = UnityEngine.Object;
using UnityEngine.UI;


/// <summary>
/// Binds FenreVio.C3DDynamicObject, registered as a subclass of FenreVio.Entity, so Entity
/// members stay reachable from Lua.
/// </summary>
public class FenreVio_C3DDynamicObjectWrap
{
	public static void Register(LuaState L)
	{
		L.BeginClass(typeof(FenreVio.C3DDynamicObject), typeof(FenreVio.Entity), null);
		L.RegFunction("key", key);
		L.RegFunction("New", _CreateFenreVio_C3DDynamicObject);
		L.RegFunction("__tostring", ToLua.op_ToString);
		L.RegVar("m_afterCreate", get_m_afterCreate, set_m_afterCreate);
		L.EndClass();
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int _CreateFenreVio_C3DDynamicObject(IntPtr L)
	{
		try 
		{
			int count = LuaDLL.lua_gettop(L);

			if (count == 0)
			{
				FenreVio.C3DDynamicObject obj = new FenreVio.C3DDynamicObject();
				ToLua.PushObject(L, obj);
				return 1;
			}
			else
			{
				return LuaDLL.luaL_throw(L, "invalid arguments to ctor method: FenreVio.C3DDynamicObject.New");
			}
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int key(IntPtr L)
	{
		try
		{
			// Only self is accepted, and the int result is pushed as a Lua integer, so key returns
			// one value.
			ToLua.CheckArgsCount(L, 1);
			FenreVio.C3DDynamicObject obj = (FenreVio.C3DDynamicObject)ToLua.CheckObject<FenreVio.C3DDynamicObject>(L, 1);
			int o = obj.key();
			LuaDLL.lua_pushinteger(L, o);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_m_afterCreate(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			FenreVio.C3DDynamicObject obj = (FenreVio.C3DDynamicObject)o;
			LuaFunction ret = obj.m_afterCreate;
			ToLua.Push(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index m_afterCreate on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_m_afterCreate(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			FenreVio.C3DDynamicObject obj = (FenreVio.C3DDynamicObject)o;
			// The new value at index 2 is checked as a Lua function before the field is written,
			// so a failed check throws and leaves the old callback in place.
			LuaFunction arg0 = ToLua.CheckLuaFunction(L, 2);
			obj.m_afterCreate = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index m_afterCreate on a nil value");
		}
	}
}
