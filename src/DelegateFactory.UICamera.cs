/*
 * Turns Lua functions into C# delegates of the UICamera, UIPanel, UIDrawCall and UILabel delegate
 * types, and tests or pushes such delegates on the Lua stack. Each factory takes a LuaFunction, a
 * LuaTable and a flag, and follows one path. A null function gives an inert stub. Otherwise a
 * per-type _Event wrapper is built, its Call or CallWithSelf is bound as the delegate, and that
 * delegate's MethodInfo is written back to the wrapper's method field. Check_ methods defer to
 * TypeChecker.CheckDelegateType for a stack slot, and Push_ methods hand a delegate to ToLua.Push.
 */
using LuaInterface;
using System;
using UnityEngine;

public partial class DelegateFactory
{
	/// <summary>
	/// Places a GetKeyStateFunc delegate on the Lua stack of state L so Lua code can hold and call
	/// it.
	/// </summary>
	private void Push_UICamera_GetKeyStateFunc(IntPtr L, UICamera.GetKeyStateFunc o)
	{
		// Casting through object before Delegate still selects the Delegate overload of
		// ToLua.Push, the same one the other Push_ methods reach with a direct cast.
		ToLua.Push(L, (Delegate)(object)o);
	}

	/// <summary>
	/// Builds a GetAxisFunc that forwards to Lua. func chooses between an inert stub and a live
	/// wrapper. flag chooses whether the wrapper calls func alone or together with self, so self is
	/// read only when func is non-null and flag is true.
	/// </summary>
	public UICamera.GetAxisFunc UICamera_GetAxisFunc(LuaFunction func, LuaTable self, bool flag)
	{
		// A null Lua function is not an error here: the caller still gets a delegate it can invoke
		// without any Lua involvement.
		if (func == null)
		{
			// The stub ignores the string argument and returns default(float), so calling it with
			// any string yields 0.
			UICamera.GetAxisFunc result = (string param0) => default(float);
			return result;
		}
		// With flag false, self is ignored even when a table is supplied, and the wrapper is built
		// from func only.
		if (!flag)
		{
			// The returned delegate is bound to an instance method of this wrapper, so the wrapper
			// and its reference to func stay reachable for as long as the delegate does.
			UICamera_GetAxisFunc_Event uICamera_GetAxisFunc_Event = new UICamera_GetAxisFunc_Event(func);
			UICamera.GetAxisFunc getAxisFunc = uICamera_GetAxisFunc_Event.Call;
			// This assignment has to follow the binding on the previous line, because the
			// MethodInfo comes from the delegate that was just created. It leaves the wrapper
			// holding the reflection handle of the method that backs it.
			uICamera_GetAxisFunc_Event.method = getAxisFunc.Method;
			return getAxisFunc;
		}
		// With flag true, self travels with func and CallWithSelf is bound instead of Call. For
		// example, func non-null, flag true and self a table T give a delegate backed by a wrapper
		// built from (func, T).
		UICamera_GetAxisFunc_Event uICamera_GetAxisFunc_Event2 = new UICamera_GetAxisFunc_Event(func, self);
		UICamera.GetAxisFunc getAxisFunc2 = uICamera_GetAxisFunc_Event2.CallWithSelf;
		uICamera_GetAxisFunc_Event2.method = getAxisFunc2.Method;
		return getAxisFunc2;
	}

	/// <summary>
	/// Reports whether the Lua value at stack index pos can be treated as a GetAxisFunc; the whole
	/// decision rests on TypeChecker.
	/// </summary>
	private bool Check_UICamera_GetAxisFunc(IntPtr L, int pos)
	{
		return TypeChecker.CheckDelegateType(typeof(UICamera.GetAxisFunc), L, pos);
	}

	/// <summary>
	/// Upcasts to Delegate so the general delegate overload of ToLua.Push handles the value.
	/// </summary>
	private void Push_UICamera_GetAxisFunc(IntPtr L, UICamera.GetAxisFunc o)
	{
		ToLua.Push(L, (Delegate)o);
	}

	/// <summary>
	/// Same three-way choice as the GetAxisFunc factory, here for a parameterless delegate that
	/// returns bool.
	/// </summary>
	public UICamera.GetAnyKeyFunc UICamera_GetAnyKeyFunc(LuaFunction func, LuaTable self, bool flag)
	{
		if (func == null)
		{
			// Without a Lua function, the stub answers false, the default of bool, on every call.
			UICamera.GetAnyKeyFunc result = () => default(bool);
			return result;
		}
		if (!flag)
		{
			UICamera_GetAnyKeyFunc_Event uICamera_GetAnyKeyFunc_Event = new UICamera_GetAnyKeyFunc_Event(func);
			UICamera.GetAnyKeyFunc getAnyKeyFunc = uICamera_GetAnyKeyFunc_Event.Call;
			uICamera_GetAnyKeyFunc_Event.method = getAnyKeyFunc.Method;
			return getAnyKeyFunc;
		}
		// The self-carrying branch differs from the one above only in the constructor arguments
		// and in binding CallWithSelf.
		UICamera_GetAnyKeyFunc_Event uICamera_GetAnyKeyFunc_Event2 = new UICamera_GetAnyKeyFunc_Event(func, self);
		UICamera.GetAnyKeyFunc getAnyKeyFunc2 = uICamera_GetAnyKeyFunc_Event2.CallWithSelf;
		uICamera_GetAnyKeyFunc_Event2.method = getAnyKeyFunc2.Method;
		return getAnyKeyFunc2;
	}

	/// <summary>
	/// Type test for GetAnyKeyFunc at stack slot pos, decided by TypeChecker.CheckDelegateType.
	/// </summary>
	private bool Check_UICamera_GetAnyKeyFunc(IntPtr L, int pos)
	{
		return TypeChecker.CheckDelegateType(typeof(UICamera.GetAnyKeyFunc), L, pos);
	}

	private void Push_UICamera_GetAnyKeyFunc(IntPtr L, UICamera.GetAnyKeyFunc o)
	{
		ToLua.Push(L, (Delegate)o);
	}

	/// <summary>
	/// Wraps a Lua function as a GetMouseDelegate, which maps an int argument to a
	/// UICamera.MouseOrTouch.
	/// </summary>
	public UICamera.GetMouseDelegate UICamera_GetMouseDelegate(LuaFunction func, LuaTable self, bool flag)
	{
		if (func == null)
		{
			// The stub discards the int and returns default(UICamera.MouseOrTouch), the default of
			// that type.
			UICamera.GetMouseDelegate result = (int param0) => default(UICamera.MouseOrTouch);
			return result;
		}
		if (!flag)
		{
			UICamera_GetMouseDelegate_Event uICamera_GetMouseDelegate_Event = new UICamera_GetMouseDelegate_Event(func);
			UICamera.GetMouseDelegate getMouseDelegate = uICamera_GetMouseDelegate_Event.Call;
			uICamera_GetMouseDelegate_Event.method = getMouseDelegate.Method;
			return getMouseDelegate;
		}
		UICamera_GetMouseDelegate_Event uICamera_GetMouseDelegate_Event2 = new UICamera_GetMouseDelegate_Event(func, self);
		UICamera.GetMouseDelegate getMouseDelegate2 = uICamera_GetMouseDelegate_Event2.CallWithSelf;
		uICamera_GetMouseDelegate_Event2.method = getMouseDelegate2.Method;
		return getMouseDelegate2;
	}

	/// <summary>
	/// Type test for GetMouseDelegate at the given stack position; the same TypeChecker call serves
	/// every delegate type here, with only the Type argument changing.
	/// </summary>
	private bool Check_UICamera_GetMouseDelegate(IntPtr L, int pos)
	{
		return TypeChecker.CheckDelegateType(typeof(UICamera.GetMouseDelegate), L, pos);
	}

	private void Push_UICamera_GetMouseDelegate(IntPtr L, UICamera.GetMouseDelegate o)
	{
		ToLua.Push(L, (Delegate)o);
	}

	/// <summary>
	/// Factory for GetTouchDelegate, whose parameters are an int and a bool. The wrapper's Call and
	/// CallWithSelf must match that two-argument shape for the method-group conversions below to
	/// compile.
	/// </summary>
	public UICamera.GetTouchDelegate UICamera_GetTouchDelegate(LuaFunction func, LuaTable self, bool flag)
	{
		if (func == null)
		{
			// The stub ignores both arguments and returns the default MouseOrTouch.
			UICamera.GetTouchDelegate result = (int param0, bool param1) => default(UICamera.MouseOrTouch);
			return result;
		}
		if (!flag)
		{
			UICamera_GetTouchDelegate_Event uICamera_GetTouchDelegate_Event = new UICamera_GetTouchDelegate_Event(func);
			UICamera.GetTouchDelegate getTouchDelegate = uICamera_GetTouchDelegate_Event.Call;
			uICamera_GetTouchDelegate_Event.method = getTouchDelegate.Method;
			return getTouchDelegate;
		}
		UICamera_GetTouchDelegate_Event uICamera_GetTouchDelegate_Event2 = new UICamera_GetTouchDelegate_Event(func, self);
		UICamera.GetTouchDelegate getTouchDelegate2 = uICamera_GetTouchDelegate_Event2.CallWithSelf;
		uICamera_GetTouchDelegate_Event2.method = getTouchDelegate2.Method;
		return getTouchDelegate2;
	}

	private bool Check_UICamera_GetTouchDelegate(IntPtr L, int pos)
	{
		return TypeChecker.CheckDelegateType(typeof(UICamera.GetTouchDelegate), L, pos);
	}

	private void Push_UICamera_GetTouchDelegate(IntPtr L, UICamera.GetTouchDelegate o)
	{
		ToLua.Push(L, (Delegate)o);
	}

	/// <summary>
	/// Factory for RemoveTouchDelegate. It has no return value, so the stub only has to swallow the
	/// call.
	/// </summary>
	public UICamera.RemoveTouchDelegate UICamera_RemoveTouchDelegate(LuaFunction func, LuaTable self, bool flag)
	{
		if (func == null)
		{
			// For void delegate types the stub is an empty anonymous method. Leaving out the
			// parameter list lets it convert to whatever parameters the delegate type declares,
			// which is why the same form recurs in the void factories below.
			UICamera.RemoveTouchDelegate result = delegate
			{
			};
			return result;
		}
		if (!flag)
		{
			UICamera_RemoveTouchDelegate_Event uICamera_RemoveTouchDelegate_Event = new UICamera_RemoveTouchDelegate_Event(func);
			UICamera.RemoveTouchDelegate removeTouchDelegate = uICamera_RemoveTouchDelegate_Event.Call;
			uICamera_RemoveTouchDelegate_Event.method = removeTouchDelegate.Method;
			return removeTouchDelegate;
		}
		UICamera_RemoveTouchDelegate_Event uICamera_RemoveTouchDelegate_Event2 = new UICamera_RemoveTouchDelegate_Event(func, self);
		UICamera.RemoveTouchDelegate removeTouchDelegate2 = uICamera_RemoveTouchDelegate_Event2.CallWithSelf;
		uICamera_RemoveTouchDelegate_Event2.method = removeTouchDelegate2.Method;
		return removeTouchDelegate2;
	}

	private bool Check_UICamera_RemoveTouchDelegate(IntPtr L, int pos)
	{
		return TypeChecker.CheckDelegateType(typeof(UICamera.RemoveTouchDelegate), L, pos);
	}

	/// <summary>
	/// Pushes a RemoveTouchDelegate; the upcast is what routes it to the Delegate overload.
	/// </summary>
	private void Push_UICamera_RemoveTouchDelegate(IntPtr L, UICamera.RemoveTouchDelegate o)
	{
		ToLua.Push(L, (Delegate)o);
	}

	/// <summary>
	/// Same factory pattern for OnScreenResize; a null func gives a handler that does nothing when
	/// invoked.
	/// </summary>
	public UICamera.OnScreenResize UICamera_OnScreenResize(LuaFunction func, LuaTable self, bool flag)
	{
		if (func == null)
		{
			UICamera.OnScreenResize result = delegate
			{
			};
			return result;
		}
		if (!flag)
		{
			// When flag is false, the wrapper is constructed with func alone and Call is bound.
			UICamera_OnScreenResize_Event uICamera_OnScreenResize_Event = new UICamera_OnScreenResize_Event(func);
			UICamera.OnScreenResize onScreenResize = uICamera_OnScreenResize_Event.Call;
			uICamera_OnScreenResize_Event.method = onScreenResize.Method;
			return onScreenResize;
		}
		UICamera_OnScreenResize_Event uICamera_OnScreenResize_Event2 = new UICamera_OnScreenResize_Event(func, self);
		UICamera.OnScreenResize onScreenResize2 = uICamera_OnScreenResize_Event2.CallWithSelf;
		uICamera_OnScreenResize_Event2.method = onScreenResize2.Method;
		return onScreenResize2;
	}

	/// <summary>
	/// Asks TypeChecker whether stack slot pos holds a value compatible with OnScreenResize.
	/// </summary>
	private bool Check_UICamera_OnScreenResize(IntPtr L, int pos)
	{
		return TypeChecker.CheckDelegateType(typeof(UICamera.OnScreenResize), L, pos);
	}

	private void Push_UICamera_OnScreenResize(IntPtr L, UICamera.OnScreenResize o)
	{
		ToLua.Push(L, (Delegate)o);
	}

	/// <summary>
	/// Factory for UICamera.OnCustomInput. The null, no-self and with-self branches mirror the
	/// factories above, so a change to one branch pattern has to be repeated in every factory.
	/// </summary>
	public UICamera.OnCustomInput UICamera_OnCustomInput(LuaFunction func, LuaTable self, bool flag)
	{
		if (func == null)
		{
			UICamera.OnCustomInput result = delegate
			{
			};
			return result;
		}
		if (!flag)
		{
			UICamera_OnCustomInput_Event uICamera_OnCustomInput_Event = new UICamera_OnCustomInput_Event(func);
			UICamera.OnCustomInput onCustomInput = uICamera_OnCustomInput_Event.Call;
			uICamera_OnCustomInput_Event.method = onCustomInput.Method;
			return onCustomInput;
		}
		UICamera_OnCustomInput_Event uICamera_OnCustomInput_Event2 = new UICamera_OnCustomInput_Event(func, self);
		UICamera.OnCustomInput onCustomInput2 = uICamera_OnCustomInput_Event2.CallWithSelf;
		uICamera_OnCustomInput_Event2.method = onCustomInput2.Method;
		return onCustomInput2;
	}

	private bool Check_UICamera_OnCustomInput(IntPtr L, int pos)
	{
		return TypeChecker.CheckDelegateType(typeof(UICamera.OnCustomInput), L, pos);
	}

	private void Push_UICamera_OnCustomInput(IntPtr L, UICamera.OnCustomInput o)
	{
		ToLua.Push(L, (Delegate)o);
	}

	/// <summary>
	/// Factory for UICamera.OnSchemeChange. A null func yields an empty handler, and a non-null one
	/// is routed through the wrapper chosen by flag.
	/// </summary>
	public UICamera.OnSchemeChange UICamera_OnSchemeChange(LuaFunction func, LuaTable self, bool flag)
	{
		if (func == null)
		{
			UICamera.OnSchemeChange result = delegate
			{
			};
			return result;
		}
		if (!flag)
		{
			UICamera_OnSchemeChange_Event uICamera_OnSchemeChange_Event = new UICamera_OnSchemeChange_Event(func);
			UICamera.OnSchemeChange onSchemeChange = uICamera_OnSchemeChange_Event.Call;
			uICamera_OnSchemeChange_Event.method = onSchemeChange.Method;
			return onSchemeChange;
		}
		// Passing self here is what lets CallWithSelf hand the table to the Lua function alongside
		// the delegate's own arguments.
		UICamera_OnSchemeChange_Event uICamera_OnSchemeChange_Event2 = new UICamera_OnSchemeChange_Event(func, self);
		UICamera.OnSchemeChange onSchemeChange2 = uICamera_OnSchemeChange_Event2.CallWithSelf;
		uICamera_OnSchemeChange_Event2.method = onSchemeChange2.Method;
		return onSchemeChange2;
	}

	private bool Check_UICamera_OnSchemeChange(IntPtr L, int pos)
	{
		return TypeChecker.CheckDelegateType(typeof(UICamera.OnSchemeChange), L, pos);
	}

	private void Push_UICamera_OnSchemeChange(IntPtr L, UICamera.OnSchemeChange o)
	{
		ToLua.Push(L, (Delegate)o);
	}

	/// <summary>
	/// Factory for UICamera.VoidDelegate. The stub is empty, and the live paths bind the wrapper's
	/// Call or CallWithSelf depending on flag.
	/// </summary>
	public UICamera.VoidDelegate UICamera_VoidDelegate(LuaFunction func, LuaTable self, bool flag)
	{
		if (func == null)
		{
			UICamera.VoidDelegate result = delegate
			{
			};
			return result;
		}
		if (!flag)
		{
			UICamera_VoidDelegate_Event uICamera_VoidDelegate_Event = new UICamera_VoidDelegate_Event(func);
			UICamera.VoidDelegate voidDelegate = uICamera_VoidDelegate_Event.Call;
			uICamera_VoidDelegate_Event.method = voidDelegate.Method;
			return voidDelegate;
		}
		UICamera_VoidDelegate_Event uICamera_VoidDelegate_Event2 = new UICamera_VoidDelegate_Event(func, self);
		UICamera.VoidDelegate voidDelegate2 = uICamera_VoidDelegate_Event2.CallWithSelf;
		uICamera_VoidDelegate_Event2.method = voidDelegate2.Method;
		return voidDelegate2;
	}

	/// <summary>
	/// Type test for VoidDelegate at stack position pos.
	/// </summary>
	private bool Check_UICamera_VoidDelegate(IntPtr L, int pos)
	{
		return TypeChecker.CheckDelegateType(typeof(UICamera.VoidDelegate), L, pos);
	}

	private void Push_UICamera_VoidDelegate(IntPtr L, UICamera.VoidDelegate o)
	{
		ToLua.Push(L, (Delegate)o);
	}

	/// <summary>
	/// Factory for UICamera.BoolDelegate. A stub is returned instead of null, so code that invokes
	/// the result without a null check still runs when no Lua function was given.
	/// </summary>
	public UICamera.BoolDelegate UICamera_BoolDelegate(LuaFunction func, LuaTable self, bool flag)
	{
		if (func == null)
		{
			UICamera.BoolDelegate result = delegate
			{
			};
			return result;
		}
		if (!flag)
		{
			UICamera_BoolDelegate_Event uICamera_BoolDelegate_Event = new UICamera_BoolDelegate_Event(func);
			UICamera.BoolDelegate boolDelegate = uICamera_BoolDelegate_Event.Call;
			uICamera_BoolDelegate_Event.method = boolDelegate.Method;
			return boolDelegate;
		}
		UICamera_BoolDelegate_Event uICamera_BoolDelegate_Event2 = new UICamera_BoolDelegate_Event(func, self);
		UICamera.BoolDelegate boolDelegate2 = uICamera_BoolDelegate_Event2.CallWithSelf;
		uICamera_BoolDelegate_Event2.method = boolDelegate2.Method;
		return boolDelegate2;
	}

	/// <summary>
	/// Decides through TypeChecker whether the value at pos can serve as a BoolDelegate.
	/// </summary>
	private bool Check_UICamera_BoolDelegate(IntPtr L, int pos)
	{
		return TypeChecker.CheckDelegateType(typeof(UICamera.BoolDelegate), L, pos);
	}

	private void Push_UICamera_BoolDelegate(IntPtr L, UICamera.BoolDelegate o)
	{
		ToLua.Push(L, (Delegate)o);
	}

	/// <summary>
	/// Factory for UICamera.FloatDelegate, built the same way as the other void-returning
	/// factories.
	/// </summary>
	public UICamera.FloatDelegate UICamera_FloatDelegate(LuaFunction func, LuaTable self, bool flag)
	{
		if (func == null)
		{
			UICamera.FloatDelegate result = delegate
			{
			};
			return result;
		}
		if (!flag)
		{
			UICamera_FloatDelegate_Event uICamera_FloatDelegate_Event = new UICamera_FloatDelegate_Event(func);
			UICamera.FloatDelegate floatDelegate = uICamera_FloatDelegate_Event.Call;
			// Records the MethodInfo of the newly bound Call on the wrapper that created it.
			uICamera_FloatDelegate_Event.method = floatDelegate.Method;
			return floatDelegate;
		}
		UICamera_FloatDelegate_Event uICamera_FloatDelegate_Event2 = new UICamera_FloatDelegate_Event(func, self);
		UICamera.FloatDelegate floatDelegate2 = uICamera_FloatDelegate_Event2.CallWithSelf;
		uICamera_FloatDelegate_Event2.method = floatDelegate2.Method;
		return floatDelegate2;
	}

	private bool Check_UICamera_FloatDelegate(IntPtr L, int pos)
	{
		return TypeChecker.CheckDelegateType(typeof(UICamera.FloatDelegate), L, pos);
	}

	private void Push_UICamera_FloatDelegate(IntPtr L, UICamera.FloatDelegate o)
	{
		ToLua.Push(L, (Delegate)o);
	}

	/// <summary>
	/// Factory for UICamera.VectorDelegate. As elsewhere, self matters only on the flag-true path.
	/// </summary>
	public UICamera.VectorDelegate UICamera_VectorDelegate(LuaFunction func, LuaTable self, bool flag)
	{
		if (func == null)
		{
			UICamera.VectorDelegate result = delegate
			{
			};
			return result;
		}
		if (!flag)
		{
			UICamera_VectorDelegate_Event uICamera_VectorDelegate_Event = new UICamera_VectorDelegate_Event(func);
			UICamera.VectorDelegate vectorDelegate = uICamera_VectorDelegate_Event.Call;
			uICamera_VectorDelegate_Event.method = vectorDelegate.Method;
			return vectorDelegate;
		}
		UICamera_VectorDelegate_Event uICamera_VectorDelegate_Event2 = new UICamera_VectorDelegate_Event(func, self);
		UICamera.VectorDelegate vectorDelegate2 = uICamera_VectorDelegate_Event2.CallWithSelf;
		uICamera_VectorDelegate_Event2.method = vectorDelegate2.Method;
		return vectorDelegate2;
	}

	/// <summary>
	/// Type test for VectorDelegate at stack slot pos.
	/// </summary>
	private bool Check_UICamera_VectorDelegate(IntPtr L, int pos)
	{
		return TypeChecker.CheckDelegateType(typeof(UICamera.VectorDelegate), L, pos);
	}

	private void Push_UICamera_VectorDelegate(IntPtr L, UICamera.VectorDelegate o)
	{
		ToLua.Push(L, (Delegate)o);
	}

	/// <summary>
	/// Factory for UICamera.ObjectDelegate. Each call builds a new wrapper, so two calls with the
	/// same func return two distinct delegates.
	/// </summary>
	public UICamera.ObjectDelegate UICamera_ObjectDelegate(LuaFunction func, LuaTable self, bool flag)
	{
		if (func == null)
		{
			UICamera.ObjectDelegate result = delegate
			{
			};
			return result;
		}
		if (!flag)
		{
			UICamera_ObjectDelegate_Event uICamera_ObjectDelegate_Event = new UICamera_ObjectDelegate_Event(func);
			UICamera.ObjectDelegate objectDelegate = uICamera_ObjectDelegate_Event.Call;
			uICamera_ObjectDelegate_Event.method = objectDelegate.Method;
			return objectDelegate;
		}
		UICamera_ObjectDelegate_Event uICamera_ObjectDelegate_Event2 = new UICamera_ObjectDelegate_Event(func, self);
		UICamera.ObjectDelegate objectDelegate2 = uICamera_ObjectDelegate_Event2.CallWithSelf;
		uICamera_ObjectDelegate_Event2.method = objectDelegate2.Method;
		return objectDelegate2;
	}

	private bool Check_UICamera_ObjectDelegate(IntPtr L, int pos)
	{
		return TypeChecker.CheckDelegateType(typeof(UICamera.ObjectDelegate), L, pos);
	}

	private void Push_UICamera_ObjectDelegate(IntPtr L, UICamera.ObjectDelegate o)
	{
		// Pushes an ObjectDelegate onto the Lua stack via the Delegate overload.
		ToLua.Push(L, (Delegate)o);
	}

	/// <summary>
	/// Factory for UICamera.KeyCodeDelegate. The empty stub accepts the delegate's arguments and
	/// discards them.
	/// </summary>
	public UICamera.KeyCodeDelegate UICamera_KeyCodeDelegate(LuaFunction func, LuaTable self, bool flag)
	{
		if (func == null)
		{
			UICamera.KeyCodeDelegate result = delegate
			{
			};
			return result;
		}
		if (!flag)
		{
			UICamera_KeyCodeDelegate_Event uICamera_KeyCodeDelegate_Event = new UICamera_KeyCodeDelegate_Event(func);
			UICamera.KeyCodeDelegate keyCodeDelegate = uICamera_KeyCodeDelegate_Event.Call;
			uICamera_KeyCodeDelegate_Event.method = keyCodeDelegate.Method;
			return keyCodeDelegate;
		}
		UICamera_KeyCodeDelegate_Event uICamera_KeyCodeDelegate_Event2 = new UICamera_KeyCodeDelegate_Event(func, self);
		UICamera.KeyCodeDelegate keyCodeDelegate2 = uICamera_KeyCodeDelegate_Event2.CallWithSelf;
		uICamera_KeyCodeDelegate_Event2.method = keyCodeDelegate2.Method;
		return keyCodeDelegate2;
	}

	/// <summary>
	/// Type test for KeyCodeDelegate at the given stack index.
	/// </summary>
	private bool Check_UICamera_KeyCodeDelegate(IntPtr L, int pos)
	{
		return TypeChecker.CheckDelegateType(typeof(UICamera.KeyCodeDelegate), L, pos);
	}

	private void Push_UICamera_KeyCodeDelegate(IntPtr L, UICamera.KeyCodeDelegate o)
	{
		ToLua.Push(L, (Delegate)o);
	}

	/// <summary>
	/// Factory for UICamera.MoveDelegate, following the same stub, Call and CallWithSelf choice.
	/// </summary>
	public UICamera.MoveDelegate UICamera_MoveDelegate(LuaFunction func, LuaTable self, bool flag)
	{
		if (func == null)
		{
			UICamera.MoveDelegate result = delegate
			{
			};
			return result;
		}
		if (!flag)
		{
			UICamera_MoveDelegate_Event uICamera_MoveDelegate_Event = new UICamera_MoveDelegate_Event(func);
			UICamera.MoveDelegate moveDelegate = uICamera_MoveDelegate_Event.Call;
			uICamera_MoveDelegate_Event.method = moveDelegate.Method;
			return moveDelegate;
		}
		UICamera_MoveDelegate_Event uICamera_MoveDelegate_Event2 = new UICamera_MoveDelegate_Event(func, self);
		UICamera.MoveDelegate moveDelegate2 = uICamera_MoveDelegate_Event2.CallWithSelf;
		uICamera_MoveDelegate_Event2.method = moveDelegate2.Method;
		return moveDelegate2;
	}

	/// <summary>
	/// Checks via TypeChecker whether the value at pos is usable as a MoveDelegate.
	/// </summary>
	private bool Check_UICamera_MoveDelegate(IntPtr L, int pos)
	{
		return TypeChecker.CheckDelegateType(typeof(UICamera.MoveDelegate), L, pos);
	}

	private void Push_UICamera_MoveDelegate(IntPtr L, UICamera.MoveDelegate o)
	{
		ToLua.Push(L, (Delegate)o);
	}

	/// <summary>
	/// Factory for GetTouchCountCallback, a parameterless delegate that returns an int.
	/// </summary>
	public UICamera.GetTouchCountCallback UICamera_GetTouchCountCallback(LuaFunction func, LuaTable self, bool flag)
	{
		if (func == null)
		{
			// The stub reports 0 on every call, the default of int.
			UICamera.GetTouchCountCallback result = () => default(int);
			return result;
		}
		if (!flag)
		{
			UICamera_GetTouchCountCallback_Event uICamera_GetTouchCountCallback_Event = new UICamera_GetTouchCountCallback_Event(func);
			UICamera.GetTouchCountCallback getTouchCountCallback = uICamera_GetTouchCountCallback_Event.Call;
			uICamera_GetTouchCountCallback_Event.method = getTouchCountCallback.Method;
			return getTouchCountCallback;
		}
		UICamera_GetTouchCountCallback_Event uICamera_GetTouchCountCallback_Event2 = new UICamera_GetTouchCountCallback_Event(func, self);
		UICamera.GetTouchCountCallback getTouchCountCallback2 = uICamera_GetTouchCountCallback_Event2.CallWithSelf;
		uICamera_GetTouchCountCallback_Event2.method = getTouchCountCallback2.Method;
		return getTouchCountCallback2;
	}

	/// <summary>
	/// Type test for GetTouchCountCallback at stack position pos.
	/// </summary>
	private bool Check_UICamera_GetTouchCountCallback(IntPtr L, int pos)
	{
		return TypeChecker.CheckDelegateType(typeof(UICamera.GetTouchCountCallback), L, pos);
	}

	private void Push_UICamera_GetTouchCountCallback(IntPtr L, UICamera.GetTouchCountCallback o)
	{
		ToLua.Push(L, (Delegate)o);
	}

	/// <summary>
	/// Factory for GetTouchCallback, which maps an int to a UICamera.Touch.
	/// </summary>
	public UICamera.GetTouchCallback UICamera_GetTouchCallback(LuaFunction func, LuaTable self, bool flag)
	{
		if (func == null)
		{
			// The stub ignores the int and returns default(UICamera.Touch), the default of that
			// type.
			UICamera.GetTouchCallback result = (int param0) => default(UICamera.Touch);
			return result;
		}
		if (!flag)
		{
			UICamera_GetTouchCallback_Event uICamera_GetTouchCallback_Event = new UICamera_GetTouchCallback_Event(func);
			UICamera.GetTouchCallback getTouchCallback = uICamera_GetTouchCallback_Event.Call;
			uICamera_GetTouchCallback_Event.method = getTouchCallback.Method;
			return getTouchCallback;
		}
		UICamera_GetTouchCallback_Event uICamera_GetTouchCallback_Event2 = new UICamera_GetTouchCallback_Event(func, self);
		UICamera.GetTouchCallback getTouchCallback2 = uICamera_GetTouchCallback_Event2.CallWithSelf;
		uICamera_GetTouchCallback_Event2.method = getTouchCallback2.Method;
		return getTouchCallback2;
	}

	private bool Check_UICamera_GetTouchCallback(IntPtr L, int pos)
	{
		return TypeChecker.CheckDelegateType(typeof(UICamera.GetTouchCallback), L, pos);
	}

	private void Push_UICamera_GetTouchCallback(IntPtr L, UICamera.GetTouchCallback o)
	{
		// Pushes a GetTouchCallback through ToLua.Push as a plain Delegate.
		ToLua.Push(L, (Delegate)o);
	}

	/// <summary>
	/// Factory for UIPanel.OnGeometryUpdated. It uses the same wrapper pattern as the UICamera
	/// factories, with its own UIPanel_ event wrapper type.
	/// </summary>
	public UIPanel.OnGeometryUpdated UIPanel_OnGeometryUpdated(LuaFunction func, LuaTable self, bool flag)
	{
		if (func == null)
		{
			UIPanel.OnGeometryUpdated result = delegate
			{
			};
			return result;
		}
		if (!flag)
		{
			UIPanel_OnGeometryUpdated_Event uIPanel_OnGeometryUpdated_Event = new UIPanel_OnGeometryUpdated_Event(func);
			UIPanel.OnGeometryUpdated onGeometryUpdated = uIPanel_OnGeometryUpdated_Event.Call;
			uIPanel_OnGeometryUpdated_Event.method = onGeometryUpdated.Method;
			return onGeometryUpdated;
		}
		UIPanel_OnGeometryUpdated_Event uIPanel_OnGeometryUpdated_Event2 = new UIPanel_OnGeometryUpdated_Event(func, self);
		UIPanel.OnGeometryUpdated onGeometryUpdated2 = uIPanel_OnGeometryUpdated_Event2.CallWithSelf;
		uIPanel_OnGeometryUpdated_Event2.method = onGeometryUpdated2.Method;
		return onGeometryUpdated2;
	}

	/// <summary>
	/// Type test for OnGeometryUpdated at stack slot pos.
	/// </summary>
	private bool Check_UIPanel_OnGeometryUpdated(IntPtr L, int pos)
	{
		return TypeChecker.CheckDelegateType(typeof(UIPanel.OnGeometryUpdated), L, pos);
	}

	private void Push_UIPanel_OnGeometryUpdated(IntPtr L, UIPanel.OnGeometryUpdated o)
	{
		ToLua.Push(L, (Delegate)o);
	}

	/// <summary>
	/// Factory for UIPanel.OnClippingMoved. Its null, no-self and with-self branches match the
	/// factories above.
	/// </summary>
	public UIPanel.OnClippingMoved UIPanel_OnClippingMoved(LuaFunction func, LuaTable self, bool flag)
	{
		if (func == null)
		{
			UIPanel.OnClippingMoved result = delegate
			{
			};
			return result;
		}
		if (!flag)
		{
			UIPanel_OnClippingMoved_Event uIPanel_OnClippingMoved_Event = new UIPanel_OnClippingMoved_Event(func);
			UIPanel.OnClippingMoved onClippingMoved = uIPanel_OnClippingMoved_Event.Call;
			uIPanel_OnClippingMoved_Event.method = onClippingMoved.Method;
			return onClippingMoved;
		}
		UIPanel_OnClippingMoved_Event uIPanel_OnClippingMoved_Event2 = new UIPanel_OnClippingMoved_Event(func, self);
		UIPanel.OnClippingMoved onClippingMoved2 = uIPanel_OnClippingMoved_Event2.CallWithSelf;
		uIPanel_OnClippingMoved_Event2.method = onClippingMoved2.Method;
		return onClippingMoved2;
	}

	/// <summary>
	/// Asks TypeChecker whether the value at pos fits OnClippingMoved.
	/// </summary>
	private bool Check_UIPanel_OnClippingMoved(IntPtr L, int pos)
	{
		return TypeChecker.CheckDelegateType(typeof(UIPanel.OnClippingMoved), L, pos);
	}

	private void Push_UIPanel_OnClippingMoved(IntPtr L, UIPanel.OnClippingMoved o)
	{
		ToLua.Push(L, (Delegate)o);
	}

	/// <summary>
	/// Factory for UIPanel.OnCreateMaterial, which takes a UIWidget and a Material and returns a
	/// Material.
	/// </summary>
	public UIPanel.OnCreateMaterial UIPanel_OnCreateMaterial(LuaFunction func, LuaTable self, bool flag)
	{
		if (func == null)
		{
			// The stub ignores both the widget and the material it is given and returns
			// default(Material). Material is a reference type, so that default is null, and
			// whatever consumes the stub's result receives null when no Lua function was supplied.
			UIPanel.OnCreateMaterial result = (UIWidget param0, Material param1) => default(Material);
			return result;
		}
		if (!flag)
		{
			UIPanel_OnCreateMaterial_Event uIPanel_OnCreateMaterial_Event = new UIPanel_OnCreateMaterial_Event(func);
			UIPanel.OnCreateMaterial onCreateMaterial = uIPanel_OnCreateMaterial_Event.Call;
			uIPanel_OnCreateMaterial_Event.method = onCreateMaterial.Method;
			return onCreateMaterial;
		}
		UIPanel_OnCreateMaterial_Event uIPanel_OnCreateMaterial_Event2 = new UIPanel_OnCreateMaterial_Event(func, self);
		UIPanel.OnCreateMaterial onCreateMaterial2 = uIPanel_OnCreateMaterial_Event2.CallWithSelf;
		uIPanel_OnCreateMaterial_Event2.method = onCreateMaterial2.Method;
		return onCreateMaterial2;
	}

	/// <summary>
	/// Type test for OnCreateMaterial at stack index pos.
	/// </summary>
	private bool Check_UIPanel_OnCreateMaterial(IntPtr L, int pos)
	{
		return TypeChecker.CheckDelegateType(typeof(UIPanel.OnCreateMaterial), L, pos);
	}

	private void Push_UIPanel_OnCreateMaterial(IntPtr L, UIPanel.OnCreateMaterial o)
	{
		ToLua.Push(L, (Delegate)o);
	}

	/// <summary>
	/// Factory for UIDrawCall.OnCreateDrawCall. A null func gives an empty handler, and otherwise
	/// the wrapper is chosen by flag.
	/// </summary>
	public UIDrawCall.OnCreateDrawCall UIDrawCall_OnCreateDrawCall(LuaFunction func, LuaTable self, bool flag)
	{
		if (func == null)
		{
			UIDrawCall.OnCreateDrawCall result = delegate
			{
			};
			return result;
		}
		if (!flag)
		{
			UIDrawCall_OnCreateDrawCall_Event uIDrawCall_OnCreateDrawCall_Event = new UIDrawCall_OnCreateDrawCall_Event(func);
			UIDrawCall.OnCreateDrawCall onCreateDrawCall = uIDrawCall_OnCreateDrawCall_Event.Call;
			uIDrawCall_OnCreateDrawCall_Event.method = onCreateDrawCall.Method;
			return onCreateDrawCall;
		}
		UIDrawCall_OnCreateDrawCall_Event uIDrawCall_OnCreateDrawCall_Event2 = new UIDrawCall_OnCreateDrawCall_Event(func, self);
		UIDrawCall.OnCreateDrawCall onCreateDrawCall2 = uIDrawCall_OnCreateDrawCall_Event2.CallWithSelf;
		uIDrawCall_OnCreateDrawCall_Event2.method = onCreateDrawCall2.Method;
		return onCreateDrawCall2;
	}

	/// <summary>
	/// Decides through TypeChecker whether the value at pos can be an OnCreateDrawCall.
	/// </summary>
	private bool Check_UIDrawCall_OnCreateDrawCall(IntPtr L, int pos)
	{
		return TypeChecker.CheckDelegateType(typeof(UIDrawCall.OnCreateDrawCall), L, pos);
	}

	/// <summary>
	/// Pushes an OnCreateDrawCall via the Delegate overload of ToLua.Push.
	/// </summary>
	private void Push_UIDrawCall_OnCreateDrawCall(IntPtr L, UIDrawCall.OnCreateDrawCall o)
	{
		ToLua.Push(L, (Delegate)o);
	}

	/// <summary>
	/// Factory for UILabel.ModifierFunc, a delegate from string to string, built with the same
	/// wrapper and flag rules as the others.
	/// </summary>
	public UILabel.ModifierFunc UILabel_ModifierFunc(LuaFunction func, LuaTable self, bool flag)
	{
		if (func == null)
		{
			// The stub returns default(string), which is null, and not the string it receives. A
			// caller that applies the result therefore gets null, not its input unchanged, when
			// func was null.
			UILabel.ModifierFunc result = (string param0) => default(string);
			return result;
		}
		if (!flag)
		{
			UILabel_ModifierFunc_Event uILabel_ModifierFunc_Event = new UILabel_ModifierFunc_Event(func);
			UILabel.ModifierFunc modifierFunc = uILabel_ModifierFunc_Event.Call;
			uILabel_ModifierFunc_Event.method = modifierFunc.Method;
			return modifierFunc;
		}
		// The with-self wrapper receives both func and self, and CallWithSelf is bound as the
		// returned ModifierFunc.
		UILabel_ModifierFunc_Event uILabel_ModifierFunc_Event2 = new UILabel_ModifierFunc_Event(func, self);
		UILabel.ModifierFunc modifierFunc2 = uILabel_ModifierFunc_Event2.CallWithSelf;
		uILabel_ModifierFunc_Event2.method = modifierFunc2.Method;
		return modifierFunc2;
	}
}
