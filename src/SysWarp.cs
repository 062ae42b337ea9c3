/*
 * Exposes C# functions to Lua as the sys module. Each callback checks its argument count, reads
 * its arguments from the Lua stack, forwards them to the game session or to DataPoolMgr, and
 * returns how many values it pushed. Any exception becomes a Lua error through toluaL_exception.
 * LoadLuaTbl returns a data table as one string, while LoadLuaTblEx can return a file as several
 * strings of bounded size.
 */
using System;
using LuaInterface;
using UnityEngine;

public class SysWarp
{
    private static LuaCSFunction sendGameProtocolFn = null, sendGameProtocolByArgFn = null, loadLuaTblFn = null, loadLuaTblExFn = null;
    public static void Bind(LuaState L)
    {
        // Opens the root, then sys inside it; the two EndModule calls close them in reverse order.
        L.BeginModule(null);
        L.BeginModule("sys");

        L.RegFunction("SendGameProtocol", SendGameProtocol);
        L.RegFunction("SendGameProtocolByArg", SendGameProtocolByArg);
        L.RegFunction("LoadLuaTbl", LoadLuaTbl);
        L.RegFunction("LoadLuaTblEx", LoadLuaTblEx);
        L.EndModule();
        L.EndModule();
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int SendGameProtocol(IntPtr L)
    {
        try
        {
            ToLua.CheckArgsCount(L, 2);
            Int32 sz = 0;
            // The byte count sent is taken from argument 2; the string length returned in sz is
            // not used.
            var p = LuaDLL.tolua_tolstring(L, 1, out sz);
            var size = (Int32)LuaDLL.luaL_checknumber(L, 2);
            CGame.Instance.GameSession.SendGameProtocolByPtr(p, size);
            // Returning 0 gives the Lua caller no results.
            return 0;
        }
        catch (Exception e)
        {
            return LuaDLL.toluaL_exception(L, e);
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int SendGameProtocolByArg(IntPtr L)
    {
        try
        {
            ToLua.CheckArgsCount(L, 4);
            Int32 sz = 0;
            var p = LuaDLL.tolua_tolstring(L, 1, out sz);
            var size = (Int32)LuaDLL.luaL_checknumber(L, 2);
            // Arguments 3 and 4 are colon-separated id lists, parsed in SendGameProtocolByPtr2.
            var roles = ToLua.CheckString(L, 3);
            var camp = ToLua.CheckString(L, 4);
            CGame.Instance.GameSession.SendGameProtocolByPtr2(p, size, roles, camp);
            return 0;
        }
        catch (Exception e)
        {
            return LuaDLL.toluaL_exception(L, e);
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int LoadLuaTbl(IntPtr L)
    {
        try
        {
            ToLua.CheckArgsCount(L, 2);
            var t = ToLua.CheckString(L, 1);
            var f = ToLua.CheckString(L, 2);
            var b = DataPoolMgr.LoadLuaTblBuffer(t, f);
            // The whole buffer is pushed as a single Lua string.
            LuaDLL.lua_pushlstring(L, b, b.Length);
            return 1;
        }
        catch (Exception e)
        {
            return LuaDLL.toluaL_exception(L, e);
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int LoadLuaTblEx(IntPtr L)
    {
        try
        {
            // Counts the strings pushed, which is the number of results Lua receives.
            var ret = 0;
            ToLua.CheckArgsCount(L, 3);
            var t = ToLua.CheckString(L, 1);
            var f = ToLua.CheckString(L, 2);
            // Chunk size in bytes for reading the file from disk.
            var s = (Int32)LuaDLL.luaL_checknumber(L, 3);
            // In this mode the result matches LoadLuaTbl and the chunk size is ignored.
            if (DataPoolMgr.Instance.isReadDPC)
            {
                var b = DataPoolMgr.LoadLuaTblBuffer(t, f);
                LuaDLL.lua_pushlstring(L, b, b.Length);
                ret = 1;
            }
            else
            {
                // For example, t "a" and f "b" give "DataPool/Lua/a+b.lua".
                string file = string.Format("DataPool/Lua/{0}+{1}.lua", t, f);

                if (AFileWrapper.exp_af_IsFileExist(file))
                {
                    var afile = new AFileImage();
                    if (afile.Open(new AString(file, true), false))
                    {
                        // Each successful Read pushes the rs bytes it filled as one more string,
                        // so with s = 1000 every string holds at most 1000 bytes.
                        var t1 = new Byte[s];
                        Int32 rs;
                        while (afile.Read(t1, 0, t1.Length, out rs))
                        {
                            // The number of chunks has no bound, so stack space is checked before
                            // each push, and the file is closed before throwing.
                            if (LuaDLL.lua_checkstack(L, 1) == 0)
                            {
                                afile.Close();
                                throw new Exception("Lua stack cannot grow");
                            }
                            LuaDLL.lua_pushlstring(L, t1, rs);
                            ++ret;
                        }
                        afile.Close();
                    }
                    else
                    {
                        // On this path, and when the file does not exist, nothing is pushed and
                        // the function returns 0.
                        Debug.LogErrorFormat("Failed to open {0}", file);
                    }
                }
            }
            return ret;
        }
        catch (Exception e)
        {
            return LuaDLL.toluaL_exception(L, e);
        }
    }
}
