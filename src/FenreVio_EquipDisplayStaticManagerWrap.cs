/// <summary>
/// Exposes the static manager's three operations to Lua as a global library table, so Lua calls
/// them with dot syntax and no receiver. Each binding checks the exact argument count and types,
/// forwards the values to the C# method and pushes back any result. Register must run against a
/// LuaState before Lua code can reach these names.
/// </summary>
public class FenreVio_EquipDisplayStaticManagerWrap
{
    public static void Register(LuaInterface.LuaState L)
    {
        L.BeginStaticLibs("EquipDisplayStaticManager");
        L.RegFunction("RegEquipSt", RegEquipSt);
        L.RegFunction("RegEquipRenderInfo", RegEquipRenderInfo);
        L.RegFunction("Clear", Clear);
        L.EndStaticLibs();
    }

    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    static int RegEquipSt(System.IntPtr L)
    {
        try
        {
            // Arguments start at stack index 1 because there is no self object. The number is
            // truncated to int, so 3.7 becomes 3.
            LuaInterface.ToLua.CheckArgsCount(L, 2);
            System.String arg0 = LuaInterface.ToLua.CheckString(L, 1);
            System.Int32 arg1 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
            bool o = FenreVio.EquipDisplayStaticManager.RegEquipSt(arg0, arg1);
            LuaInterface.LuaDLL.lua_pushboolean(L, o);
            // Returning 1 tells Lua that exactly one value, the pushed boolean, is on the stack as
            // the result.
            return 1;
        }
        catch (System.Exception e)
        {
            // A C# exception is converted into a Lua error instead of unwinding back through
            // native Lua code.
            return LuaInterface.LuaDLL.toluaL_exception(L, e);
        }
    }

    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    static int RegEquipRenderInfo(System.IntPtr L)
    {
        try
        {
            // Exactly seven values are required, in the fixed order string, int, int, string,
            // string, int, string, read from indexes 1 to 7.
            LuaInterface.ToLua.CheckArgsCount(L, 7);
            System.String arg0 = LuaInterface.ToLua.CheckString(L, 1);
            System.Int32 arg1 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
            System.Int32 arg2 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 3);
            System.String arg3 = LuaInterface.ToLua.CheckString(L, 4);
            System.String arg4 = LuaInterface.ToLua.CheckString(L, 5);
            System.Int32 arg5 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 6);
            System.String arg6 = LuaInterface.ToLua.CheckString(L, 7);
            bool o = FenreVio.EquipDisplayStaticManager.RegEquipRenderInfo(arg0, arg1, arg2, arg3, arg4, arg5, arg6);
            LuaInterface.LuaDLL.lua_pushboolean(L, o);
            return 1;
        }
        catch (System.Exception e)
        {
            return LuaInterface.LuaDLL.toluaL_exception(L, e);
        }
    }

    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    static int Clear(System.IntPtr L)
    {
        try
        {
            LuaInterface.ToLua.CheckArgsCount(L, 0);
            FenreVio.EquipDisplayStaticManager.Clear();
            // Clear produces nothing, so zero results are reported to Lua.
            return 0;
        }
        catch (System.Exception e)
        {
            return LuaInterface.LuaDLL.toluaL_exception(L, e);
        }
    }
}
