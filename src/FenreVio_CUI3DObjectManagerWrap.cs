/*
 * Exposes FenreVio.CUI3DObjectManager to Lua through ToLua bindings. Register installs each static
 * callback in the class table, and each callback reads its arguments off the Lua stack, calls the
 * matching manager method, and pushes any result. Lua code gets the manager through the read-only
 * Instance property and calls methods with colon syntax, so the manager itself is always stack
 * slot 1. Any exception thrown during a call is turned into a Lua error by toluaL_exception rather
 * than escaping into native code.
 */
using System;
using LuaInterface;

public class FenreVio_CUI3DObjectManagerWrap
{
	public FenreVio_CUI3DObjectManagerWrap()
	{
	}
	public static void Register(LuaState L)
	{
		// The class is declared with UpdateObjectManager as its base, so members registered for
		// that base stay reachable from Lua. Every RegFunction and RegVar call must sit between
		// this BeginClass and EndClass to land in this class table.
		L.BeginClass(typeof(FenreVio.CUI3DObjectManager), typeof(UpdateObjectManager), (string)null);
		L.RegFunction("CreateUIModel", CreateUIModel);
		L.RegFunction("SyncCreateUIModel", SyncCreateUIModel);
		L.RegFunction("CreateUIVehicle", CreateUIVehicle);
		L.RegFunction("GetUIModel", GetUIModel);
		L.RegFunction("GetUIVehicle", GetUIVehicle);
		L.RegFunction("DestoryObj", DestoryObj);
		L.RegFunction("DestroyUIVehicle", DestroyUIVehicle);
		L.RegFunction("ClearAll", ClearAll);
		L.RegFunction("__tostring", ToLua.op_ToString);
		// Only a getter is supplied, so Lua can read Instance but has no setter to assign it.
		L.RegVar("Instance", get_Instance, null);
		L.EndClass();
	}
	/// <summary>
	/// Expects manager:CreateUIModel(name, space), which is three stack slots counting self; any
	/// other count raises a Lua error before the manager is touched. The model the manager returns
	/// is pushed as the single return value.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int CreateUIModel(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 3);
			FenreVio.CUI3DObjectManager val = (FenreVio.CUI3DObjectManager)ToLua.CheckObject<FenreVio.CUI3DObjectManager>(L, 1);
			string givenName = ToLua.CheckString(L, 2);
			// The Lua number is cast to int, which drops any fraction toward zero, so a space of
			// 2.9 reaches the manager as 2.
			int space = (int)LuaDLL.luaL_checknumber(L, 3);
			FenreVio.C3DUIModel cUIModel = val.CreateUIModel(givenName, space);
			ToLua.PushObject(L, cUIModel);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, (string)null);
		}
	}
	/// <summary>
	/// Same argument layout and single return value as CreateUIModel, but calls the manager's
	/// SyncCreateUIModel.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int SyncCreateUIModel(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 3);
			FenreVio.CUI3DObjectManager val = (FenreVio.CUI3DObjectManager)ToLua.CheckObject<FenreVio.CUI3DObjectManager>(L, 1);
			string givenName = ToLua.CheckString(L, 2);
			int space = (int)LuaDLL.luaL_checknumber(L, 3);
			FenreVio.C3DUIModel cUIModel = val.SyncCreateUIModel(givenName, space);
			ToLua.PushObject(L, cUIModel);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, (string)null);
		}
	}
	/// <summary>
	/// Takes a fourth argument that must be a Lua function; it is wrapped as a LuaFunction and
	/// handed to the manager as the load callback, and the vehicle is returned right away.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int CreateUIVehicle(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 4);
			FenreVio.CUI3DObjectManager val = (FenreVio.CUI3DObjectManager)ToLua.CheckObject<FenreVio.CUI3DObjectManager>(L, 1);
			string givenName = ToLua.CheckString(L, 2);
			int space = (int)LuaDLL.luaL_checknumber(L, 3);
			LuaFunction loadCallback = ToLua.CheckLuaFunction(L, 4);
			FenreVio.UIC3DVehicle uIC3DVehicle = val.CreateUIVehicle(givenName, space, loadCallback);
			ToLua.PushObject(L, uIC3DVehicle);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, (string)null);
		}
	}
	/// <summary>
	/// Looks up a model by a 64-bit id read from slot 2, so ids beyond the exact range of a double
	/// can still be passed intact.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int GetUIModel(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			FenreVio.CUI3DObjectManager val = (FenreVio.CUI3DObjectManager)ToLua.CheckObject<FenreVio.CUI3DObjectManager>(L, 1);
			long uId = LuaDLL.tolua_checkint64(L, 2);
			FenreVio.C3DUIModel uIModel = val.GetUIModel(uId);
			ToLua.PushObject(L, uIModel);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, (string)null);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int GetUIVehicle(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			FenreVio.CUI3DObjectManager val = (FenreVio.CUI3DObjectManager)ToLua.CheckObject<FenreVio.CUI3DObjectManager>(L, 1);
			long uId = LuaDLL.tolua_checkint64(L, 2);
			FenreVio.UIC3DVehicle uIVehicle = val.GetUIVehicle(uId);
			ToLua.PushObject(L, uIVehicle);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, (string)null);
		}
	}
	/// <summary>
	/// Resolves the two DestoryObj overloads by hand: with exactly two slots, a long in slot 2
	/// selects the id overload, otherwise a C3DUIModel selects the object overload. The long check
	/// runs first, so a value accepted as a long never reaches the model check.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int DestoryObj(IntPtr L)
	{
		try
		{
			int num = LuaDLL.lua_gettop(L);
			if (num == 2 && TypeChecker.CheckTypes<long>(L, 2))
			{
				FenreVio.CUI3DObjectManager val = (FenreVio.CUI3DObjectManager)ToLua.CheckObject<FenreVio.CUI3DObjectManager>(L, 1);
				long entityID = LuaDLL.tolua_toint64(L, 2);
				val.DestoryObj(entityID);
				return 0;
			}
			if (num == 2 && TypeChecker.CheckTypes<FenreVio.C3DUIModel>(L, 2))
			{
				FenreVio.CUI3DObjectManager val = (FenreVio.CUI3DObjectManager)ToLua.CheckObject<FenreVio.CUI3DObjectManager>(L, 1);
				FenreVio.C3DUIModel model = (FenreVio.C3DUIModel)ToLua.ToObject(L, 2);
				val.DestoryObj(model);
				return 0;
			}
			// Reached for any other argument count or slot-2 type, and raises a Lua error naming
			// the method.
			return LuaDLL.luaL_throw(L, "invalid arguments to method: FenreVio.CUI3DObjectManager.DestoryObj");
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, (string)null);
		}
	}
	/// <summary>
	/// Destroys a vehicle by 64-bit id and returns 0, so Lua receives no values.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int DestroyUIVehicle(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			FenreVio.CUI3DObjectManager val = (FenreVio.CUI3DObjectManager)ToLua.CheckObject<FenreVio.CUI3DObjectManager>(L, 1);
			long uId = LuaDLL.tolua_checkint64(L, 2);
			val.DestroyUIVehicle(uId);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, (string)null);
		}
	}
	/// <summary>
	/// Accepts only self, which means a call written with a dot and no arguments fails the count
	/// check.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int ClearAll(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			FenreVio.CUI3DObjectManager val = (FenreVio.CUI3DObjectManager)ToLua.CheckObject<FenreVio.CUI3DObjectManager>(L, 1);
			val.ClearAll();
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, (string)null);
		}
	}
	/// <summary>
	/// Pushes the manager's static Instance as one value; each read fetches it afresh.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_Instance(IntPtr L)
	{
		try
		{
			ToLua.PushObject(L, FenreVio.CUI3DObjectManager.Instance);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, (string)null);
		}
	}
}
