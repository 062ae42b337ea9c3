/*
 * Exposes FenreVio.C3DVehicle to a Lua runtime. Register declares the class with Entity as its
 * base and maps each Lua name to a static callback here. Each callback reads its arguments from
 * the Lua stack by 1-based index, with the vehicle at index 1, converts them, calls the matching
 * vehicle member and pushes any result. Every callback catches exceptions and turns them into Lua
 * errors through toluaL_exception. TurnTo and LookAt choose an overload by argument count or by
 * the type of their third argument.
 */
using System;
using LuaInterface;

/// <summary>
/// Binds FenreVio.C3DVehicle to Lua. Every entry point takes the raw Lua state and returns how
/// many values it left on the stack, so a return of 1 must match exactly one push.
/// </summary>
public class FenreVio_C3DVehicleWrap
{
	/// <summary>
	/// The constructor does nothing; every binding member is static, so Register never needs an
	/// instance of this class.
	/// </summary>
	public FenreVio_C3DVehicleWrap()
	{
	}
	/// <summary>
	/// BeginClass opens the class table and EndClass closes it, so every RegFunction and RegVar
	/// call has to stay between the two. Passing typeof(FenreVio.Entity) as the second argument
	/// names Entity as the base type of this binding.
	/// </summary>
	public static void Register(LuaInterface.LuaState L)
	{
		L.BeginClass(typeof(FenreVio.C3DVehicle), typeof(FenreVio.Entity), null);
		L.RegFunction("key", new LuaCSFunction(FenreVio_C3DVehicleWrap.key));
		L.RegFunction("SetStateAnimSet", new LuaCSFunction(FenreVio_C3DVehicleWrap.SetStateAnimSet));
		L.RegFunction("SetBaseSpeed", new LuaCSFunction(FenreVio_C3DVehicleWrap.SetBaseSpeed));
		L.RegFunction("OnUpdate", new LuaCSFunction(FenreVio_C3DVehicleWrap.OnUpdate));
		L.RegFunction("PlayAnimation", new LuaCSFunction(FenreVio_C3DVehicleWrap.PlayAnimation));
		L.RegFunction("StopAnimation", new LuaCSFunction(FenreVio_C3DVehicleWrap.StopAnimation));
		L.RegFunction("AllPassengerOff", new LuaCSFunction(FenreVio_C3DVehicleWrap.AllPassengerOff));
		L.RegFunction("KickPassengerOff", new LuaCSFunction(FenreVio_C3DVehicleWrap.KickPassengerOff));
		L.RegFunction("MoveTo", new LuaCSFunction(FenreVio_C3DVehicleWrap.MoveTo));
		L.RegFunction("StopMoving", new LuaCSFunction(FenreVio_C3DVehicleWrap.StopMoving));
		L.RegFunction("StopMoveTo", new LuaCSFunction(FenreVio_C3DVehicleWrap.StopMoveTo));
		L.RegFunction("TurnTo", new LuaCSFunction(FenreVio_C3DVehicleWrap.TurnTo));
		L.RegFunction("LookAt", new LuaCSFunction(FenreVio_C3DVehicleWrap.LookAt));
		L.RegFunction("EnableAnimEvent", new LuaCSFunction(FenreVio_C3DVehicleWrap.EnableAnimEvent));
		L.RegFunction("SetAnimGroup", new LuaCSFunction(FenreVio_C3DVehicleWrap.SetAnimGroup));
		L.RegFunction("GetAnimGroup", new LuaCSFunction(FenreVio_C3DVehicleWrap.GetAnimGroup));
		// Lua scripts create vehicles through "New", which goes to _CreateFenreVio_C3DVehicle
		// rather than to a method of the same name; "__tostring" reuses the shared
		// ToLua.op_ToString.
		L.RegFunction("New", new LuaCSFunction(FenreVio_C3DVehicleWrap._CreateFenreVio_C3DVehicle));
		L.RegFunction("__tostring", new LuaCSFunction(ToLua.op_ToString));
		// Each RegVar pairs a getter with a setter. Driver and hasDriver are registered with a
		// null setter, so Lua code can read them but has no setter to assign them through.
		L.RegVar("m_moveAgent", new LuaCSFunction(FenreVio_C3DVehicleWrap.get_m_moveAgent), new LuaCSFunction(FenreVio_C3DVehicleWrap.set_m_moveAgent));
		L.RegVar("m_smoothRotater", new LuaCSFunction(FenreVio_C3DVehicleWrap.get_m_smoothRotater), new LuaCSFunction(FenreVio_C3DVehicleWrap.set_m_smoothRotater));
		L.RegVar("angleSpeed", new LuaCSFunction(FenreVio_C3DVehicleWrap.get_angleSpeed), new LuaCSFunction(FenreVio_C3DVehicleWrap.set_angleSpeed));
		L.RegVar("m_animClusterID", new LuaCSFunction(FenreVio_C3DVehicleWrap.get_m_animClusterID), new LuaCSFunction(FenreVio_C3DVehicleWrap.set_m_animClusterID));
		L.RegVar("Driver", new LuaCSFunction(FenreVio_C3DVehicleWrap.get_Driver), null);
		L.RegVar("hasDriver", new LuaCSFunction(FenreVio_C3DVehicleWrap.get_hasDriver), null);
		L.RegVar("Position", new LuaCSFunction(FenreVio_C3DVehicleWrap.get_Position), new LuaCSFunction(FenreVio_C3DVehicleWrap.set_Position));
		L.RegVar("Rotation", new LuaCSFunction(FenreVio_C3DVehicleWrap.get_Rotation), new LuaCSFunction(FenreVio_C3DVehicleWrap.set_Rotation));
		L.EndClass();
	}

	/// <summary>
	/// MonoPInvokeCallback marks the method as a native-callable callback, which ahead-of-time
	/// compiled runtimes need before a static method can be handed to native Lua code as a function
	/// pointer.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int _CreateFenreVio_C3DVehicle(IntPtr L)
	{
		int result;
		try
		{
			// lua_gettop gives the number of arguments on the stack. Only a call with no arguments
			// builds a vehicle: New() has a top of 0 and succeeds, while New(5) has a top of 1 and
			// falls to the throw.
			int num = LuaDLL.lua_gettop(L);
			if (num == 0)
			{
				FenreVio.C3DVehicle c3DVehicle = new FenreVio.C3DVehicle();
				ToLua.PushObject(L, c3DVehicle);
				result = 1;
			}
			else
			{
				// luaL_throw raises a Lua error carrying this message, so a caller in Lua sees an
				// error rather than a nil result.
				result = LuaDLL.luaL_throw(L, "invalid arguments to ctor method: FenreVio.C3DVehicle.New");
			}
		}
		catch (Exception e)
		{
			// Any .NET exception thrown while building or pushing the object is handed to
			// toluaL_exception, which reports it on the Lua side.
			result = LuaDLL.toluaL_exception(L, e);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int key(IntPtr L)
	{
		int result;
		try
		{
			// The single required argument is the vehicle itself, which a Lua method call with
			// colon syntax, such as v:key(), places at index 1.
			ToLua.CheckArgsCount(L, 1);
			FenreVio.C3DVehicle c3DVehicle = (FenreVio.C3DVehicle)ToLua.CheckObject<FenreVio.C3DVehicle>(L, 1);
			// The int from key() goes back to Lua as an integer; a call with any other argument
			// count fails in CheckArgsCount before key() runs.
			int d = c3DVehicle.key();
			LuaDLL.lua_pushinteger(L, d);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int SetStateAnimSet(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 3);
			FenreVio.C3DVehicle c3DVehicle = (FenreVio.C3DVehicle)ToLua.CheckObject<FenreVio.C3DVehicle>(L, 1);
			// The state is fetched with the non-generic CheckObject against the runtime type
			// CharStates and then unboxed by the cast. An argument of another type is rejected by
			// CheckObject before SetStateAnimSet is called.
			CharStates state = (CharStates)ToLua.CheckObject(L, 2, typeof(CharStates));
			string setName = ToLua.CheckString(L, 3);
			c3DVehicle.SetStateAnimSet(state, setName);
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int SetBaseSpeed(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 3);
			FenreVio.C3DVehicle c3DVehicle = (FenreVio.C3DVehicle)ToLua.CheckObject<FenreVio.C3DVehicle>(L, 1);
			// luaL_checknumber yields a double, which is narrowed to float here. Values beyond
			// float precision are rounded; a non-number argument raises a Lua error.
			float speed = (float)LuaDLL.luaL_checknumber(L, 2);
			float angleSpeed = (float)LuaDLL.luaL_checknumber(L, 3);
			c3DVehicle.SetBaseSpeed(speed, angleSpeed);
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int OnUpdate(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 2);
			FenreVio.C3DVehicle c3DVehicle = (FenreVio.C3DVehicle)ToLua.CheckObject<FenreVio.C3DVehicle>(L, 1);
			// The elapsed time goes straight to OnUpdate unchanged. This wrapper does no clamping,
			// so zero or negative values are passed through as given.
			float timeElapsed = (float)LuaDLL.luaL_checknumber(L, 2);
			c3DVehicle.OnUpdate(timeElapsed);
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int PlayAnimation(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 3);
			FenreVio.C3DVehicle c3DVehicle = (FenreVio.C3DVehicle)ToLua.CheckObject<FenreVio.C3DVehicle>(L, 1);
			string name = ToLua.CheckString(L, 2);
			// fadeTime comes in as a Lua number and is narrowed to float like the other numeric
			// arguments.
			float fadeTime = (float)LuaDLL.luaL_checknumber(L, 3);
			c3DVehicle.PlayAnimation(name, fadeTime);
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int StopAnimation(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 2);
			FenreVio.C3DVehicle c3DVehicle = (FenreVio.C3DVehicle)ToLua.CheckObject<FenreVio.C3DVehicle>(L, 1);
			string name = ToLua.CheckString(L, 2);
			c3DVehicle.StopAnimation(name);
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int AllPassengerOff(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 1);
			FenreVio.C3DVehicle c3DVehicle = (FenreVio.C3DVehicle)ToLua.CheckObject<FenreVio.C3DVehicle>(L, 1);
			c3DVehicle.AllPassengerOff();
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int KickPassengerOff(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 2);
			FenreVio.C3DVehicle c3DVehicle = (FenreVio.C3DVehicle)ToLua.CheckObject<FenreVio.C3DVehicle>(L, 1);
			// The passenger must be a C3DCharacter; CheckObject rejects any other argument type
			// before KickPassengerOff runs.
			FenreVio.C3DCharacter passenger = (FenreVio.C3DCharacter)ToLua.CheckObject<FenreVio.C3DCharacter>(L, 2);
			c3DVehicle.KickPassengerOff(passenger);
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int MoveTo(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 3);
			FenreVio.C3DVehicle c3DVehicle = (FenreVio.C3DVehicle)ToLua.CheckObject<FenreVio.C3DVehicle>(L, 1);
			// ToVector3 converts the Lua value at index 2 into a Vector3 struct. CheckArgsCount
			// has already fixed the count at three, but the value itself goes through ToVector3
			// rather than a Check call.
			UnityEngine.Vector3 destination = ToLua.ToVector3(L, 2);
			float speed = (float)LuaDLL.luaL_checknumber(L, 3);
			c3DVehicle.MoveTo(destination, speed);
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int StopMoving(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 1);
			FenreVio.C3DVehicle c3DVehicle = (FenreVio.C3DVehicle)ToLua.CheckObject<FenreVio.C3DVehicle>(L, 1);
			c3DVehicle.StopMoving();
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int StopMoveTo(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 4);
			FenreVio.C3DVehicle c3DVehicle = (FenreVio.C3DVehicle)ToLua.CheckObject<FenreVio.C3DVehicle>(L, 1);
			UnityEngine.Vector3 dest = ToLua.ToVector3(L, 2);
			float stopRad = (float)LuaDLL.luaL_checknumber(L, 3);
			// The double from Lua is cast to int, which truncates toward zero: 2.9 becomes 2 and
			// -1.5 becomes -1.
			int keepDist = (int)LuaDLL.luaL_checknumber(L, 4);
			c3DVehicle.StopMoveTo(dest, stopRad, keepDist);
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int TurnTo(IntPtr L)
	{
		int result;
		try
		{
			// Both TurnTo overloads take three stack slots, so the type at index 3 decides which
			// one runs. For example, v:TurnTo(90, 0) calls TurnTo(float, float) and v:TurnTo(90,
			// true) calls TurnTo(float, bool). A call such as v:TurnTo(90), with a top of 2,
			// matches neither branch and throws.
			int num = LuaDLL.lua_gettop(L);
			if (num == 3 && TypeChecker.CheckTypes<float>(L, 3))
			{
				FenreVio.C3DVehicle c3DVehicle = (FenreVio.C3DVehicle)ToLua.CheckObject<FenreVio.C3DVehicle>(L, 1);
				float angle = (float)LuaDLL.luaL_checknumber(L, 2);
				// lua_tonumber is used without a check because CheckTypes<float> has already
				// confirmed that index 3 holds a number.
				float angleBase = (float)LuaDLL.lua_tonumber(L, 3);
				c3DVehicle.TurnTo(angle, angleBase);
				result = 0;
			}
			else if (num == 3 && TypeChecker.CheckTypes<bool>(L, 3))
			{
				FenreVio.C3DVehicle c3DVehicle2 = (FenreVio.C3DVehicle)ToLua.CheckObject<FenreVio.C3DVehicle>(L, 1);
				float angle2 = (float)LuaDLL.luaL_checknumber(L, 2);
				// lua_toboolean reads index 3 without a check, since CheckTypes<bool> has already
				// confirmed it holds a boolean.
				bool turnBody = LuaDLL.lua_toboolean(L, 3);
				c3DVehicle2.TurnTo(angle2, turnBody);
				result = 0;
			}
			else
			{
				result = LuaDLL.luaL_throw(L, "invalid arguments to method: FenreVio.C3DVehicle.TurnTo");
			}
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int LookAt(IntPtr L)
	{
		int result;
		try
		{
			// LookAt dispatches only on argument count. With two slots, turnBody defaults to
			// false; with three, the third must be a boolean. Both paths push the returned
			// Quaternion.
			int num = LuaDLL.lua_gettop(L);
			if (num == 2)
			{
				FenreVio.C3DVehicle c3DVehicle = (FenreVio.C3DVehicle)ToLua.CheckObject<FenreVio.C3DVehicle>(L, 1);
				UnityEngine.Vector3 lookDir = ToLua.ToVector3(L, 2);
				// The two-argument form passes false explicitly, so v:LookAt(dir) behaves like
				// v:LookAt(dir, false).
				UnityEngine.Quaternion ret = c3DVehicle.LookAt(lookDir, false);
				ToLua.Push(L, ret);
				result = 1;
			}
			else if (num == 3)
			{
				FenreVio.C3DVehicle c3DVehicle2 = (FenreVio.C3DVehicle)ToLua.CheckObject<FenreVio.C3DVehicle>(L, 1);
				UnityEngine.Vector3 lookDir2 = ToLua.ToVector3(L, 2);
				// Unlike the TurnTo overloads, this branch does not inspect the type first.
				// luaL_checkboolean raises a Lua error when index 3 is not a boolean.
				bool turnBody = LuaDLL.luaL_checkboolean(L, 3);
				UnityEngine.Quaternion ret2 = c3DVehicle2.LookAt(lookDir2, turnBody);
				ToLua.Push(L, ret2);
				result = 1;
			}
			else
			{
				result = LuaDLL.luaL_throw(L, "invalid arguments to method: FenreVio.C3DVehicle.LookAt");
			}
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int EnableAnimEvent(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 2);
			FenreVio.C3DVehicle c3DVehicle = (FenreVio.C3DVehicle)ToLua.CheckObject<FenreVio.C3DVehicle>(L, 1);
			// luaL_checkboolean requires an actual boolean at index 2, so passing a number such as
			// 1 raises a Lua error.
			bool var = LuaDLL.luaL_checkboolean(L, 2);
			c3DVehicle.EnableAnimEvent(var);
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int SetAnimGroup(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 2);
			FenreVio.C3DVehicle c3DVehicle = (FenreVio.C3DVehicle)ToLua.CheckObject<FenreVio.C3DVehicle>(L, 1);
			// The group number is truncated to int, so SetAnimGroup(3.7) sets group 3.
			// GetAnimGroup then returns that truncated value.
			int group = (int)LuaDLL.luaL_checknumber(L, 2);
			c3DVehicle.SetAnimGroup(group);
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int GetAnimGroup(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 1);
			FenreVio.C3DVehicle c3DVehicle = (FenreVio.C3DVehicle)ToLua.CheckObject<FenreVio.C3DVehicle>(L, 1);
			int g = c3DVehicle.GetAnimGroup();
			// The int group goes back as a Lua integer, which makes a matching
			// SetAnimGroup/GetAnimGroup pair round-trip whole numbers unchanged.
			LuaDLL.lua_pushinteger(L, g);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int get_m_moveAgent(IntPtr L)
	{
		// obj is declared outside the try block so that the catch block can pass it to
		// toluaL_exception along with the nil-index message.
		object obj = null;
		int result;
		try
		{
			// ToObject does no type check, and the direct cast that follows does. A wrong type
			// throws InvalidCastException, and a nil self throws NullReferenceException on the
			// member access; both are caught below.
			obj = ToLua.ToObject(L, 1);
			FenreVio.C3DVehicle c3DVehicle = (FenreVio.C3DVehicle)obj;
			MoveAgent m_moveAgent = c3DVehicle.m_moveAgent;
			// The MoveAgent reference itself is pushed, so Lua code holding it works on the same
			// object the vehicle uses.
			ToLua.PushObject(L, m_moveAgent);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index m_moveAgent on a nil value");
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int get_m_smoothRotater(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			FenreVio.C3DVehicle c3DVehicle = (FenreVio.C3DVehicle)obj;
			SmoothRotater m_smoothRotater = c3DVehicle.m_smoothRotater;
			ToLua.PushObject(L, m_smoothRotater);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index m_smoothRotater on a nil value");
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int get_angleSpeed(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			FenreVio.C3DVehicle c3DVehicle = (FenreVio.C3DVehicle)obj;
			float angleSpeed = c3DVehicle.angleSpeed;
			// The float widens losslessly to the double that lua_pushnumber takes.
			LuaDLL.lua_pushnumber(L, angleSpeed);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index angleSpeed on a nil value");
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int get_m_animClusterID(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			FenreVio.C3DVehicle c3DVehicle = (FenreVio.C3DVehicle)obj;
			int m_animClusterID = c3DVehicle.m_animClusterID;
			// The cluster id goes back as a Lua integer.
			LuaDLL.lua_pushinteger(L, m_animClusterID);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index m_animClusterID on a nil value");
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int get_Driver(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			FenreVio.C3DVehicle c3DVehicle = (FenreVio.C3DVehicle)obj;
			FenreVio.C3DCharacter driver = c3DVehicle.Driver;
			// Driver is pushed as an object reference through PushObject, like the other
			// reference-typed members.
			ToLua.PushObject(L, driver);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index Driver on a nil value");
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int get_hasDriver(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			FenreVio.C3DVehicle c3DVehicle = (FenreVio.C3DVehicle)obj;
			bool hasDriver = c3DVehicle.hasDriver;
			// hasDriver becomes a Lua boolean, not a number.
			LuaDLL.lua_pushboolean(L, hasDriver);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index hasDriver on a nil value");
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int get_Position(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			FenreVio.C3DVehicle c3DVehicle = (FenreVio.C3DVehicle)obj;
			UnityEngine.Vector3 position = c3DVehicle.Position;
			// Position yields a Vector3 struct, so Lua receives a copy. Changing its fields in Lua
			// does not move the vehicle; only assigning Position through set_Position does.
			ToLua.Push(L, position);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index Position on a nil value");
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int get_Rotation(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			FenreVio.C3DVehicle c3DVehicle = (FenreVio.C3DVehicle)obj;
			UnityEngine.Quaternion rotation = c3DVehicle.Rotation;
			// The Quaternion is a struct, so Lua receives a copy, and only set_Rotation changes
			// the vehicle's rotation.
			ToLua.Push(L, rotation);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index Rotation on a nil value");
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int set_m_moveAgent(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			FenreVio.C3DVehicle c3DVehicle = (FenreVio.C3DVehicle)obj;
			// Setters take the object at index 1 and the new value at index 2, with no
			// argument-count check. CheckObject<MoveAgent> raises an error if the value has
			// another type.
			MoveAgent m_moveAgent = (MoveAgent)ToLua.CheckObject<MoveAgent>(L, 2);
			c3DVehicle.m_moveAgent = m_moveAgent;
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index m_moveAgent on a nil value");
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int set_m_smoothRotater(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			FenreVio.C3DVehicle c3DVehicle = (FenreVio.C3DVehicle)obj;
			// The SmoothRotater value is type-checked the same way before being stored on the
			// vehicle.
			SmoothRotater m_smoothRotater = (SmoothRotater)ToLua.CheckObject<SmoothRotater>(L, 2);
			c3DVehicle.m_smoothRotater = m_smoothRotater;
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index m_smoothRotater on a nil value");
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int set_angleSpeed(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			FenreVio.C3DVehicle c3DVehicle = (FenreVio.C3DVehicle)obj;
			// The new angular speed is narrowed from double to float before being stored.
			float angleSpeed = (float)LuaDLL.luaL_checknumber(L, 2);
			c3DVehicle.angleSpeed = angleSpeed;
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index angleSpeed on a nil value");
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int set_m_animClusterID(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			FenreVio.C3DVehicle c3DVehicle = (FenreVio.C3DVehicle)obj;
			// The assigned id is truncated to int, so assigning 4.9 stores 4.
			int m_animClusterID = (int)LuaDLL.luaL_checknumber(L, 2);
			c3DVehicle.m_animClusterID = m_animClusterID;
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index m_animClusterID on a nil value");
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int set_Position(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			FenreVio.C3DVehicle c3DVehicle = (FenreVio.C3DVehicle)obj;
			// ToVector3 converts the Lua value at index 2 into a Vector3 struct, which is then
			// assigned to Position.
			UnityEngine.Vector3 position = ToLua.ToVector3(L, 2);
			c3DVehicle.Position = position;
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index Position on a nil value");
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int set_Rotation(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			FenreVio.C3DVehicle c3DVehicle = (FenreVio.C3DVehicle)obj;
			// ToQuaternion converts the Lua value at index 2 into a Quaternion struct, which is
			// then assigned to Rotation.
			UnityEngine.Quaternion rotation = ToLua.ToQuaternion(L, 2);
			c3DVehicle.Rotation = rotation;
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index Rotation on a nil value");
		}
		return result;
	}
}
