/*
 * Exposes RenderComponent to Lua through ToLua. Register binds a zero-argument constructor as New,
 * a tostring hook, and the m_renders field as a variable Lua can read and write. Each callback
 * reads its arguments from the Lua stack and turns any failure into a Lua error rather than
 * letting exceptions escape.
 */
using System;
using LuaInterface;
using FenreVio;
using System.Collections.Generic;
using UnityEngine;

public class FenreVio_RenderComponentWrap
{
	public static void Register(LuaState L)
	{
		L.BeginClass(typeof(RenderComponent), typeof(System.Object));
		L.RegFunction("New", _CreateFenreVio_RenderComponent);
		L.RegFunction("__tostring", ToLua.op_ToString);
		L.RegVar("m_renders", get_m_renders, set_m_renders);
		L.EndClass();
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int _CreateFenreVio_RenderComponent(IntPtr L)
	{
		try
		{
			// lua_gettop gives the number of arguments passed from Lua, so RenderComponent.New()
			// succeeds and New(x) raises a Lua error.
			int count = LuaDLL.lua_gettop(L);

			if (count == 0)
			{
				FenreVio.RenderComponent obj = new FenreVio.RenderComponent();
				ToLua.PushObject(L, obj);
				return 1;
			}
			else
			{
				return LuaDLL.luaL_throw(L, "invalid arguments to ctor method: FenreVio.RenderComponent.New");
			}
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_m_renders(IntPtr L)
	{
		// Declared outside the try so the catch can pass the receiver along, and a nil receiver
		// yields the nil-index message.
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			FenreVio.RenderComponent obj = (FenreVio.RenderComponent)o;
			List<FenreVio.RenderComponent.RenderState> ret = obj.m_renders;
			ToLua.PushSealed(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index m_renders on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_m_renders(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			FenreVio.RenderComponent obj = (FenreVio.RenderComponent)o;
			// CheckObject raises an error when the second argument is not this list type, so
			// m_renders is left unchanged.
			List<FenreVio.RenderComponent.RenderState> arg0 = (List<FenreVio.RenderComponent.RenderState>)ToLua.CheckObject(L, 2, typeof(List<FenreVio.RenderComponent.RenderState>));
			obj.m_renders = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index m_renders on a nil value");
		}
	}
}
