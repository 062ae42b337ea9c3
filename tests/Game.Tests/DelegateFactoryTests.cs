/*
 * Checks delegate bridging between C# and Lua in both directions. A Lua function bound to a self
 * table becomes a C# delegate, and a C# delegate passed into Lua can be called there. The second
 * test checks which stack values TypeChecker accepts as an Action<int>. Each test calls
 * DelegateFactory.Init before building its own LuaState, and the class runs in the AFileWrapper
 * collection so it never runs in parallel with LuaTests.
 */
using System;
using LuaInterface;
using Xunit;

// LuaClient.Init (LuaTests) fills the same factory table.
[Collection("AFileWrapper")]
public class DelegateFactoryTests
{
    [Fact]
    public void ALuaFunctionBecomesADelegateAndACSharpDelegateIsCalledFromLua()
    {
        DelegateFactory.Init();
        using var lua = new LuaState();
        lua.DoString("seen = {} function Seen(self, n) seen[#seen + 1] = self.tag .. n end function Ask(p, n) return p(n) end");
        LuaFunction seen = lua.GetFunction("Seen");
        LuaTable self = lua.NewTable();
        self["tag"] = "t";
        // The self table becomes Seen's first argument, so calling d(5) records self.tag 't'
        // joined with 5, which is 't5'.
        var d = (Action<int>)DelegateFactory.CreateDelegate(typeof(Action<int>), seen, self);
        d(5);
        Assert.Equal(d, DelegateFactory.CreateDelegate(typeof(Action<int>), seen, self));
        Assert.Equal("t5", lua.GetTable("seen")[1]);

        Predicate<int> big = n => n > 2;
        LuaFunction ask = lua.GetFunction("Ask");
        Assert.True(ask.Invoke<Predicate<int>, int, bool>(big, 3));
        Assert.False(ask.Invoke<Predicate<int>, int, bool>(big, 1));
    }

    [Fact]
    public void CheckRefusesANumberAndAnotherDelegateType()
    {
        DelegateFactory.Init();
        using var lua = new LuaState();
        IntPtr L = lua.L;
        LuaDLL.lua_pushnumber(L, 1);
        StackTraits<Action<string>>.Push(L, s => { });
        lua.DoString("function F() end");
        ToLua.Push(L, lua.GetFunction("F"));
        // Only the Lua function at index 3 passes. The number at 1 and the Action<string> at 2 are
        // both refused.
        Assert.False(TypeChecker.CheckTypes<Action<int>>(L, 1));
        Assert.False(TypeChecker.CheckTypes<Action<int>>(L, 2));
        Assert.True(TypeChecker.CheckTypes<Action<int>>(L, 3));
    }
}
