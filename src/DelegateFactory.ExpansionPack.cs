/*
 * Turns Lua functions into C# delegates for the expansion-pack download and install callbacks, for
 * the predicate, action and comparison types over ExpansionPackInfo, string and ECExpPackDepend,
 * and for a building proximity callback. Each factory takes a LuaFunction, an optional LuaTable
 * and a flag. A null function gets an inert delegate. Otherwise the function is wrapped in the
 * matching *_Event object, whose Call or CallWithSelf method is bound as the delegate, and that
 * bound MethodInfo is stored back on the object. Beside each factory sit a Check_ method, which
 * asks TypeChecker whether the Lua value at a stack slot fits the delegate type, and a Push_
 * method, which hands a delegate of that type to ToLua.Push.
 */
using System;
using UnityEngine;
using LuaInterface;

/// <summary>
/// The rest of the generated DelegateFactory after DelegateFactoryEx.cs: Check_/Push_ for
/// SpringPosition.OnFinished, then the factory, Check_ and Push_ of the types that Register lists
/// after it.
/// </summary>
public partial class DelegateFactory
{
    /// <summary>
    /// Answers whether the Lua value at stack index pos on state L can stand for a
    /// SpringPosition.OnFinished, deferring entirely to TypeChecker.CheckDelegateType with the
    /// delegate's Type.
    /// </summary>
    private bool Check_SpringPosition_OnFinished(IntPtr L, int pos)
    {
        return TypeChecker.CheckDelegateType(typeof(SpringPosition.OnFinished), L, pos);
    }

    /// <summary>
    /// Pushes an OnFinished delegate onto the Lua stack of L through the generic ToLua.Push
    /// overload, so any special handling of delegates lives there rather than here.
    /// </summary>
    private void Push_SpringPosition_OnFinished(IntPtr L, SpringPosition.OnFinished o)
    {
        ToLua.Push(L, o);
    }

    /// <summary>
    /// Builds the EventHandler&lt;DownloadEndEventArgs&gt; for a Lua function; func is the Lua
    /// callable, self is the table passed along only when flag is true, and flag picks which _Event
    /// entry point the delegate binds to.
    /// </summary>
    public System.EventHandler<ExpansionPackManager.DownloadEndEventArgs> System_EventHandler_ExpansionPackManager_DownloadEndEventArgs(LuaFunction func, LuaTable self, bool flag)
    {
        // A missing Lua function still yields a usable delegate, so callers can invoke or
        // subscribe the result without a null check.
        if (func == null)
        {
            // The handler ignores both the sender and the event arguments, so raising it has no
            // effect.
            System.EventHandler<ExpansionPackManager.DownloadEndEventArgs> dele = (object param0, ExpansionPackManager.DownloadEndEventArgs param1) => { };
            return dele;
        }
        // When flag is false self is never handed to the wrapper, even if a table was supplied.
        if (!flag)
        {
            // The wrapper object owns func for as long as the returned delegate is alive, because
            // the delegate targets its Call method.
            System_EventHandler_ExpansionPackManager_DownloadEndEventArgs_Event target = new System_EventHandler_ExpansionPackManager_DownloadEndEventArgs_Event(func);
            System.EventHandler<ExpansionPackManager.DownloadEndEventArgs> dele = target.Call;
            // Storing dele.Method lets the wrapper keep the MethodInfo of the entry point it was
            // bound through; both branches do this before returning.
            target.method = dele.Method;
            return dele;
        }
        else
        {
            // With flag set, the wrapper also receives self and the delegate binds to CallWithSelf
            // instead of Call.
            System_EventHandler_ExpansionPackManager_DownloadEndEventArgs_Event target = new System_EventHandler_ExpansionPackManager_DownloadEndEventArgs_Event(func, self);
            System.EventHandler<ExpansionPackManager.DownloadEndEventArgs> dele = target.CallWithSelf;
            target.method = dele.Method;
            return dele;
        }
    }

    /// <summary>
    /// Type test for EventHandler&lt;DownloadEndEventArgs&gt; at stack index pos, deferring to
    /// TypeChecker.CheckDelegateType.
    /// </summary>
    private bool Check_System_EventHandler_ExpansionPackManager_DownloadEndEventArgs(IntPtr L, int pos)
    {
        return TypeChecker.CheckDelegateType(typeof(System.EventHandler<ExpansionPackManager.DownloadEndEventArgs>), L, pos);
    }

    /// <summary>
    /// Hands an existing handler delegate back to Lua through ToLua.Push.
    /// </summary>
    private void Push_System_EventHandler_ExpansionPackManager_DownloadEndEventArgs(IntPtr L, System.EventHandler<ExpansionPackManager.DownloadEndEventArgs> o)
    {
        ToLua.Push(L, o);
    }

    /// <summary>
    /// Factory for ExpansionPackManager.OnDownloadEndCallback, whose delegate takes a string, a
    /// bool and an int; it has the same three branches as the factory above.
    /// </summary>
    public ExpansionPackManager.OnDownloadEndCallback ExpansionPackManager_OnDownloadEndCallback(LuaFunction func, LuaTable self, bool flag)
    {
        if (func == null)
        {
            // The placeholder accepts the three arguments and discards them.
            ExpansionPackManager.OnDownloadEndCallback dele = (string param0, bool param1, int param2) => { };
            return dele;
        }
        if (!flag)
        {
            ExpansionPackManager_OnDownloadEndCallback_Event target = new ExpansionPackManager_OnDownloadEndCallback_Event(func);
            ExpansionPackManager.OnDownloadEndCallback dele = target.Call;
            target.method = dele.Method;
            return dele;
        }
        else
        {
            ExpansionPackManager_OnDownloadEndCallback_Event target = new ExpansionPackManager_OnDownloadEndCallback_Event(func, self);
            ExpansionPackManager.OnDownloadEndCallback dele = target.CallWithSelf;
            target.method = dele.Method;
            return dele;
        }
    }

    /// <summary>
    /// Type test used where an OnDownloadEndCallback is expected from Lua at stack index pos.
    /// </summary>
    private bool Check_ExpansionPackManager_OnDownloadEndCallback(IntPtr L, int pos)
    {
        return TypeChecker.CheckDelegateType(typeof(ExpansionPackManager.OnDownloadEndCallback), L, pos);
    }

    private void Push_ExpansionPackManager_OnDownloadEndCallback(IntPtr L, ExpansionPackManager.OnDownloadEndCallback o)
    {
        ToLua.Push(L, o);
    }

    /// <summary>
    /// Factory for OnInstallEndCallback, a two-argument callback taking a string and a bool; flag
    /// again selects Call or CallWithSelf.
    /// </summary>
    public ExpansionPackManager.OnInstallEndCallback ExpansionPackManager_OnInstallEndCallback(LuaFunction func, LuaTable self, bool flag)
    {
        if (func == null)
        {
            // With no function the install callback becomes an empty lambda, so both arguments are
            // dropped.
            ExpansionPackManager.OnInstallEndCallback dele = (string param0, bool param1) => { };
            return dele;
        }
        if (!flag)
        {
            ExpansionPackManager_OnInstallEndCallback_Event target = new ExpansionPackManager_OnInstallEndCallback_Event(func);
            ExpansionPackManager.OnInstallEndCallback dele = target.Call;
            target.method = dele.Method;
            return dele;
        }
        else
        {
            ExpansionPackManager_OnInstallEndCallback_Event target = new ExpansionPackManager_OnInstallEndCallback_Event(func, self);
            ExpansionPackManager.OnInstallEndCallback dele = target.CallWithSelf;
            target.method = dele.Method;
            return dele;
        }
    }

    /// <summary>
    /// Tests the Lua value at pos against OnInstallEndCallback.
    /// </summary>
    private bool Check_ExpansionPackManager_OnInstallEndCallback(IntPtr L, int pos)
    {
        return TypeChecker.CheckDelegateType(typeof(ExpansionPackManager.OnInstallEndCallback), L, pos);
    }

    private void Push_ExpansionPackManager_OnInstallEndCallback(IntPtr L, ExpansionPackManager.OnInstallEndCallback o)
    {
        ToLua.Push(L, o);
    }

    /// <summary>
    /// Factory for Predicate&lt;ExpansionPackInfo&gt;, the predicate form expected by filtering and
    /// search methods such as List&lt;T&gt;.Find or RemoveAll.
    /// </summary>
    public System.Predicate<ExpansionPackInfo> System_Predicate_ExpansionPackInfo(LuaFunction func, LuaTable self, bool flag)
    {
        if (func == null)
        {
            // Without a Lua function the predicate returns default(bool), which is false for every
            // item; a Find then yields nothing and a RemoveAll removes nothing.
            System.Predicate<ExpansionPackInfo> dele = (ExpansionPackInfo param0) => default(bool);
            return dele;
        }
        if (!flag)
        {
            System_Predicate_ExpansionPackInfo_Event target = new System_Predicate_ExpansionPackInfo_Event(func);
            System.Predicate<ExpansionPackInfo> dele = target.Call;
            target.method = dele.Method;
            return dele;
        }
        else
        {
            System_Predicate_ExpansionPackInfo_Event target = new System_Predicate_ExpansionPackInfo_Event(func, self);
            System.Predicate<ExpansionPackInfo> dele = target.CallWithSelf;
            target.method = dele.Method;
            return dele;
        }
    }

    /// <summary>
    /// Tests the Lua value at pos against Predicate&lt;ExpansionPackInfo&gt;.
    /// </summary>
    private bool Check_System_Predicate_ExpansionPackInfo(IntPtr L, int pos)
    {
        return TypeChecker.CheckDelegateType(typeof(System.Predicate<ExpansionPackInfo>), L, pos);
    }

    private void Push_System_Predicate_ExpansionPackInfo(IntPtr L, System.Predicate<ExpansionPackInfo> o)
    {
        ToLua.Push(L, o);
    }

    /// <summary>
    /// Factory for Action&lt;ExpansionPackInfo&gt;, as used by List&lt;T&gt;.ForEach; a null func
    /// gives an action that does nothing per item.
    /// </summary>
    public System.Action<ExpansionPackInfo> System_Action_ExpansionPackInfo(LuaFunction func, LuaTable self, bool flag)
    {
        if (func == null)
        {
            System.Action<ExpansionPackInfo> dele = (ExpansionPackInfo param0) => { };
            return dele;
        }
        if (!flag)
        {
            System_Action_ExpansionPackInfo_Event target = new System_Action_ExpansionPackInfo_Event(func);
            System.Action<ExpansionPackInfo> dele = target.Call;
            target.method = dele.Method;
            return dele;
        }
        else
        {
            System_Action_ExpansionPackInfo_Event target = new System_Action_ExpansionPackInfo_Event(func, self);
            System.Action<ExpansionPackInfo> dele = target.CallWithSelf;
            target.method = dele.Method;
            return dele;
        }
    }

    /// <summary>
    /// Tests the Lua value at pos against Action&lt;ExpansionPackInfo&gt;.
    /// </summary>
    private bool Check_System_Action_ExpansionPackInfo(IntPtr L, int pos)
    {
        return TypeChecker.CheckDelegateType(typeof(System.Action<ExpansionPackInfo>), L, pos);
    }

    private void Push_System_Action_ExpansionPackInfo(IntPtr L, System.Action<ExpansionPackInfo> o)
    {
        ToLua.Push(L, o);
    }

    /// <summary>
    /// Factory for Comparison&lt;ExpansionPackInfo&gt;, the shape List&lt;T&gt;.Sort accepts.
    /// </summary>
    public System.Comparison<ExpansionPackInfo> System_Comparison_ExpansionPackInfo(LuaFunction func, LuaTable self, bool flag)
    {
        if (func == null)
        {
            // The placeholder comparison returns default(int), which is 0, so every pair compares
            // as equal; for packs A and B, compare(A, B) is 0 and a Sort has no ordering to
            // impose.
            System.Comparison<ExpansionPackInfo> dele = (ExpansionPackInfo param0, ExpansionPackInfo param1) => default(int);
            return dele;
        }
        if (!flag)
        {
            System_Comparison_ExpansionPackInfo_Event target = new System_Comparison_ExpansionPackInfo_Event(func);
            System.Comparison<ExpansionPackInfo> dele = target.Call;
            target.method = dele.Method;
            return dele;
        }
        else
        {
            System_Comparison_ExpansionPackInfo_Event target = new System_Comparison_ExpansionPackInfo_Event(func, self);
            System.Comparison<ExpansionPackInfo> dele = target.CallWithSelf;
            target.method = dele.Method;
            return dele;
        }
    }

    /// <summary>
    /// Tests the Lua value at pos against Comparison&lt;ExpansionPackInfo&gt;.
    /// </summary>
    private bool Check_System_Comparison_ExpansionPackInfo(IntPtr L, int pos)
    {
        return TypeChecker.CheckDelegateType(typeof(System.Comparison<ExpansionPackInfo>), L, pos);
    }

    private void Push_System_Comparison_ExpansionPackInfo(IntPtr L, System.Comparison<ExpansionPackInfo> o)
    {
        ToLua.Push(L, o);
    }

    /// <summary>
    /// Predicate over strings built from a Lua function, with the same null, plain and self
    /// branches.
    /// </summary>
    public System.Predicate<string> System_Predicate_string(LuaFunction func, LuaTable self, bool flag)
    {
        if (func == null)
        {
            // As with the other predicates, a null func gives false for any string, including null
            // or empty input.
            System.Predicate<string> dele = (string param0) => default(bool);
            return dele;
        }
        if (!flag)
        {
            System_Predicate_string_Event target = new System_Predicate_string_Event(func);
            System.Predicate<string> dele = target.Call;
            target.method = dele.Method;
            return dele;
        }
        else
        {
            System_Predicate_string_Event target = new System_Predicate_string_Event(func, self);
            System.Predicate<string> dele = target.CallWithSelf;
            target.method = dele.Method;
            return dele;
        }
    }

    private bool Check_System_Predicate_string(IntPtr L, int pos)
    {
        return TypeChecker.CheckDelegateType(typeof(System.Predicate<string>), L, pos);
    }

    private void Push_System_Predicate_string(IntPtr L, System.Predicate<string> o)
    {
        ToLua.Push(L, o);
    }

    /// <summary>
    /// Action over strings; the null-function form accepts and discards the string.
    /// </summary>
    public System.Action<string> System_Action_string(LuaFunction func, LuaTable self, bool flag)
    {
        if (func == null)
        {
            System.Action<string> dele = (string param0) => { };
            return dele;
        }
        if (!flag)
        {
            System_Action_string_Event target = new System_Action_string_Event(func);
            System.Action<string> dele = target.Call;
            target.method = dele.Method;
            return dele;
        }
        else
        {
            System_Action_string_Event target = new System_Action_string_Event(func, self);
            System.Action<string> dele = target.CallWithSelf;
            target.method = dele.Method;
            return dele;
        }
    }

    private bool Check_System_Action_string(IntPtr L, int pos)
    {
        return TypeChecker.CheckDelegateType(typeof(System.Action<string>), L, pos);
    }

    private void Push_System_Action_string(IntPtr L, System.Action<string> o)
    {
        ToLua.Push(L, o);
    }

    /// <summary>
    /// Comparison over strings built from Lua; the comparison's sign decides order the same way as
    /// for any Comparison&lt;T&gt;.
    /// </summary>
    public System.Comparison<string> System_Comparison_string(LuaFunction func, LuaTable self, bool flag)
    {
        if (func == null)
        {
            // With no Lua function, compare("a", "b") yields 0, so all strings are treated as
            // equal.
            System.Comparison<string> dele = (string param0, string param1) => default(int);
            return dele;
        }
        if (!flag)
        {
            System_Comparison_string_Event target = new System_Comparison_string_Event(func);
            System.Comparison<string> dele = target.Call;
            target.method = dele.Method;
            return dele;
        }
        else
        {
            System_Comparison_string_Event target = new System_Comparison_string_Event(func, self);
            System.Comparison<string> dele = target.CallWithSelf;
            target.method = dele.Method;
            return dele;
        }
    }

    private bool Check_System_Comparison_string(IntPtr L, int pos)
    {
        return TypeChecker.CheckDelegateType(typeof(System.Comparison<string>), L, pos);
    }

    private void Push_System_Comparison_string(IntPtr L, System.Comparison<string> o)
    {
        ToLua.Push(L, o);
    }

    /// <summary>
    /// Predicate over ECExpPackDepend, following the same pattern as the ExpansionPackInfo
    /// predicate.
    /// </summary>
    public System.Predicate<ECExpPackDepend> System_Predicate_ECExpPackDepend(LuaFunction func, LuaTable self, bool flag)
    {
        if (func == null)
        {
            // The fallback predicate rejects every dependency entry by returning false.
            System.Predicate<ECExpPackDepend> dele = (ECExpPackDepend param0) => default(bool);
            return dele;
        }
        if (!flag)
        {
            System_Predicate_ECExpPackDepend_Event target = new System_Predicate_ECExpPackDepend_Event(func);
            System.Predicate<ECExpPackDepend> dele = target.Call;
            target.method = dele.Method;
            return dele;
        }
        else
        {
            System_Predicate_ECExpPackDepend_Event target = new System_Predicate_ECExpPackDepend_Event(func, self);
            System.Predicate<ECExpPackDepend> dele = target.CallWithSelf;
            target.method = dele.Method;
            return dele;
        }
    }

    private bool Check_System_Predicate_ECExpPackDepend(IntPtr L, int pos)
    {
        return TypeChecker.CheckDelegateType(typeof(System.Predicate<ECExpPackDepend>), L, pos);
    }

    private void Push_System_Predicate_ECExpPackDepend(IntPtr L, System.Predicate<ECExpPackDepend> o)
    {
        ToLua.Push(L, o);
    }

    /// <summary>
    /// Action over ECExpPackDepend; the fallback ignores its argument.
    /// </summary>
    public System.Action<ECExpPackDepend> System_Action_ECExpPackDepend(LuaFunction func, LuaTable self, bool flag)
    {
        if (func == null)
        {
            System.Action<ECExpPackDepend> dele = (ECExpPackDepend param0) => { };
            return dele;
        }
        if (!flag)
        {
            System_Action_ECExpPackDepend_Event target = new System_Action_ECExpPackDepend_Event(func);
            System.Action<ECExpPackDepend> dele = target.Call;
            target.method = dele.Method;
            return dele;
        }
        else
        {
            System_Action_ECExpPackDepend_Event target = new System_Action_ECExpPackDepend_Event(func, self);
            System.Action<ECExpPackDepend> dele = target.CallWithSelf;
            target.method = dele.Method;
            return dele;
        }
    }

    private bool Check_System_Action_ECExpPackDepend(IntPtr L, int pos)
    {
        return TypeChecker.CheckDelegateType(typeof(System.Action<ECExpPackDepend>), L, pos);
    }

    private void Push_System_Action_ECExpPackDepend(IntPtr L, System.Action<ECExpPackDepend> o)
    {
        ToLua.Push(L, o);
    }

    /// <summary>
    /// Comparison over ECExpPackDepend; the fallback returns 0 for any pair.
    /// </summary>
    public System.Comparison<ECExpPackDepend> System_Comparison_ECExpPackDepend(LuaFunction func, LuaTable self, bool flag)
    {
        if (func == null)
        {
            System.Comparison<ECExpPackDepend> dele = (ECExpPackDepend param0, ECExpPackDepend param1) => default(int);
            return dele;
        }
        if (!flag)
        {
            System_Comparison_ECExpPackDepend_Event target = new System_Comparison_ECExpPackDepend_Event(func);
            System.Comparison<ECExpPackDepend> dele = target.Call;
            target.method = dele.Method;
            return dele;
        }
        else
        {
            System_Comparison_ECExpPackDepend_Event target = new System_Comparison_ECExpPackDepend_Event(func, self);
            System.Comparison<ECExpPackDepend> dele = target.CallWithSelf;
            target.method = dele.Method;
            return dele;
        }
    }

    private bool Check_System_Comparison_ECExpPackDepend(IntPtr L, int pos)
    {
        return TypeChecker.CheckDelegateType(typeof(System.Comparison<ECExpPackDepend>), L, pos);
    }

    private void Push_System_Comparison_ECExpPackDepend(IntPtr L, System.Comparison<ECExpPackDepend> o)
    {
        ToLua.Push(L, o);
    }

    /// <summary>
    /// Factory for BuildingUpdateMgr.OnCloseToRoleDelegate, a callback that receives one Building.
    /// </summary>
    public BuildingUpdateMgr.OnCloseToRoleDelegate BuildingUpdateMgr_OnCloseToRoleDelegate(LuaFunction func, LuaTable self, bool flag)
    {
        if (func == null)
        {
            // The fallback receives the Building and does nothing with it.
            BuildingUpdateMgr.OnCloseToRoleDelegate dele = (Building param0) => { };
            return dele;
        }
        if (!flag)
        {
            BuildingUpdateMgr_OnCloseToRoleDelegate_Event target = new BuildingUpdateMgr_OnCloseToRoleDelegate_Event(func);
            BuildingUpdateMgr.OnCloseToRoleDelegate dele = target.Call;
            target.method = dele.Method;
            return dele;
        }
        else
        {
            BuildingUpdateMgr_OnCloseToRoleDelegate_Event target = new BuildingUpdateMgr_OnCloseToRoleDelegate_Event(func, self);
            BuildingUpdateMgr.OnCloseToRoleDelegate dele = target.CallWithSelf;
            target.method = dele.Method;
            return dele;
        }
    }

    /// <summary>
    /// Tests the Lua value at pos against OnCloseToRoleDelegate.
    /// </summary>
    private bool Check_BuildingUpdateMgr_OnCloseToRoleDelegate(IntPtr L, int pos)
    {
        return TypeChecker.CheckDelegateType(typeof(BuildingUpdateMgr.OnCloseToRoleDelegate), L, pos);
    }

    /// <summary>
    /// Pushes an OnCloseToRoleDelegate to Lua through ToLua.Push, matching every other Push_ helper
    /// here.
    /// </summary>
    private void Push_BuildingUpdateMgr_OnCloseToRoleDelegate(IntPtr L, BuildingUpdateMgr.OnCloseToRoleDelegate o)
    {
        ToLua.Push(L, o);
    }
}
