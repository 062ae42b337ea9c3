/*
 * Exposes three static methods of FenreVio.AnimEventStaticManager to Lua as a static library named
 * "AnimEventStaticManager". Register installs the callbacks on a LuaState. Each callback requires
 * an exact argument count, reads the arguments by position from the Lua stack starting at index 1,
 * and forwards them to the matching static method. Each returns 0 because it pushes nothing back
 * to Lua. An exception thrown inside a call is turned into a Lua error by toluaL_exception instead
 * of crossing the native boundary.
 */
using System;
using LuaInterface;
public class FenreVio_AnimEventStaticManagerWrap
{
    public static void Register(LuaState L)
    {
        L.BeginStaticLibs("AnimEventStaticManager");
        L.RegFunction("Release", Release);
        L.RegFunction("AddGfxEvent", AddGfxEvent);
        L.RegFunction("AddAudioEvent", AddAudioEvent);
        L.EndStaticLibs();
    }
    /// <summary>
    /// The attribute lets the static method be handed to native Lua code as a callback, which
    /// ahead-of-time compiled runtimes require.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int Release(IntPtr L)
    {
        try
        {
            ToLua.CheckArgsCount(L, 0);
            FenreVio.AnimEventStaticManager.Release();
            return 0;
        }
        catch(Exception e)
        {
            return LuaDLL.toluaL_exception(L, e);
        }
    }
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int AddGfxEvent(IntPtr L)
    {
        try
        {
            // Exactly nine values are required, so a Lua call that passes fewer or extra values
            // fails before any argument is read.
            ToLua.CheckArgsCount(L, 9);
            System.String arg0 = ToLua.CheckString(L, 1);
            // luaL_checknumber yields a double, and the cast narrows it, so 0.1 from Lua arrives
            // as the nearest float.
            float arg1 = (float)LuaDLL.luaL_checknumber(L, 2);
            float arg2 = (float)LuaDLL.luaL_checknumber(L, 3);
            System.String arg3 = ToLua.CheckString(L, 4);
            System.String arg4 = ToLua.CheckString(L, 5);
            System.String arg5 = ToLua.CheckString(L, 6);
            System.String arg6 = ToLua.CheckString(L, 7);
            // Because the count check above is exact, Lua callers cannot leave out the two
            // trailing flags.
            bool arg7 = LuaDLL.luaL_checkboolean(L, 8);
            bool arg8 = LuaDLL.luaL_checkboolean(L, 9);
            FenreVio.AnimEventStaticManager.AddGfxEvent(arg0, arg1, arg2, arg3, arg4, arg5, arg6, arg7, arg8);
            return 0;
        }
        catch(Exception e)
        {
            return LuaDLL.toluaL_exception(L, e);
        }
    }
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int AddAudioEvent(IntPtr L)
    {
        try
        {
            ToLua.CheckArgsCount(L, 6);
            System.String arg0 = ToLua.CheckString(L, 1);
            float arg1 = (float)LuaDLL.luaL_checknumber(L, 2);
            System.String arg2 = ToLua.CheckString(L, 3);
            float arg3 = (float)LuaDLL.luaL_checknumber(L, 4);
            bool arg4 = LuaDLL.luaL_checkboolean(L, 5);
            bool arg5 = LuaDLL.luaL_checkboolean(L, 6);
            FenreVio.AnimEventStaticManager.AddAudioEvent(arg0, arg1, arg2, arg3, arg4, arg5);
            return 0;
        }
        catch(Exception e)
        {
            return LuaDLL.toluaL_exception(L, e);
        }
    }
}
