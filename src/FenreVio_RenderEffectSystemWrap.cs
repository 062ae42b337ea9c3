/*
 * Exposes RenderEffectSystem's static methods to Lua as a library table named RenderEffectSystem,
 * so Lua calls them without an instance. Every callback checks the Lua arguments and converts them
 * to RenderComponent, Material, string, array or float. It then forwards them to the matching
 * static method and returns no Lua values. toluaL_exception turns any C# exception into a Lua
 * error.
 */
using System;
using LuaInterface;
using FenreVio;
using UnityEngine;

public class FenreVio_RenderEffectSystemWrap
{
	public static void Register(LuaState L)
	{
		L.BeginStaticLibs("RenderEffectSystem");
		L.RegFunction("RestoreMaterial", RestoreMaterial);
		L.RegFunction("SetMaterial", SetMaterial);
		L.RegFunction("ChangeMaterial", ChangeMaterial);
		L.RegFunction("DoBumpedSpecular", DoBumpedSpecular);
		L.RegFunction("DoRim", DoRim);
		L.RegFunction("DoAlpha", DoAlpha);
		L.RegFunction("DoAlphaFade", DoAlphaFade);
		L.EndStaticLibs();
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int RestoreMaterial(IntPtr L)
	{
		try
		{
			// CheckArgsCount raises a Lua error unless exactly one argument is passed, and it runs
			// before any conversion happens.
			ToLua.CheckArgsCount(L, 1);
			RenderComponent arg0 = (RenderComponent)ToLua.CheckObject<RenderComponent>(L, 1);
			RenderEffectSystem.RestoreMaterial(arg0);
			// Returning 0 tells Lua the call produced no results.
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int SetMaterial(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			RenderComponent arg0 = (RenderComponent)ToLua.CheckObject<RenderComponent>(L, 1);
			Material arg1 = (Material)ToLua.CheckObject<Material>(L, 2);
			RenderEffectSystem.SetMaterial(arg0, arg1);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int ChangeMaterial(IntPtr L)
	{
		try
		{
			int count = LuaDLL.lua_gettop(L);

			// The overload is chosen by the runtime type of the second argument. A string is tried
			// first, then a Material, and any other value or argument count falls through to the
			// error branch.
			if (count == 2 && TypeChecker.CheckTypes<string>(L, 2))
			{
				RenderComponent arg0 = (RenderComponent)ToLua.CheckObject<RenderComponent>(L, 1);
				string arg1 = ToLua.ToString(L, 2);
				RenderEffectSystem.ChangeMaterial(arg0, arg1);
				return 0;
			}
			else if (count == 2 && TypeChecker.CheckTypes<Material>(L, 2))
			{
				RenderComponent arg0 = (RenderComponent)ToLua.CheckObject<RenderComponent>(L, 1);
				// A plain ToObject is enough here because CheckTypes has already confirmed the
				// value is a Material.
				Material arg1 = (Material)ToLua.ToObject(L, 2);
				RenderEffectSystem.ChangeMaterial(arg0, arg1);
				return 0;
			}
			else
			{
				return LuaDLL.luaL_throw(L, "invalid arguments to method: FenreVio.RenderEffectSystem.ChangeMaterial");
			}
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int DoBumpedSpecular(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			RenderComponent arg0 = (RenderComponent)ToLua.CheckObject<RenderComponent>(L, 1);
			RenderEffectSystem.DoBumpedSpecular(arg0);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int DoRim(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			RenderComponent arg0 = (RenderComponent)ToLua.CheckObject<RenderComponent>(L, 1);
			RenderEffectSystem.DoRim(arg0);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int DoAlpha(IntPtr L)
	{
		try
		{
			int count = LuaDLL.lua_gettop(L);

			// One argument calls the single-component overload, and two arguments add an array of
			// RenderComponent read from position 2.
			if(count == 1)
			{
				RenderComponent arg0 = (RenderComponent)ToLua.CheckObject<RenderComponent>(L, 1);
				RenderEffectSystem.DoAlpha(arg0);
				return 0;
			}
			if (count == 2)
			{
				RenderComponent arg0 = (RenderComponent)ToLua.CheckObject<RenderComponent>(L, 1);
				RenderComponent[] arg1 = ToLua.CheckObjectArray<RenderComponent>(L, 2);
				RenderEffectSystem.DoAlpha(arg0, arg1);
				return 0;
			}
			else
			{
				return LuaDLL.luaL_throw(L, "invalid arguments to method: FenreVio.RenderEffectSystem.DoAlpha");
			}
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int DoAlphaFade(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			RenderComponent arg0 = (RenderComponent)ToLua.CheckObject<RenderComponent>(L, 1);
			// luaL_checknumber raises a Lua error for a non-numeric argument and returns a double,
			// which is narrowed here to float for DoAlphaFade.
			float arg1 = (float)LuaDLL.luaL_checknumber(L, 2);
			RenderEffectSystem.DoAlphaFade(arg0, arg1);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}
}
