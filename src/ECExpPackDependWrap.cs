/*
 * Binds ECExpPackDepend to Lua through ToLua. Register declares the class with object as its base,
 * along with three instance methods, a six-argument constructor and nine fields, and each callback
 * returns the number of values it pushed. Eight fields get both a getter and a setter, while
 * DependMapID gets only a getter. The state field travels as an Identity<ECExpPackDepend.State>
 * object, but CalcDependencyState hands back a bare State, so the two kinds of value differ on the
 * Lua side.
 */
using System;
using LuaInterface;
public class ECExpPackDependWrap
{
	public static void Register(LuaState L)
	{
		// Unlike DownloadTaskInfo, this class is registered with typeof(object) as its base.
		L.BeginClass(typeof(ECExpPackDepend), typeof(object));
		// Lua calls these methods with the instance as the first argument, as in
		// dep:IsInstalled().
		L.RegFunction("IsInstalled", IsInstalled);
		L.RegFunction("IsInstalledOrDownloaded", IsInstalledOrDownloaded);
		L.RegFunction("CalcDependencyState", CalcDependencyState);
		L.RegFunction("New", _CreateECExpPackDepend);
		L.RegFunction("__tostring", LuaInterface.ToLua.op_ToString);
		L.RegVar("pack_id", get_pack_id, set_pack_id);
		L.RegVar("type", get_type, set_type);
		L.RegVar("value", get_value, set_value);
		L.RegVar("prompt", get_prompt, set_prompt);
		L.RegVar("on_login", get_on_login, set_on_login);
		L.RegVar("be_quiet", get_be_quiet, set_be_quiet);
		L.RegVar("is_prompt", get_is_prompt, set_is_prompt);
		L.RegVar("state", get_state, set_state);
		L.RegVar("DependMapID", get_DependMapID, null);
		L.EndClass();
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int _CreateECExpPackDepend(IntPtr L)
	{
		try
		{
			int count = LuaDLL.lua_gettop(L);

			// Only the six-argument form is accepted, because there is no parameterless overload.
			// New() or any other count raises the constructor error.
			if (count == 6)
			{
				string arg0 = ToLua.CheckString(L, 1);
				// Argument 2 must be an ECExpPackDepend.Type value. The strings and booleans are
				// checked by position, in the order the constructor takes them.
				ECExpPackDepend.Type arg1 = (ECExpPackDepend.Type)ToLua.CheckObject(L, 2, typeof(ECExpPackDepend.Type));
				string arg2 = ToLua.CheckString(L, 3);
				bool arg3 = LuaDLL.luaL_checkboolean(L, 4);
				string arg4 = ToLua.CheckString(L, 5);
				bool arg5 = LuaDLL.luaL_checkboolean(L, 6);
				ECExpPackDepend obj = new ECExpPackDepend(arg0, arg1, arg2, arg3, arg4, arg5);
				// The instance is pushed with PushObject, unlike DownloadTaskInfo, which is pushed
				// with PushValue.
				ToLua.PushObject(L, obj);
				return 1;
			}
			else
			{
				return LuaDLL.luaL_throw(L, "invalid arguments to ctor method: ECExpPackDepend.New");
			}
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int IsInstalled(IntPtr L)
	{
		try
		{
			// CheckArgsCount(L, 1) requires the instance and nothing more, so an extra argument
			// raises an error before the method runs.
			ToLua.CheckArgsCount(L, 1);
			// CheckObject<ECExpPackDepend> validates the type of argument 1. The field getters and
			// setters below skip this check and rely on a plain cast instead.
			ECExpPackDepend obj = (ECExpPackDepend)ToLua.CheckObject<ECExpPackDepend>(L, 1);
			bool o = obj.IsInstalled();
			LuaDLL.lua_pushboolean(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int IsInstalledOrDownloaded(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			ECExpPackDepend obj = (ECExpPackDepend)ToLua.CheckObject<ECExpPackDepend>(L, 1);
			bool o = obj.IsInstalledOrDownloaded();
			LuaDLL.lua_pushboolean(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int CalcDependencyState(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			ECExpPackDepend obj = (ECExpPackDepend)ToLua.CheckObject<ECExpPackDepend>(L, 1);
			// The computed State is pushed through ToLua.Push as a bare value and is not wrapped
			// in Identity the way the state field is.
			ECExpPackDepend.State o = obj.CalcDependencyState();
			ToLua.Push(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_pack_id(IntPtr L)
	{
		object obj = null;

		try
		{
			// obj lives outside the try so the catch can pass it to toluaL_exception together with
			// the nil-index message. If it is null, reading pack_id throws NullReferenceException,
			// and the catch reports it as indexing a nil value.
			obj = ToLua.ToObject(L, 1);
			// This is a plain C# cast, so a receiver of another type throws InvalidCastException,
			// which the same catch handles.
			ECExpPackDepend o = (ECExpPackDepend)obj;
			string ret = o.pack_id;
			LuaDLL.lua_pushstring(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index pack_id on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_type(IntPtr L)
	{
		object obj = null;

		try
		{
			obj = ToLua.ToObject(L, 1);
			ECExpPackDepend o = (ECExpPackDepend)obj;
			ECExpPackDepend.Type ret = o.type;
			ToLua.Push(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index type on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_value(IntPtr L)
	{
		object obj = null;

		try
		{
			obj = ToLua.ToObject(L, 1);
			ECExpPackDepend o = (ECExpPackDepend)obj;
			string ret = o.value;
			LuaDLL.lua_pushstring(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index value on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_prompt(IntPtr L)
	{
		object obj = null;

		try
		{
			obj = ToLua.ToObject(L, 1);
			ECExpPackDepend o = (ECExpPackDepend)obj;
			string ret = o.prompt;
			LuaDLL.lua_pushstring(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index prompt on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_on_login(IntPtr L)
	{
		object obj = null;

		try
		{
			obj = ToLua.ToObject(L, 1);
			ECExpPackDepend o = (ECExpPackDepend)obj;
			bool ret = o.on_login;
			LuaDLL.lua_pushboolean(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index on_login on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_be_quiet(IntPtr L)
	{
		object obj = null;

		try
		{
			obj = ToLua.ToObject(L, 1);
			ECExpPackDepend o = (ECExpPackDepend)obj;
			bool ret = o.be_quiet;
			LuaDLL.lua_pushboolean(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index be_quiet on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_is_prompt(IntPtr L)
	{
		object obj = null;

		try
		{
			obj = ToLua.ToObject(L, 1);
			ECExpPackDepend o = (ECExpPackDepend)obj;
			bool ret = o.is_prompt;
			LuaDLL.lua_pushboolean(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index is_prompt on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_state(IntPtr L)
	{
		object obj = null;

		try
		{
			obj = ToLua.ToObject(L, 1);
			ECExpPackDepend o = (ECExpPackDepend)obj;
			Identity<ECExpPackDepend.State> ret = o.state;
			// state is pushed as an Identity<ECExpPackDepend.State> object through PushObject, so
			// Lua receives the wrapper rather than the enum value.
			ToLua.PushObject(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index state on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_DependMapID(IntPtr L)
	{
		object obj = null;

		try
		{
			obj = ToLua.ToObject(L, 1);
			ECExpPackDepend o = (ECExpPackDepend)obj;
			// DependMapID is read-only from Lua because Register passes null as its setter.
			string ret = o.DependMapID;
			LuaDLL.lua_pushstring(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index DependMapID on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_pack_id(IntPtr L)
	{
		object obj = null;

		try
		{
			// Setters receive the instance at index 1 and the assigned value at index 2, which is
			// how Lua passes them for obj.field = v. They return 0 because they push nothing.
			obj = ToLua.ToObject(L, 1);
			ECExpPackDepend o = (ECExpPackDepend)obj;
			// The new value is checked before the field is touched, so a failed check leaves
			// pack_id unchanged.
			string arg0 = ToLua.CheckString(L, 2);
			o.pack_id = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index pack_id on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_type(IntPtr L)
	{
		object obj = null;

		try
		{
			obj = ToLua.ToObject(L, 1);
			ECExpPackDepend o = (ECExpPackDepend)obj;
			// The new type must be an ECExpPackDepend.Type value. Because the check runs before
			// the assignment, a bad value leaves type unchanged.
			ECExpPackDepend.Type arg0 = (ECExpPackDepend.Type)ToLua.CheckObject(L, 2, typeof(ECExpPackDepend.Type));
			o.type = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index type on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_value(IntPtr L)
	{
		object obj = null;

		try
		{
			obj = ToLua.ToObject(L, 1);
			ECExpPackDepend o = (ECExpPackDepend)obj;
			string arg0 = ToLua.CheckString(L, 2);
			o.value = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index value on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_prompt(IntPtr L)
	{
		object obj = null;

		try
		{
			obj = ToLua.ToObject(L, 1);
			ECExpPackDepend o = (ECExpPackDepend)obj;
			string arg0 = ToLua.CheckString(L, 2);
			o.prompt = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index prompt on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_on_login(IntPtr L)
	{
		object obj = null;

		try
		{
			obj = ToLua.ToObject(L, 1);
			ECExpPackDepend o = (ECExpPackDepend)obj;
			// Boolean setters read index 2 with luaL_checkboolean before assigning, which keeps
			// the old value if the check fails.
			bool arg0 = LuaDLL.luaL_checkboolean(L, 2);
			o.on_login = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index on_login on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_be_quiet(IntPtr L)
	{
		object obj = null;

		try
		{
			obj = ToLua.ToObject(L, 1);
			ECExpPackDepend o = (ECExpPackDepend)obj;
			bool arg0 = LuaDLL.luaL_checkboolean(L, 2);
			o.be_quiet = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index be_quiet on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_is_prompt(IntPtr L)
	{
		object obj = null;

		try
		{
			obj = ToLua.ToObject(L, 1);
			ECExpPackDepend o = (ECExpPackDepend)obj;
			bool arg0 = LuaDLL.luaL_checkboolean(L, 2);
			o.is_prompt = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index is_prompt on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_state(IntPtr L)
	{
		object obj = null;

		try
		{
			obj = ToLua.ToObject(L, 1);
			ECExpPackDepend o = (ECExpPackDepend)obj;
			// This setter requires an Identity<ECExpPackDepend.State>, the same kind of value that
			// get_state returns. The bare State from CalcDependencyState is not of this type.
			Identity<ECExpPackDepend.State> arg0 = (Identity<ECExpPackDepend.State>)ToLua.CheckObject<Identity<ECExpPackDepend.State>>(L, 2);
			o.state = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index state on a nil value");
		}
	}

}
