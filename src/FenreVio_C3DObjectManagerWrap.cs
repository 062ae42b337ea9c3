/*
 * Exposes the members of FenreVio.C3DObjectManager to Lua scripts through ToLua. Register builds a
 * Lua class table whose entries point at the static callbacks below. Each callback reads its
 * arguments off the Lua stack, calls the matching C# method on the manager in slot 1 and pushes
 * any result back. The exception is get_Instance, which reads a static property and ignores the
 * stack. Methods with two C# overloads choose one by counting stack slots, while single-signature
 * methods demand an exact count through CheckArgsCount. Every callback catches C# exceptions and
 * turns them into Lua errors, so a bad argument surfaces in the calling script.
 */
using System;
using LuaInterface;

/// <summary>
/// Has no instance state; everything it does flows through Register and the static callbacks it
/// installs.
/// </summary>
public class FenreVio_C3DObjectManagerWrap {
	/// <summary>
	/// Must run against a LuaState before any script uses C3DObjectManager. The string given to
	/// each RegFunction is the name scripts call, so renaming a string breaks scripts even if the
	/// C# method keeps its name.
	/// </summary>
	public static void Register(LuaInterface.LuaState L) {
		// Opens the Lua class table for C3DObjectManager and records UpdateObjectManager as its
		// base type. Every RegFunction and RegVar below must sit between this call and EndClass.
		L.BeginClass(typeof(FenreVio.C3DObjectManager), typeof(UpdateObjectManager), null);
		L.RegFunction("CreateCharacter", CreateCharacter);
		L.RegFunction("SyncCreateCharacter", SyncCreateCharacter);
		L.RegFunction("CreateDynamicObject", CreateDynamicObject);
		L.RegFunction("CreateBuilding", CreateBuilding);
		L.RegFunction("AddBuilding", AddBuilding);
		L.RegFunction("CreatePickupObj", CreatePickupObj);
		L.RegFunction("CreateDeadBox", CreateDeadBox);
		L.RegFunction("CreateCutsceneTarget", CreateCutsceneTarget);
		L.RegFunction("CreateVehicle", CreateVehicle);
		L.RegFunction("CreateSubObject", CreateSubObject);
		L.RegFunction("Clone", Clone);
		L.RegFunction("GetChar", GetChar);
		L.RegFunction("GetObj", GetObj);
		L.RegFunction("GetBuilding", GetBuilding);
		L.RegFunction("GetDeadBox", GetDeadBox);
		L.RegFunction("GetVehicle", GetVehicle);
		L.RegFunction("GetCutsceneTarget", GetCutsceneTarget);
		L.RegFunction("GetPickupObj", GetPickupObj);
		L.RegFunction("GetSubObj", GetSubObj);
		// The Lua names keep the C# spelling Destory, so scripts call DestoryObj,
		// DestoryPickupObj, DestoryDeadBox and DestoryCutsceneObj. DestroyBuildingObj alone is
		// spelled Destroy.
		L.RegFunction("DestoryObj", DestoryObj);
		L.RegFunction("DestroyBuildingObj", DestroyBuildingObj);
		L.RegFunction("DestoryPickupObj", DestoryPickupObj);
		L.RegFunction("DestoryDeadBox", DestoryDeadBox);
		L.RegFunction("DestoryCutsceneObj", DestoryCutsceneObj);
		L.RegFunction("ClearAll", ClearAll);
		// __tostring is the Lua metamethod behind tostring() and print. It is routed to ToLua's
		// shared op_ToString rather than to a callback in this class.
		L.RegFunction("__tostring", LuaInterface.ToLua.op_ToString);
		// Both properties pass null as the setter, so scripts can read needCache and Instance but
		// no setter is registered for either.
		L.RegVar("needCache", get_needCache, null);
		L.RegVar("Instance", get_Instance, null);
		L.EndClass();
	}
	
	/// <summary>
	/// Marks the static method as a native LuaCSFunction callback, which ahead-of-time Unity builds
	/// need before a managed method can be handed to the Lua runtime. Every callback here carries
	/// it and returns how many values it left on the Lua stack.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int CreateCharacter(System.IntPtr L) {
		try {
			// lua_gettop counts every stack slot including the receiver. For example,
			// mgr:CreateCharacter(id, n, name, pos, f, flag, k) arrives with 8.
			int count = LuaInterface.LuaDLL.lua_gettop(L);
			
			// Eight slots select the call that passes null as the trailing string, and nine slots
			// read that string from slot 9. Any other count falls through to the throw below.
			if (count == 8) {
				FenreVio.C3DObjectManager obj = (FenreVio.C3DObjectManager)LuaInterface.ToLua.CheckObject< FenreVio.C3DObjectManager>(L, 1);
				// Reads the id in slot 2 as a 64-bit long; the create, get and id-based destroy
				// callbacks all read their id this way.
				long arg0 = LuaInterface.LuaDLL.tolua_checkint64(L, 2);
				// luaL_checknumber yields a double and the cast truncates toward zero, so a Lua
				// value of 3.9 arrives as 3. A non-number raises a Lua error before the manager is
				// called.
				System.Int32 arg1 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 3);
				string arg2 = LuaInterface.ToLua.CheckString(L, 4);
				UnityEngine.Vector3 arg3 = LuaInterface.ToLua.ToVector3(L, 5);
				float arg4 = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 6);
				// luaL_checkboolean requires slot 7 to hold a boolean.
				System.Boolean arg5 = LuaInterface.LuaDLL.luaL_checkboolean(L, 7);
				System.Int32 arg6 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 8);
				FenreVio.C3DCharacter o = obj.CreateCharacter(arg0, arg1, arg2, arg3, arg4, arg5, arg6, null);
				// PushObject places the returned character on the stack, and return 1 tells Lua
				// that one result is waiting.
				LuaInterface.ToLua.PushObject(L, o);
				return 1;
			}
			else if (count == 9) {
				FenreVio.C3DObjectManager obj = (FenreVio.C3DObjectManager)LuaInterface.ToLua.CheckObject< FenreVio.C3DObjectManager>(L, 1);
				long arg0 = LuaInterface.LuaDLL.tolua_checkint64(L, 2);
				System.Int32 arg1 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 3);
				string arg2 = LuaInterface.ToLua.CheckString(L, 4);
				UnityEngine.Vector3 arg3 = LuaInterface.ToLua.ToVector3(L, 5);
				float arg4 = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 6);
				System.Boolean arg5 = LuaInterface.LuaDLL.luaL_checkboolean(L, 7);
				System.Int32 arg6 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 8);
				string arg7 = LuaInterface.ToLua.CheckString(L, 9);
				FenreVio.C3DCharacter o = obj.CreateCharacter(arg0, arg1, arg2, arg3, arg4, arg5, arg6, arg7);
				LuaInterface.ToLua.PushObject(L, o);
				return 1;
			}
			else {		
				// luaL_throw raises a Lua error naming the C# method. Its int result is returned
				// so the callback still satisfies the LuaCSFunction signature.
				return LuaInterface.LuaDLL.luaL_throw(L, "invalid arguments to method: FenreVio.C3DObjectManager.CreateCharacter");
			}
		}
		catch(Exception e) {
			// Exceptions thrown while reading arguments or inside the manager become a Lua error
			// here, instead of leaving the native callback as a C# exception.
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}
	
	[MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int SyncCreateCharacter(System.IntPtr L) {
		try {
			int count = LuaInterface.LuaDLL.lua_gettop(L);
			
			// Uses the same slot layout and overload choice as CreateCharacter: 8 slots pass null
			// for the trailing string and 9 slots read it from slot 9. Only the manager method
			// that is called differs.
			if (count == 8) {
				FenreVio.C3DObjectManager obj = (FenreVio.C3DObjectManager)LuaInterface.ToLua.CheckObject< FenreVio.C3DObjectManager>(L, 1);
				long arg0 = LuaInterface.LuaDLL.tolua_checkint64(L, 2);
				System.Int32 arg1 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 3);
				string arg2 = LuaInterface.ToLua.CheckString(L, 4);
				UnityEngine.Vector3 arg3 = LuaInterface.ToLua.ToVector3(L, 5);
				float arg4 = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 6);
				System.Boolean arg5 = LuaInterface.LuaDLL.luaL_checkboolean(L, 7);
				System.Int32 arg6 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 8);
				FenreVio.C3DCharacter o = obj.SyncCreateCharacter(arg0, arg1, arg2, arg3, arg4, arg5, arg6, null);
				LuaInterface.ToLua.PushObject(L, o);
				return 1;
			}
			else if (count == 9) {
				FenreVio.C3DObjectManager obj = (FenreVio.C3DObjectManager)LuaInterface.ToLua.CheckObject< FenreVio.C3DObjectManager>(L, 1);
				long arg0 = LuaInterface.LuaDLL.tolua_checkint64(L, 2);
				System.Int32 arg1 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 3);
				string arg2 = LuaInterface.ToLua.CheckString(L, 4);
				UnityEngine.Vector3 arg3 = LuaInterface.ToLua.ToVector3(L, 5);
				float arg4 = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 6);
				System.Boolean arg5 = LuaInterface.LuaDLL.luaL_checkboolean(L, 7);
				System.Int32 arg6 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 8);
				string arg7 = LuaInterface.ToLua.CheckString(L, 9);
				FenreVio.C3DCharacter o = obj.SyncCreateCharacter(arg0, arg1, arg2, arg3, arg4, arg5, arg6, arg7);
				LuaInterface.ToLua.PushObject(L, o);
				return 1;
			}
			else {		
				return LuaInterface.LuaDLL.luaL_throw(L, "invalid arguments to method: FenreVio.C3DObjectManager.SyncCreateCharacter");
			}
		}
		catch(Exception e) {
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}
	
	[MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int CreateDynamicObject(System.IntPtr L) {
		try {
			int count = LuaInterface.LuaDLL.lua_gettop(L);
			
			// Seven slots call CreateDynamicObject with a null LuaFunction in place of the last
			// argument.
			if (count == 7) {
				FenreVio.C3DObjectManager obj = (FenreVio.C3DObjectManager)LuaInterface.ToLua.CheckObject< FenreVio.C3DObjectManager>(L, 1);
				long arg0 = LuaInterface.LuaDLL.tolua_checkint64(L, 2);
				System.Int32 arg1 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 3);
				string arg2 = LuaInterface.ToLua.CheckString(L, 4);
				UnityEngine.Vector3 arg3 = LuaInterface.ToLua.ToVector3(L, 5);
				float arg4 = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 6);
				System.Boolean arg5 = LuaInterface.LuaDLL.luaL_checkboolean(L, 7);
				FenreVio.C3DDynamicObject o = obj.CreateDynamicObject(arg0, arg1, arg2, arg3, arg4, arg5, null);
				LuaInterface.ToLua.PushObject(L, o);
				return 1;
			}
			else if (count == 8) {
				FenreVio.C3DObjectManager obj = (FenreVio.C3DObjectManager)LuaInterface.ToLua.CheckObject< FenreVio.C3DObjectManager>(L, 1);
				long arg0 = LuaInterface.LuaDLL.tolua_checkint64(L, 2);
				System.Int32 arg1 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 3);
				string arg2 = LuaInterface.ToLua.CheckString(L, 4);
				UnityEngine.Vector3 arg3 = LuaInterface.ToLua.ToVector3(L, 5);
				float arg4 = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 6);
				System.Boolean arg5 = LuaInterface.LuaDLL.luaL_checkboolean(L, 7);
				// In the eight-slot form, slot 8 is read as a Lua function reference and handed to
				// the manager unchanged.
				LuaInterface.LuaFunction arg6 = LuaInterface.ToLua.CheckLuaFunction(L, 8);
				FenreVio.C3DDynamicObject o = obj.CreateDynamicObject(arg0, arg1, arg2, arg3, arg4, arg5, arg6);
				LuaInterface.ToLua.PushObject(L, o);
				return 1;
			}
			else {		
				return LuaInterface.LuaDLL.luaL_throw(L, "invalid arguments to method: FenreVio.C3DObjectManager.CreateDynamicObject");
			}
		}
		catch(Exception e) {
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}
	
	[MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int CreateBuilding(System.IntPtr L) {
		try {
			// CheckArgsCount demands exactly 7 slots, the receiver plus six arguments. Any other
			// count fails before an argument is read.
			LuaInterface.ToLua.CheckArgsCount(L, 7);
			FenreVio.C3DObjectManager obj = (FenreVio.C3DObjectManager)LuaInterface.ToLua.CheckObject< FenreVio.C3DObjectManager>(L, 1);
			long arg0 = LuaInterface.LuaDLL.tolua_checkint64(L, 2);
			string arg1 = LuaInterface.ToLua.CheckString(L, 3);
			UnityEngine.Vector3 arg2 = LuaInterface.ToLua.ToVector3(L, 4);
			float arg3 = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 5);
			System.Boolean arg4 = LuaInterface.LuaDLL.luaL_checkboolean(L, 6);
			// The trailing string here is required because CreateBuilding has only one signature,
			// unlike CreateCharacter.
			string arg5 = LuaInterface.ToLua.CheckString(L, 7);
			FenreVio.C3DCampObject o = obj.CreateBuilding(arg0, arg1, arg2, arg3, arg4, arg5);
			LuaInterface.ToLua.PushObject(L, o);
			return 1;
		}
		catch(Exception e) {
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}
	
	[MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int AddBuilding(System.IntPtr L) {
		try {
			LuaInterface.ToLua.CheckArgsCount(L, 4);
			FenreVio.C3DObjectManager obj = (FenreVio.C3DObjectManager)LuaInterface.ToLua.CheckObject< FenreVio.C3DObjectManager>(L, 1);
			long arg0 = LuaInterface.LuaDLL.tolua_checkint64(L, 2);
			// The GameObject is read through the non-generic CheckObject with an explicit typeof,
			// then cast.
			UnityEngine.GameObject arg1 = (UnityEngine.GameObject)LuaInterface.ToLua.CheckObject(L, 3, typeof(UnityEngine.GameObject));
			System.Boolean arg2 = LuaInterface.LuaDLL.luaL_checkboolean(L, 4);
			// AddBuilding takes an existing GameObject, where CreateBuilding takes a string and a
			// position.
			FenreVio.C3DCampObject o = obj.AddBuilding(arg0, arg1, arg2);
			LuaInterface.ToLua.PushObject(L, o);
			return 1;
		}
		catch(Exception e) {
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}
	
	[MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int CreatePickupObj(System.IntPtr L) {
		try {
			// CreatePickupObj and CreateDeadBox share this six-slot layout: receiver, id, string,
			// position, number and flag. Both push a C3DDynamicObject.
			LuaInterface.ToLua.CheckArgsCount(L, 6);
			FenreVio.C3DObjectManager obj = (FenreVio.C3DObjectManager)LuaInterface.ToLua.CheckObject< FenreVio.C3DObjectManager>(L, 1);
			long arg0 = LuaInterface.LuaDLL.tolua_checkint64(L, 2);
			string arg1 = LuaInterface.ToLua.CheckString(L, 3);
			UnityEngine.Vector3 arg2 = LuaInterface.ToLua.ToVector3(L, 4);
			float arg3 = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 5);
			System.Boolean arg4 = LuaInterface.LuaDLL.luaL_checkboolean(L, 6);
			FenreVio.C3DDynamicObject o = obj.CreatePickupObj(arg0, arg1, arg2, arg3, arg4);
			LuaInterface.ToLua.PushObject(L, o);
			return 1;
		}
		catch(Exception e) {
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}
	
	[MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int CreateDeadBox(System.IntPtr L) {
		try {
			LuaInterface.ToLua.CheckArgsCount(L, 6);
			FenreVio.C3DObjectManager obj = (FenreVio.C3DObjectManager)LuaInterface.ToLua.CheckObject< FenreVio.C3DObjectManager>(L, 1);
			long arg0 = LuaInterface.LuaDLL.tolua_checkint64(L, 2);
			string arg1 = LuaInterface.ToLua.CheckString(L, 3);
			UnityEngine.Vector3 arg2 = LuaInterface.ToLua.ToVector3(L, 4);
			float arg3 = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 5);
			System.Boolean arg4 = LuaInterface.LuaDLL.luaL_checkboolean(L, 6);
			FenreVio.C3DDynamicObject o = obj.CreateDeadBox(arg0, arg1, arg2, arg3, arg4);
			LuaInterface.ToLua.PushObject(L, o);
			return 1;
		}
		catch(Exception e) {
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}
	
	[MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int CreateCutsceneTarget(System.IntPtr L) {
		try {
			LuaInterface.ToLua.CheckArgsCount(L, 6);
			FenreVio.C3DObjectManager obj = (FenreVio.C3DObjectManager)LuaInterface.ToLua.CheckObject< FenreVio.C3DObjectManager>(L, 1);
			long arg0 = LuaInterface.LuaDLL.tolua_checkint64(L, 2);
			// Here the position follows the id directly and the string comes last, in slot 6,
			// unlike the create methods above.
			UnityEngine.Vector3 arg1 = LuaInterface.ToLua.ToVector3(L, 3);
			float arg2 = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 4);
			System.Boolean arg3 = LuaInterface.LuaDLL.luaL_checkboolean(L, 5);
			string arg4 = LuaInterface.ToLua.CheckString(L, 6);
			FenreVio.C3DCutsceneTargetObj o = obj.CreateCutsceneTarget(arg0, arg1, arg2, arg3, arg4);
			LuaInterface.ToLua.PushObject(L, o);
			return 1;
		}
		catch(Exception e) {
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}
	
	[MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int CreateVehicle(System.IntPtr L) {
		try {
			int count = LuaInterface.LuaDLL.lua_gettop(L);
			
			// Seven slots call CreateVehicle with false for its final bool, and eight slots read
			// that bool from slot 8. In both branches slot 6 is a Lua function and slot 7 an
			// integer truncated from a Lua number.
			if (count == 7) {
				FenreVio.C3DObjectManager obj = (FenreVio.C3DObjectManager)LuaInterface.ToLua.CheckObject< FenreVio.C3DObjectManager>(L, 1);
				long arg0 = LuaInterface.LuaDLL.tolua_checkint64(L, 2);
				string arg1 = LuaInterface.ToLua.CheckString(L, 3);
				UnityEngine.Vector3 arg2 = LuaInterface.ToLua.ToVector3(L, 4);
				float arg3 = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 5);
				LuaInterface.LuaFunction arg5 = LuaInterface.ToLua.CheckLuaFunction(L, 6);
				System.Int32 arg6 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 7);
				FenreVio.C3DVehicle o = obj.CreateVehicle(arg0, arg1, arg2, arg3, arg5, arg6, false);
				LuaInterface.ToLua.PushObject(L, o);
				return 1;
			}
			else if (count == 8) {
				FenreVio.C3DObjectManager obj = (FenreVio.C3DObjectManager)LuaInterface.ToLua.CheckObject< FenreVio.C3DObjectManager>(L, 1);
				long arg0 = LuaInterface.LuaDLL.tolua_checkint64(L, 2);
				string arg1 = LuaInterface.ToLua.CheckString(L, 3);
				UnityEngine.Vector3 arg2 = LuaInterface.ToLua.ToVector3(L, 4);
				float arg3 = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 5);
				LuaInterface.LuaFunction arg5 = LuaInterface.ToLua.CheckLuaFunction(L, 6);
				System.Int32 arg6 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 7);
				System.Boolean arg7 = LuaInterface.LuaDLL.luaL_checkboolean(L, 8);
				// Apart from reading the bool from slot 8, this branch matches the seven-slot
				// branch above.
				FenreVio.C3DVehicle o = obj.CreateVehicle(arg0, arg1, arg2, arg3, arg5, arg6, arg7);
				LuaInterface.ToLua.PushObject(L, o);
				return 1;
			}
			else {		
				return LuaInterface.LuaDLL.luaL_throw(L, "invalid arguments to method: FenreVio.C3DObjectManager.CreateVehicle");
			}
		}
		catch(Exception e) {
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}
	
	[MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int CreateSubObject(System.IntPtr L) {
		try {
			// Takes five slots: receiver, id, string, position and number, with no flag argument.
			LuaInterface.ToLua.CheckArgsCount(L, 5);
			FenreVio.C3DObjectManager obj = (FenreVio.C3DObjectManager)LuaInterface.ToLua.CheckObject< FenreVio.C3DObjectManager>(L, 1);
			long arg0 = LuaInterface.LuaDLL.tolua_checkint64(L, 2);
			string arg1 = LuaInterface.ToLua.CheckString(L, 3);
			UnityEngine.Vector3 arg2 = LuaInterface.ToLua.ToVector3(L, 4);
			float arg3 = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 5);
			FenreVio.C3DDynamicObject o = obj.CreateSubObject(arg0, arg1, arg2, arg3);
			LuaInterface.ToLua.PushObject(L, o);
			return 1;
		}
		catch(Exception e) {
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}
	
	[MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int Clone(System.IntPtr L) {
		try {
			LuaInterface.ToLua.CheckArgsCount(L, 4);
			FenreVio.C3DObjectManager obj = (FenreVio.C3DObjectManager)LuaInterface.ToLua.CheckObject< FenreVio.C3DObjectManager>(L, 1);
			// For Clone, slot 2 holds the id and slot 3 the entity to copy from. The pushed result
			// is typed only as Entity.
			long arg0 = LuaInterface.LuaDLL.tolua_checkint64(L, 2);
			FenreVio.Entity arg1 = (FenreVio.Entity)LuaInterface.ToLua.CheckObject< FenreVio.Entity>(L, 3);
			System.Boolean arg2 = LuaInterface.LuaDLL.luaL_checkboolean(L, 4);
			FenreVio.Entity o = obj.Clone(arg0, arg1, arg2);
			LuaInterface.ToLua.PushObject(L, o);
			return 1;
		}
		catch(Exception e) {
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}
	
	[MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int GetChar(System.IntPtr L) {
		try {
			// Each Get callback takes exactly the receiver and a 64-bit id, and pushes whatever
			// the manager returns for that id.
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			FenreVio.C3DObjectManager obj = (FenreVio.C3DObjectManager)LuaInterface.ToLua.CheckObject< FenreVio.C3DObjectManager>(L, 1);
			long arg0 = LuaInterface.LuaDLL.tolua_checkint64(L, 2);
			FenreVio.C3DCharacter o = obj.GetChar(arg0);
			LuaInterface.ToLua.PushObject(L, o);
			return 1;
		}
		catch(Exception e) {
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}
	
	[MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int GetObj(System.IntPtr L) {
		try {
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			FenreVio.C3DObjectManager obj = (FenreVio.C3DObjectManager)LuaInterface.ToLua.CheckObject< FenreVio.C3DObjectManager>(L, 1);
			long arg0 = LuaInterface.LuaDLL.tolua_checkint64(L, 2);
			FenreVio.C3DDynamicObject o = obj.GetObj(arg0);
			LuaInterface.ToLua.PushObject(L, o);
			return 1;
		}
		catch(Exception e) {
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}
	
	[MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int GetBuilding(System.IntPtr L) {
		try {
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			FenreVio.C3DObjectManager obj = (FenreVio.C3DObjectManager)LuaInterface.ToLua.CheckObject< FenreVio.C3DObjectManager>(L, 1);
			long arg0 = LuaInterface.LuaDLL.tolua_checkint64(L, 2);
			FenreVio.C3DCampObject o = obj.GetBuilding(arg0);
			LuaInterface.ToLua.PushObject(L, o);
			return 1;
		}
		catch(Exception e) {
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}
	
	[MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int GetDeadBox(System.IntPtr L) {
		try {
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			FenreVio.C3DObjectManager obj = (FenreVio.C3DObjectManager)LuaInterface.ToLua.CheckObject< FenreVio.C3DObjectManager>(L, 1);
			long arg0 = LuaInterface.LuaDLL.tolua_checkint64(L, 2);
			FenreVio.C3DDynamicObject o = obj.GetDeadBox(arg0);
			LuaInterface.ToLua.PushObject(L, o);
			return 1;
		}
		catch(Exception e) {
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}
	
	[MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int GetVehicle(System.IntPtr L) {
		try {
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			FenreVio.C3DObjectManager obj = (FenreVio.C3DObjectManager)LuaInterface.ToLua.CheckObject< FenreVio.C3DObjectManager>(L, 1);
			long arg0 = LuaInterface.LuaDLL.tolua_checkint64(L, 2);
			FenreVio.C3DVehicle o = obj.GetVehicle(arg0);
			LuaInterface.ToLua.PushObject(L, o);
			return 1;
		}
		catch(Exception e) {
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}
	
	[MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int GetCutsceneTarget(System.IntPtr L) {
		try {
			// Reads only the receiver, because GetCutsceneTarget takes no id, unlike the other
			// lookups.
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			FenreVio.C3DObjectManager obj = (FenreVio.C3DObjectManager)LuaInterface.ToLua.CheckObject< FenreVio.C3DObjectManager>(L, 1);
			FenreVio.C3DCutsceneTargetObj o = obj.GetCutsceneTarget();
			LuaInterface.ToLua.PushObject(L, o);
			return 1;
		}
		catch(Exception e) {
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}
	
	[MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int GetPickupObj(System.IntPtr L) {
		try {
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			FenreVio.C3DObjectManager obj = (FenreVio.C3DObjectManager)LuaInterface.ToLua.CheckObject< FenreVio.C3DObjectManager>(L, 1);
			long arg0 = LuaInterface.LuaDLL.tolua_checkint64(L, 2);
			FenreVio.C3DDynamicObject o = obj.GetPickupObj(arg0);
			LuaInterface.ToLua.PushObject(L, o);
			return 1;
		}
		catch(Exception e) {
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}
	
	[MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int GetSubObj(System.IntPtr L) {
		try {
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			FenreVio.C3DObjectManager obj = (FenreVio.C3DObjectManager)LuaInterface.ToLua.CheckObject< FenreVio.C3DObjectManager>(L, 1);
			long arg0 = LuaInterface.LuaDLL.tolua_checkint64(L, 2);
			FenreVio.C3DDynamicObject o = obj.GetSubObj(arg0);
			LuaInterface.ToLua.PushObject(L, o);
			return 1;
		}
		catch(Exception e) {
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}
	
	[MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int DestoryObj(System.IntPtr L) {
		try {
			int count = LuaInterface.LuaDLL.lua_gettop(L);
			
			// Two slots choose the overload that takes the Entity itself. Three slots choose the
			// one that takes a 64-bit id and an integer. Neither pushes a value, hence return 0.
			if (count == 2) {
				FenreVio.C3DObjectManager obj = (FenreVio.C3DObjectManager)LuaInterface.ToLua.CheckObject< FenreVio.C3DObjectManager>(L, 1);
				FenreVio.Entity arg0 = (FenreVio.Entity)LuaInterface.ToLua.CheckObject< FenreVio.Entity>(L, 2);
				obj.DestoryObj(arg0);
				return 0;
			}
			else if (count == 3) {
				FenreVio.C3DObjectManager obj = (FenreVio.C3DObjectManager)LuaInterface.ToLua.CheckObject< FenreVio.C3DObjectManager>(L, 1);
				long arg0 = LuaInterface.LuaDLL.tolua_checkint64(L, 2);
				System.Int32 arg1 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 3);
				obj.DestoryObj(arg0, arg1);
				return 0;
			}
			else {		
				return LuaInterface.LuaDLL.luaL_throw(L, "invalid arguments to method: FenreVio.C3DObjectManager.DestoryObj");
			}
		}
		catch(Exception e) {
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}
	
	[MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int DestroyBuildingObj(System.IntPtr L) {
		try {
			// Takes the building id and returns nothing to Lua. The same exact-two-slot pattern
			// follows for DestoryPickupObj and DestoryDeadBox.
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			FenreVio.C3DObjectManager obj = (FenreVio.C3DObjectManager)LuaInterface.ToLua.CheckObject< FenreVio.C3DObjectManager>(L, 1);
			long arg0 = LuaInterface.LuaDLL.tolua_checkint64(L, 2);
			obj.DestroyBuildingObj(arg0);
			return 0;
		}
		catch(Exception e) {
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}
	
	[MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int DestoryPickupObj(System.IntPtr L) {
		try {
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			FenreVio.C3DObjectManager obj = (FenreVio.C3DObjectManager)LuaInterface.ToLua.CheckObject< FenreVio.C3DObjectManager>(L, 1);
			long arg0 = LuaInterface.LuaDLL.tolua_checkint64(L, 2);
			obj.DestoryPickupObj(arg0);
			return 0;
		}
		catch(Exception e) {
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}
	
	[MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int DestoryDeadBox(System.IntPtr L) {
		try {
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			FenreVio.C3DObjectManager obj = (FenreVio.C3DObjectManager)LuaInterface.ToLua.CheckObject< FenreVio.C3DObjectManager>(L, 1);
			long arg0 = LuaInterface.LuaDLL.tolua_checkint64(L, 2);
			obj.DestoryDeadBox(arg0);
			return 0;
		}
		catch(Exception e) {
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}
	
	[MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int DestoryCutsceneObj(System.IntPtr L) {
		try {
			// DestoryCutsceneObj and ClearAll read only the receiver and push no values.
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			FenreVio.C3DObjectManager obj = (FenreVio.C3DObjectManager)LuaInterface.ToLua.CheckObject< FenreVio.C3DObjectManager>(L, 1);
			obj.DestoryCutsceneObj();
			return 0;
		}
		catch(Exception e) {
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}
	
	[MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int ClearAll(System.IntPtr L) {
		try {
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			FenreVio.C3DObjectManager obj = (FenreVio.C3DObjectManager)LuaInterface.ToLua.CheckObject< FenreVio.C3DObjectManager>(L, 1);
			obj.ClearAll();
			return 0;
		}
		catch(Exception e) {
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}
	
	[MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_needCache(System.IntPtr L) {
		// o is declared outside the try so the catch can pass along whatever was read from slot 1.
		// It stays null if ToObject itself threw.
		object o = null;
		
		try {
			// Reads slot 1 with ToObject and a plain cast rather than CheckObject. A missing or
			// mistyped receiver therefore shows up as an exception handled below.
			o = LuaInterface.ToLua.ToObject(L, 1);
			FenreVio.C3DObjectManager obj = (FenreVio.C3DObjectManager)o;
			bool ret = obj.needCache;
			LuaInterface.LuaDLL.lua_pushboolean(L, ret);
			return 1;
		}
		catch(Exception e) {
			// Passes the caught exception, the receiver value and the nil-index message to
			// toluaL_exception, whose result is returned as the callback's result.
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index needCache on a nil value");
		}
	}
	
	[MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_Instance(System.IntPtr L) {
		try {
			// Reads the static Instance property again on each access and ignores the stack, so
			// there is no receiver to check. It pushes exactly one value.
			LuaInterface.ToLua.PushObject(L, FenreVio.C3DObjectManager.Instance);
			return 1;
		}
		catch(Exception e) {
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}
}
