/*
 * Exposes FenreVio.Entity to Lua scripts through the LuaInterface/ToLua API. Register fills a
 * LuaState class table that maps script-visible names to the static callbacks below, and the Lua
 * runtime then calls those callbacks with a raw state pointer. Each callback reads its arguments
 * off the Lua stack, with the entity at index 1 for instance members, and converts them to C#
 * types. It then calls the matching Entity member, pushes any result and returns how many values
 * it pushed. Exceptions inside a callback are caught and turned into Lua errors through
 * toluaL_exception, so none unwind out through the native Lua call. The wrapper keeps no state of
 * its own; all shared state lives on the Entity instances and in the LuaState that Register fills.
 */
using System;
using LuaInterface;

public class FenreVio_EntityWrap
{
	/// <summary>
	/// Must run against a LuaState before any script touches Entity. BeginClass opens the class
	/// table and EndClass closes it, so every RegFunction and RegVar call has to sit between those
	/// two calls.
	/// </summary>
	public static void Register(LuaState L)
	{
		// Passes IAsyncObject as the base type so that lookups missing on Entity can reach members
		// registered for IAsyncObject; the third argument is left null.
		L.BeginClass(typeof(FenreVio.Entity), typeof(IAsyncObject), null);
		// Each RegFunction pairs a Lua-side name with a callback. Scripts call instance members
		// with colon syntax, e.g. entity:SetTarget(true), which places the entity at stack index 1
		// ahead of the arguments.
		L.RegFunction("SetTarget", (LuaCSFunction)SetTarget);
		L.RegFunction("UpdateSceneNode", (LuaCSFunction)UpdateSceneNode);
		L.RegFunction("ResetEntityRes", (LuaCSFunction)ResetEntityRes);
		L.RegFunction("key", (LuaCSFunction)key);
		// The Lua names match the Entity member names exactly, so scripts must spell destory and
		// isVisable as written here.
		L.RegFunction("destory", (LuaCSFunction)destory);
		L.RegFunction("isVisable", (LuaCSFunction)isVisable);
		L.RegFunction("PlayAnimation", (LuaCSFunction)PlayAnimation);
		L.RegFunction("StopAnimation", (LuaCSFunction)StopAnimation);
		L.RegFunction("ResumeAnimation", (LuaCSFunction)ResumeAnimation);
		L.RegFunction("PlayAnimSet", (LuaCSFunction)PlayAnimSet);
		L.RegFunction("StopAnimSet", (LuaCSFunction)StopAnimSet);
		L.RegFunction("StopCurAnimSet", (LuaCSFunction)StopCurAnimSet);
		L.RegFunction("PlayGfx", (LuaCSFunction)PlayGfx);
		L.RegFunction("StopGfx", (LuaCSFunction)StopGfx);
		L.RegFunction("PlaySound", (LuaCSFunction)PlaySound);
		L.RegFunction("BindGfx", (LuaCSFunction)BindGfx);
		L.RegFunction("UnbindGfx", (LuaCSFunction)UnbindGfx);
		L.RegFunction("OnUpdate", (LuaCSFunction)OnUpdate);
		L.RegFunction("OnLateUpdate", (LuaCSFunction)OnLateUpdate);
		L.RegFunction("OnFixedUpdate", (LuaCSFunction)OnFixedUpdate);
		L.RegFunction("LockAngle", (LuaCSFunction)LockAngle);
		L.RegFunction("ReleaseAngleLock", (LuaCSFunction)ReleaseAngleLock);
		// isChar through isVehicle are reached through the class table. Only isChar also accepts
		// an entity; the others take a single ObjectType value with no entity in front of it.
		L.RegFunction("isChar", (LuaCSFunction)isChar);
		L.RegFunction("isObj", (LuaCSFunction)isObj);
		L.RegFunction("isPickup", (LuaCSFunction)isPickup);
		L.RegFunction("isBuild", (LuaCSFunction)isBuild);
		L.RegFunction("isUIModel", (LuaCSFunction)isUIModel);
		L.RegFunction("isBinder", (LuaCSFunction)isBinder);
		L.RegFunction("isVehicle", (LuaCSFunction)isVehicle);
		L.RegFunction("GetMountPoint", (LuaCSFunction)GetMountPoint);
		L.RegFunction("SetMiniMapIcon", (LuaCSFunction)SetMiniMapIcon);
		// __tostring is the Lua metamethod used by tostring() and print, so those calls on an
		// entity route through ToLua.op_ToString.
		L.RegFunction("__tostring", (LuaCSFunction)ToLua.op_ToString);
		// RegVar registers a property-style field. The first callback runs on reads such as
		// entity.m_logicID, and the second runs on assignments to that field.
		L.RegVar("m_logicID", (LuaCSFunction)get_m_logicID, (LuaCSFunction)set_m_logicID);
		L.RegVar("m_isVisitable", (LuaCSFunction)get_m_isVisitable, (LuaCSFunction)set_m_isVisitable);
		L.RegVar("m_isMounted", (LuaCSFunction)get_m_isMounted, (LuaCSFunction)set_m_isMounted);
		L.RegVar("m_BinderMgr", (LuaCSFunction)get_m_BinderMgr, (LuaCSFunction)set_m_BinderMgr);
		L.RegVar("_prefabName", (LuaCSFunction)get__prefabName, (LuaCSFunction)set__prefabName);
		L.RegVar("_prefixName", (LuaCSFunction)get__prefixName, (LuaCSFunction)set__prefixName);
		L.RegVar("_prefabPath", (LuaCSFunction)get__prefabPath, (LuaCSFunction)set__prefabPath);
		L.RegVar("m_renderComponent", (LuaCSFunction)get_m_renderComponent, (LuaCSFunction)set_m_renderComponent);
		L.RegVar("m_miniMap", (LuaCSFunction)get_m_miniMap, (LuaCSFunction)set_m_miniMap);
		L.RegVar("cloneFlag", (LuaCSFunction)get_cloneFlag, (LuaCSFunction)set_cloneFlag);
		// A null setter makes the field read-only from Lua; gameObject and m_miniMapIcon are
		// registered the same way.
		L.RegVar("logicID4Lua", (LuaCSFunction)get_logicID4Lua, null);
		L.RegVar("ObjType", (LuaCSFunction)get_ObjType, (LuaCSFunction)set_ObjType);
		L.RegVar("Scale", (LuaCSFunction)get_Scale, (LuaCSFunction)set_Scale);
		L.RegVar("gameObject", (LuaCSFunction)get_gameObject, null);
		L.RegVar("m_miniMapIcon", (LuaCSFunction)get_m_miniMapIcon, null);
		L.RegVar("valid", (LuaCSFunction)get_valid, (LuaCSFunction)set_valid);
		L.RegVar("Position", (LuaCSFunction)get_Position, (LuaCSFunction)set_Position);
		L.RegVar("Rotation", (LuaCSFunction)get_Rotation, (LuaCSFunction)set_Rotation);
		L.RegVar("angleY", (LuaCSFunction)get_angleY, (LuaCSFunction)set_angleY);
		L.EndClass();
	}

	/// <summary>
	/// MonoPInvokeCallback marks the method as a native callback of type LuaCSFunction.
	/// Ahead-of-time compiled Mono/IL2CPP builds need this before a static method can be handed to
	/// native Lua as a function pointer.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int SetTarget(IntPtr L)
	{
		try
		{
			// CheckArgsCount counts the entity too, so 2 means self plus one boolean. Dot syntax
			// such as entity.SetTarget(true) drops self, arrives with a count of 1 and raises an
			// error here.
			ToLua.CheckArgsCount(L, 2);
			// CheckObject<T> verifies that slot 1 holds an Entity before the cast and fails
			// otherwise.
			FenreVio.Entity obj = (FenreVio.Entity)ToLua.CheckObject<FenreVio.Entity>(L, 1);
			bool arg0 = LuaDLL.luaL_checkboolean(L, 2);
			bool o = obj.SetTarget(arg0);
			LuaDLL.lua_pushboolean(L, o);
			// The return value is the number of results left on the stack for the Lua caller: 1
			// for the pushed boolean here, 0 for members that return nothing.
			return 1;
		}
		catch (Exception e)
		{
			// The exception must not escape into native Lua code. toluaL_exception converts it
			// into a Lua error, and its result becomes this callback's result.
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int UpdateSceneNode(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			FenreVio.Entity obj = (FenreVio.Entity)ToLua.CheckObject<FenreVio.Entity>(L, 1);
			// Takes nothing beyond the entity and hands the boolean outcome straight back to Lua.
			bool o = obj.UpdateSceneNode();
			LuaDLL.lua_pushboolean(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int ResetEntityRes(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			FenreVio.Entity obj = (FenreVio.Entity)ToLua.CheckObject<FenreVio.Entity>(L, 1);
			// Slot 2 must be a GameObject. This uses the non-generic CheckObject overload that
			// takes a Type, so its object result is cast before being passed on.
			UnityEngine.GameObject arg0 = (UnityEngine.GameObject)ToLua.CheckObject(L, 2, typeof(UnityEngine.GameObject));
			obj.ResetEntityRes(arg0);
			// Nothing is pushed, so the Lua call yields no values.
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int key(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			FenreVio.Entity obj = (FenreVio.Entity)ToLua.CheckObject<FenreVio.Entity>(L, 1);
			// The int result goes back as a Lua integer through lua_pushinteger.
			int o = obj.key();
			LuaDLL.lua_pushinteger(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int destory(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			FenreVio.Entity obj = (FenreVio.Entity)ToLua.CheckObject<FenreVio.Entity>(L, 1);
			// Only forwards the call; any teardown it performs happens inside Entity.
			obj.destory();
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int isVisable(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			FenreVio.Entity obj = (FenreVio.Entity)ToLua.CheckObject<FenreVio.Entity>(L, 1);
			// The boolean comes back to Lua unchanged.
			bool o = obj.isVisable();
			LuaDLL.lua_pushboolean(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int PlayAnimation(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 3);
			FenreVio.Entity obj = (FenreVio.Entity)ToLua.CheckObject<FenreVio.Entity>(L, 1);
			string arg0 = ToLua.CheckString(L, 2);
			// luaL_checknumber yields a double, and the cast narrows it to float. For example, 0.1
			// becomes the nearest float, 0.100000001490116.
			float arg1 = (float)LuaDLL.luaL_checknumber(L, 3);
			obj.PlayAnimation(arg0, arg1);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int StopAnimation(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			FenreVio.Entity obj = (FenreVio.Entity)ToLua.CheckObject<FenreVio.Entity>(L, 1);
			string arg0 = ToLua.CheckString(L, 2);
			// Takes the same name string that PlayAnimation receives in slot 2, with no float.
			obj.StopAnimation(arg0);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int ResumeAnimation(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			FenreVio.Entity obj = (FenreVio.Entity)ToLua.CheckObject<FenreVio.Entity>(L, 1);
			// Takes no argument beyond the entity, unlike StopAnimation, which names an animation.
			obj.ResumeAnimation();
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int PlayAnimSet(IntPtr L)
	{
		try
		{
			// Overloads are chosen only by argument count, self included: 3 calls
			// PlayAnimSet(string, float), 4 adds one boolean and 5 adds two. For example,
			// entity:PlayAnimSet("run", 1, true) arrives with a count of 4 and takes the middle
			// branch.
			int count = LuaDLL.lua_gettop(L);

			if (count == 3)
			{
				FenreVio.Entity obj = (FenreVio.Entity)ToLua.CheckObject<FenreVio.Entity>(L, 1);
				string arg0 = ToLua.CheckString(L, 2);
				float arg1 = (float)LuaDLL.luaL_checknumber(L, 3);
				// The int result is pushed back to Lua; StopAnimSet takes an int of the same type.
				int o = obj.PlayAnimSet(arg0, arg1);
				LuaDLL.lua_pushinteger(L, o);
				return 1;
			}
			else if (count == 4)
			{
				FenreVio.Entity obj = (FenreVio.Entity)ToLua.CheckObject<FenreVio.Entity>(L, 1);
				string arg0 = ToLua.CheckString(L, 2);
				float arg1 = (float)LuaDLL.luaL_checknumber(L, 3);
				bool arg2 = LuaDLL.luaL_checkboolean(L, 4);
				int o = obj.PlayAnimSet(arg0, arg1, arg2);
				LuaDLL.lua_pushinteger(L, o);
				return 1;
			}
			else if (count == 5)
			{
				FenreVio.Entity obj = (FenreVio.Entity)ToLua.CheckObject<FenreVio.Entity>(L, 1);
				string arg0 = ToLua.CheckString(L, 2);
				float arg1 = (float)LuaDLL.luaL_checknumber(L, 3);
				bool arg2 = LuaDLL.luaL_checkboolean(L, 4);
				bool arg3 = LuaDLL.luaL_checkboolean(L, 5);
				int o = obj.PlayAnimSet(arg0, arg1, arg2, arg3);
				LuaDLL.lua_pushinteger(L, o);
				return 1;
			}
			else
			{
				// Any other count, such as 2 or 6, lands here and raises a Lua error naming the
				// method instead of picking an overload.
				return LuaDLL.luaL_throw(L, "invalid arguments to method: FenreVio.Entity.PlayAnimSet");
			}
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int StopAnimSet(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			FenreVio.Entity obj = (FenreVio.Entity)ToLua.CheckObject<FenreVio.Entity>(L, 1);
			// The cast truncates the double toward zero, so 3.7 becomes 3 and -1.5 becomes -1.
			// Fractional values therefore never reach StopAnimSet intact.
			int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
			obj.StopAnimSet(arg0);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int StopCurAnimSet(IntPtr L)
	{
		try
		{
			// A count of 1 (the entity alone) calls the parameterless overload, 2 adds a boolean,
			// and any other count errors.
			int count = LuaDLL.lua_gettop(L);

			if (count == 1)
			{
				FenreVio.Entity obj = (FenreVio.Entity)ToLua.CheckObject<FenreVio.Entity>(L, 1);
				obj.StopCurAnimSet();
				return 0;
			}
			else if (count == 2)
			{
				FenreVio.Entity obj = (FenreVio.Entity)ToLua.CheckObject<FenreVio.Entity>(L, 1);
				bool arg0 = LuaDLL.luaL_checkboolean(L, 2);
				obj.StopCurAnimSet(arg0);
				return 0;
			}
			else
			{
				return LuaDLL.luaL_throw(L, "invalid arguments to method: FenreVio.Entity.StopCurAnimSet");
			}
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int PlayGfx(IntPtr L)
	{
		try
		{
			// Ten slots: the entity plus nine positional values in this order: two strings, an
			// int, two vectors, two floats and two booleans. None of them may be skipped.
			ToLua.CheckArgsCount(L, 10);
			FenreVio.Entity obj = (FenreVio.Entity)ToLua.CheckObject<FenreVio.Entity>(L, 1);
			string arg0 = ToLua.CheckString(L, 2);
			string arg1 = ToLua.CheckString(L, 3);
			// Truncated toward zero by the int cast, like every integer argument in this wrapper.
			int arg2 = (int)LuaDLL.luaL_checknumber(L, 4);
			// Both vectors are read with ToVector3 rather than with a Check helper like the other
			// arguments.
			UnityEngine.Vector3 arg3 = ToLua.ToVector3(L, 5);
			UnityEngine.Vector3 arg4 = ToLua.ToVector3(L, 6);
			float arg5 = (float)LuaDLL.luaL_checknumber(L, 7);
			float arg6 = (float)LuaDLL.luaL_checknumber(L, 8);
			bool arg7 = LuaDLL.luaL_checkboolean(L, 9);
			bool arg8 = LuaDLL.luaL_checkboolean(L, 10);
			int o = obj.PlayGfx(arg0, arg1, arg2, arg3, arg4, arg5, arg6, arg7, arg8);
			// PlayGfx's int result is returned to Lua; StopGfx takes an int argument of the same
			// type.
			LuaDLL.lua_pushinteger(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int StopGfx(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			FenreVio.Entity obj = (FenreVio.Entity)ToLua.CheckObject<FenreVio.Entity>(L, 1);
			// The number in slot 2 is truncated to int before StopGfx sees it.
			int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
			obj.StopGfx(arg0);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int PlaySound(IntPtr L)
	{
		try
		{
			// Five slots: the entity, a string, a float, a boolean and another float, in that
			// order.
			ToLua.CheckArgsCount(L, 5);
			FenreVio.Entity obj = (FenreVio.Entity)ToLua.CheckObject<FenreVio.Entity>(L, 1);
			string arg0 = ToLua.CheckString(L, 2);
			float arg1 = (float)LuaDLL.luaL_checknumber(L, 3);
			bool arg2 = LuaDLL.luaL_checkboolean(L, 4);
			float arg3 = (float)LuaDLL.luaL_checknumber(L, 5);
			int o = obj.PlaySound(arg0, arg1, arg2, arg3);
			LuaDLL.lua_pushinteger(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int BindGfx(IntPtr L)
	{
		try
		{
			// Like PlayGfx, this starts with two strings, but the two vectors follow them
			// directly; PlayGfx puts an int between the strings and the vectors.
			ToLua.CheckArgsCount(L, 5);
			FenreVio.Entity obj = (FenreVio.Entity)ToLua.CheckObject<FenreVio.Entity>(L, 1);
			string arg0 = ToLua.CheckString(L, 2);
			string arg1 = ToLua.CheckString(L, 3);
			UnityEngine.Vector3 arg2 = ToLua.ToVector3(L, 4);
			UnityEngine.Vector3 arg3 = ToLua.ToVector3(L, 5);
			// BindGfx's int result is pushed; UnbindGfx accepts an int of that type.
			int o = obj.BindGfx(arg0, arg1, arg2, arg3);
			LuaDLL.lua_pushinteger(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int UnbindGfx(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			FenreVio.Entity obj = (FenreVio.Entity)ToLua.CheckObject<FenreVio.Entity>(L, 1);
			// Truncated to int the same way as the other integer arguments.
			int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
			obj.UnbindGfx(arg0);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int OnUpdate(IntPtr L)
	{
		try
		{
			// OnUpdate, OnLateUpdate and OnFixedUpdate share one shape: the entity plus one number
			// narrowed to float, with nothing returned to Lua.
			ToLua.CheckArgsCount(L, 2);
			FenreVio.Entity obj = (FenreVio.Entity)ToLua.CheckObject<FenreVio.Entity>(L, 1);
			float arg0 = (float)LuaDLL.luaL_checknumber(L, 2);
			obj.OnUpdate(arg0);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int OnLateUpdate(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			FenreVio.Entity obj = (FenreVio.Entity)ToLua.CheckObject<FenreVio.Entity>(L, 1);
			float arg0 = (float)LuaDLL.luaL_checknumber(L, 2);
			obj.OnLateUpdate(arg0);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int OnFixedUpdate(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			FenreVio.Entity obj = (FenreVio.Entity)ToLua.CheckObject<FenreVio.Entity>(L, 1);
			float arg0 = (float)LuaDLL.luaL_checknumber(L, 2);
			obj.OnFixedUpdate(arg0);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int LockAngle(IntPtr L)
	{
		try
		{
			// LockAngle and ReleaseAngleLock take only the entity and push no result.
			ToLua.CheckArgsCount(L, 1);
			FenreVio.Entity obj = (FenreVio.Entity)ToLua.CheckObject<FenreVio.Entity>(L, 1);
			obj.LockAngle();
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int ReleaseAngleLock(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			FenreVio.Entity obj = (FenreVio.Entity)ToLua.CheckObject<FenreVio.Entity>(L, 1);
			obj.ReleaseAngleLock();
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int isChar(IntPtr L)
	{
		try
		{
			// isChar serves two overloads under one Lua name, so it checks the type of the single
			// argument as well as the count.
			int count = LuaDLL.lua_gettop(L);

			// The ObjectType test comes first. A value that passes it calls the static overload,
			// and only otherwise is slot 1 tested as an Entity.
			if (count == 1 && TypeChecker.CheckTypes<ObjectType>(L, 1))
			{
				// An unchecked ToObject is enough here because CheckTypes has just confirmed the
				// type.
				ObjectType arg0 = (ObjectType)ToLua.ToObject(L, 1);
				bool o = FenreVio.Entity.isChar(arg0);
				LuaDLL.lua_pushboolean(L, o);
				return 1;
			}
			else if (count == 1 && TypeChecker.CheckTypes<FenreVio.Entity>(L, 1))
			{
				// An entity reaches this branch and uses the instance overload, which needs no
				// further argument.
				FenreVio.Entity obj = (FenreVio.Entity)ToLua.ToObject(L, 1);
				bool o = obj.isChar();
				LuaDLL.lua_pushboolean(L, o);
				return 1;
			}
			else
			{
				// Reached for a wrong count, or when slot 1 is neither an ObjectType nor an
				// Entity.
				return LuaDLL.luaL_throw(L, "invalid arguments to method: FenreVio.Entity.isChar");
			}
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int isObj(IntPtr L)
	{
		try
		{
			// Unlike isChar, isObj has only the static form. Slot 1 is the ObjectType itself, so
			// passing an entity fails the type check.
			ToLua.CheckArgsCount(L, 1);
			ObjectType arg0 = (ObjectType)ToLua.CheckObject(L, 1, typeof(ObjectType));
			bool o = FenreVio.Entity.isObj(arg0);
			LuaDLL.lua_pushboolean(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int isPickup(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			// Follows the same static, single-ObjectType pattern as isObj.
			ObjectType arg0 = (ObjectType)ToLua.CheckObject(L, 1, typeof(ObjectType));
			bool o = FenreVio.Entity.isPickup(arg0);
			LuaDLL.lua_pushboolean(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int isBuild(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			ObjectType arg0 = (ObjectType)ToLua.CheckObject(L, 1, typeof(ObjectType));
			bool o = FenreVio.Entity.isBuild(arg0);
			LuaDLL.lua_pushboolean(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int isUIModel(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			ObjectType arg0 = (ObjectType)ToLua.CheckObject(L, 1, typeof(ObjectType));
			bool o = FenreVio.Entity.isUIModel(arg0);
			LuaDLL.lua_pushboolean(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int isBinder(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			ObjectType arg0 = (ObjectType)ToLua.CheckObject(L, 1, typeof(ObjectType));
			bool o = FenreVio.Entity.isBinder(arg0);
			LuaDLL.lua_pushboolean(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int isVehicle(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			// Like the other static checks, nothing here reads an entity, so it can be called
			// without one.
			ObjectType arg0 = (ObjectType)ToLua.CheckObject(L, 1, typeof(ObjectType));
			bool o = FenreVio.Entity.isVehicle(arg0);
			LuaDLL.lua_pushboolean(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int GetMountPoint(IntPtr L)
	{
		try
		{
			// A count of 3 calls GetMountPoint(string, int); a count of 4 adds a trailing boolean;
			// any other count errors.
			int count = LuaDLL.lua_gettop(L);

			if (count == 3)
			{
				FenreVio.Entity obj = (FenreVio.Entity)ToLua.CheckObject<FenreVio.Entity>(L, 1);
				string arg0 = ToLua.CheckString(L, 2);
				// The double is truncated to int, so a Lua value of 1.9 arrives as 1.
				int arg1 = (int)LuaDLL.luaL_checknumber(L, 3);
				UnityEngine.Transform o = obj.GetMountPoint(arg0, arg1);
				// The Transform comes back to Lua as a single value in either branch.
				ToLua.Push(L, o);
				return 1;
			}
			else if (count == 4)
			{
				FenreVio.Entity obj = (FenreVio.Entity)ToLua.CheckObject<FenreVio.Entity>(L, 1);
				string arg0 = ToLua.CheckString(L, 2);
				int arg1 = (int)LuaDLL.luaL_checknumber(L, 3);
				bool arg2 = LuaDLL.luaL_checkboolean(L, 4);
				UnityEngine.Transform o = obj.GetMountPoint(arg0, arg1, arg2);
				ToLua.Push(L, o);
				return 1;
			}
			else
			{
				return LuaDLL.luaL_throw(L, "invalid arguments to method: FenreVio.Entity.GetMountPoint");
			}
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int SetMiniMapIcon(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			FenreVio.Entity obj = (FenreVio.Entity)ToLua.CheckObject<FenreVio.Entity>(L, 1);
			// The icon argument is truncated to int before SetMiniMapIcon runs.
			int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
			obj.SetMiniMapIcon(arg0);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_m_logicID(IntPtr L)
	{
		// o is declared before the try so the catch can pass it to toluaL_exception. It is still
		// null if ToObject threw or if slot 1 held nil.
		object o = null;

		try
		{
			// Getters use ToObject rather than CheckObject, so slot 1 is not type-checked. A
			// non-Entity value fails at the cast below, and a nil slot gives null, which fails on
			// the member access with a NullReferenceException; the catch handles both.
			o = ToLua.ToObject(L, 1);
			FenreVio.Entity obj = (FenreVio.Entity)o;
			long ret = obj.m_logicID;
			// tolua_pushint64 keeps all 64 bits instead of converting to a Lua double, which is
			// exact only up to 2^53 (9007199254740992).
			LuaDLL.tolua_pushint64(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			// The extra arguments hand toluaL_exception the object and a message that names the
			// field being indexed.
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index m_logicID on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_m_isVisitable(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			FenreVio.Entity obj = (FenreVio.Entity)o;
			// Every getter below follows the shape of get_m_logicID and differs only in the member
			// read and the push call.
			bool ret = obj.m_isVisitable;
			LuaDLL.lua_pushboolean(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index m_isVisitable on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_m_isMounted(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			FenreVio.Entity obj = (FenreVio.Entity)o;
			bool ret = obj.m_isMounted;
			LuaDLL.lua_pushboolean(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index m_isMounted on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_m_BinderMgr(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			FenreVio.Entity obj = (FenreVio.Entity)o;
			FenreVio.CBinderManager ret = obj.m_BinderMgr;
			// Reference-type members are pushed with ToLua.PushObject, while booleans and strings
			// use the LuaDLL push calls directly.
			ToLua.PushObject(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index m_BinderMgr on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get__prefabName(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			FenreVio.Entity obj = (FenreVio.Entity)o;
			string ret = obj._prefabName;
			// The string is pushed through lua_pushstring.
			LuaDLL.lua_pushstring(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index _prefabName on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get__prefixName(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			FenreVio.Entity obj = (FenreVio.Entity)o;
			string ret = obj._prefixName;
			LuaDLL.lua_pushstring(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index _prefixName on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get__prefabPath(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			FenreVio.Entity obj = (FenreVio.Entity)o;
			string ret = obj._prefabPath;
			LuaDLL.lua_pushstring(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index _prefabPath on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_m_renderComponent(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			FenreVio.Entity obj = (FenreVio.Entity)o;
			// Also a reference type, so it is pushed with PushObject like m_BinderMgr.
			FenreVio.RenderComponent ret = obj.m_renderComponent;
			ToLua.PushObject(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index m_renderComponent on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_m_miniMap(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			FenreVio.Entity obj = (FenreVio.Entity)o;
			CObjMiniMapManager ret = obj.m_miniMap;
			ToLua.PushObject(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index m_miniMap on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_cloneFlag(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			FenreVio.Entity obj = (FenreVio.Entity)o;
			// cloneFlag is a plain boolean pushed with lua_pushboolean.
			bool ret = obj.cloneFlag;
			LuaDLL.lua_pushboolean(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index cloneFlag on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_logicID4Lua(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			FenreVio.Entity obj = (FenreVio.Entity)o;
			// A double is pushed as a plain Lua number, so unlike m_logicID it is exact only for
			// whole values up to 2^53. For example, 9007199254740993 cannot be stored and rounds
			// to 9007199254740992.
			double ret = obj.logicID4Lua;
			LuaDLL.lua_pushnumber(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index logicID4Lua on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_ObjType(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			FenreVio.Entity obj = (FenreVio.Entity)o;
			// ObjType is a plain int on this side, while isChar and the other static checks take
			// an ObjectType value.
			int ret = obj.ObjType;
			LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index ObjType on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_Scale(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			FenreVio.Entity obj = (FenreVio.Entity)o;
			float ret = obj.Scale;
			LuaDLL.lua_pushnumber(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index Scale on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_gameObject(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			FenreVio.Entity obj = (FenreVio.Entity)o;
			UnityEngine.GameObject ret = obj.gameObject;
			// GameObject is a sealed Unity type, so it goes through PushSealed<GameObject>;
			// m_miniMapIcon is pushed the same way.
			ToLua.PushSealed<UnityEngine.GameObject>(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index gameObject on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_m_miniMapIcon(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			FenreVio.Entity obj = (FenreVio.Entity)o;
			UnityEngine.GameObject ret = obj.m_miniMapIcon;
			ToLua.PushSealed<UnityEngine.GameObject>(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index m_miniMapIcon on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_valid(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			FenreVio.Entity obj = (FenreVio.Entity)o;
			// valid is read like any other boolean field; nothing in the getter consults it first.
			bool ret = obj.valid;
			LuaDLL.lua_pushboolean(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index valid on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_Position(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			FenreVio.Entity obj = (FenreVio.Entity)o;
			// Vector3 is a struct, so ret is a copy taken at the moment of the read, and later
			// changes to the entity do not show up in it.
			UnityEngine.Vector3 ret = obj.Position;
			ToLua.Push(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index Position on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_Rotation(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			FenreVio.Entity obj = (FenreVio.Entity)o;
			// Quaternion is also a struct, so ret is a copy taken at read time.
			UnityEngine.Quaternion ret = obj.Rotation;
			ToLua.Push(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index Rotation on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_angleY(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			FenreVio.Entity obj = (FenreVio.Entity)o;
			// Widening the float to a double for lua_pushnumber is exact, so no precision is lost
			// on the way out.
			float ret = obj.angleY;
			LuaDLL.lua_pushnumber(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index angleY on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_m_logicID(IntPtr L)
	{
		// Setters read the entity from slot 1 and the new value from slot 2, matching the Lua
		// assignment entity.m_logicID = v.
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			FenreVio.Entity obj = (FenreVio.Entity)o;
			// tolua_checkint64 is the 64-bit counterpart of the tolua_pushint64 used by the
			// getter, so the value does not pass through a double.
			long arg0 = LuaDLL.tolua_checkint64(L, 2);
			obj.m_logicID = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index m_logicID on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_m_isVisitable(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			FenreVio.Entity obj = (FenreVio.Entity)o;
			// The boolean in slot 2 goes through luaL_checkboolean before assignment.
			bool arg0 = LuaDLL.luaL_checkboolean(L, 2);
			obj.m_isVisitable = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index m_isVisitable on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_m_isMounted(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			FenreVio.Entity obj = (FenreVio.Entity)o;
			bool arg0 = LuaDLL.luaL_checkboolean(L, 2);
			obj.m_isMounted = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index m_isMounted on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_m_BinderMgr(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			FenreVio.Entity obj = (FenreVio.Entity)o;
			// Reference-typed setters check slot 2 with CheckObject<T>, even though slot 1 itself
			// is not type-checked.
			FenreVio.CBinderManager arg0 = (FenreVio.CBinderManager)ToLua.CheckObject<FenreVio.CBinderManager>(L, 2);
			obj.m_BinderMgr = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index m_BinderMgr on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set__prefabName(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			FenreVio.Entity obj = (FenreVio.Entity)o;
			// The new name is read with CheckString before being stored.
			string arg0 = ToLua.CheckString(L, 2);
			obj._prefabName = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index _prefabName on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set__prefixName(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			FenreVio.Entity obj = (FenreVio.Entity)o;
			string arg0 = ToLua.CheckString(L, 2);
			obj._prefixName = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index _prefixName on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set__prefabPath(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			FenreVio.Entity obj = (FenreVio.Entity)o;
			string arg0 = ToLua.CheckString(L, 2);
			obj._prefabPath = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index _prefabPath on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_m_renderComponent(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			FenreVio.Entity obj = (FenreVio.Entity)o;
			// Checked with CheckObject<RenderComponent>, the same pattern used for m_BinderMgr.
			FenreVio.RenderComponent arg0 = (FenreVio.RenderComponent)ToLua.CheckObject<FenreVio.RenderComponent>(L, 2);
			obj.m_renderComponent = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index m_renderComponent on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_m_miniMap(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			FenreVio.Entity obj = (FenreVio.Entity)o;
			// Checked with CheckObject<CObjMiniMapManager> before assignment.
			CObjMiniMapManager arg0 = (CObjMiniMapManager)ToLua.CheckObject<CObjMiniMapManager>(L, 2);
			obj.m_miniMap = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index m_miniMap on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_cloneFlag(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			FenreVio.Entity obj = (FenreVio.Entity)o;
			// cloneFlag is set from a checked boolean.
			bool arg0 = LuaDLL.luaL_checkboolean(L, 2);
			obj.cloneFlag = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index cloneFlag on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_ObjType(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			FenreVio.Entity obj = (FenreVio.Entity)o;
			// Truncated to int like the other integer arguments, so 2.9 stores 2.
			int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
			obj.ObjType = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index ObjType on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_Scale(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			FenreVio.Entity obj = (FenreVio.Entity)o;
			// The double from Lua is narrowed to float before it reaches Scale.
			float arg0 = (float)LuaDLL.luaL_checknumber(L, 2);
			obj.Scale = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index Scale on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_valid(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			FenreVio.Entity obj = (FenreVio.Entity)o;
			// valid is written directly from the checked boolean.
			bool arg0 = LuaDLL.luaL_checkboolean(L, 2);
			obj.valid = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index valid on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_Position(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			FenreVio.Entity obj = (FenreVio.Entity)o;
			// The new position is read with ToVector3, the same helper PlayGfx and BindGfx use.
			UnityEngine.Vector3 arg0 = ToLua.ToVector3(L, 2);
			obj.Position = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index Position on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_Rotation(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			FenreVio.Entity obj = (FenreVio.Entity)o;
			// ToQuaternion reads slot 2 as the rotation value.
			UnityEngine.Quaternion arg0 = ToLua.ToQuaternion(L, 2);
			obj.Rotation = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index Rotation on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_angleY(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			FenreVio.Entity obj = (FenreVio.Entity)o;
			// The angle is narrowed from double to float, so a value like 0.1 is stored as
			// 0.100000001490116.
			float arg0 = (float)LuaDLL.luaL_checknumber(L, 2);
			obj.angleY = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index angleY on a nil value");
		}
	}
}
