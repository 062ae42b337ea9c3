/*
 * Runs Lua through the ToLua bridge in three ways: the full LuaClient start-up with scripts read
 * from the data folder, a class hierarchy registered by hand, and errors raised both in Lua and in
 * wrapped C# calls. The first test sets the data folder as the package reader's backup base before
 * Init and releases the client in finally. The other tests each use their own LuaState and dispose
 * it at the end.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.CompilerServices;
using LuaInterface;
using UnityEngine;
using Xunit;

[Collection("AFileWrapper")]
public class LuaTests
{
    /// <summary>
    /// CallerFilePath supplies this source file's path at compile time, so the data folder is found
    /// relative to the repository, not the working directory.
    /// </summary>
    static string DataFolder([CallerFilePath] string file = "")
    {
        return Path.Combine(Path.GetDirectoryName(file), "../../Assets/StreamingAssets/data");
    }

    [Fact]
    public void LuaClientRunsMainAndLuaReachesAWrapAndIsCalledByName()
    {
        // Closing all packages first drops any left open by other tests in the same collection.
        AFileWrapper.exp_af_CloseAllFilePackages();
        AFileWrapper.exp_af_SetBaseDir(string.Empty);
        AFileWrapper.exp_af_SetBackupBaseDir(DataFolder());
        var log = new List<string>();
        // Records every message the scripts send to Application's log, so the test can check that
        // Main and ServerFunc ran.
        Application.LogCallback onLog = (msg, stack, type) => log.Add(msg);
        Application.logMessageReceived += onLog;
        try
        {
            Assert.True(LuaClient.Instance.Init());
            LuaState lua = LuaClient.Instance.Lua;
            lua.DoString("function MountOf(entity, item) local db = FenreVio.EntityMountDB db.Reg(entity, 'saddle', item) return db.Get(entity, 'saddle') end");
            LuaFunction mountOf = lua.GetFunction("MountOf");
            Assert.Equal("horse/saddle_01", mountOf.Invoke<string, string, string>("lua_test_horse", "horse/saddle_01"));
            // The value registered from Lua is read back from C#, so both sides see the same
            // EntityMountDB.
            Assert.Equal("horse/saddle_01", FenreVio.EntityMountDB.Get("lua_test_horse", "saddle"));
            lua.GetFunction("NetworkCmdEventMgr.ServerFunc").Call<int>(7);
            Assert.Contains("Main()", log);
            Assert.Contains("NetworkCmdEventMgr.ServerFunc(7)", log);
        }
        finally
        {
            Application.logMessageReceived -= onLog;
            LuaClient.Instance.Release();
        }
    }

    class Counter
    {
        public int total;
        public int Add(int n) { return total += n; }
    }

    class NamedCounter : Counter
    {
    }

    /// <summary>
    /// Lua C function for Counter.Add. Argument 1 must be a Counter and argument 2 a number, which
    /// is cast to int. It pushes the new total and returns 1, the number of results.
    /// </summary>
    static int Add(IntPtr L)
    {
        var c = (Counter)ToLua.CheckObject<Counter>(L, 1);
        LuaDLL.lua_pushinteger(L, c.Add((int)LuaDLL.luaL_checknumber(L, 2)));
        return 1;
    }

    static int GetTotal(IntPtr L)
    {
        LuaDLL.lua_pushinteger(L, ((Counter)ToLua.ToObject(L, 1)).total);
        return 1;
    }

    [Fact]
    public void AnObjectPushedTwiceIsOneUserdataWithItsBaseClassMethods()
    {
        using var lua = new LuaState();
        lua.BeginModule(null);
        // NamedCounter registers no members of its own and names Counter as its base, so Add and
        // total reach it through the base class.
        lua.BeginClass(typeof(NamedCounter), typeof(Counter));
        lua.EndClass();
        lua.BeginClass(typeof(Counter), typeof(object));
        lua.RegFunction("Add", Add);
        lua.RegVar("total", GetTotal, null);
        lua.EndClass();
        lua.EndModule();
        // Add runs once directly and once inside a coroutine, so the total is 2 plus 3, which is
        // 5. rawequal shows that both pushes of the same object gave one userdata.
        lua.DoString("function Twice(a, b) a:Add(2) coroutine.wrap(function() b:Add(3) end)() return rawequal(a, b), a.total, a end");
        var counter = new NamedCounter();
        object[] r = lua.GetFunction("Twice").LazyCall(counter, counter);
        Assert.Equal(new object[] { true, 5.0, counter }, r);
        Assert.Same(counter, r[2]);
    }

    [Fact]
    public void ErrorsInLuaAndInAWrappedCallComeBackAsLuaException()
    {
        using var lua = new LuaState();
        lua.BeginModule(null);
        lua.BeginModule("FenreVio");
        FenreVio_EntityMountDBWrap.Register(lua);
        lua.EndModule();
        lua.EndModule();
        lua.DoString("function Reg(a) return FenreVio.EntityMountDB.Reg(a, 'x', 'y') end function Fail() error('no such mount') end");
        // Passing nil as the entity makes the wrapped Reg fail on the C# side, and that
        // null-argument message reaches the LuaException.
        var e = Assert.Throws<LuaException>(() => lua.GetFunction("Reg").Call<string>(null));
        Assert.Contains("Value cannot be null", e.Message);
        e = Assert.Throws<LuaException>(() => lua.GetFunction("Fail").Call());
        Assert.Contains("no such mount", e.Message);
        // After both errors the Lua stack is empty again, so failed calls leave nothing pushed.
        Assert.Equal(0, LuaDLL.lua_gettop(lua.L));
    }
}
