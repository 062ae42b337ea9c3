/// <summary>
/// Binds FenreVio.C3DUIModel for tolua#. Every callback returns how many values it pushed onto
/// the Lua stack, and every .NET exception is turned into a Lua error instead of crossing the
/// native boundary.
/// </summary>
public class FenreVio_C3DUIModelWrap
{
	/// <summary>
	/// Builds the Lua class table for C3DUIModel and names Entity as its base type, so members that
	/// are not registered here can be resolved through the Entity binding. Every RegFunction and
	/// RegVar call must sit between BeginClass and EndClass, because they add entries to the class
	/// table that BeginClass opened.
	/// </summary>
	public static void Register(LuaInterface.LuaState L)
	{
		L.BeginClass(typeof(FenreVio.C3DUIModel), typeof(FenreVio.Entity), null);
		L.RegFunction("key", key);
		L.RegFunction("PutOnEquip", PutOnEquip);
		L.RegFunction("PutOffEquip", PutOffEquip);
		L.RegFunction("Bind", Bind);
		L.RegFunction("Unbind", Unbind);
		L.RegFunction("OnUpdate", OnUpdate);
		L.RegFunction("OnLateUpdate", OnLateUpdate);
		L.RegFunction("ToState", ToState);
		L.RegFunction("PlayAnimation", PlayAnimation);
		L.RegFunction("ResetAnimGroup", ResetAnimGroup);
		L.RegFunction("SetAnimGroup", SetAnimGroup);
		L.RegFunction("ResumeAnimation", ResumeAnimation);
		L.RegFunction("RideOn", RideOn);
		L.RegFunction("RideOff", RideOff);
		// Exposes the constructor to Lua as New. Lua code creates a model with New() instead of
		// calling the .NET constructor directly.
		L.RegFunction("New", _CreateFenreVio_C3DUIModel);
		// Installs the shared tolua __tostring handler, so tostring(model) in Lua produces a
		// readable value.
		L.RegFunction("__tostring", LuaInterface.ToLua.op_ToString);
		// RegVar takes a getter and a setter. Passing null as the setter makes a field read-only
		// from Lua. Here only m_rideMountPt, Scale and StandState can be assigned; animPlayer,
		// defaultAnimGrp and Ride can only be read.
		L.RegVar("m_rideMountPt", get_m_rideMountPt, set_m_rideMountPt);
		L.RegVar("animPlayer", get_animPlayer, null);
		L.RegVar("defaultAnimGrp", get_defaultAnimGrp, null);
		L.RegVar("Scale", get_Scale, set_Scale);
		L.RegVar("Ride", get_Ride, null);
		L.RegVar("StandState", get_StandState, set_StandState);
		// Closes the class opened by BeginClass. Members registered after this call would not
		// belong to C3DUIModel.
		L.EndClass();
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int _CreateFenreVio_C3DUIModel(System.IntPtr L)
	{
		try
		{
			// The constructor takes no arguments. Any nonzero stack size is rejected below, so a
			// call such as New(1) gets the ctor error and no object is created.
			int lua_gettop = LuaInterface.LuaDLL.lua_gettop(L);
			if (lua_gettop == 0)
			{
				FenreVio.C3DUIModel obj = new FenreVio.C3DUIModel();
				LuaInterface.ToLua.PushObject(L, obj);
				return 1;
			}
			return LuaInterface.LuaDLL.luaL_throw(L, "invalid arguments to ctor method: FenreVio.C3DUIModel.New");
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int key(System.IntPtr L)
	{
		try
		{
			// A colon call such as model:key() places the model at stack index 1. The count of 1
			// is therefore self alone.
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			FenreVio.C3DUIModel obj = (FenreVio.C3DUIModel)LuaInterface.ToLua.CheckObject<FenreVio.C3DUIModel>(L, 1);
			int val = obj.key();
			LuaInterface.LuaDLL.lua_pushinteger(L, val);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int PutOnEquip(System.IntPtr L)
	{
		try
		{
			// The count of 5 includes self at index 1, followed by four arguments: number, string,
			// string, number.
			LuaInterface.ToLua.CheckArgsCount(L, 5);
			FenreVio.C3DUIModel obj = (FenreVio.C3DUIModel)LuaInterface.ToLua.CheckObject<FenreVio.C3DUIModel>(L, 1);
			// luaL_checknumber returns a double, and the cast to int drops the fraction toward
			// zero, so 3.7 arrives as 3. A non-number at this slot raises a Lua argument error
			// before the model is touched.
			int arg = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			string arg2 = LuaInterface.ToLua.CheckString(L, 3);
			string arg3 = LuaInterface.ToLua.CheckString(L, 4);
			int arg4 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 5);
			obj.PutOnEquip(arg, arg2, arg3, arg4);
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int PutOffEquip(System.IntPtr L)
	{
		try
		{
			// Self plus one numeric argument. This is the same truncating int conversion that
			// PutOnEquip uses.
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			FenreVio.C3DUIModel obj = (FenreVio.C3DUIModel)LuaInterface.ToLua.CheckObject<FenreVio.C3DUIModel>(L, 1);
			int arg = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			obj.PutOffEquip(arg);
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int Bind(System.IntPtr L)
	{
		try
		{
			// The Bind overload is chosen only by the total stack size, self included. A size of 5
			// selects two strings, an int and a float; 6 selects three strings, an int and a
			// float; 9 selects four strings, two vectors, an int and a float. Sizes 7 and 8, or
			// any other count, fall through to the error at the end.
			int lua_gettop = LuaInterface.LuaDLL.lua_gettop(L);
			if (lua_gettop == 5)
			{
				FenreVio.C3DUIModel obj = (FenreVio.C3DUIModel)LuaInterface.ToLua.CheckObject<FenreVio.C3DUIModel>(L, 1);
				string arg = LuaInterface.ToLua.CheckString(L, 2);
				string arg2 = LuaInterface.ToLua.CheckString(L, 3);
				int arg3 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 4);
				// The double from Lua is narrowed to float, so very precise values lose digits.
				float arg4 = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 5);
				obj.Bind(arg, arg2, arg3, arg4);
				return 0;
			}
			if (lua_gettop == 6)
			{
				FenreVio.C3DUIModel obj2 = (FenreVio.C3DUIModel)LuaInterface.ToLua.CheckObject<FenreVio.C3DUIModel>(L, 1);
				string arg5 = LuaInterface.ToLua.CheckString(L, 2);
				string arg6 = LuaInterface.ToLua.CheckString(L, 3);
				string arg7 = LuaInterface.ToLua.CheckString(L, 4);
				int arg8 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 5);
				float arg9 = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 6);
				obj2.Bind(arg5, arg6, arg7, arg8, arg9);
				return 0;
			}
			if (lua_gettop == 9)
			{
				FenreVio.C3DUIModel obj3 = (FenreVio.C3DUIModel)LuaInterface.ToLua.CheckObject<FenreVio.C3DUIModel>(L, 1);
				string arg10 = LuaInterface.ToLua.CheckString(L, 2);
				string arg11 = LuaInterface.ToLua.CheckString(L, 3);
				string arg12 = LuaInterface.ToLua.CheckString(L, 4);
				string arg13 = LuaInterface.ToLua.CheckString(L, 5);
				// The two vectors are read with ToVector3 rather than a Check call, so this method
				// makes no explicit type check on slots 6 and 7 before the conversion.
				UnityEngine.Vector3 @vector = LuaInterface.ToLua.ToVector3(L, 6);
				UnityEngine.Vector3 vector2 = LuaInterface.ToLua.ToVector3(L, 7);
				int arg14 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 8);
				float arg15 = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 9);
				obj3.Bind(arg10, arg11, arg12, arg13, @vector, vector2, arg14, arg15);
				return 0;
			}
			// Reached only when the stack size is none of 5, 6 or 9.
			return LuaInterface.LuaDLL.luaL_throw(L, "invalid arguments to method: FenreVio.C3DUIModel.Bind");
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int Unbind(System.IntPtr L)
	{
		try
		{
			int lua_gettop = LuaInterface.LuaDLL.lua_gettop(L);
			// Both overloads take two stack slots, so the choice rests on the type at index 2. The
			// int test runs first, which means a Lua number always goes to Unbind(int). Only a
			// value that fails that test and passes the string test goes to Unbind(string).
			if (lua_gettop == 2 && LuaInterface.TypeChecker.CheckTypes<int>(L, 2))
			{
				FenreVio.C3DUIModel obj = (FenreVio.C3DUIModel)LuaInterface.ToLua.CheckObject<FenreVio.C3DUIModel>(L, 1);
				// lua_tonumber is used without a check because CheckTypes has already confirmed
				// the slot type.
				int arg = (int)LuaInterface.LuaDLL.lua_tonumber(L, 2);
				obj.Unbind(arg);
				return 0;
			}
			if (lua_gettop == 2 && LuaInterface.TypeChecker.CheckTypes<string>(L, 2))
			{
				FenreVio.C3DUIModel obj2 = (FenreVio.C3DUIModel)LuaInterface.ToLua.CheckObject<FenreVio.C3DUIModel>(L, 1);
				// ToString rather than CheckString for the same reason: the string type was
				// verified just above.
				string arg2 = LuaInterface.ToLua.ToString(L, 2);
				obj2.Unbind(arg2);
				return 0;
			}
			// Reached when the count is not 2, or when the argument is neither an int nor a
			// string.
			return LuaInterface.LuaDLL.luaL_throw(L, "invalid arguments to method: FenreVio.C3DUIModel.Unbind");
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int OnUpdate(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			FenreVio.C3DUIModel obj = (FenreVio.C3DUIModel)LuaInterface.ToLua.CheckObject<FenreVio.C3DUIModel>(L, 1);
			// The frame delta arrives as a Lua number and is narrowed to float before it is
			// forwarded. OnLateUpdate below follows the same pattern.
			float dt = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			obj.OnUpdate(dt);
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int OnLateUpdate(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			FenreVio.C3DUIModel obj = (FenreVio.C3DUIModel)LuaInterface.ToLua.CheckObject<FenreVio.C3DUIModel>(L, 1);
			float dt = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			obj.OnLateUpdate(dt);
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int ToState(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			FenreVio.C3DUIModel obj = (FenreVio.C3DUIModel)LuaInterface.ToLua.CheckObject<FenreVio.C3DUIModel>(L, 1);
			CharStates state;
			// The Lua value is checked against the CharStates type and unboxed by the cast. A
			// value of another type raises an error instead of reaching ToState.
			state = (CharStates)LuaInterface.ToLua.CheckObject(L, 2, typeof(CharStates));
			obj.ToState(state);
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int PlayAnimation(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 3);
			FenreVio.C3DUIModel obj = (FenreVio.C3DUIModel)LuaInterface.ToLua.CheckObject<FenreVio.C3DUIModel>(L, 1);
			string arg = LuaInterface.ToLua.CheckString(L, 2);
			// Self, the animation name and a speed factor. The factor is narrowed from double to
			// float.
			float speedFactor = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 3);
			obj.PlayAnimation(arg, speedFactor);
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int ResetAnimGroup(System.IntPtr L)
	{
		try
		{
			// Takes no arguments besides self.
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			FenreVio.C3DUIModel obj = (FenreVio.C3DUIModel)LuaInterface.ToLua.CheckObject<FenreVio.C3DUIModel>(L, 1);
			obj.ResetAnimGroup();
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int SetAnimGroup(System.IntPtr L)
	{
		try
		{
			int lua_gettop = LuaInterface.LuaDLL.lua_gettop(L);
			// With only self and a group number, the call supplies true for the second parameter.
			// Passing an explicit boolean as a third argument is the only way to send false.
			if (lua_gettop == 2)
			{
				FenreVio.C3DUIModel obj = (FenreVio.C3DUIModel)LuaInterface.ToLua.CheckObject<FenreVio.C3DUIModel>(L, 1);
				int arg = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
				obj.SetAnimGroup(arg, true);
				return 0;
			}
			if (lua_gettop == 3)
			{
				FenreVio.C3DUIModel obj2 = (FenreVio.C3DUIModel)LuaInterface.ToLua.CheckObject<FenreVio.C3DUIModel>(L, 1);
				int arg2 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
				// luaL_checkboolean requires a boolean at this slot, so nil is not silently
				// treated as false here.
				bool useFirstAnim = LuaInterface.LuaDLL.luaL_checkboolean(L, 3);
				obj2.SetAnimGroup(arg2, useFirstAnim);
				return 0;
			}
			// Reached when the stack holds neither 2 nor 3 values.
			return LuaInterface.LuaDLL.luaL_throw(L, "invalid arguments to method: FenreVio.C3DUIModel.SetAnimGroup");
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int ResumeAnimation(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			FenreVio.C3DUIModel obj = (FenreVio.C3DUIModel)LuaInterface.ToLua.CheckObject<FenreVio.C3DUIModel>(L, 1);
			obj.ResumeAnimation();
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int RideOn(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 4);
			FenreVio.C3DUIModel obj = (FenreVio.C3DUIModel)LuaInterface.ToLua.CheckObject<FenreVio.C3DUIModel>(L, 1);
			// The vehicle must be a UIC3DVehicle object. Any other value at index 2 fails the
			// check before RideOn runs.
			FenreVio.UIC3DVehicle vehicle = (FenreVio.UIC3DVehicle)LuaInterface.ToLua.CheckObject<FenreVio.UIC3DVehicle>(L, 2);
			string mountPoint = LuaInterface.ToLua.CheckString(L, 3);
			bool autoRide = LuaInterface.LuaDLL.luaL_checkboolean(L, 4);
			bool o = obj.RideOn(vehicle, mountPoint, autoRide);
			// The bool result of RideOn is pushed as a Lua boolean, so the Lua caller can test
			// whether mounting succeeded.
			LuaInterface.LuaDLL.lua_pushboolean(L, o);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int RideOff(System.IntPtr L)
	{
		try
		{
			// Takes only self and returns nothing to Lua.
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			FenreVio.C3DUIModel obj = (FenreVio.C3DUIModel)LuaInterface.ToLua.CheckObject<FenreVio.C3DUIModel>(L, 1);
			obj.RideOff();
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int get_m_rideMountPt(System.IntPtr L)
	{
		// obj is declared outside the try block so the catch can pass it to toluaL_exception
		// together with the nil-index message. Every property getter and setter below uses this
		// same layout.
		object obj = null;
		try
		{
			// ToObject does no type check. If self is nil, the cast succeeds with null and the
			// field access throws. If self is some other type, the cast throws. Either exception
			// ends up in the catch.
			obj = LuaInterface.ToLua.ToObject(L, 1);
			FenreVio.C3DUIModel c3DUIModel = (FenreVio.C3DUIModel)obj;
			// The field value is pushed as a Lua string.
			string str = c3DUIModel.m_rideMountPt;
			LuaInterface.LuaDLL.lua_pushstring(L, str);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, obj, "attempt to index m_rideMountPt on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int get_animPlayer(System.IntPtr L)
	{
		object obj = null;
		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			FenreVio.C3DUIModel c3DUIModel = (FenreVio.C3DUIModel)obj;
			FenreVio.AnimStateMachine o = c3DUIModel.animPlayer;
			// The AnimStateMachine is pushed as a userdata reference. Lua code then calls into it
			// through its own binding.
			LuaInterface.ToLua.PushObject(L, o);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, obj, "attempt to index animPlayer on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int get_defaultAnimGrp(System.IntPtr L)
	{
		object obj = null;
		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			FenreVio.C3DUIModel c3DUIModel = (FenreVio.C3DUIModel)obj;
			int val = c3DUIModel.defaultAnimGrp;
			// The int is pushed as a Lua integer.
			LuaInterface.LuaDLL.lua_pushinteger(L, val);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, obj, "attempt to index defaultAnimGrp on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int get_Scale(System.IntPtr L)
	{
		object obj = null;
		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			FenreVio.C3DUIModel c3DUIModel = (FenreVio.C3DUIModel)obj;
			float num = c3DUIModel.Scale;
			// The float is widened to double, because Lua numbers are pushed as doubles.
			LuaInterface.LuaDLL.lua_pushnumber(L, (double)num);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, obj, "attempt to index Scale on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int get_Ride(System.IntPtr L)
	{
		object obj = null;
		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			FenreVio.C3DUIModel c3DUIModel = (FenreVio.C3DUIModel)obj;
			FenreVio.UIC3DVehicle o = c3DUIModel.Ride;
			// The current vehicle is pushed as an object reference.
			LuaInterface.ToLua.PushObject(L, o);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, obj, "attempt to index Ride on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int get_StandState(System.IntPtr L)
	{
		object obj = null;
		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			FenreVio.C3DUIModel c3DUIModel = (FenreVio.C3DUIModel)obj;
			CharStandState charStandState = c3DUIModel.StandState;
			// The value is boxed as System.Enum so that the enum-specific Push overload is chosen,
			// rather than a plain integer push.
			LuaInterface.ToLua.Push(L, (System.Enum)charStandState);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, obj, "attempt to index StandState on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int set_m_rideMountPt(System.IntPtr L)
	{
		object obj = null;
		try
		{
			// For a setter, the target object is at index 1 and the new value is at index 2.
			obj = LuaInterface.ToLua.ToObject(L, 1);
			FenreVio.C3DUIModel c3DUIModel = (FenreVio.C3DUIModel)obj;
			// CheckString makes a non-string value raise an error, and the field keeps its
			// previous value.
			string m_rideMountPt = LuaInterface.ToLua.CheckString(L, 2);
			c3DUIModel.m_rideMountPt = m_rideMountPt;
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, obj, "attempt to index m_rideMountPt on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int set_Scale(System.IntPtr L)
	{
		object obj = null;
		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			FenreVio.C3DUIModel c3DUIModel = (FenreVio.C3DUIModel)obj;
			// The assigned number is narrowed to float before it is stored through the Scale
			// property.
			float scale = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			c3DUIModel.Scale = scale;
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, obj, "attempt to index Scale on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int set_StandState(System.IntPtr L)
	{
		object obj = null;
		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			FenreVio.C3DUIModel c3DUIModel = (FenreVio.C3DUIModel)obj;
			CharStandState standState;
			// The new value must be a CharStandState. A value of another type is rejected by
			// CheckObject, and the property is left unchanged.
			standState = (CharStandState)LuaInterface.ToLua.CheckObject(L, 2, typeof(CharStandState));
			c3DUIModel.StandState = standState;
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, obj, "attempt to index StandState on a nil value");
		}
	}
}
