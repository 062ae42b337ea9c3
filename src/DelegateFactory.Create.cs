/*
 * Turns Lua functions into typed .NET delegates and takes them back out of multicast delegates.
 * CreateDelegate looks up a per-type factory in dict. It then reuses a LuaDelegate already cached
 * in the function's LuaState, or builds a new one through the factory and caches it. The
 * RemoveDelegate overloads strip one Lua-backed entry from an invocation list and queue its Lua
 * references for delayed disposal in that state. Each factory gives a no-op delegate when no
 * function is given, otherwise a delegate bound to the wrapper's Call, or to CallWithSelf when the
 * flag is set, and records that bound method on the wrapper. Check_ and Push_ helpers pair a
 * delegate type with a Lua stack type test and a push.
 */
using System;
using System.Collections.Generic;
using LuaInterface;
using UnityEngine;

public partial class DelegateFactory
{
    /// <summary>
    /// Builds a delegate of type t that calls func without a self table. For a non-null func the
    /// result always targets the one wrapper cached for that function in its LuaState. Two calls
    /// with the same func therefore give delegates with the same target and method, which .NET
    /// treats as equal, so a later -= or Delegate.Remove finds the entry.
    /// </summary>
    public static Delegate CreateDelegate(Type t, LuaFunction func = null)
    {
        DelegateCreate fn = null;

        // The factory is found by the exact delegate Type. A type with no entry in dict throws
        // LuaException, reporting the name from LuaMisc.GetTypeName, instead of returning null.
        if (!dict.TryGetValue(t, out fn)) {
            throw new LuaException(string.Format("Delegate {0} not register", LuaMisc.GetTypeName(t)));
        }

        if (func != null) {
            LuaState state = func.GetLuaState();
            // The cache is looked up by func alone. A hit means a wrapper was already built for
            // this function by an earlier call.
            LuaDelegate target = state.GetLuaDelegate(func);

            if (target != null) {
                // Rebinds the cached wrapper to type t through the MethodInfo it recorded when
                // built, instead of allocating a second wrapper. The new delegate invokes the same
                // Call method as the first one.
                return Delegate.CreateDelegate(t, target, target.method);
            }

            // Cache miss: flag false makes the factory take its Call branch, which invokes the
            // function with no self argument.
            Delegate dd = fn(func, null, false);
            // The factory's delegate is bound to a wrapper instance, so its Target is that
            // wrapper. Casting it back recovers the object to cache.
            target = dd.Target as LuaDelegate;                           
            // Registering the wrapper here is what sends the next CreateDelegate for the same func
            // down the reuse branch above.
            state.AddLuaDelegate(target, func);
            return dd;
        }

        // With no function the factory returns its no-op lambda, and nothing is registered in any
        // LuaState.
        return fn(null, null, false);
    }

    /// <summary>
    /// Same flow as the overload above, but the Lua function receives self as its first argument.
    /// The cache is queried with both func and self, and new wrappers are registered with both. So
    /// the reuse branch only fires for a wrapper registered with that same func and self.
    /// </summary>
    public static Delegate CreateDelegate(Type t, LuaFunction func, LuaTable self)
    {
        DelegateCreate fn = null;

        if (!dict.TryGetValue(t, out fn)) {
            throw new LuaException(string.Format("Delegate {0} not register", LuaMisc.GetTypeName(t)));
        }

        if (func != null) {
            LuaState state = func.GetLuaState();
            // A hit here was registered by an earlier call of this overload with the same func and
            // self. It was therefore built on the CallWithSelf branch, and rebinding through
            // target.method keeps self in the call.
            LuaDelegate target = state.GetLuaDelegate(func, self);

            if (target != null) {
                return Delegate.CreateDelegate(t, target, target.method);
            }

            // flag true selects the factory branch that stores self in the wrapper and binds
            // CallWithSelf.
            Delegate dd = fn(func, self, true);
            target = dd.Target as LuaDelegate;
            // The wrapper is cached together with self, which the lookup above needs to find it
            // again.
            state.AddLuaDelegate(target, func, self);
            return dd;
        }

        // Even with flag true, a null func reaches the factory's first branch, so the result is
        // the same no-op as from the other overload. self is not passed along.
        return fn(null, null, true);
    }		

    /// <summary>
    /// Removes from obj the first invocation-list entry whose wrapper holds func, and queues that
    /// function for delayed disposal in its LuaState. The state is read from func before the loop,
    /// so func must be non-null. Returns the shortened delegate, or obj unchanged when no entry
    /// matches. Delegate.Remove returns null when the removed entry was the only one.
    /// </summary>
    public static Delegate RemoveDelegate(Delegate obj, LuaFunction func)
    {
        LuaState state = func.GetLuaState();
        // GetInvocationList flattens a multicast delegate. For a single delegate it is a
        // one-element array, so the loop also handles that case.
        Delegate[] ds = obj.GetInvocationList();

        for (int i = 0; i < ds.Length;i++) {
            // Entries bound to ordinary .NET methods have a Target that is not a LuaDelegate and
            // are skipped by the null check.
            LuaDelegate ld = ds[i].Target as LuaDelegate;

            if (ld != null && ld.func == func) {
                obj = Delegate.Remove(obj, ds[i]);
                // The break means at most one entry is removed per call, even if func was added
                // several times. For example, a list of A, wrap(func), wrap(func) ends up as A
                // plus one wrap(func).
                state.DelayDispose(ld.func);
                break;
            }
        }

        return obj;
    }

    /// <summary>
    /// Removes dg from obj. A plain .NET delegate is removed directly. A Lua-backed one is matched
    /// by its wrapper object, and once found, both the wrapper's function and its self table are
    /// queued for delayed disposal.
    /// </summary>
    public static Delegate RemoveDelegate(Delegate obj, Delegate dg)
    {             
        LuaDelegate ldg = dg.Target as LuaDelegate;

        if (ldg == null) {
            // There are no Lua references to release, so ordinary delegate removal is enough.
            // Delegate.Remove returns obj unchanged when dg is not in it.
            obj = Delegate.Remove(obj, dg);
            return obj;
        }

        // The LuaState comes from the wrapper's function, so disposal is queued in the same state
        // that created it.
        LuaState state = ldg.func.GetLuaState();
        Delegate[] ds = obj.GetInvocationList();

        for (int i = 0; i < ds.Length;i++) {
            LuaDelegate ld = ds[i].Target as LuaDelegate;

            // Compares the entry's wrapper with dg's wrapper. CreateDelegate shares one wrapper
            // per func, or per func and self, so a delegate returned by a second CreateDelegate
            // call still matches the entry added through the first.
            if (ld != null && ld == ldg) {
                // The entry ds[i] taken from obj's own list is removed, so the delegate passed to
                // Delegate.Remove is the one actually stored there.
                obj = Delegate.Remove(obj, ds[i]);
                state.DelayDispose(ld.func);
                // Unlike the LuaFunction overload, this path also queues the self table, since the
                // wrapper may have been built with one.
                state.DelayDispose(ld.self);
                break;
            }
        }

        return obj;
    }

    /// <summary>
    /// Factory for System.Action that CreateDelegate reaches through dict, passing flag false for a
    /// plain call and true for a call with self. The null check comes first, so a null func never
    /// reaches a wrapper constructor whatever flag says.
    /// </summary>
    public System.Action System_Action(LuaFunction func, LuaTable self, bool flag)
    {
      if (func == null)
      {
        // The no-op lambda has no wrapper as its Target. RemoveDelegate(obj, dg) therefore takes
        // its plain Delegate.Remove path for it.
        System.Action System_ActionDelegate = () =>
        { 
        };
        return System_ActionDelegate;
      }
      else if (!flag)
      {
        System_Action_Event System_Action_Event0 = new System_Action_Event(func);
        System.Action System_ActionDelegate = System_Action_Event0.Call;            
        // Storing the bound MethodInfo on the wrapper lets CreateDelegate later call
        // Delegate.CreateDelegate(t, target, target.method) and get an equivalent delegate without
        // running this factory again.
        System_Action_Event0.method = System_ActionDelegate.Method;
        return System_ActionDelegate;
      }
      else
      {
        // This wrapper holds both func and self, and CallWithSelf is recorded as its method. A
        // cache hit for this pair therefore rebinds to CallWithSelf as well.
        System_Action_Event System_Action_Event1 = new System_Action_Event(func,self);
        System.Action System_ActionDelegate = System_Action_Event1.CallWithSelf;            
        System_Action_Event1.method = System_ActionDelegate.Method;
        return System_ActionDelegate;
      }
    }
    

    /// <summary>
    /// Asks TypeChecker whether the Lua value at stack index pos can be taken as a System.Action. L
    /// is the raw Lua state pointer.
    /// </summary>
    bool Check_System_Action(IntPtr L, int pos)
    {
        return TypeChecker.CheckDelegateType(typeof(System.Action), L,  pos);
    }

    /// <summary>
    /// Pushes the delegate onto the Lua stack at L through ToLua.Push.
    /// </summary>
    void Push_System_Action(IntPtr L, System.Action o)
    {
        ToLua.Push(L, o);
    }

    /// <summary>
    /// Same three-branch factory as System_Action, for UnityEngine.Events.UnityAction, with
    /// UnityEngine_Events_UnityAction_Event as the wrapper type.
    /// </summary>
    public UnityEngine.Events.UnityAction UnityEngine_Events_UnityAction(LuaFunction func, LuaTable self, bool flag)
    {
      if (func == null)
      {
        // A parameterless no-op, used when CreateDelegate passes no function.
        UnityEngine.Events.UnityAction UnityEngine_Events_UnityActionDelegate = () =>
        { 
        };
        return UnityEngine_Events_UnityActionDelegate;
      }
      else if (!flag)
      {
        UnityEngine_Events_UnityAction_Event UnityEngine_Events_UnityAction_Event2 = new UnityEngine_Events_UnityAction_Event(func);
        UnityEngine.Events.UnityAction UnityEngine_Events_UnityActionDelegate = UnityEngine_Events_UnityAction_Event2.Call;            
        // Records Call on the wrapper so a cached lookup can rebind it to this delegate type.
        UnityEngine_Events_UnityAction_Event2.method = UnityEngine_Events_UnityActionDelegate.Method;
        return UnityEngine_Events_UnityActionDelegate;
      }
      else
      {
        UnityEngine_Events_UnityAction_Event UnityEngine_Events_UnityAction_Event3 = new UnityEngine_Events_UnityAction_Event(func,self);
        UnityEngine.Events.UnityAction UnityEngine_Events_UnityActionDelegate = UnityEngine_Events_UnityAction_Event3.CallWithSelf;            
        // Records CallWithSelf so a rebind through target.method keeps passing self.
        UnityEngine_Events_UnityAction_Event3.method = UnityEngine_Events_UnityActionDelegate.Method;
        return UnityEngine_Events_UnityActionDelegate;
      }
    }
    

    /// <summary>
    /// Type test for UnityAction at stack slot pos, delegated to TypeChecker.
    /// </summary>
    bool Check_UnityEngine_Events_UnityAction(IntPtr L, int pos)
    {
        return TypeChecker.CheckDelegateType(typeof(UnityEngine.Events.UnityAction), L,  pos);
    }

    void Push_UnityEngine_Events_UnityAction(IntPtr L, UnityEngine.Events.UnityAction o)
    {
        ToLua.Push(L, o);
    }

    /// <summary>
    /// Factory for System.Predicate&lt;int&gt;. The delegate must return a bool, so each branch
    /// yields something with that signature.
    /// </summary>
    public System.Predicate<System.Int32> System_Predicate_int(LuaFunction func, LuaTable self, bool flag)
    {
      if (func == null)
      {
        System.Predicate<System.Int32> System_Predicate_intDelegate = (System.Int32 param0) =>
        { 
            // The no-op predicate answers false for every int. With List<int>.Find it makes the
            // call return 0 (the default), and FindAll returns an empty list.
            return default(System.Boolean);
        };
        return System_Predicate_intDelegate;
      }
      else if (!flag)
      {
        System_Predicate_int_Event System_Predicate_int_Event4 = new System_Predicate_int_Event(func);
        // Binds the wrapper's Call, which must match Predicate<int>: it takes one int and returns
        // a bool.
        System.Predicate<System.Int32> System_Predicate_intDelegate = System_Predicate_int_Event4.Call;            
        System_Predicate_int_Event4.method = System_Predicate_intDelegate.Method;
        return System_Predicate_intDelegate;
      }
      else
      {
        System_Predicate_int_Event System_Predicate_int_Event5 = new System_Predicate_int_Event(func,self);
        System.Predicate<System.Int32> System_Predicate_intDelegate = System_Predicate_int_Event5.CallWithSelf;            
        System_Predicate_int_Event5.method = System_Predicate_intDelegate.Method;
        return System_Predicate_intDelegate;
      }
    }
    

    /// <summary>
    /// Tests whether the value at pos can be taken as a Predicate&lt;int&gt;.
    /// </summary>
    bool Check_System_Predicate_int(IntPtr L, int pos)
    {
        return TypeChecker.CheckDelegateType(typeof(System.Predicate<System.Int32>), L,  pos);
    }

    void Push_System_Predicate_int(IntPtr L, System.Predicate<System.Int32> o)
    {
        ToLua.Push(L, o);
    }

    /// <summary>
    /// Factory for System.Action&lt;int&gt;. In the no-op branch the int argument is accepted and
    /// ignored.
    /// </summary>
    public System.Action<System.Int32> System_Action_int(LuaFunction func, LuaTable self, bool flag)
    {
      if (func == null)
      {
        System.Action<System.Int32> System_Action_intDelegate = (System.Int32 param0) =>
        { 
        };
        return System_Action_intDelegate;
      }
      else if (!flag)
      {
        System_Action_int_Event System_Action_int_Event6 = new System_Action_int_Event(func);
        // The wrapper's Call takes the int, and the bound MethodInfo is stored for later reuse by
        // CreateDelegate.
        System.Action<System.Int32> System_Action_intDelegate = System_Action_int_Event6.Call;            
        System_Action_int_Event6.method = System_Action_intDelegate.Method;
        return System_Action_intDelegate;
      }
      else
      {
        System_Action_int_Event System_Action_int_Event7 = new System_Action_int_Event(func,self);
        System.Action<System.Int32> System_Action_intDelegate = System_Action_int_Event7.CallWithSelf;            
        System_Action_int_Event7.method = System_Action_intDelegate.Method;
        return System_Action_intDelegate;
      }
    }
    

    bool Check_System_Action_int(IntPtr L, int pos)
    {
        return TypeChecker.CheckDelegateType(typeof(System.Action<System.Int32>), L,  pos);
    }

    void Push_System_Action_int(IntPtr L, System.Action<System.Int32> o)
    {
        ToLua.Push(L, o);
    }

    /// <summary>
    /// Factory for System.Comparison&lt;int&gt;, the two-argument shape used by sorting.
    /// </summary>
    public System.Comparison<System.Int32> System_Comparison_int(LuaFunction func, LuaTable self, bool flag)
    {
      if (func == null)
      {
        System.Comparison<System.Int32> System_Comparison_intDelegate = (System.Int32 param0, System.Int32 param1) =>
        { 
            // The no-op comparison returns 0 for every pair, so a sort using it treats all
            // elements as equal. For example, comparing 3 and 7 yields 0 rather than a negative
            // number.
            return default(System.Int32);
        };
        return System_Comparison_intDelegate;
      }
      else if (!flag)
      {
        System_Comparison_int_Event System_Comparison_int_Event8 = new System_Comparison_int_Event(func);
        System.Comparison<System.Int32> System_Comparison_intDelegate = System_Comparison_int_Event8.Call;            
        System_Comparison_int_Event8.method = System_Comparison_intDelegate.Method;
        return System_Comparison_intDelegate;
      }
      else
      {
        System_Comparison_int_Event System_Comparison_int_Event9 = new System_Comparison_int_Event(func,self);
        // CallWithSelf must take both ints and return the comparison result, since it is bound as
        // a Comparison<int>.
        System.Comparison<System.Int32> System_Comparison_intDelegate = System_Comparison_int_Event9.CallWithSelf;            
        System_Comparison_int_Event9.method = System_Comparison_intDelegate.Method;
        return System_Comparison_intDelegate;
      }
    }
    

    bool Check_System_Comparison_int(IntPtr L, int pos)
    {
        return TypeChecker.CheckDelegateType(typeof(System.Comparison<System.Int32>), L,  pos);
    }

    void Push_System_Comparison_int(IntPtr L, System.Comparison<System.Int32> o)
    {
        ToLua.Push(L, o);
    }

    /// <summary>
    /// Factory for System.Func&lt;int, int&gt;.
    /// </summary>
    public System.Func<System.Int32, System.Int32> System_Func_int_int(LuaFunction func, LuaTable self, bool flag)
    {
      if (func == null)
      {
        System.Func<System.Int32, System.Int32> System_Func_int_intDelegate = (System.Int32 param0) =>
        { 
            // The no-op maps every input to 0. For example, 5 gives 0, and so does -1.
            return default(System.Int32);
        };
        return System_Func_int_intDelegate;
      }
      else if (!flag)
      {
        System_Func_int_int_Event System_Func_int_int_Event10 = new System_Func_int_int_Event(func);
        System.Func<System.Int32, System.Int32> System_Func_int_intDelegate = System_Func_int_int_Event10.Call;            
        System_Func_int_int_Event10.method = System_Func_int_intDelegate.Method;
        return System_Func_int_intDelegate;
      }
      else
      {
        System_Func_int_int_Event System_Func_int_int_Event11 = new System_Func_int_int_Event(func,self);
        // Binds CallWithSelf; the self table is held by the wrapper built on the line above.
        System.Func<System.Int32, System.Int32> System_Func_int_intDelegate = System_Func_int_int_Event11.CallWithSelf;            
        System_Func_int_int_Event11.method = System_Func_int_intDelegate.Method;
        return System_Func_int_intDelegate;
      }
    }
    

    bool Check_System_Func_int_int(IntPtr L, int pos)
    {
        return TypeChecker.CheckDelegateType(typeof(System.Func<System.Int32, System.Int32>), L,  pos);
    }

    void Push_System_Func_int_int(IntPtr L, System.Func<System.Int32, System.Int32> o)
    {
        ToLua.Push(L, o);
    }

    /// <summary>
    /// Factory for System.Comparison&lt;UnityEngine.Transform&gt;.
    /// </summary>
    public System.Comparison<UnityEngine.Transform> System_Comparison_UnityEngine_Transform(LuaFunction func, LuaTable self, bool flag)
    {
      if (func == null)
      {
        System.Comparison<UnityEngine.Transform> System_Comparison_UnityEngine_TransformDelegate = (UnityEngine.Transform param0, UnityEngine.Transform param1) =>
        { 
            // Every pair of Transforms compares equal here, including null ones, because the
            // arguments are never read.
            return default(System.Int32);
        };
        return System_Comparison_UnityEngine_TransformDelegate;
      }
      else if (!flag)
      {
        System_Comparison_UnityEngine_Transform_Event System_Comparison_UnityEngine_Transform_Event12 = new System_Comparison_UnityEngine_Transform_Event(func);
        // The wrapper's Call receives both Transforms and must return an int, matching
        // Comparison<Transform>.
        System.Comparison<UnityEngine.Transform> System_Comparison_UnityEngine_TransformDelegate = System_Comparison_UnityEngine_Transform_Event12.Call;            
        System_Comparison_UnityEngine_Transform_Event12.method = System_Comparison_UnityEngine_TransformDelegate.Method;
        return System_Comparison_UnityEngine_TransformDelegate;
      }
      else
      {
        System_Comparison_UnityEngine_Transform_Event System_Comparison_UnityEngine_Transform_Event13 = new System_Comparison_UnityEngine_Transform_Event(func,self);
        System.Comparison<UnityEngine.Transform> System_Comparison_UnityEngine_TransformDelegate = System_Comparison_UnityEngine_Transform_Event13.CallWithSelf;            
        System_Comparison_UnityEngine_Transform_Event13.method = System_Comparison_UnityEngine_TransformDelegate.Method;
        return System_Comparison_UnityEngine_TransformDelegate;
      }
    }
    

    bool Check_System_Comparison_UnityEngine_Transform(IntPtr L, int pos)
    {
        return TypeChecker.CheckDelegateType(typeof(System.Comparison<UnityEngine.Transform>), L,  pos);
    }

    void Push_System_Comparison_UnityEngine_Transform(IntPtr L, System.Comparison<UnityEngine.Transform> o)
    {
        ToLua.Push(L, o);
    }

    /// <summary>
    /// Factory for UnityEngine.Camera.CameraCallback, whose single argument is the Camera.
    /// </summary>
    public UnityEngine.Camera.CameraCallback UnityEngine_Camera_CameraCallback(LuaFunction func, LuaTable self, bool flag)
    {
      if (func == null)
      {
        // Ignores the Camera it is handed.
        UnityEngine.Camera.CameraCallback UnityEngine_Camera_CameraCallbackDelegate = (UnityEngine.Camera param0) =>
        { 
        };
        return UnityEngine_Camera_CameraCallbackDelegate;
      }
      else if (!flag)
      {
        UnityEngine_Camera_CameraCallback_Event UnityEngine_Camera_CameraCallback_Event14 = new UnityEngine_Camera_CameraCallback_Event(func);
        UnityEngine.Camera.CameraCallback UnityEngine_Camera_CameraCallbackDelegate = UnityEngine_Camera_CameraCallback_Event14.Call;            
        UnityEngine_Camera_CameraCallback_Event14.method = UnityEngine_Camera_CameraCallbackDelegate.Method;
        return UnityEngine_Camera_CameraCallbackDelegate;
      }
      else
      {
        UnityEngine_Camera_CameraCallback_Event UnityEngine_Camera_CameraCallback_Event15 = new UnityEngine_Camera_CameraCallback_Event(func,self);
        UnityEngine.Camera.CameraCallback UnityEngine_Camera_CameraCallbackDelegate = UnityEngine_Camera_CameraCallback_Event15.CallWithSelf;            
        UnityEngine_Camera_CameraCallback_Event15.method = UnityEngine_Camera_CameraCallbackDelegate.Method;
        return UnityEngine_Camera_CameraCallbackDelegate;
      }
    }
    

    bool Check_UnityEngine_Camera_CameraCallback(IntPtr L, int pos)
    {
        return TypeChecker.CheckDelegateType(typeof(UnityEngine.Camera.CameraCallback), L,  pos);
    }

    void Push_UnityEngine_Camera_CameraCallback(IntPtr L, UnityEngine.Camera.CameraCallback o)
    {
        ToLua.Push(L, o);
    }

    /// <summary>
    /// Factory for EventDelegate.Callback, a parameterless delegate, following the same three
    /// branches.
    /// </summary>
    public EventDelegate.Callback EventDelegate_Callback(LuaFunction func, LuaTable self, bool flag)
    {
      if (func == null)
      {
        EventDelegate.Callback EventDelegate_CallbackDelegate = () =>
        { 
        };
        return EventDelegate_CallbackDelegate;
      }
      else if (!flag)
      {
        EventDelegate_Callback_Event EventDelegate_Callback_Event16 = new EventDelegate_Callback_Event(func);
        EventDelegate.Callback EventDelegate_CallbackDelegate = EventDelegate_Callback_Event16.Call;            
        EventDelegate_Callback_Event16.method = EventDelegate_CallbackDelegate.Method;
        return EventDelegate_CallbackDelegate;
      }
      else
      {
        // With flag true the wrapper keeps self, and CallWithSelf is what gets cached and later
        // rebound.
        EventDelegate_Callback_Event EventDelegate_Callback_Event17 = new EventDelegate_Callback_Event(func,self);
        EventDelegate.Callback EventDelegate_CallbackDelegate = EventDelegate_Callback_Event17.CallWithSelf;            
        EventDelegate_Callback_Event17.method = EventDelegate_CallbackDelegate.Method;
        return EventDelegate_CallbackDelegate;
      }
    }
    

    bool Check_EventDelegate_Callback(IntPtr L, int pos)
    {
        return TypeChecker.CheckDelegateType(typeof(EventDelegate.Callback), L,  pos);
    }

    void Push_EventDelegate_Callback(IntPtr L, EventDelegate.Callback o)
    {
        ToLua.Push(L, o);
    }

    /// <summary>
    /// Factory for UnityEngine.Application.LowMemoryCallback, another parameterless shape.
    /// </summary>
    public UnityEngine.Application.LowMemoryCallback UnityEngine_Application_LowMemoryCallback(LuaFunction func, LuaTable self, bool flag)
    {
      if (func == null)
      {
        UnityEngine.Application.LowMemoryCallback UnityEngine_Application_LowMemoryCallbackDelegate = () =>
        { 
        };
        return UnityEngine_Application_LowMemoryCallbackDelegate;
      }
      else if (!flag)
      {
        UnityEngine_Application_LowMemoryCallback_Event UnityEngine_Application_LowMemoryCallback_Event18 = new UnityEngine_Application_LowMemoryCallback_Event(func);
        UnityEngine.Application.LowMemoryCallback UnityEngine_Application_LowMemoryCallbackDelegate = UnityEngine_Application_LowMemoryCallback_Event18.Call;            
        // Records Call as the method that CreateDelegate uses when it finds this wrapper in the
        // cache.
        UnityEngine_Application_LowMemoryCallback_Event18.method = UnityEngine_Application_LowMemoryCallbackDelegate.Method;
        return UnityEngine_Application_LowMemoryCallbackDelegate;
      }
      else
      {
        UnityEngine_Application_LowMemoryCallback_Event UnityEngine_Application_LowMemoryCallback_Event19 = new UnityEngine_Application_LowMemoryCallback_Event(func,self);
        UnityEngine.Application.LowMemoryCallback UnityEngine_Application_LowMemoryCallbackDelegate = UnityEngine_Application_LowMemoryCallback_Event19.CallWithSelf;            
        UnityEngine_Application_LowMemoryCallback_Event19.method = UnityEngine_Application_LowMemoryCallbackDelegate.Method;
        return UnityEngine_Application_LowMemoryCallbackDelegate;
      }
    }
    

    bool Check_UnityEngine_Application_LowMemoryCallback(IntPtr L, int pos)
    {
        return TypeChecker.CheckDelegateType(typeof(UnityEngine.Application.LowMemoryCallback), L,  pos);
    }

    void Push_UnityEngine_Application_LowMemoryCallback(IntPtr L, UnityEngine.Application.LowMemoryCallback o)
    {
        ToLua.Push(L, o);
    }

    /// <summary>
    /// Factory for UnityEngine.Application.AdvertisingIdentifierCallback, which takes a string, a
    /// bool and a string.
    /// </summary>
    public UnityEngine.Application.AdvertisingIdentifierCallback UnityEngine_Application_AdvertisingIdentifierCallback(LuaFunction func, LuaTable self, bool flag)
    {
      if (func == null)
      {
        // All three arguments are ignored and nothing is returned, since the delegate has no
        // return value.
        UnityEngine.Application.AdvertisingIdentifierCallback UnityEngine_Application_AdvertisingIdentifierCallbackDelegate = (System.String param0, System.Boolean param1, System.String param2) =>
        { 
        };
        return UnityEngine_Application_AdvertisingIdentifierCallbackDelegate;
      }
      else if (!flag)
      {
        UnityEngine_Application_AdvertisingIdentifierCallback_Event UnityEngine_Application_AdvertisingIdentifierCallback_Event20 = new UnityEngine_Application_AdvertisingIdentifierCallback_Event(func);
        UnityEngine.Application.AdvertisingIdentifierCallback UnityEngine_Application_AdvertisingIdentifierCallbackDelegate = UnityEngine_Application_AdvertisingIdentifierCallback_Event20.Call;            
        UnityEngine_Application_AdvertisingIdentifierCallback_Event20.method = UnityEngine_Application_AdvertisingIdentifierCallbackDelegate.Method;
        return UnityEngine_Application_AdvertisingIdentifierCallbackDelegate;
      }
      else
      {
        UnityEngine_Application_AdvertisingIdentifierCallback_Event UnityEngine_Application_AdvertisingIdentifierCallback_Event21 = new UnityEngine_Application_AdvertisingIdentifierCallback_Event(func,self);
        UnityEngine.Application.AdvertisingIdentifierCallback UnityEngine_Application_AdvertisingIdentifierCallbackDelegate = UnityEngine_Application_AdvertisingIdentifierCallback_Event21.CallWithSelf;            
        UnityEngine_Application_AdvertisingIdentifierCallback_Event21.method = UnityEngine_Application_AdvertisingIdentifierCallbackDelegate.Method;
        return UnityEngine_Application_AdvertisingIdentifierCallbackDelegate;
      }
    }
    

    bool Check_UnityEngine_Application_AdvertisingIdentifierCallback(IntPtr L, int pos)
    {
        return TypeChecker.CheckDelegateType(typeof(UnityEngine.Application.AdvertisingIdentifierCallback), L,  pos);
    }

    void Push_UnityEngine_Application_AdvertisingIdentifierCallback(IntPtr L, UnityEngine.Application.AdvertisingIdentifierCallback o)
    {
        ToLua.Push(L, o);
    }

    /// <summary>
    /// Factory for UnityEngine.Application.LogCallback, which takes two strings and a LogType.
    /// </summary>
    public UnityEngine.Application.LogCallback UnityEngine_Application_LogCallback(LuaFunction func, LuaTable self, bool flag)
    {
      if (func == null)
      {
        // Discards the two strings and the LogType without passing them anywhere.
        UnityEngine.Application.LogCallback UnityEngine_Application_LogCallbackDelegate = (System.String param0, System.String param1, UnityEngine.LogType param2) =>
        { 
        };
        return UnityEngine_Application_LogCallbackDelegate;
      }
      else if (!flag)
      {
        UnityEngine_Application_LogCallback_Event UnityEngine_Application_LogCallback_Event22 = new UnityEngine_Application_LogCallback_Event(func);
        UnityEngine.Application.LogCallback UnityEngine_Application_LogCallbackDelegate = UnityEngine_Application_LogCallback_Event22.Call;            
        UnityEngine_Application_LogCallback_Event22.method = UnityEngine_Application_LogCallbackDelegate.Method;
        return UnityEngine_Application_LogCallbackDelegate;
      }
      else
      {
        UnityEngine_Application_LogCallback_Event UnityEngine_Application_LogCallback_Event23 = new UnityEngine_Application_LogCallback_Event(func,self);
        UnityEngine.Application.LogCallback UnityEngine_Application_LogCallbackDelegate = UnityEngine_Application_LogCallback_Event23.CallWithSelf;            
        UnityEngine_Application_LogCallback_Event23.method = UnityEngine_Application_LogCallbackDelegate.Method;
        return UnityEngine_Application_LogCallbackDelegate;
      }
    }
    

    bool Check_UnityEngine_Application_LogCallback(IntPtr L, int pos)
    {
        return TypeChecker.CheckDelegateType(typeof(UnityEngine.Application.LogCallback), L,  pos);
    }

    void Push_UnityEngine_Application_LogCallback(IntPtr L, UnityEngine.Application.LogCallback o)
    {
        ToLua.Push(L, o);
    }

    /// <summary>
    /// Factory for UnityEngine.AudioClip.PCMReaderCallback, whose argument is a float array.
    /// </summary>
    public UnityEngine.AudioClip.PCMReaderCallback UnityEngine_AudioClip_PCMReaderCallback(LuaFunction func, LuaTable self, bool flag)
    {
      if (func == null)
      {
        // Leaves the float array exactly as passed in, so whatever values it already held are not
        // overwritten.
        UnityEngine.AudioClip.PCMReaderCallback UnityEngine_AudioClip_PCMReaderCallbackDelegate = (System.Single[] param0) =>
        { 
        };
        return UnityEngine_AudioClip_PCMReaderCallbackDelegate;
      }
      else if (!flag)
      {
        UnityEngine_AudioClip_PCMReaderCallback_Event UnityEngine_AudioClip_PCMReaderCallback_Event24 = new UnityEngine_AudioClip_PCMReaderCallback_Event(func);
        // The wrapper's Call gets the same float array reference, so any writes into it reach the
        // caller's buffer.
        UnityEngine.AudioClip.PCMReaderCallback UnityEngine_AudioClip_PCMReaderCallbackDelegate = UnityEngine_AudioClip_PCMReaderCallback_Event24.Call;            
        UnityEngine_AudioClip_PCMReaderCallback_Event24.method = UnityEngine_AudioClip_PCMReaderCallbackDelegate.Method;
        return UnityEngine_AudioClip_PCMReaderCallbackDelegate;
      }
      else
      {
        UnityEngine_AudioClip_PCMReaderCallback_Event UnityEngine_AudioClip_PCMReaderCallback_Event25 = new UnityEngine_AudioClip_PCMReaderCallback_Event(func,self);
        UnityEngine.AudioClip.PCMReaderCallback UnityEngine_AudioClip_PCMReaderCallbackDelegate = UnityEngine_AudioClip_PCMReaderCallback_Event25.CallWithSelf;            
        UnityEngine_AudioClip_PCMReaderCallback_Event25.method = UnityEngine_AudioClip_PCMReaderCallbackDelegate.Method;
        return UnityEngine_AudioClip_PCMReaderCallbackDelegate;
      }
    }
    

    bool Check_UnityEngine_AudioClip_PCMReaderCallback(IntPtr L, int pos)
    {
        return TypeChecker.CheckDelegateType(typeof(UnityEngine.AudioClip.PCMReaderCallback), L,  pos);
    }

    void Push_UnityEngine_AudioClip_PCMReaderCallback(IntPtr L, UnityEngine.AudioClip.PCMReaderCallback o)
    {
        ToLua.Push(L, o);
    }

    /// <summary>
    /// Factory for UnityEngine.AudioClip.PCMSetPositionCallback, taking one int.
    /// </summary>
    public UnityEngine.AudioClip.PCMSetPositionCallback UnityEngine_AudioClip_PCMSetPositionCallback(LuaFunction func, LuaTable self, bool flag)
    {
      if (func == null)
      {
        // Ignores the int position.
        UnityEngine.AudioClip.PCMSetPositionCallback UnityEngine_AudioClip_PCMSetPositionCallbackDelegate = (System.Int32 param0) =>
        { 
        };
        return UnityEngine_AudioClip_PCMSetPositionCallbackDelegate;
      }
      else if (!flag)
      {
        UnityEngine_AudioClip_PCMSetPositionCallback_Event UnityEngine_AudioClip_PCMSetPositionCallback_Event26 = new UnityEngine_AudioClip_PCMSetPositionCallback_Event(func);
        UnityEngine.AudioClip.PCMSetPositionCallback UnityEngine_AudioClip_PCMSetPositionCallbackDelegate = UnityEngine_AudioClip_PCMSetPositionCallback_Event26.Call;            
        UnityEngine_AudioClip_PCMSetPositionCallback_Event26.method = UnityEngine_AudioClip_PCMSetPositionCallbackDelegate.Method;
        return UnityEngine_AudioClip_PCMSetPositionCallbackDelegate;
      }
      else
      {
        UnityEngine_AudioClip_PCMSetPositionCallback_Event UnityEngine_AudioClip_PCMSetPositionCallback_Event27 = new UnityEngine_AudioClip_PCMSetPositionCallback_Event(func,self);
        UnityEngine.AudioClip.PCMSetPositionCallback UnityEngine_AudioClip_PCMSetPositionCallbackDelegate = UnityEngine_AudioClip_PCMSetPositionCallback_Event27.CallWithSelf;            
        UnityEngine_AudioClip_PCMSetPositionCallback_Event27.method = UnityEngine_AudioClip_PCMSetPositionCallbackDelegate.Method;
        return UnityEngine_AudioClip_PCMSetPositionCallbackDelegate;
      }
    }
    

    bool Check_UnityEngine_AudioClip_PCMSetPositionCallback(IntPtr L, int pos)
    {
        return TypeChecker.CheckDelegateType(typeof(UnityEngine.AudioClip.PCMSetPositionCallback), L,  pos);
    }

    void Push_UnityEngine_AudioClip_PCMSetPositionCallback(IntPtr L, UnityEngine.AudioClip.PCMSetPositionCallback o)
    {
        ToLua.Push(L, o);
    }

    /// <summary>
    /// Factory for DataPoolMgr.OnLoadDpProgress, which takes a string and two ints.
    /// </summary>
    public DataPoolMgr.OnLoadDpProgress DataPoolMgr_OnLoadDpProgress(LuaFunction func, LuaTable self, bool flag)
    {
      if (func == null)
      {
        // Drops all three arguments, so no progress is reported anywhere when no function was
        // given.
        DataPoolMgr.OnLoadDpProgress DataPoolMgr_OnLoadDpProgressDelegate = (System.String param0, System.Int32 param1, System.Int32 param2) =>
        { 
        };
        return DataPoolMgr_OnLoadDpProgressDelegate;
      }
      else if (!flag)
      {
        DataPoolMgr_OnLoadDpProgress_Event DataPoolMgr_OnLoadDpProgress_Event28 = new DataPoolMgr_OnLoadDpProgress_Event(func);
        DataPoolMgr.OnLoadDpProgress DataPoolMgr_OnLoadDpProgressDelegate = DataPoolMgr_OnLoadDpProgress_Event28.Call;            
        DataPoolMgr_OnLoadDpProgress_Event28.method = DataPoolMgr_OnLoadDpProgressDelegate.Method;
        return DataPoolMgr_OnLoadDpProgressDelegate;
      }
      else
      {
        DataPoolMgr_OnLoadDpProgress_Event DataPoolMgr_OnLoadDpProgress_Event29 = new DataPoolMgr_OnLoadDpProgress_Event(func,self);
        DataPoolMgr.OnLoadDpProgress DataPoolMgr_OnLoadDpProgressDelegate = DataPoolMgr_OnLoadDpProgress_Event29.CallWithSelf;            
        DataPoolMgr_OnLoadDpProgress_Event29.method = DataPoolMgr_OnLoadDpProgressDelegate.Method;
        return DataPoolMgr_OnLoadDpProgressDelegate;
      }
    }
    

    bool Check_DataPoolMgr_OnLoadDpProgress(IntPtr L, int pos)
    {
        return TypeChecker.CheckDelegateType(typeof(DataPoolMgr.OnLoadDpProgress), L,  pos);
    }

    void Push_DataPoolMgr_OnLoadDpProgress(IntPtr L, DataPoolMgr.OnLoadDpProgress o)
    {
        ToLua.Push(L, o);
    }

    /// <summary>
    /// Factory for UnityEngine.RectTransform.ReapplyDrivenProperties, whose argument is the
    /// RectTransform.
    /// </summary>
    public UnityEngine.RectTransform.ReapplyDrivenProperties UnityEngine_RectTransform_ReapplyDrivenProperties(LuaFunction func, LuaTable self, bool flag)
    {
      if (func == null)
      {
        UnityEngine.RectTransform.ReapplyDrivenProperties UnityEngine_RectTransform_ReapplyDrivenPropertiesDelegate = (UnityEngine.RectTransform param0) =>
        { 
        };
        return UnityEngine_RectTransform_ReapplyDrivenPropertiesDelegate;
      }
      else if (!flag)
      {
        UnityEngine_RectTransform_ReapplyDrivenProperties_Event UnityEngine_RectTransform_ReapplyDrivenProperties_Event30 = new UnityEngine_RectTransform_ReapplyDrivenProperties_Event(func);
        UnityEngine.RectTransform.ReapplyDrivenProperties UnityEngine_RectTransform_ReapplyDrivenPropertiesDelegate = UnityEngine_RectTransform_ReapplyDrivenProperties_Event30.Call;            
        // Stores Call on the wrapper, keeping the cached wrapper and this delegate type in step.
        UnityEngine_RectTransform_ReapplyDrivenProperties_Event30.method = UnityEngine_RectTransform_ReapplyDrivenPropertiesDelegate.Method;
        return UnityEngine_RectTransform_ReapplyDrivenPropertiesDelegate;
      }
      else
      {
        UnityEngine_RectTransform_ReapplyDrivenProperties_Event UnityEngine_RectTransform_ReapplyDrivenProperties_Event31 = new UnityEngine_RectTransform_ReapplyDrivenProperties_Event(func,self);
        UnityEngine.RectTransform.ReapplyDrivenProperties UnityEngine_RectTransform_ReapplyDrivenPropertiesDelegate = UnityEngine_RectTransform_ReapplyDrivenProperties_Event31.CallWithSelf;            
        UnityEngine_RectTransform_ReapplyDrivenProperties_Event31.method = UnityEngine_RectTransform_ReapplyDrivenPropertiesDelegate.Method;
        return UnityEngine_RectTransform_ReapplyDrivenPropertiesDelegate;
      }
    }
    

    bool Check_UnityEngine_RectTransform_ReapplyDrivenProperties(IntPtr L, int pos)
    {
        return TypeChecker.CheckDelegateType(typeof(UnityEngine.RectTransform.ReapplyDrivenProperties), L,  pos);
    }

    void Push_UnityEngine_RectTransform_ReapplyDrivenProperties(IntPtr L, UnityEngine.RectTransform.ReapplyDrivenProperties o)
    {
        ToLua.Push(L, o);
    }

    /// <summary>
    /// Factory for ModelSelect.OnPicked, a parameterless delegate.
    /// </summary>
    public ModelSelect.OnPicked ModelSelect_OnPicked(LuaFunction func, LuaTable self, bool flag)
    {
      if (func == null)
      {
        ModelSelect.OnPicked ModelSelect_OnPickedDelegate = () =>
        { 
        };
        return ModelSelect_OnPickedDelegate;
      }
      else if (!flag)
      {
        ModelSelect_OnPicked_Event ModelSelect_OnPicked_Event32 = new ModelSelect_OnPicked_Event(func);
        ModelSelect.OnPicked ModelSelect_OnPickedDelegate = ModelSelect_OnPicked_Event32.Call;            
        ModelSelect_OnPicked_Event32.method = ModelSelect_OnPickedDelegate.Method;
        return ModelSelect_OnPickedDelegate;
      }
      else
      {
        ModelSelect_OnPicked_Event ModelSelect_OnPicked_Event33 = new ModelSelect_OnPicked_Event(func,self);
        // CallWithSelf is bound because flag was true, which CreateDelegate sets only in its self
        // overload.
        ModelSelect.OnPicked ModelSelect_OnPickedDelegate = ModelSelect_OnPicked_Event33.CallWithSelf;            
        ModelSelect_OnPicked_Event33.method = ModelSelect_OnPickedDelegate.Method;
        return ModelSelect_OnPickedDelegate;
      }
    }
    

    bool Check_ModelSelect_OnPicked(IntPtr L, int pos)
    {
        return TypeChecker.CheckDelegateType(typeof(ModelSelect.OnPicked), L,  pos);
    }

    void Push_ModelSelect_OnPicked(IntPtr L, ModelSelect.OnPicked o)
    {
        ToLua.Push(L, o);
    }

    /// <summary>
    /// Factory for UIFollowTarget.OnVisibilityChange, taking one bool.
    /// </summary>
    public UIFollowTarget.OnVisibilityChange UIFollowTarget_OnVisibilityChange(LuaFunction func, LuaTable self, bool flag)
    {
      if (func == null)
      {
        // Ignores the bool, so both true and false are dropped.
        UIFollowTarget.OnVisibilityChange UIFollowTarget_OnVisibilityChangeDelegate = (System.Boolean param0) =>
        { 
        };
        return UIFollowTarget_OnVisibilityChangeDelegate;
      }
      else if (!flag)
      {
        UIFollowTarget_OnVisibilityChange_Event UIFollowTarget_OnVisibilityChange_Event34 = new UIFollowTarget_OnVisibilityChange_Event(func);
        UIFollowTarget.OnVisibilityChange UIFollowTarget_OnVisibilityChangeDelegate = UIFollowTarget_OnVisibilityChange_Event34.Call;            
        UIFollowTarget_OnVisibilityChange_Event34.method = UIFollowTarget_OnVisibilityChangeDelegate.Method;
        return UIFollowTarget_OnVisibilityChangeDelegate;
      }
      else
      {
        UIFollowTarget_OnVisibilityChange_Event UIFollowTarget_OnVisibilityChange_Event35 = new UIFollowTarget_OnVisibilityChange_Event(func,self);
        UIFollowTarget.OnVisibilityChange UIFollowTarget_OnVisibilityChangeDelegate = UIFollowTarget_OnVisibilityChange_Event35.CallWithSelf;            
        UIFollowTarget_OnVisibilityChange_Event35.method = UIFollowTarget_OnVisibilityChangeDelegate.Method;
        return UIFollowTarget_OnVisibilityChangeDelegate;
      }
    }
    

    bool Check_UIFollowTarget_OnVisibilityChange(IntPtr L, int pos)
    {
        return TypeChecker.CheckDelegateType(typeof(UIFollowTarget.OnVisibilityChange), L,  pos);
    }

    void Push_UIFollowTarget_OnVisibilityChange(IntPtr L, UIFollowTarget.OnVisibilityChange o)
    {
        ToLua.Push(L, o);
    }

    /// <summary>
    /// Factory for UICamera.GetKeyStateFunc, which maps a KeyCode to a bool.
    /// </summary>
    public UICamera.GetKeyStateFunc UICamera_GetKeyStateFunc(LuaFunction func, LuaTable self, bool flag)
    {
      if (func == null)
      {
        UICamera.GetKeyStateFunc UICamera_GetKeyStateFuncDelegate = (UnityEngine.KeyCode param0) =>
        { 
            // Reports false for every KeyCode when no Lua function was given.
            return default(System.Boolean);
        };
        return UICamera_GetKeyStateFuncDelegate;
      }
      else if (!flag)
      {
        UICamera_GetKeyStateFunc_Event UICamera_GetKeyStateFunc_Event36 = new UICamera_GetKeyStateFunc_Event(func);
        // The wrapper's Call receives the KeyCode and must return a bool, matching
        // GetKeyStateFunc.
        UICamera.GetKeyStateFunc UICamera_GetKeyStateFuncDelegate = UICamera_GetKeyStateFunc_Event36.Call;            
        UICamera_GetKeyStateFunc_Event36.method = UICamera_GetKeyStateFuncDelegate.Method;
        return UICamera_GetKeyStateFuncDelegate;
      }
      else
      {
        UICamera_GetKeyStateFunc_Event UICamera_GetKeyStateFunc_Event37 = new UICamera_GetKeyStateFunc_Event(func,self);
        UICamera.GetKeyStateFunc UICamera_GetKeyStateFuncDelegate = UICamera_GetKeyStateFunc_Event37.CallWithSelf;            
        UICamera_GetKeyStateFunc_Event37.method = UICamera_GetKeyStateFuncDelegate.Method;
        return UICamera_GetKeyStateFuncDelegate;
      }
    }
    

    /// <summary>
    /// Tests whether the value at pos can be taken as a UICamera.GetKeyStateFunc, through the same
    /// TypeChecker call as the other Check_ helpers.
    /// </summary>
    bool Check_UICamera_GetKeyStateFunc(IntPtr L, int pos)
    {
        return TypeChecker.CheckDelegateType(typeof(UICamera.GetKeyStateFunc), L,  pos);
    }

        
}
