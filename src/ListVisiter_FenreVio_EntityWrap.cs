/*
 * Lets Lua create and drive a ListVisiter over a List of FenreVio.Entity. New wraps a list passed
 * from Lua, MoveNext and MoveToHead move the cursor, and Count and Current are read-only
 * properties. From Lua the order is New, then MoveNext until it returns false, reading Current
 * after each true result. MoveToHead rewinds the cursor for another pass.
 */
using System;
using System.Collections.Generic;
using LuaInterface;

/// <summary>
/// Lua binding for the closed generic ListVisiter over FenreVio.Entity, exposed to Lua under a
/// flat name.
/// </summary>
public class ListVisiter_FenreVio_EntityWrap
{
    public static void Register(LuaState L)
    {
        // The third argument is the flat Lua name, since a generic type name cannot serve as a Lua
        // identifier.
        L.BeginClass(typeof(ListVisiter<FenreVio.Entity>), typeof(object), "ListVisiter_FenreVio_Entity");
        L.RegFunction("MoveToHead", MoveToHead);
        L.RegFunction("MoveNext", MoveNext);
        // Registered under New, so Lua constructs instances with
        // ListVisiter_FenreVio_Entity.New(list).
        L.RegFunction("New", _CreateListVisiter_FenreVio_Entity);
        L.RegFunction("__tostring", ToLua.op_ToString);
        L.RegVar("Count", get_Count, null);
        L.RegVar("Current", get_Current, null);
        L.EndClass();
    }

    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    static int _CreateListVisiter_FenreVio_Entity(IntPtr L)
    {
        try
        {
            // New is called without a self object, so the stack holds only the constructor
            // arguments.
            int count = LuaDLL.lua_gettop(L);

            // Only the one-argument form, the list, is accepted.
            if (count == 1)
            {
                // The list is checked against the exact closed type List<FenreVio.Entity>, and the
                // visiter keeps a reference to it, so later changes to that list show through
                // Count and Current.
                List<FenreVio.Entity> arg0 = (List<FenreVio.Entity>)ToLua.CheckObject(L, 1, typeof(List<FenreVio.Entity>));
                ListVisiter<FenreVio.Entity> obj = new ListVisiter<FenreVio.Entity>(arg0);
                ToLua.PushObject(L, obj);
                return 1;
            }

            // Any other argument count, for example zero or two, raises a Lua error that names the
            // constructor.
            return LuaDLL.luaL_throw(L, "invalid arguments to ctor method: ListVisiter<FenreVio.Entity>.New");
        }
        catch (Exception e)
        {
            return LuaDLL.toluaL_exception(L, e);
        }
    }

    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    static int MoveToHead(IntPtr L)
    {
        try
        {
            ToLua.CheckArgsCount(L, 1);
            ListVisiter<FenreVio.Entity> obj = (ListVisiter<FenreVio.Entity>)ToLua.CheckObject<ListVisiter<FenreVio.Entity>>(L, 1);
            obj.MoveToHead();
            return 0;
        }
        catch (Exception e)
        {
            return LuaDLL.toluaL_exception(L, e);
        }
    }

    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    static int MoveNext(IntPtr L)
    {
        try
        {
            // The object is type-checked here, so a wrong receiver fails before MoveNext is
            // touched.
            ToLua.CheckArgsCount(L, 1);
            ListVisiter<FenreVio.Entity> obj = (ListVisiter<FenreVio.Entity>)ToLua.CheckObject<ListVisiter<FenreVio.Entity>>(L, 1);
            bool result = obj.MoveNext();
            // Lua loops on this bool, and false means the cursor has passed the last element.
            LuaDLL.lua_pushboolean(L, result);
            return 1;
        }
        catch (Exception e)
        {
            return LuaDLL.toluaL_exception(L, e);
        }
    }

    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    static int get_Count(IntPtr L)
    {
        object o = null;

        try
        {
            o = ToLua.ToObject(L, 1);
            ListVisiter<FenreVio.Entity> obj = (ListVisiter<FenreVio.Entity>)o;
            int ret = obj.Count;
            // Count is pushed as a Lua integer and reports the current length of the list.
            LuaDLL.lua_pushinteger(L, ret);
            return 1;
        }
        catch (Exception e)
        {
            return LuaDLL.toluaL_exception(L, e, o, "attempt to index Count on a nil value");
        }
    }

    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    static int get_Current(IntPtr L)
    {
        object o = null;

        try
        {
            o = ToLua.ToObject(L, 1);
            ListVisiter<FenreVio.Entity> obj = (ListVisiter<FenreVio.Entity>)o;
            // If the cursor is at -1 or at the end, the list indexer throws, and the catch reports
            // it as a Lua error.
            FenreVio.Entity ret = obj.Current;
            ToLua.PushObject(L, ret);
            return 1;
        }
        catch (Exception e)
        {
            return LuaDLL.toluaL_exception(L, e, o, "attempt to index Current on a nil value");
        }
    }
}
