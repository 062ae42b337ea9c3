/*
 * Exposes the cutscene manager type to Lua through tolua. Register builds the Lua class once,
 * attaching each static callback by name plus a getter for IsPlaying, and must run on a LuaState
 * before Lua code can reach these members. Each instance callback reads the managed object from
 * stack index 1, reads the remaining arguments after it, and calls the matching C# member.
 * Exceptions are caught and turned into Lua errors by toluaL_exception instead of crossing the
 * native boundary.
 */
using System;
using LuaInterface;
using UnityEngine;
using Object = UnityEngine.Object;
using UnityEngine.UI;


/// <summary>
/// Binds FenreVio.C3DCutsceneManager into Lua; every callback returns the count of values it
/// pushed back onto the Lua stack.
/// </summary>
public class FenreVio_C3DCutsceneManagerWrap
{
	/// <summary>
	/// Passing the Singleton base type makes this Lua class inherit members registered for that
	/// base; registering IsPlaying with a null setter leaves it read-only from Lua.
	/// </summary>
	public static void Register(LuaState L)
	{
		L.BeginClass(typeof(FenreVio.C3DCutsceneManager), typeof(Singleton<FenreVio.C3DCutsceneManager>), null);
		L.RegFunction("Play", Play);
		L.RegFunction("SetCutsceneCameraTarget", SetCutsceneCameraTarget);
		L.RegFunction("Stop", Stop);
		L.RegFunction("CameraSmootMove", CameraSmootMove);
		L.RegFunction("CameraSmootRotate", CameraSmootRotate);
		L.RegFunction("CameraMove", CameraMove);
		L.RegFunction("CameraRotate", CameraRotate);
		L.RegFunction("CameraFov", CameraFov);
		L.RegFunction("New", _CreateFenreVio_C3DCutsceneManager);
		L.RegFunction("__tostring", ToLua.op_ToString);
		L.RegVar("IsPlaying", get_IsPlaying, null);
		L.EndClass();
	}

	/// <summary>
	/// Lua New only accepts zero arguments; any other count raises a Lua error instead of
	/// constructing, and success pushes one object.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int _CreateFenreVio_C3DCutsceneManager(IntPtr L)
	{
		try 
		{
			int count = LuaDLL.lua_gettop(L);

			if (count == 0)
			{
				FenreVio.C3DCutsceneManager obj = new FenreVio.C3DCutsceneManager();
				ToLua.PushObject(L, obj);
				return 1;
			}
			else
			{
				return LuaDLL.luaL_throw(L, "invalid arguments to ctor method: FenreVio.C3DCutsceneManager.New");
			}
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int Play(IntPtr L)
	{
		try
		{
			// Only the instance itself is allowed, so Lua must call this as obj:Play(); a dot call
			// with no arguments fails the count check.
			ToLua.CheckArgsCount(L, 1);
			FenreVio.C3DCutsceneManager obj = (FenreVio.C3DCutsceneManager)ToLua.CheckObject<FenreVio.C3DCutsceneManager>(L, 1);
			obj.Play();
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SetCutsceneCameraTarget(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			FenreVio.C3DCutsceneManager obj = (FenreVio.C3DCutsceneManager)ToLua.CheckObject<FenreVio.C3DCutsceneManager>(L, 1);
			obj.SetCutsceneCameraTarget();
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int Stop(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			FenreVio.C3DCutsceneManager obj = (FenreVio.C3DCutsceneManager)ToLua.CheckObject<FenreVio.C3DCutsceneManager>(L, 1);
			obj.Stop();
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int CameraSmootMove(IntPtr L)
	{
		try
		{
			// Overloads are chosen by stack size alone: 3 values mean self, a Vector3 and a float,
			// and 4 values mean self, two Vector3 values and a float. For example,
			// obj:CameraSmootMove(v, 2) leaves 3 values and takes the two-argument overload.
			int count = LuaDLL.lua_gettop(L);

			if (count == 3)
			{
				FenreVio.C3DCutsceneManager obj = (FenreVio.C3DCutsceneManager)ToLua.CheckObject<FenreVio.C3DCutsceneManager>(L, 1);
				Vector3 arg0 = ToLua.ToVector3(L, 2);
				float arg1 = (float)LuaDLL.luaL_checknumber(L, 3);
				obj.CameraSmootMove(arg0, arg1);
				return 0;
			}
			else if (count == 4)
			{
				FenreVio.C3DCutsceneManager obj = (FenreVio.C3DCutsceneManager)ToLua.CheckObject<FenreVio.C3DCutsceneManager>(L, 1);
				Vector3 arg0 = ToLua.ToVector3(L, 2);
				Vector3 arg1 = ToLua.ToVector3(L, 3);
				float arg2 = (float)LuaDLL.luaL_checknumber(L, 4);
				obj.CameraSmootMove(arg0, arg1, arg2);
				return 0;
			}
			else
			{
				// Any other count, such as 2 when the float is left out, raises a Lua error naming
				// the method.
				return LuaDLL.luaL_throw(L, "invalid arguments to method: FenreVio.C3DCutsceneManager.CameraSmootMove");
			}
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int CameraSmootRotate(IntPtr L)
	{
		try
		{
			// Uses the same count-based choice as CameraSmootMove: 3 values select the
			// Vector3-plus-float overload and 4 values select the two-Vector3 overload.
			int count = LuaDLL.lua_gettop(L);

			if (count == 3)
			{
				FenreVio.C3DCutsceneManager obj = (FenreVio.C3DCutsceneManager)ToLua.CheckObject<FenreVio.C3DCutsceneManager>(L, 1);
				Vector3 arg0 = ToLua.ToVector3(L, 2);
				float arg1 = (float)LuaDLL.luaL_checknumber(L, 3);
				obj.CameraSmootRotate(arg0, arg1);
				return 0;
			}
			else if (count == 4)
			{
				FenreVio.C3DCutsceneManager obj = (FenreVio.C3DCutsceneManager)ToLua.CheckObject<FenreVio.C3DCutsceneManager>(L, 1);
				Vector3 arg0 = ToLua.ToVector3(L, 2);
				Vector3 arg1 = ToLua.ToVector3(L, 3);
				float arg2 = (float)LuaDLL.luaL_checknumber(L, 4);
				obj.CameraSmootRotate(arg0, arg1, arg2);
				return 0;
			}
			else
			{
				return LuaDLL.luaL_throw(L, "invalid arguments to method: FenreVio.C3DCutsceneManager.CameraSmootRotate");
			}
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int CameraMove(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			FenreVio.C3DCutsceneManager obj = (FenreVio.C3DCutsceneManager)ToLua.CheckObject<FenreVio.C3DCutsceneManager>(L, 1);
			Vector3 arg0 = ToLua.ToVector3(L, 2);
			obj.CameraMove(arg0);
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int CameraRotate(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			FenreVio.C3DCutsceneManager obj = (FenreVio.C3DCutsceneManager)ToLua.CheckObject<FenreVio.C3DCutsceneManager>(L, 1);
			Vector3 arg0 = ToLua.ToVector3(L, 2);
			obj.CameraRotate(arg0);
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int CameraFov(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			FenreVio.C3DCutsceneManager obj = (FenreVio.C3DCutsceneManager)ToLua.CheckObject<FenreVio.C3DCutsceneManager>(L, 1);
			// The Lua number is narrowed to float here, and luaL_checknumber raises a Lua error if
			// index 2 is not a number.
			float arg0 = (float)LuaDLL.luaL_checknumber(L, 2);
			obj.CameraFov(arg0);
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_IsPlaying(IntPtr L)
	{
		// o is declared outside the try so that the catch can pass the object found at index 1 to
		// toluaL_exception.
		object o = null;

		try
		{
			// Unlike the methods, the getter reads index 1 with ToObject rather than CheckObject.
			// If self is nil, o stays null, the property read throws, and the catch reports the
			// nil-index message.
			o = ToLua.ToObject(L, 1);
			FenreVio.C3DCutsceneManager obj = (FenreVio.C3DCutsceneManager)o;
			bool ret = obj.IsPlaying;
			LuaDLL.lua_pushboolean(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index IsPlaying on a nil value");
		}
	}
}
