/*
 * Registers FenreVio.C3DBinder as a Lua class derived from the Entity binding, so Lua can
 * construct one with New, call key, convert it to a string and read or write the integer field
 * m_customData. Each callback takes its target object from stack slot 1 and performs the C# member
 * access. It returns the number of values it pushed, either 0 or 1. The field accessors pass the
 * object they found to toluaL_exception, so a nil receiver produces the "attempt to index"
 * message.
 */
using System;
using LuaInterface;
public class FenreVio_C3DBinderWrap
{
    public static void Register(LuaState L)
    {
        // Naming Entity as the base links this class to Entity's binding, so members registered
        // there are also reachable on C3DBinder objects.
        L.BeginClass(typeof(FenreVio.C3DBinder), typeof(FenreVio.Entity));
        L.RegFunction("key", key);
        L.RegFunction("New", _CreateFenreVio_C3DBinder);
        L.RegFunction("__tostring", ToLua.op_ToString);
        L.RegVar("m_customData", get_m_customData, set_m_customData);
        L.EndClass();
    }
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int _CreateFenreVio_C3DBinder(IntPtr L)
    {
        try
        {
            int count = LuaDLL.lua_gettop(L);
            // Only the zero-argument form exists, so a call such as New(5) falls through to
            // luaL_throw.
            if (count == 0)
            {
                FenreVio.C3DBinder obj = new FenreVio.C3DBinder();
                ToLua.PushObject(L, obj);
                return 1;
            }
            return LuaDLL.luaL_throw(L, "invalid arguments to ctor method: FenreVio.C3DBinder.New");
        }
        catch(Exception e)
        {
            return LuaDLL.toluaL_exception(L, e);
        }
    }
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int key(IntPtr L)
    {
        try
        {
            ToLua.CheckArgsCount(L, 1);
            // CheckObject raises a Lua error when slot 1 does not hold a C3DBinder, so obj has the
            // expected type once this line passes.
            FenreVio.C3DBinder obj = (FenreVio.C3DBinder)ToLua.CheckObject<FenreVio.C3DBinder>(L, 1);
            int o = obj.key();
            LuaDLL.lua_pushinteger(L, o);
            return 1;
        }
        catch(Exception e)
        {
            return LuaDLL.toluaL_exception(L, e);
        }
    }
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int get_m_customData(IntPtr L)
    {
        object o = null;
        try
        {
            // ToObject does no type check. A nil receiver leaves o null, the field read then
            // throws, and the catch reports the error using o.
            o = ToLua.ToObject(L, 1);
            FenreVio.C3DBinder obj = (FenreVio.C3DBinder)o;
            int ret = obj.m_customData;
            LuaDLL.lua_pushinteger(L, ret);
            return 1;
        }
        catch(Exception e)
        {
            return LuaDLL.toluaL_exception(L, e, o, "attempt to index m_customData on a nil value");
        }
    }
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int set_m_customData(IntPtr L)
    {
        object o = null;
        try
        {
            o = ToLua.ToObject(L, 1);
            FenreVio.C3DBinder obj = (FenreVio.C3DBinder)o;
            // The double from Lua is truncated toward zero, so 3.9 stores 3 and -3.9 stores -3.
            int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
            obj.m_customData = arg0;
            return 0;
        }
        catch(Exception e)
        {
            return LuaDLL.toluaL_exception(L, e, o, "attempt to index m_customData on a nil value");
        }
    }
}
