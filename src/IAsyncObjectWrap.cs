/*
 * Exposes IAsyncObject to Lua through ToLua. Register declares the class and binds four methods, a
 * tostring metamethod and three properties, and only m_queue of these gets a setter. Each callback
 * reads from the Lua stack, where slot 1 is the target object. It calls the matching member and
 * returns how many values it pushed back. Any exception is caught and handed to toluaL_exception,
 * which raises it as a Lua error instead of letting it leave the callback.
 */
using System;
using LuaInterface;

public class IAsyncObjectWrap
{
    public static void Register(LuaState L)
    {
        // No Lua name is passed here, unlike the ListVisiter wrapper, which supplies a flat name
        // of its own.
        L.BeginClass(typeof(IAsyncObject), typeof(object), null);
        L.RegFunction("WaitforResource", WaitforResource);
        L.RegFunction("UpdateforWait", UpdateforWait);
        L.RegFunction("CancelWaitResources", CancelWaitResources);
        L.RegFunction("CancelAllWaitResources", CancelAllWaitResources);
        L.RegFunction("__tostring", ToLua.op_ToString);
        L.RegVar("m_queue", get_m_queue, set_m_queue);
        // Passing null as the setter makes isProcessing and isReady read-only from Lua.
        L.RegVar("isProcessing", get_isProcessing, null);
        L.RegVar("isReady", get_isReady, null);
        L.EndClass();
    }

    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    static int WaitforResource(IntPtr L)
    {
        try
        {
            // The count includes the object itself, so a Lua call obj:WaitforResource(queue, info)
            // yields exactly 3 arguments, and any other count is rejected.
            ToLua.CheckArgsCount(L, 3);
            IAsyncObject obj = (IAsyncObject)ToLua.CheckObject<IAsyncObject>(L, 1);
            AsyncObjectQueue arg0 = (AsyncObjectQueue)ToLua.CheckObject<AsyncObjectQueue>(L, 2);
            AsyncLoadInfo arg1 = (AsyncLoadInfo)ToLua.CheckObject<AsyncLoadInfo>(L, 3);
            obj.WaitforResource(arg0, arg1);
            // Returning 0 tells Lua the call produced no values.
            return 0;
        }
        catch (Exception e)
        {
            return LuaDLL.toluaL_exception(L, e);
        }
    }

    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    static int UpdateforWait(IntPtr L)
    {
        try
        {
            ToLua.CheckArgsCount(L, 1);
            IAsyncObject obj = (IAsyncObject)ToLua.CheckObject<IAsyncObject>(L, 1);
            bool result = obj.UpdateforWait();
            // The bool from UpdateforWait is the single value handed back to Lua, matched by
            // returning 1.
            LuaDLL.lua_pushboolean(L, result);
            return 1;
        }
        catch (Exception e)
        {
            return LuaDLL.toluaL_exception(L, e);
        }
    }

    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    static int CancelWaitResources(IntPtr L)
    {
        try
        {
            // Two arguments are the object in slot 1 and the AsyncLoadInfo to cancel in slot 2.
            ToLua.CheckArgsCount(L, 2);
            IAsyncObject obj = (IAsyncObject)ToLua.CheckObject<IAsyncObject>(L, 1);
            AsyncLoadInfo arg0 = (AsyncLoadInfo)ToLua.CheckObject<AsyncLoadInfo>(L, 2);
            obj.CancelWaitResources(arg0);
            return 0;
        }
        catch (Exception e)
        {
            return LuaDLL.toluaL_exception(L, e);
        }
    }

    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    static int CancelAllWaitResources(IntPtr L)
    {
        try
        {
            ToLua.CheckArgsCount(L, 1);
            IAsyncObject obj = (IAsyncObject)ToLua.CheckObject<IAsyncObject>(L, 1);
            obj.CancelAllWaitResources();
            return 0;
        }
        catch (Exception e)
        {
            return LuaDLL.toluaL_exception(L, e);
        }
    }

    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    static int get_m_queue(IntPtr L)
    {
        // Declared outside the try so the catch block can pass the object to toluaL_exception,
        // which uses it together with the message to report indexing a nil value.
        object o = null;

        try
        {
            o = ToLua.ToObject(L, 1);
            // A plain cast is used rather than CheckObject, so a nil or wrong-typed slot 1
            // surfaces as an exception that the catch turns into a Lua error.
            IAsyncObject obj = (IAsyncObject)o;
            AsyncObjectQueue ret = obj.m_queue;
            ToLua.PushObject(L, ret);
            return 1;
        }
        catch (Exception e)
        {
            return LuaDLL.toluaL_exception(L, e, o, "attempt to index m_queue on a nil value");
        }
    }

    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    static int get_isProcessing(IntPtr L)
    {
        object o = null;

        try
        {
            o = ToLua.ToObject(L, 1);
            IAsyncObject obj = (IAsyncObject)o;
            bool ret = obj.isProcessing;
            LuaDLL.lua_pushboolean(L, ret);
            return 1;
        }
        catch (Exception e)
        {
            return LuaDLL.toluaL_exception(L, e, o, "attempt to index isProcessing on a nil value");
        }
    }

    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    static int get_isReady(IntPtr L)
    {
        object o = null;

        try
        {
            o = ToLua.ToObject(L, 1);
            IAsyncObject obj = (IAsyncObject)o;
            bool ret = obj.isReady;
            LuaDLL.lua_pushboolean(L, ret);
            return 1;
        }
        catch (Exception e)
        {
            return LuaDLL.toluaL_exception(L, e, o, "attempt to index isReady on a nil value");
        }
    }

    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    static int set_m_queue(IntPtr L)
    {
        object o = null;

        try
        {
            o = ToLua.ToObject(L, 1);
            IAsyncObject obj = (IAsyncObject)o;
            // Unlike slot 1, the new value in slot 2 is type-checked before it is stored.
            AsyncObjectQueue arg0 = (AsyncObjectQueue)ToLua.CheckObject<AsyncObjectQueue>(L, 2);
            obj.m_queue = arg0;
            return 0;
        }
        catch (Exception e)
        {
            return LuaDLL.toluaL_exception(L, e, o, "attempt to index m_queue on a nil value");
        }
    }
}
