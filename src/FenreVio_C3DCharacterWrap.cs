/*
 * Binds FenreVio.C3DCharacter into a Lua state. Register declares the class with FenreVio.Entity
 * as its base and maps each Lua-visible name (methods, New, __tostring and properties) to a static
 * callback here. Each callback receives a raw state pointer, reads its receiver from stack slot 1,
 * picks an overload by argument count or by the Lua type of one argument, forwards to the
 * character, and returns how many values it pushed. Property accessors fetch the receiver with
 * ToLua.ToObject and any new value from slot 2. Every callback catches exceptions and hands them
 * to LuaDLL.toluaL_exception.
 */
using System;
using LuaInterface;
using FenreVio;

/// <summary>
/// This class exposes FenreVio.C3DCharacter to Lua through tolua. Each private static method
/// reads its arguments from the Lua stack, calls the character, and pushes any results.
/// </summary>
public class FenreVio_C3DCharacterWrap
{
	/// <summary>
	/// Holds no state; Register and every callback are static, so nothing in this file needs an
	/// instance.
	/// </summary>
	public FenreVio_C3DCharacterWrap()
	{
	}

	/// <summary>
	/// Must run against a LuaState before Lua code can use any of these names on a C3DCharacter;
	/// every RegFunction and RegVar call has to sit between BeginClass and EndClass so they are
	/// attached to this class.
	/// </summary>
	public static void Register(LuaState L)
	{
		// Passing FenreVio.Entity as the base type lets Lua reach members registered for Entity
		// through C3DCharacter objects, in addition to the names added below.
		L.BeginClass(typeof(FenreVio.C3DCharacter), typeof(FenreVio.Entity), null);
		// Each Lua name maps to one callback; overloaded C# methods share a single Lua name, and
		// the callback chooses the overload at call time.
		L.RegFunction("key", new LuaCSFunction(FenreVio_C3DCharacterWrap.key));
		L.RegFunction("SetBaseSpeed", new LuaCSFunction(FenreVio_C3DCharacterWrap.SetBaseSpeed));
		L.RegFunction("ToRunning", new LuaCSFunction(FenreVio_C3DCharacterWrap.ToRunning));
		L.RegFunction("SetProwlParam", new LuaCSFunction(FenreVio_C3DCharacterWrap.SetProwlParam));
		L.RegFunction("ToWalk", new LuaCSFunction(FenreVio_C3DCharacterWrap.ToWalk));
		L.RegFunction("ToState", new LuaCSFunction(FenreVio_C3DCharacterWrap.ToState));
		L.RegFunction("PlayAnimSetIgnoreCache", new LuaCSFunction(FenreVio_C3DCharacterWrap.PlayAnimSetIgnoreCache));
		L.RegFunction("PlayAnimSet", new LuaCSFunction(FenreVio_C3DCharacterWrap.PlayAnimSet));
		L.RegFunction("SetSyncLoadEquip", new LuaCSFunction(FenreVio_C3DCharacterWrap.SetSyncLoadEquip));
		L.RegFunction("OnUpdate", new LuaCSFunction(FenreVio_C3DCharacterWrap.OnUpdate));
		L.RegFunction("OnLateUpdate", new LuaCSFunction(FenreVio_C3DCharacterWrap.OnLateUpdate));
		L.RegFunction("PlayAnimation", new LuaCSFunction(FenreVio_C3DCharacterWrap.PlayAnimation));
		L.RegFunction("StopAnimation", new LuaCSFunction(FenreVio_C3DCharacterWrap.StopAnimation));
		L.RegFunction("TurnTo", new LuaCSFunction(FenreVio_C3DCharacterWrap.TurnTo));
		L.RegFunction("LookAt", new LuaCSFunction(FenreVio_C3DCharacterWrap.LookAt));
		L.RegFunction("MoveTo", new LuaCSFunction(FenreVio_C3DCharacterWrap.MoveTo));
		L.RegFunction("Move", new LuaCSFunction(FenreVio_C3DCharacterWrap.Move));
		L.RegFunction("StopMoving", new LuaCSFunction(FenreVio_C3DCharacterWrap.StopMoving));
		L.RegFunction("StopMoveTo", new LuaCSFunction(FenreVio_C3DCharacterWrap.StopMoveTo));
		L.RegFunction("PutOnEquip", new LuaCSFunction(FenreVio_C3DCharacterWrap.PutOnEquip));
		L.RegFunction("PutOffEquip", new LuaCSFunction(FenreVio_C3DCharacterWrap.PutOffEquip));
		L.RegFunction("Bind", new LuaCSFunction(FenreVio_C3DCharacterWrap.Bind));
		L.RegFunction("Unbind", new LuaCSFunction(FenreVio_C3DCharacterWrap.Unbind));
		L.RegFunction("ResetAnimGroup", new LuaCSFunction(FenreVio_C3DCharacterWrap.ResetAnimGroup));
		L.RegFunction("SetAnimGroup", new LuaCSFunction(FenreVio_C3DCharacterWrap.SetAnimGroup));
		L.RegFunction("GetAnimGroup", new LuaCSFunction(FenreVio_C3DCharacterWrap.GetAnimGroup));
		L.RegFunction("EnableAnimEvent", new LuaCSFunction(FenreVio_C3DCharacterWrap.EnableAnimEvent));
		L.RegFunction("RideOn", new LuaCSFunction(FenreVio_C3DCharacterWrap.RideOn));
		L.RegFunction("RideOff", new LuaCSFunction(FenreVio_C3DCharacterWrap.RideOff));
		L.RegFunction("AnimDebugOutPut", new LuaCSFunction(FenreVio_C3DCharacterWrap.AnimDebugOutPut));
		L.RegFunction("ResumeAnimation", new LuaCSFunction(FenreVio_C3DCharacterWrap.ResumeAnimation));
		// Lua constructs a character with C3DCharacter.New(), which accepts zero arguments only;
		// see _CreateFenreVio_C3DCharacter.
		L.RegFunction("New", new LuaCSFunction(FenreVio_C3DCharacterWrap._CreateFenreVio_C3DCharacter));
		// Lets tostring and print in Lua render the object through ToLua.op_ToString.
		L.RegFunction("__tostring", new LuaCSFunction(ToLua.op_ToString));
		// RegVar pairs a getter and a setter: reading m_animClusterID from Lua runs
		// get_m_animClusterID, and assigning it runs set_m_animClusterID.
		L.RegVar("m_animClusterID", new LuaCSFunction(FenreVio_C3DCharacterWrap.get_m_animClusterID), new LuaCSFunction(FenreVio_C3DCharacterWrap.set_m_animClusterID));
		L.RegVar("m_rideMountPt", new LuaCSFunction(FenreVio_C3DCharacterWrap.get_m_rideMountPt), new LuaCSFunction(FenreVio_C3DCharacterWrap.set_m_rideMountPt));
		L.RegVar("isSkill", new LuaCSFunction(FenreVio_C3DCharacterWrap.get_isSkill), new LuaCSFunction(FenreVio_C3DCharacterWrap.set_isSkill));
		L.RegVar("isBeControl", new LuaCSFunction(FenreVio_C3DCharacterWrap.get_isBeControl), new LuaCSFunction(FenreVio_C3DCharacterWrap.set_isBeControl));
		L.RegVar("angleSpeed", new LuaCSFunction(FenreVio_C3DCharacterWrap.get_angleSpeed), new LuaCSFunction(FenreVio_C3DCharacterWrap.set_angleSpeed));
		L.RegVar("initedAnimSet", new LuaCSFunction(FenreVio_C3DCharacterWrap.get_initedAnimSet), new LuaCSFunction(FenreVio_C3DCharacterWrap.set_initedAnimSet));
		// A null setter makes Ride, isDriver, isMoving, currentAnimGrp and defaultAnimGrp readable
		// but not assignable from Lua through this binding.
		L.RegVar("Ride", new LuaCSFunction(FenreVio_C3DCharacterWrap.get_Ride), null);
		L.RegVar("isDriver", new LuaCSFunction(FenreVio_C3DCharacterWrap.get_isDriver), null);
		L.RegVar("isMoving", new LuaCSFunction(FenreVio_C3DCharacterWrap.get_isMoving), null);
		L.RegVar("currentAnimGrp", new LuaCSFunction(FenreVio_C3DCharacterWrap.get_currentAnimGrp), null);
		L.RegVar("defaultAnimGrp", new LuaCSFunction(FenreVio_C3DCharacterWrap.get_defaultAnimGrp), null);
		L.RegVar("Position", new LuaCSFunction(FenreVio_C3DCharacterWrap.get_Position), new LuaCSFunction(FenreVio_C3DCharacterWrap.set_Position));
		L.RegVar("Rotation", new LuaCSFunction(FenreVio_C3DCharacterWrap.get_Rotation), new LuaCSFunction(FenreVio_C3DCharacterWrap.set_Rotation));
		// A null getter makes AngleCache4LeanOn and CachedAngle write-only from Lua: scripts can
		// assign them, but this binding gives no way to read them back.
		L.RegVar("AngleCache4LeanOn", null, new LuaCSFunction(FenreVio_C3DCharacterWrap.set_AngleCache4LeanOn));
		L.RegVar("CachedAngle", null, new LuaCSFunction(FenreVio_C3DCharacterWrap.set_CachedAngle));
		L.RegVar("StandState", new LuaCSFunction(FenreVio_C3DCharacterWrap.get_StandState), new LuaCSFunction(FenreVio_C3DCharacterWrap.set_StandState));
		L.RegVar("isFighting", new LuaCSFunction(FenreVio_C3DCharacterWrap.get_isFighting), new LuaCSFunction(FenreVio_C3DCharacterWrap.set_isFighting));
		L.RegVar("isLeanOn", new LuaCSFunction(FenreVio_C3DCharacterWrap.get_isLeanOn), new LuaCSFunction(FenreVio_C3DCharacterWrap.set_isLeanOn));
		// Closes the registration opened by BeginClass.
		L.EndClass();
	}

	/// <summary>
	/// MonoPInvokeCallback marks the method as callable from native code, which ahead-of-time
	/// builds such as IL2CPP require before a static method can be handed to Lua as a C function.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int _CreateFenreVio_C3DCharacter(IntPtr L)
	{
		// result is the count of values left on the Lua stack for the caller, following the usual
		// return contract of a Lua C function; here that is 1, for the new object.
		int result;
		try
		{
			// lua_gettop gives the argument count. A call with any argument, for example New(5),
			// takes the throw branch instead of ignoring the extra value.
			int num = LuaDLL.lua_gettop(L);
			if (num == 0)
			{
				FenreVio.C3DCharacter obj = new FenreVio.C3DCharacter();
				// PushObject wraps the new managed instance as Lua userdata, so later calls can
				// pass it back as argument 1.
				ToLua.PushObject(L, obj);
				result = 1;
			}
			else
			{
				// Raises a Lua error naming the constructor, so a wrong argument count fails
				// visibly instead of producing an object.
				result = LuaDLL.luaL_throw(L, "invalid arguments to ctor method: FenreVio.C3DCharacter.New");
			}
		}
		catch (Exception e)
		{
			// Any exception thrown while creating or pushing the object becomes a Lua error
			// instead of escaping across the native boundary.
			result = LuaDLL.toluaL_exception(L, e);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int key(IntPtr L)
	{
		int result;
		try
		{
			// CheckArgsCount raises a Lua error unless exactly one value, the receiver, is on the
			// stack, so an extra argument fails the call instead of being dropped.
			ToLua.CheckArgsCount(L, 1);
			// CheckObject raises a Lua error unless slot 1 holds a C3DCharacter, so nil or a plain
			// table in the receiver position is rejected before any call is made.
			FenreVio.C3DCharacter c3DCharacter = (FenreVio.C3DCharacter)ToLua.CheckObject<FenreVio.C3DCharacter>(L, 1);
			int value = c3DCharacter.key();
			// lua_pushinteger returns the int as a Lua integer, and result = 1 tells Lua that one
			// value was returned.
			LuaDLL.lua_pushinteger(L, value);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int SetBaseSpeed(IntPtr L)
	{
		int result;
		try
		{
			// Expects the receiver plus two numbers. luaL_checknumber raises a Lua error for
			// non-numeric values, and each double is narrowed to float.
			ToLua.CheckArgsCount(L, 3);
			FenreVio.C3DCharacter c3DCharacter = (FenreVio.C3DCharacter)ToLua.CheckObject<FenreVio.C3DCharacter>(L, 1);
			float num = (float)LuaDLL.luaL_checknumber(L, 2);
			float num2 = (float)LuaDLL.luaL_checknumber(L, 3);
			// Argument order is preserved: slot 2 becomes the first parameter and slot 3 the
			// second.
			c3DCharacter.SetBaseSpeed(num, num2);
			// Returns 0 because nothing was pushed, so Lua sees the call as returning no values.
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int ToRunning(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 2);
			FenreVio.C3DCharacter c3DCharacter = (FenreVio.C3DCharacter)ToLua.CheckObject<FenreVio.C3DCharacter>(L, 1);
			// The Lua double is narrowed to float, so precision beyond float is lost; for example,
			// 0.1 arrives as the nearest float, about 0.100000001.
			float num = (float)LuaDLL.luaL_checknumber(L, 2);
			c3DCharacter.ToRunning(num);
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int SetProwlParam(IntPtr L)
	{
		int result;
		try
		{
			// Exactly two stack values are allowed: the receiver and one number.
			ToLua.CheckArgsCount(L, 2);
			FenreVio.C3DCharacter c3DCharacter = (FenreVio.C3DCharacter)ToLua.CheckObject<FenreVio.C3DCharacter>(L, 1);
			float num = (float)LuaDLL.luaL_checknumber(L, 2);
			c3DCharacter.SetProwlParam(num);
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int ToWalk(IntPtr L)
	{
		int result;
		try
		{
			// Same shape as ToRunning: one float after the receiver, and nothing is returned.
			ToLua.CheckArgsCount(L, 2);
			FenreVio.C3DCharacter c3DCharacter = (FenreVio.C3DCharacter)ToLua.CheckObject<FenreVio.C3DCharacter>(L, 1);
			float num = (float)LuaDLL.luaL_checknumber(L, 2);
			c3DCharacter.ToWalk(num);
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int ToState(IntPtr L)
	{
		int result;
		try
		{
			// The overload is chosen by argument count alone. Counts 2 and 3 reach ToState(states,
			// sync), 4 reaches ToState(states, equip, delayTime), and any other count raises the
			// error below.
			int num = LuaDLL.lua_gettop(L);
			if (num == 2)
			{
				FenreVio.C3DCharacter c3DCharacter = (FenreVio.C3DCharacter)ToLua.CheckObject<FenreVio.C3DCharacter>(L, 1);
				// Slot 2 must be a value ToLua.CheckObject accepts as CharStates; the returned
				// object is unboxed by the cast.
				CharStates states = (CharStates)((object)ToLua.CheckObject(L, 2, typeof(CharStates)));
				// With no third argument sync is passed as false, so ToState(c, s) behaves like
				// ToState(c, s, false).
				c3DCharacter.ToState(states, false);
				result = 0;
			}
			else if (num == 3)
			{
				FenreVio.C3DCharacter c3DCharacter2 = (FenreVio.C3DCharacter)ToLua.CheckObject<FenreVio.C3DCharacter>(L, 1);
				CharStates states2 = (CharStates)((object)ToLua.CheckObject(L, 2, typeof(CharStates)));
				// luaL_checkboolean requires an actual Lua boolean in slot 3.
				bool sync = LuaDLL.luaL_checkboolean(L, 3);
				c3DCharacter2.ToState(states2, sync);
				result = 0;
			}
			else if (num == 4)
			{
				FenreVio.C3DCharacter c3DCharacter3 = (FenreVio.C3DCharacter)ToLua.CheckObject<FenreVio.C3DCharacter>(L, 1);
				CharStates states3 = (CharStates)((object)ToLua.CheckObject(L, 2, typeof(CharStates)));
				string equip = ToLua.CheckString(L, 3);
				float delayTime = (float)LuaDLL.luaL_checknumber(L, 4);
				// Only the four-argument form returns a value. Its int is pushed and result is 1,
				// while the shorter forms return nothing to Lua.
				int value = c3DCharacter3.ToState(states3, equip, delayTime);
				LuaDLL.lua_pushinteger(L, value);
				result = 1;
			}
			else
			{
				result = LuaDLL.luaL_throw(L, "invalid arguments to method: FenreVio.C3DCharacter.ToState");
			}
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int PlayAnimSetIgnoreCache(IntPtr L)
	{
		int result;
		try
		{
			// Counts 3, 4 and 5 decide how many trailing flags come from Lua, and any flag not
			// supplied defaults to false. For example, a call with name "run" and delay 0.2
			// reaches the C# method as ("run", 0.2f, false, false).
			int num = LuaDLL.lua_gettop(L);
			if (num == 3)
			{
				FenreVio.C3DCharacter c3DCharacter = (FenreVio.C3DCharacter)ToLua.CheckObject<FenreVio.C3DCharacter>(L, 1);
				string name = ToLua.CheckString(L, 2);
				float delayTime = (float)LuaDLL.luaL_checknumber(L, 3);
				// Both trailing flags are filled in as false here, since only name and delay came
				// from Lua.
				int value = c3DCharacter.PlayAnimSetIgnoreCache(name, delayTime, false, false);
				LuaDLL.lua_pushinteger(L, value);
				result = 1;
			}
			else if (num == 4)
			{
				FenreVio.C3DCharacter c3DCharacter2 = (FenreVio.C3DCharacter)ToLua.CheckObject<FenreVio.C3DCharacter>(L, 1);
				string name2 = ToLua.CheckString(L, 2);
				float delayTime2 = (float)LuaDLL.luaL_checknumber(L, 3);
				// The fourth Lua argument fills syncLoadEquip, while ignoreCache stays false in
				// this branch.
				bool syncLoadEquip = LuaDLL.luaL_checkboolean(L, 4);
				int value2 = c3DCharacter2.PlayAnimSetIgnoreCache(name2, delayTime2, syncLoadEquip, false);
				LuaDLL.lua_pushinteger(L, value2);
				result = 1;
			}
			else if (num == 5)
			{
				FenreVio.C3DCharacter c3DCharacter3 = (FenreVio.C3DCharacter)ToLua.CheckObject<FenreVio.C3DCharacter>(L, 1);
				string name3 = ToLua.CheckString(L, 2);
				float delayTime3 = (float)LuaDLL.luaL_checknumber(L, 3);
				bool syncLoadEquip2 = LuaDLL.luaL_checkboolean(L, 4);
				// In the five-value form, all four parameters come from Lua.
				bool ignoreCache = LuaDLL.luaL_checkboolean(L, 5);
				int value3 = c3DCharacter3.PlayAnimSetIgnoreCache(name3, delayTime3, syncLoadEquip2, ignoreCache);
				// Every successful branch pushes the int returned by the character, so Lua always
				// receives one value back from this method.
				LuaDLL.lua_pushinteger(L, value3);
				result = 1;
			}
			else
			{
				result = LuaDLL.luaL_throw(L, "invalid arguments to method: FenreVio.C3DCharacter.PlayAnimSetIgnoreCache");
			}
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int PlayAnimSet(IntPtr L)
	{
		int result;
		try
		{
			// Uses the same argument-count dispatch and false defaults as PlayAnimSetIgnoreCache,
			// but forwards to PlayAnimSet; the two Lua names are registered separately.
			int num = LuaDLL.lua_gettop(L);
			if (num == 3)
			{
				FenreVio.C3DCharacter c3DCharacter = (FenreVio.C3DCharacter)ToLua.CheckObject<FenreVio.C3DCharacter>(L, 1);
				string name = ToLua.CheckString(L, 2);
				float delayTime = (float)LuaDLL.luaL_checknumber(L, 3);
				int value = c3DCharacter.PlayAnimSet(name, delayTime, false, false);
				LuaDLL.lua_pushinteger(L, value);
				result = 1;
			}
			else if (num == 4)
			{
				FenreVio.C3DCharacter c3DCharacter2 = (FenreVio.C3DCharacter)ToLua.CheckObject<FenreVio.C3DCharacter>(L, 1);
				string name2 = ToLua.CheckString(L, 2);
				float delayTime2 = (float)LuaDLL.luaL_checknumber(L, 3);
				bool syncLoadEquip = LuaDLL.luaL_checkboolean(L, 4);
				int value2 = c3DCharacter2.PlayAnimSet(name2, delayTime2, syncLoadEquip, false);
				LuaDLL.lua_pushinteger(L, value2);
				result = 1;
			}
			else if (num == 5)
			{
				FenreVio.C3DCharacter c3DCharacter3 = (FenreVio.C3DCharacter)ToLua.CheckObject<FenreVio.C3DCharacter>(L, 1);
				string name3 = ToLua.CheckString(L, 2);
				float delayTime3 = (float)LuaDLL.luaL_checknumber(L, 3);
				// luaL_checkboolean expects a real boolean, so passing nil or 0 as a flag raises a
				// Lua error instead of meaning false.
				bool syncLoadEquip2 = LuaDLL.luaL_checkboolean(L, 4);
				bool ignoreCache = LuaDLL.luaL_checkboolean(L, 5);
				int value3 = c3DCharacter3.PlayAnimSet(name3, delayTime3, syncLoadEquip2, ignoreCache);
				LuaDLL.lua_pushinteger(L, value3);
				result = 1;
			}
			else
			{
				result = LuaDLL.luaL_throw(L, "invalid arguments to method: FenreVio.C3DCharacter.PlayAnimSet");
			}
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int SetSyncLoadEquip(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 2);
			FenreVio.C3DCharacter c3DCharacter = (FenreVio.C3DCharacter)ToLua.CheckObject<FenreVio.C3DCharacter>(L, 1);
			// Forwards the flag unchanged. This is a standalone call, whereas PlayAnimSet and
			// PlayAnimSetIgnoreCache take a syncLoadEquip flag on each call.
			bool b = LuaDLL.luaL_checkboolean(L, 2);
			c3DCharacter.SetSyncLoadEquip(b);
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int OnUpdate(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 2);
			FenreVio.C3DCharacter c3DCharacter = (FenreVio.C3DCharacter)ToLua.CheckObject<FenreVio.C3DCharacter>(L, 1);
			// deltaTime comes from the Lua caller, so the character advances by whatever step the
			// script passes; nothing here reads a clock.
			float deltaTime = (float)LuaDLL.luaL_checknumber(L, 2);
			c3DCharacter.OnUpdate(deltaTime);
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int OnLateUpdate(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 2);
			FenreVio.C3DCharacter c3DCharacter = (FenreVio.C3DCharacter)ToLua.CheckObject<FenreVio.C3DCharacter>(L, 1);
			// Takes the same single deltaTime as OnUpdate. The wrapper imposes no order between
			// the two, so sequencing them is left to the caller.
			float deltaTime = (float)LuaDLL.luaL_checknumber(L, 2);
			c3DCharacter.OnLateUpdate(deltaTime);
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int PlayAnimation(IntPtr L)
	{
		int result;
		try
		{
			// Takes exactly three values: the receiver, a name and a delay. Unlike PlayAnimSet
			// there are no optional flags and no return value.
			ToLua.CheckArgsCount(L, 3);
			FenreVio.C3DCharacter c3DCharacter = (FenreVio.C3DCharacter)ToLua.CheckObject<FenreVio.C3DCharacter>(L, 1);
			string name = ToLua.CheckString(L, 2);
			float delayTime = (float)LuaDLL.luaL_checknumber(L, 3);
			c3DCharacter.PlayAnimation(name, delayTime);
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int StopAnimation(IntPtr L)
	{
		int result;
		try
		{
			// Takes the receiver plus one string, and returns nothing.
			ToLua.CheckArgsCount(L, 2);
			FenreVio.C3DCharacter c3DCharacter = (FenreVio.C3DCharacter)ToLua.CheckObject<FenreVio.C3DCharacter>(L, 1);
			string state = ToLua.CheckString(L, 2);
			c3DCharacter.StopAnimation(state);
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int TurnTo(IntPtr L)
	{
		int result;
		try
		{
			// Both overloads take three values, so the count cannot separate them; the Lua type of
			// argument 3 decides. A number selects TurnTo(float, duration), and a boolean selects
			// TurnTo(float, reverse).
			int num = LuaDLL.lua_gettop(L);
			if (num == 3 && TypeChecker.CheckTypes<float>(L, 3))
			{
				FenreVio.C3DCharacter c3DCharacter = (FenreVio.C3DCharacter)ToLua.CheckObject<FenreVio.C3DCharacter>(L, 1);
				float num2 = (float)LuaDLL.luaL_checknumber(L, 2);
				// lua_tonumber is used unchecked because CheckTypes<float> has already confirmed
				// slot 3 is a number; slot 2 is still validated with luaL_checknumber.
				float duration = (float)LuaDLL.lua_tonumber(L, 3);
				c3DCharacter.TurnTo(num2, duration);
				result = 0;
			}
			else if (num == 3 && TypeChecker.CheckTypes<bool>(L, 3))
			{
				FenreVio.C3DCharacter c3DCharacter2 = (FenreVio.C3DCharacter)ToLua.CheckObject<FenreVio.C3DCharacter>(L, 1);
				float num3 = (float)LuaDLL.luaL_checknumber(L, 2);
				// lua_toboolean is likewise reached only when slot 3 is a boolean. For example,
				// c:TurnTo(90, true) lands here, c:TurnTo(90, 0.5) lands in the first branch, and
				// c:TurnTo(90, nil) raises the error below.
				bool reverse = LuaDLL.lua_toboolean(L, 3);
				c3DCharacter2.TurnTo(num3, reverse);
				result = 0;
			}
			else
			{
				result = LuaDLL.luaL_throw(L, "invalid arguments to method: FenreVio.C3DCharacter.TurnTo");
			}
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int LookAt(IntPtr L)
	{
		int result;
		try
		{
			// Two values call LookAt(inPos, false), and three pass the caller's reverse flag; in
			// both cases the resulting rotation is pushed back.
			int num = LuaDLL.lua_gettop(L);
			if (num == 2)
			{
				FenreVio.C3DCharacter c3DCharacter = (FenreVio.C3DCharacter)ToLua.CheckObject<FenreVio.C3DCharacter>(L, 1);
				// ToVector3 converts the Lua-side vector in slot 2 into a UnityEngine.Vector3.
				UnityEngine.Vector3 inPos = ToLua.ToVector3(L, 2);
				UnityEngine.Quaternion value = c3DCharacter.LookAt(inPos, false);
				// Pushes the Quaternion back as a Lua value, the same kind that set_Rotation reads
				// with ToQuaternion, so a script can hand it on to Rotation.
				ToLua.Push(L, value);
				result = 1;
			}
			else if (num == 3)
			{
				FenreVio.C3DCharacter c3DCharacter2 = (FenreVio.C3DCharacter)ToLua.CheckObject<FenreVio.C3DCharacter>(L, 1);
				UnityEngine.Vector3 inPos2 = ToLua.ToVector3(L, 2);
				bool reverse = LuaDLL.luaL_checkboolean(L, 3);
				UnityEngine.Quaternion value2 = c3DCharacter2.LookAt(inPos2, reverse);
				ToLua.Push(L, value2);
				result = 1;
			}
			else
			{
				result = LuaDLL.luaL_throw(L, "invalid arguments to method: FenreVio.C3DCharacter.LookAt");
			}
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int MoveTo(IntPtr L)
	{
		int result;
		try
		{
			// Three values call MoveTo(target, speed). Four values add isStrafe and call the
			// three-parameter overload, and the wrapper fills in no default.
			int num = LuaDLL.lua_gettop(L);
			if (num == 3)
			{
				FenreVio.C3DCharacter c3DCharacter = (FenreVio.C3DCharacter)ToLua.CheckObject<FenreVio.C3DCharacter>(L, 1);
				UnityEngine.Vector3 target = ToLua.ToVector3(L, 2);
				float speed = (float)LuaDLL.luaL_checknumber(L, 3);
				c3DCharacter.MoveTo(target, speed);
				result = 0;
			}
			else if (num == 4)
			{
				FenreVio.C3DCharacter c3DCharacter2 = (FenreVio.C3DCharacter)ToLua.CheckObject<FenreVio.C3DCharacter>(L, 1);
				UnityEngine.Vector3 target2 = ToLua.ToVector3(L, 2);
				float speed2 = (float)LuaDLL.luaL_checknumber(L, 3);
				bool isStrafe = LuaDLL.luaL_checkboolean(L, 4);
				c3DCharacter2.MoveTo(target2, speed2, isStrafe);
				result = 0;
			}
			else
			{
				result = LuaDLL.luaL_throw(L, "invalid arguments to method: FenreVio.C3DCharacter.MoveTo");
			}
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int Move(IntPtr L)
	{
		int result;
		try
		{
			// All four values are required: the receiver, a direction vector, a duration in msec
			// and a speed.
			ToLua.CheckArgsCount(L, 4);
			FenreVio.C3DCharacter c3DCharacter = (FenreVio.C3DCharacter)ToLua.CheckObject<FenreVio.C3DCharacter>(L, 1);
			UnityEngine.Vector3 dir = ToLua.ToVector3(L, 2);
			// The int cast truncates toward zero; for example, 250.9 becomes 250 and -0.5 becomes
			// 0, so fractional milliseconds are dropped before Move sees them.
			int msec = (int)LuaDLL.luaL_checknumber(L, 3);
			float speed = (float)LuaDLL.luaL_checknumber(L, 4);
			c3DCharacter.Move(dir, msec, speed);
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int StopMoving(IntPtr L)
	{
		int result;
		try
		{
			// One value calls StopMoving(false), and two let the script choose sendFinEvent; so
			// c:StopMoving() passes false, while c:StopMoving(true) passes true.
			int num = LuaDLL.lua_gettop(L);
			if (num == 1)
			{
				FenreVio.C3DCharacter c3DCharacter = (FenreVio.C3DCharacter)ToLua.CheckObject<FenreVio.C3DCharacter>(L, 1);
				c3DCharacter.StopMoving(false);
				result = 0;
			}
			else if (num == 2)
			{
				FenreVio.C3DCharacter c3DCharacter2 = (FenreVio.C3DCharacter)ToLua.CheckObject<FenreVio.C3DCharacter>(L, 1);
				bool sendFinEvent = LuaDLL.luaL_checkboolean(L, 2);
				c3DCharacter2.StopMoving(sendFinEvent);
				result = 0;
			}
			else
			{
				result = LuaDLL.luaL_throw(L, "invalid arguments to method: FenreVio.C3DCharacter.StopMoving");
			}
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int StopMoveTo(IntPtr L)
	{
		int result;
		try
		{
			// Three values call StopMoveTo(target, speed), and a fourth number selects the
			// overload that also takes buffId.
			int num = LuaDLL.lua_gettop(L);
			if (num == 3)
			{
				FenreVio.C3DCharacter c3DCharacter = (FenreVio.C3DCharacter)ToLua.CheckObject<FenreVio.C3DCharacter>(L, 1);
				UnityEngine.Vector3 target = ToLua.ToVector3(L, 2);
				float speed = (float)LuaDLL.luaL_checknumber(L, 3);
				c3DCharacter.StopMoveTo(target, speed);
				result = 0;
			}
			else if (num == 4)
			{
				FenreVio.C3DCharacter c3DCharacter2 = (FenreVio.C3DCharacter)ToLua.CheckObject<FenreVio.C3DCharacter>(L, 1);
				UnityEngine.Vector3 target2 = ToLua.ToVector3(L, 2);
				float speed2 = (float)LuaDLL.luaL_checknumber(L, 3);
				// buffId is read as a Lua number and truncated to int, so 12.0 and 12.7 both give
				// 12.
				int buffId = (int)LuaDLL.luaL_checknumber(L, 4);
				c3DCharacter2.StopMoveTo(target2, speed2, buffId);
				result = 0;
			}
			else
			{
				result = LuaDLL.luaL_throw(L, "invalid arguments to method: FenreVio.C3DCharacter.StopMoveTo");
			}
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int PutOnEquip(IntPtr L)
	{
		int result;
		try
		{
			// Requires five values in a fixed order: the receiver, part, path, rootname and layer.
			ToLua.CheckArgsCount(L, 5);
			FenreVio.C3DCharacter c3DCharacter = (FenreVio.C3DCharacter)ToLua.CheckObject<FenreVio.C3DCharacter>(L, 1);
			// The casts truncate part and layer to int; for example, 3.9 arrives as 3.
			int part = (int)LuaDLL.luaL_checknumber(L, 2);
			string path = ToLua.CheckString(L, 3);
			string rootname = ToLua.CheckString(L, 4);
			int layer = (int)LuaDLL.luaL_checknumber(L, 5);
			c3DCharacter.PutOnEquip(part, path, rootname, layer);
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int PutOffEquip(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 2);
			FenreVio.C3DCharacter c3DCharacter = (FenreVio.C3DCharacter)ToLua.CheckObject<FenreVio.C3DCharacter>(L, 1);
			// Takes only the part number, read and truncated in the same way as the part argument
			// of PutOnEquip.
			int part = (int)LuaDLL.luaL_checknumber(L, 2);
			c3DCharacter.PutOffEquip(part);
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int Bind(IntPtr L)
	{
		int result;
		try
		{
			// Overloads are told apart by count only. Five values call Bind(path, boneName, layer,
			// scale), six insert a name before the bone name, and nine call the form with rootname
			// plus a local position and Euler angles; 7 or 8 values raise the error below.
			int num = LuaDLL.lua_gettop(L);
			if (num == 5)
			{
				FenreVio.C3DCharacter c3DCharacter = (FenreVio.C3DCharacter)ToLua.CheckObject<FenreVio.C3DCharacter>(L, 1);
				string path = ToLua.CheckString(L, 2);
				string boneName = ToLua.CheckString(L, 3);
				int layer = (int)LuaDLL.luaL_checknumber(L, 4);
				float scale = (float)LuaDLL.luaL_checknumber(L, 5);
				c3DCharacter.Bind(path, boneName, layer, scale);
				result = 0;
			}
			else if (num == 6)
			{
				FenreVio.C3DCharacter c3DCharacter2 = (FenreVio.C3DCharacter)ToLua.CheckObject<FenreVio.C3DCharacter>(L, 1);
				string path2 = ToLua.CheckString(L, 2);
				// In the six-value form the third Lua argument is name and the bone name moves to
				// slot 4, so inserting one argument shifts every later slot.
				string name = ToLua.CheckString(L, 3);
				string boneName2 = ToLua.CheckString(L, 4);
				int layer2 = (int)LuaDLL.luaL_checknumber(L, 5);
				float scale2 = (float)LuaDLL.luaL_checknumber(L, 6);
				c3DCharacter2.Bind(path2, name, boneName2, layer2, scale2);
				result = 0;
			}
			else if (num == 9)
			{
				FenreVio.C3DCharacter c3DCharacter3 = (FenreVio.C3DCharacter)ToLua.CheckObject<FenreVio.C3DCharacter>(L, 1);
				string path3 = ToLua.CheckString(L, 2);
				// The nine-value order differs from the six-value one: rootname comes third, and
				// name comes fifth, after boneName.
				string rootname = ToLua.CheckString(L, 3);
				string boneName3 = ToLua.CheckString(L, 4);
				string name2 = ToLua.CheckString(L, 5);
				// Both localPos and localEulerAngles are read as Vector3; the second is passed as
				// Euler angles, not as a quaternion.
				UnityEngine.Vector3 localPos = ToLua.ToVector3(L, 6);
				UnityEngine.Vector3 localEulerAngles = ToLua.ToVector3(L, 7);
				int layer3 = (int)LuaDLL.luaL_checknumber(L, 8);
				float scale3 = (float)LuaDLL.luaL_checknumber(L, 9);
				c3DCharacter3.Bind(path3, rootname, boneName3, name2, localPos, localEulerAngles, layer3, scale3);
				result = 0;
			}
			else
			{
				result = LuaDLL.luaL_throw(L, "invalid arguments to method: FenreVio.C3DCharacter.Bind");
			}
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int Unbind(IntPtr L)
	{
		int result;
		try
		{
			int num = LuaDLL.lua_gettop(L);
			// Both overloads take one argument, so the Lua type of slot 2 chooses: a number goes
			// to Unbind(layer) and a string goes to Unbind(path). Anything else, such as nil,
			// raises the error below.
			if (num == 2 && TypeChecker.CheckTypes<int>(L, 2))
			{
				FenreVio.C3DCharacter c3DCharacter = (FenreVio.C3DCharacter)ToLua.CheckObject<FenreVio.C3DCharacter>(L, 1);
				// The number check has already passed, so lua_tonumber is read directly and
				// truncated to int.
				int layer = (int)LuaDLL.lua_tonumber(L, 2);
				c3DCharacter.Unbind(layer);
				result = 0;
			}
			else if (num == 2 && TypeChecker.CheckTypes<string>(L, 2))
			{
				FenreVio.C3DCharacter c3DCharacter2 = (FenreVio.C3DCharacter)ToLua.CheckObject<FenreVio.C3DCharacter>(L, 1);
				// ToString reads slot 2 without another check, because CheckTypes<string> has
				// already accepted it.
				string path = ToLua.ToString(L, 2);
				c3DCharacter2.Unbind(path);
				result = 0;
			}
			else
			{
				result = LuaDLL.luaL_throw(L, "invalid arguments to method: FenreVio.C3DCharacter.Unbind");
			}
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int ResetAnimGroup(IntPtr L)
	{
		int result;
		try
		{
			// Takes only the receiver and returns nothing, unlike SetAnimGroup and GetAnimGroup,
			// which carry a group number.
			ToLua.CheckArgsCount(L, 1);
			FenreVio.C3DCharacter c3DCharacter = (FenreVio.C3DCharacter)ToLua.CheckObject<FenreVio.C3DCharacter>(L, 1);
			c3DCharacter.ResetAnimGroup();
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int SetAnimGroup(IntPtr L)
	{
		int result;
		try
		{
			// With two values isSelf defaults to true, unlike every other optional flag in this
			// file, which defaults to false. For example, c:SetAnimGroup(4) calls SetAnimGroup(4,
			// true).
			int num = LuaDLL.lua_gettop(L);
			if (num == 2)
			{
				FenreVio.C3DCharacter c3DCharacter = (FenreVio.C3DCharacter)ToLua.CheckObject<FenreVio.C3DCharacter>(L, 1);
				// The group number is truncated to int, so 4.6 becomes 4.
				int grp = (int)LuaDLL.luaL_checknumber(L, 2);
				c3DCharacter.SetAnimGroup(grp, true);
				result = 0;
			}
			else if (num == 3)
			{
				FenreVio.C3DCharacter c3DCharacter2 = (FenreVio.C3DCharacter)ToLua.CheckObject<FenreVio.C3DCharacter>(L, 1);
				int grp2 = (int)LuaDLL.luaL_checknumber(L, 2);
				bool isSelf = LuaDLL.luaL_checkboolean(L, 3);
				c3DCharacter2.SetAnimGroup(grp2, isSelf);
				result = 0;
			}
			else
			{
				result = LuaDLL.luaL_throw(L, "invalid arguments to method: FenreVio.C3DCharacter.SetAnimGroup");
			}
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int GetAnimGroup(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 1);
			FenreVio.C3DCharacter c3DCharacter = (FenreVio.C3DCharacter)ToLua.CheckObject<FenreVio.C3DCharacter>(L, 1);
			// The int is pushed as a Lua integer; the currentAnimGrp and defaultAnimGrp properties
			// are exposed separately below.
			int animGroup = c3DCharacter.GetAnimGroup();
			LuaDLL.lua_pushinteger(L, animGroup);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int EnableAnimEvent(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 2);
			FenreVio.C3DCharacter c3DCharacter = (FenreVio.C3DCharacter)ToLua.CheckObject<FenreVio.C3DCharacter>(L, 1);
			// The flag must be a Lua boolean, and it is forwarded as is.
			bool enable = LuaDLL.luaL_checkboolean(L, 2);
			c3DCharacter.EnableAnimEvent(enable);
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int RideOn(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 4);
			FenreVio.C3DCharacter c3DCharacter = (FenreVio.C3DCharacter)ToLua.CheckObject<FenreVio.C3DCharacter>(L, 1);
			// Argument 2 must be a C3DVehicle; CheckObject raises a Lua error for anything else.
			FenreVio.C3DVehicle c3DVehicle = (FenreVio.C3DVehicle)ToLua.CheckObject<FenreVio.C3DVehicle>(L, 2);
			string offPoint = ToLua.CheckString(L, 3);
			bool isAnim = LuaDLL.luaL_checkboolean(L, 4);
			// The bool result is pushed back so a script can test it, for example if c:RideOn(v,
			// pt, true) then ... end.
			bool value = c3DCharacter.RideOn(c3DVehicle, offPoint, isAnim);
			LuaDLL.lua_pushboolean(L, value);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int RideOff(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 1);
			FenreVio.C3DCharacter c3DCharacter = (FenreVio.C3DCharacter)ToLua.CheckObject<FenreVio.C3DCharacter>(L, 1);
			// Nothing is pushed, so this call gives Lua no result to test, unlike RideOn.
			c3DCharacter.RideOff();
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int AnimDebugOutPut(IntPtr L)
	{
		int result;
		try
		{
			// Takes the receiver only, and nothing is pushed back to Lua.
			ToLua.CheckArgsCount(L, 1);
			FenreVio.C3DCharacter c3DCharacter = (FenreVio.C3DCharacter)ToLua.CheckObject<FenreVio.C3DCharacter>(L, 1);
			c3DCharacter.AnimDebugOutPut();
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int ResumeAnimation(IntPtr L)
	{
		int result;
		try
		{
			// Takes the receiver only and returns no values.
			ToLua.CheckArgsCount(L, 1);
			FenreVio.C3DCharacter c3DCharacter = (FenreVio.C3DCharacter)ToLua.CheckObject<FenreVio.C3DCharacter>(L, 1);
			c3DCharacter.ResumeAnimation();
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_m_animClusterID(IntPtr L)
	{
		// obj is declared outside the try so the catch can pass it to toluaL_exception; it stays
		// null if the receiver was never fetched.
		object obj = null;
		int result;
		try
		{
			// ToObject fetches slot 1 without the type check that CheckObject performs. If slot 1
			// is nil, obj is null and the member read below throws, which the catch then reports.
			obj = ToLua.ToObject(L, 1);
			// The cast throws if slot 1 holds some other managed object, and the catch turns that
			// into a Lua error as well.
			FenreVio.C3DCharacter c3DCharacter = (FenreVio.C3DCharacter)obj;
			int m_animClusterID = c3DCharacter.m_animClusterID;
			LuaDLL.lua_pushinteger(L, m_animClusterID);
			result = 1;
		}
		catch (Exception e)
		{
			// toluaL_exception receives obj and a message naming the field, so an error raised on
			// a nil receiver can name the field being indexed.
			result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index m_animClusterID on a nil value");
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_m_rideMountPt(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			FenreVio.C3DCharacter c3DCharacter = (FenreVio.C3DCharacter)obj;
			string m_rideMountPt = c3DCharacter.m_rideMountPt;
			// The string goes back through lua_pushstring; the matching setter reads it with
			// CheckString.
			LuaDLL.lua_pushstring(L, m_rideMountPt);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index m_rideMountPt on a nil value");
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_isSkill(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			FenreVio.C3DCharacter c3DCharacter = (FenreVio.C3DCharacter)obj;
			bool isSkill = c3DCharacter.isSkill;
			// Bools go back as Lua booleans, not as numbers.
			LuaDLL.lua_pushboolean(L, isSkill);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index isSkill on a nil value");
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_isBeControl(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			FenreVio.C3DCharacter c3DCharacter = (FenreVio.C3DCharacter)obj;
			bool isBeControl = c3DCharacter.isBeControl;
			LuaDLL.lua_pushboolean(L, isBeControl);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index isBeControl on a nil value");
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_angleSpeed(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			FenreVio.C3DCharacter c3DCharacter = (FenreVio.C3DCharacter)obj;
			float angleSpeed = c3DCharacter.angleSpeed;
			// The float is widened to double for Lua, so the value read back is the stored float;
			// for example, 0.1f reads as about 0.100000001.
			LuaDLL.lua_pushnumber(L, angleSpeed);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index angleSpeed on a nil value");
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_initedAnimSet(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			FenreVio.C3DCharacter c3DCharacter = (FenreVio.C3DCharacter)obj;
			string initedAnimSet = c3DCharacter.initedAnimSet;
			// Follows the same string path as m_rideMountPt.
			LuaDLL.lua_pushstring(L, initedAnimSet);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index initedAnimSet on a nil value");
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_Ride(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			FenreVio.C3DCharacter c3DCharacter = (FenreVio.C3DCharacter)obj;
			FenreVio.C3DVehicle ride = c3DCharacter.Ride;
			// PushObject wraps the vehicle as userdata, the same kind of handle RideOn accepts as
			// its second argument.
			ToLua.PushObject(L, ride);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index Ride on a nil value");
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_isDriver(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			FenreVio.C3DCharacter c3DCharacter = (FenreVio.C3DCharacter)obj;
			bool isDriver = c3DCharacter.isDriver;
			LuaDLL.lua_pushboolean(L, isDriver);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index isDriver on a nil value");
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_isMoving(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			FenreVio.C3DCharacter c3DCharacter = (FenreVio.C3DCharacter)obj;
			// Read-only from Lua, because Register gives no setter for isMoving.
			bool isMoving = c3DCharacter.isMoving;
			LuaDLL.lua_pushboolean(L, isMoving);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index isMoving on a nil value");
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_currentAnimGrp(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			FenreVio.C3DCharacter c3DCharacter = (FenreVio.C3DCharacter)obj;
			// currentAnimGrp and defaultAnimGrp are both read-only ints in this binding.
			int currentAnimGrp = c3DCharacter.currentAnimGrp;
			LuaDLL.lua_pushinteger(L, currentAnimGrp);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index currentAnimGrp on a nil value");
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_defaultAnimGrp(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			FenreVio.C3DCharacter c3DCharacter = (FenreVio.C3DCharacter)obj;
			int defaultAnimGrp = c3DCharacter.defaultAnimGrp;
			LuaDLL.lua_pushinteger(L, defaultAnimGrp);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index defaultAnimGrp on a nil value");
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_Position(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			FenreVio.C3DCharacter c3DCharacter = (FenreVio.C3DCharacter)obj;
			UnityEngine.Vector3 position = c3DCharacter.Position;
			// Position is pushed as a Lua-side Vector3; set_Position reads the same kind of value
			// back with ToVector3.
			ToLua.Push(L, position);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index Position on a nil value");
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_Rotation(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			FenreVio.C3DCharacter c3DCharacter = (FenreVio.C3DCharacter)obj;
			UnityEngine.Quaternion rotation = c3DCharacter.Rotation;
			// Pushes a Quaternion, the same type LookAt returns.
			ToLua.Push(L, rotation);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index Rotation on a nil value");
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_StandState(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			FenreVio.C3DCharacter c3DCharacter = (FenreVio.C3DCharacter)obj;
			CharStandState standState = c3DCharacter.StandState;
			// StandState goes out through the generic ToLua.Push, and set_StandState reads it back
			// through CheckObject with the CharStandState type.
			ToLua.Push(L, standState);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index StandState on a nil value");
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_isFighting(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			FenreVio.C3DCharacter c3DCharacter = (FenreVio.C3DCharacter)obj;
			bool isFighting = c3DCharacter.isFighting;
			LuaDLL.lua_pushboolean(L, isFighting);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index isFighting on a nil value");
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_isLeanOn(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			FenreVio.C3DCharacter c3DCharacter = (FenreVio.C3DCharacter)obj;
			bool isLeanOn = c3DCharacter.isLeanOn;
			// Pushes the current flag as a Lua boolean.
			LuaDLL.lua_pushboolean(L, isLeanOn);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index isLeanOn on a nil value");
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_m_animClusterID(IntPtr L)
	{
		// Setters follow the getter pattern: the receiver comes from slot 1 via ToObject, the new
		// value from slot 2, and nothing is pushed.
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			FenreVio.C3DCharacter c3DCharacter = (FenreVio.C3DCharacter)obj;
			// The Lua number is truncated to int, so assigning 7.8 stores 7.
			int m_animClusterID = (int)LuaDLL.luaL_checknumber(L, 2);
			c3DCharacter.m_animClusterID = m_animClusterID;
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index m_animClusterID on a nil value");
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_m_rideMountPt(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			FenreVio.C3DCharacter c3DCharacter = (FenreVio.C3DCharacter)obj;
			// CheckString reads the new string, and the getter returns whatever was stored.
			string m_rideMountPt = ToLua.CheckString(L, 2);
			c3DCharacter.m_rideMountPt = m_rideMountPt;
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index m_rideMountPt on a nil value");
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_isSkill(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			FenreVio.C3DCharacter c3DCharacter = (FenreVio.C3DCharacter)obj;
			// luaL_checkboolean rejects non-boolean values with a Lua error instead of coercing
			// them, so assigning 1 fails.
			bool isSkill = LuaDLL.luaL_checkboolean(L, 2);
			c3DCharacter.isSkill = isSkill;
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index isSkill on a nil value");
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_isBeControl(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			FenreVio.C3DCharacter c3DCharacter = (FenreVio.C3DCharacter)obj;
			bool isBeControl = LuaDLL.luaL_checkboolean(L, 2);
			c3DCharacter.isBeControl = isBeControl;
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index isBeControl on a nil value");
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_angleSpeed(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			FenreVio.C3DCharacter c3DCharacter = (FenreVio.C3DCharacter)obj;
			// The value is narrowed from double to float before it is stored.
			float angleSpeed = (float)LuaDLL.luaL_checknumber(L, 2);
			c3DCharacter.angleSpeed = angleSpeed;
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index angleSpeed on a nil value");
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_initedAnimSet(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			FenreVio.C3DCharacter c3DCharacter = (FenreVio.C3DCharacter)obj;
			string initedAnimSet = ToLua.CheckString(L, 2);
			c3DCharacter.initedAnimSet = initedAnimSet;
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index initedAnimSet on a nil value");
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_Position(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			FenreVio.C3DCharacter c3DCharacter = (FenreVio.C3DCharacter)obj;
			UnityEngine.Vector3 position = ToLua.ToVector3(L, 2);
			// The whole vector is assigned at once through the character's Position setter.
			c3DCharacter.Position = position;
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index Position on a nil value");
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_Rotation(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			FenreVio.C3DCharacter c3DCharacter = (FenreVio.C3DCharacter)obj;
			// ToQuaternion converts slot 2 into a UnityEngine.Quaternion before assignment.
			UnityEngine.Quaternion rotation = ToLua.ToQuaternion(L, 2);
			c3DCharacter.Rotation = rotation;
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index Rotation on a nil value");
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_AngleCache4LeanOn(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			FenreVio.C3DCharacter c3DCharacter = (FenreVio.C3DCharacter)obj;
			// Write-only from Lua; the number is narrowed to float and stored.
			float angleCache4LeanOn = (float)LuaDLL.luaL_checknumber(L, 2);
			c3DCharacter.AngleCache4LeanOn = angleCache4LeanOn;
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index AngleCache4LeanOn on a nil value");
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_CachedAngle(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			FenreVio.C3DCharacter c3DCharacter = (FenreVio.C3DCharacter)obj;
			// Also write-only, and it takes a Lua boolean.
			bool cachedAngle = LuaDLL.luaL_checkboolean(L, 2);
			c3DCharacter.CachedAngle = cachedAngle;
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index CachedAngle on a nil value");
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_StandState(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			FenreVio.C3DCharacter c3DCharacter = (FenreVio.C3DCharacter)obj;
			// The new stand state must be accepted by CheckObject as CharStandState, and the cast
			// then unboxes it.
			CharStandState standState = (CharStandState)((object)ToLua.CheckObject(L, 2, typeof(CharStandState)));
			c3DCharacter.StandState = standState;
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index StandState on a nil value");
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_isFighting(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			FenreVio.C3DCharacter c3DCharacter = (FenreVio.C3DCharacter)obj;
			// Requires a Lua boolean and pushes nothing back.
			bool isFighting = LuaDLL.luaL_checkboolean(L, 2);
			c3DCharacter.isFighting = isFighting;
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index isFighting on a nil value");
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_isLeanOn(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			FenreVio.C3DCharacter c3DCharacter = (FenreVio.C3DCharacter)obj;
			// Set in the same way as isFighting: a Lua boolean goes in, and nothing is returned.
			bool isLeanOn = LuaDLL.luaL_checkboolean(L, 2);
			c3DCharacter.isLeanOn = isLeanOn;
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index isLeanOn on a nil value");
		}
		return result;
	}
}
