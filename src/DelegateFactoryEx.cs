/*
 * Converts Lua functions into NGUI and localization delegate instances, and gives the Lua bridge a
 * type test and a push routine for each of those delegate types, as part of the partial
 * DelegateFactory class. Each factory method makes one of three choices: a no-op delegate when no
 * Lua function is supplied, a delegate bound to the event object's Call when flag is false, or one
 * bound to CallWithSelf when flag is true. In both bound cases the event object keeps the
 * MethodInfo of the delegate that wraps it. The Check_ methods test a Lua stack slot against the
 * delegate type through TypeChecker. The Push_ methods hand a delegate back to Lua through
 * ToLua.Push.
 */
using System;
using UnityEngine;
using LuaInterface;

public partial class DelegateFactory {
    /// <summary>
    /// Reports whether the Lua value at stack index pos can serve as a UILabel.ModifierFunc. The
    /// whole decision is passed to TypeChecker.CheckDelegateType together with the delegate's Type.
    /// L is the Lua state pointer and is passed on unchanged.
    /// </summary>
    private bool Check_UILabel_ModifierFunc(IntPtr L, int pos)
    {
        return TypeChecker.CheckDelegateType(typeof(UILabel.ModifierFunc), L, pos);
    }

    /// <summary>
    /// Puts a ModifierFunc onto the Lua stack of state L by forwarding to ToLua.Push. This method
    /// does no checking or conversion of its own.
    /// </summary>
    private void Push_UILabel_ModifierFunc(IntPtr L, UILabel.ModifierFunc o)
    {
        ToLua.Push(L, o);
    }

    /// <summary>
    /// Builds a parameterless OnDimensionsChanged from a Lua function. The result is never null: a
    /// null func gives an empty lambda. Otherwise flag alone picks Call or CallWithSelf. For
    /// example, flag=false with a non-null self still ignores self completely.
    /// </summary>
    public UIWidget.OnDimensionsChanged UIWidget_OnDimensionsChanged(LuaFunction func, LuaTable self, bool flag)
    {
        // A null func yields a delegate that does nothing instead of a null reference. Code that
        // invokes the result therefore needs no null check.
        if (func == null)
        {
            UIWidget.OnDimensionsChanged dele = () => { };
            return dele;
        }
        // Without flag, the event object is built from func alone. Any self that was passed is
        // dropped.
        if (!flag)
        {
            UIWidget_OnDimensionsChanged_Event target = new UIWidget_OnDimensionsChanged_Event(func);
            UIWidget.OnDimensionsChanged dele = target.Call;
            // Stores the MethodInfo of the bound method (Call here) on the event object. This must
            // come after the delegate is created, because dele.Method is read from that delegate.
            target.method = dele.Method;
            return dele;
        }
        else
        {
            // With flag set, self goes into the event object next to func and the delegate binds
            // to CallWithSelf. self is not tested for null here, so a null table is passed through
            // as given.
            UIWidget_OnDimensionsChanged_Event target = new UIWidget_OnDimensionsChanged_Event(func, self);
            UIWidget.OnDimensionsChanged dele = target.CallWithSelf;
            target.method = dele.Method;
            return dele;
        }
    }

    /// <summary>
    /// Tests the Lua value at pos against UIWidget.OnDimensionsChanged through
    /// TypeChecker.CheckDelegateType. The check is only as strict as that helper.
    /// </summary>
    private bool Check_UIWidget_OnDimensionsChanged(IntPtr L, int pos)
    {
        return TypeChecker.CheckDelegateType(typeof(UIWidget.OnDimensionsChanged), L, pos);
    }

    private void Push_UIWidget_OnDimensionsChanged(IntPtr L, UIWidget.OnDimensionsChanged o)
    {
        ToLua.Push(L, o);
    }

    /// <summary>
    /// OnPostFillCallback takes five parameters. The null-func fallback accepts all five and
    /// ignores them. The bound paths follow the same flag rule as the other factories.
    /// </summary>
    public UIWidget.OnPostFillCallback UIWidget_OnPostFillCallback(LuaFunction func, LuaTable self, bool flag)
    {
        if (func == null)
        {
            // The five-parameter empty lambda matches the delegate's signature, so it can be
            // assigned wherever a real Lua-backed callback would go.
            UIWidget.OnPostFillCallback dele = (param0, param1, param2, param3, param4) => { };
            return dele;
        }
        if (!flag)
        {
            UIWidget_OnPostFillCallback_Event target = new UIWidget_OnPostFillCallback_Event(func);
            UIWidget.OnPostFillCallback dele = target.Call;
            // Records the bound Call method on the event object, in the same step order as the
            // other factories.
            target.method = dele.Method;
            return dele;
        }
        else
        {
            // When flag is true the Lua table self is kept for CallWithSelf. When flag is false it
            // is never used.
            UIWidget_OnPostFillCallback_Event target = new UIWidget_OnPostFillCallback_Event(func, self);
            UIWidget.OnPostFillCallback dele = target.CallWithSelf;
            target.method = dele.Method;
            return dele;
        }
    }

    /// <summary>
    /// Tests whether the value at pos is acceptable as a UIWidget.OnPostFillCallback.
    /// </summary>
    private bool Check_UIWidget_OnPostFillCallback(IntPtr L, int pos)
    {
        return TypeChecker.CheckDelegateType(typeof(UIWidget.OnPostFillCallback), L, pos);
    }

    private void Push_UIWidget_OnPostFillCallback(IntPtr L, UIWidget.OnPostFillCallback o)
    {
        ToLua.Push(L, o);
    }

    /// <summary>
    /// OnRenderCallback takes one parameter. A null func gives a one-argument lambda that ignores
    /// its input. Otherwise the delegate wraps a UIDrawCall_OnRenderCallback_Event.
    /// </summary>
    public UIDrawCall.OnRenderCallback UIDrawCall_OnRenderCallback(LuaFunction func, LuaTable self, bool flag)
    {
        if (func == null)
        {
            UIDrawCall.OnRenderCallback dele = (param0) => { };
            return dele;
        }
        if (!flag)
        {
            UIDrawCall_OnRenderCallback_Event target = new UIDrawCall_OnRenderCallback_Event(func);
            UIDrawCall.OnRenderCallback dele = target.Call;
            // The event object gets the MethodInfo of Call, taken from the delegate that has just
            // been bound.
            target.method = dele.Method;
            return dele;
        }
        else
        {
            // The self-carrying variant. The event object is built from both func and self, and
            // the delegate targets CallWithSelf.
            UIDrawCall_OnRenderCallback_Event target = new UIDrawCall_OnRenderCallback_Event(func, self);
            UIDrawCall.OnRenderCallback dele = target.CallWithSelf;
            target.method = dele.Method;
            return dele;
        }
    }

    private bool Check_UIDrawCall_OnRenderCallback(IntPtr L, int pos)
    {
        return TypeChecker.CheckDelegateType(typeof(UIDrawCall.OnRenderCallback), L, pos);
    }

    private void Push_UIDrawCall_OnRenderCallback(IntPtr L, UIDrawCall.OnRenderCallback o)
    {
        ToLua.Push(L, o);
    }

    /// <summary>
    /// HitCheck returns bool, so its no-func fallback has to produce a value. It returns false for
    /// every input.
    /// </summary>
    public UIWidget.HitCheck UIWidget_HitCheck(LuaFunction func, LuaTable self, bool flag)
    {
        if (func == null)
        {
            UIWidget.HitCheck dele = (param0) =>
            {
                // With no Lua function, every hit test answers false.
                return false;
            };
            return dele;
        }
        if (!flag)
        {
            UIWidget_HitCheck_Event target = new UIWidget_HitCheck_Event(func);
            UIWidget.HitCheck dele = target.Call;
            // The bound Call method's MethodInfo is kept on the event object.
            target.method = dele.Method;
            return dele;
        }
        else
        {
            // With flag set, CallWithSelf becomes the HitCheck body and func and self go into the
            // event object together.
            UIWidget_HitCheck_Event target = new UIWidget_HitCheck_Event(func, self);
            UIWidget.HitCheck dele = target.CallWithSelf;
            target.method = dele.Method;
            return dele;
        }
    }

    /// <summary>
    /// Tests the value at pos against UIWidget.HitCheck.
    /// </summary>
    private bool Check_UIWidget_HitCheck(IntPtr L, int pos)
    {
        return TypeChecker.CheckDelegateType(typeof(UIWidget.HitCheck), L, pos);
    }

    private void Push_UIWidget_HitCheck(IntPtr L, UIWidget.HitCheck o)
    {
        ToLua.Push(L, o);
    }

    /// <summary>
    /// UIGrid.OnReposition takes no parameters. The null fallback is an empty parameterless lambda,
    /// and the non-null paths bind to Call or CallWithSelf.
    /// </summary>
    public UIGrid.OnReposition UIGrid_OnReposition(LuaFunction func, LuaTable self, bool flag)
    {
        if (func == null)
        {
            UIGrid.OnReposition dele = () => { };
            return dele;
        }
        if (!flag)
        {
            // The event object is built from func alone when flag is false.
            UIGrid_OnReposition_Event target = new UIGrid_OnReposition_Event(func);
            UIGrid.OnReposition dele = target.Call;
            target.method = dele.Method;
            return dele;
        }
        else
        {
            UIGrid_OnReposition_Event target = new UIGrid_OnReposition_Event(func, self);
            UIGrid.OnReposition dele = target.CallWithSelf;
            target.method = dele.Method;
            return dele;
        }
    }

    /// <summary>
    /// Tests the value at pos against UIGrid.OnReposition.
    /// </summary>
    private bool Check_UIGrid_OnReposition(IntPtr L, int pos)
    {
        return TypeChecker.CheckDelegateType(typeof(UIGrid.OnReposition), L, pos);
    }

    private void Push_UIGrid_OnReposition(IntPtr L, UIGrid.OnReposition o)
    {
        ToLua.Push(L, o);
    }

    /// <summary>
    /// Same three-way choice for UITable.OnReposition. It is a separate delegate type from
    /// UIGrid.OnReposition, so it has its own factory, check and push.
    /// </summary>
    public UITable.OnReposition UITable_OnReposition(LuaFunction func, LuaTable self, bool flag)
    {
        if (func == null)
        {
            UITable.OnReposition dele = () => { };
            return dele;
        }
        if (!flag)
        {
            UITable_OnReposition_Event target = new UITable_OnReposition_Event(func);
            UITable.OnReposition dele = target.Call;
            // Keeps the MethodInfo of Call on the event object.
            target.method = dele.Method;
            return dele;
        }
        else
        {
            UITable_OnReposition_Event target = new UITable_OnReposition_Event(func, self);
            UITable.OnReposition dele = target.CallWithSelf;
            target.method = dele.Method;
            return dele;
        }
    }

    /// <summary>
    /// Tests the value at pos against UITable.OnReposition, a type distinct from
    /// UIGrid.OnReposition.
    /// </summary>
    private bool Check_UITable_OnReposition(IntPtr L, int pos)
    {
        return TypeChecker.CheckDelegateType(typeof(UITable.OnReposition), L, pos);
    }

    private void Push_UITable_OnReposition(IntPtr L, UITable.OnReposition o)
    {
        ToLua.Push(L, o);
    }

    /// <summary>
    /// OnValidate takes three parameters and returns a char. Without a Lua function the result is
    /// always the null character '\0'.
    /// </summary>
    public UIInput.OnValidate UIInput_OnValidate(LuaFunction func, LuaTable self, bool flag)
    {
        if (func == null)
        {
            UIInput.OnValidate dele = (param0, param1, param2) =>
            {
                // The fallback returns '\0' whatever its three arguments are.
                return '\0';
            };
            return dele;
        }
        if (!flag)
        {
            UIInput_OnValidate_Event target = new UIInput_OnValidate_Event(func);
            UIInput.OnValidate dele = target.Call;
            target.method = dele.Method;
            return dele;
        }
        else
        {
            // With flag set, the event object carries self so that CallWithSelf can pass it along.
            UIInput_OnValidate_Event target = new UIInput_OnValidate_Event(func, self);
            UIInput.OnValidate dele = target.CallWithSelf;
            target.method = dele.Method;
            return dele;
        }
    }

    /// <summary>
    /// Tests the value at pos against UIInput.OnValidate.
    /// </summary>
    private bool Check_UIInput_OnValidate(IntPtr L, int pos)
    {
        return TypeChecker.CheckDelegateType(typeof(UIInput.OnValidate), L, pos);
    }

    private void Push_UIInput_OnValidate(IntPtr L, UIInput.OnValidate o)
    {
        ToLua.Push(L, o);
    }

    /// <summary>
    /// OnDragNotification takes no parameters. The null fallback does nothing, and flag chooses
    /// between the two bound event methods.
    /// </summary>
    public UIScrollView.OnDragNotification UIScrollView_OnDragNotification(LuaFunction func, LuaTable self, bool flag)
    {
        if (func == null)
        {
            UIScrollView.OnDragNotification dele = () => { };
            return dele;
        }
        if (!flag)
        {
            UIScrollView_OnDragNotification_Event target = new UIScrollView_OnDragNotification_Event(func);
            UIScrollView.OnDragNotification dele = target.Call;
            target.method = dele.Method;
            return dele;
        }
        else
        {
            // Builds the self-carrying event object for the drag notification and binds
            // CallWithSelf.
            UIScrollView_OnDragNotification_Event target = new UIScrollView_OnDragNotification_Event(func, self);
            UIScrollView.OnDragNotification dele = target.CallWithSelf;
            target.method = dele.Method;
            return dele;
        }
    }

    private bool Check_UIScrollView_OnDragNotification(IntPtr L, int pos)
    {
        return TypeChecker.CheckDelegateType(typeof(UIScrollView.OnDragNotification), L, pos);
    }

    private void Push_UIScrollView_OnDragNotification(IntPtr L, UIScrollView.OnDragNotification o)
    {
        ToLua.Push(L, o);
    }

    /// <summary>
    /// VoidDelegate takes one parameter. This begins a run of UIEventListener delegate factories
    /// that differ only in their delegate and event types.
    /// </summary>
    public UIEventListener.VoidDelegate UIEventListener_VoidDelegate(LuaFunction func, LuaTable self, bool flag)
    {
        if (func == null)
        {
            // One-argument no-op, used when func is null.
            UIEventListener.VoidDelegate dele = (param0) => { };
            return dele;
        }
        if (!flag)
        {
            UIEventListener_VoidDelegate_Event target = new UIEventListener_VoidDelegate_Event(func);
            UIEventListener.VoidDelegate dele = target.Call;
            // Stores the MethodInfo of Call, matching every other factory here.
            target.method = dele.Method;
            return dele;
        }
        else
        {
            UIEventListener_VoidDelegate_Event target = new UIEventListener_VoidDelegate_Event(func, self);
            UIEventListener.VoidDelegate dele = target.CallWithSelf;
            target.method = dele.Method;
            return dele;
        }
    }

    /// <summary>
    /// Tests the value at pos against UIEventListener.VoidDelegate.
    /// </summary>
    private bool Check_UIEventListener_VoidDelegate(IntPtr L, int pos)
    {
        return TypeChecker.CheckDelegateType(typeof(UIEventListener.VoidDelegate), L, pos);
    }

    private void Push_UIEventListener_VoidDelegate(IntPtr L, UIEventListener.VoidDelegate o)
    {
        ToLua.Push(L, o);
    }

    /// <summary>
    /// BoolDelegate takes two parameters. The null fallback ignores both, and the bound paths
    /// follow the flag rule.
    /// </summary>
    public UIEventListener.BoolDelegate UIEventListener_BoolDelegate(LuaFunction func, LuaTable self, bool flag)
    {
        if (func == null)
        {
            UIEventListener.BoolDelegate dele = (param0, param1) => { };
            return dele;
        }
        if (!flag)
        {
            UIEventListener_BoolDelegate_Event target = new UIEventListener_BoolDelegate_Event(func);
            UIEventListener.BoolDelegate dele = target.Call;
            target.method = dele.Method;
            return dele;
        }
        else
        {
            // With flag set, self and func go into the event object and CallWithSelf is bound.
            UIEventListener_BoolDelegate_Event target = new UIEventListener_BoolDelegate_Event(func, self);
            UIEventListener.BoolDelegate dele = target.CallWithSelf;
            target.method = dele.Method;
            return dele;
        }
    }

    private bool Check_UIEventListener_BoolDelegate(IntPtr L, int pos)
    {
        return TypeChecker.CheckDelegateType(typeof(UIEventListener.BoolDelegate), L, pos);
    }

    private void Push_UIEventListener_BoolDelegate(IntPtr L, UIEventListener.BoolDelegate o)
    {
        ToLua.Push(L, o);
    }

    /// <summary>
    /// FloatDelegate also takes two parameters and uses the same construction as BoolDelegate with
    /// its own event type.
    /// </summary>
    public UIEventListener.FloatDelegate UIEventListener_FloatDelegate(LuaFunction func, LuaTable self, bool flag)
    {
        if (func == null)
        {
            UIEventListener.FloatDelegate dele = (param0, param1) => { };
            return dele;
        }
        if (!flag)
        {
            UIEventListener_FloatDelegate_Event target = new UIEventListener_FloatDelegate_Event(func);
            UIEventListener.FloatDelegate dele = target.Call;
            target.method = dele.Method;
            return dele;
        }
        else
        {
            UIEventListener_FloatDelegate_Event target = new UIEventListener_FloatDelegate_Event(func, self);
            UIEventListener.FloatDelegate dele = target.CallWithSelf;
            target.method = dele.Method;
            return dele;
        }
    }

    /// <summary>
    /// Tests the value at pos against UIEventListener.FloatDelegate.
    /// </summary>
    private bool Check_UIEventListener_FloatDelegate(IntPtr L, int pos)
    {
        return TypeChecker.CheckDelegateType(typeof(UIEventListener.FloatDelegate), L, pos);
    }

    private void Push_UIEventListener_FloatDelegate(IntPtr L, UIEventListener.FloatDelegate o)
    {
        ToLua.Push(L, o);
    }

    /// <summary>
    /// VectorDelegate takes two parameters. Its fallback and bound paths follow the same three-way
    /// choice.
    /// </summary>
    public UIEventListener.VectorDelegate UIEventListener_VectorDelegate(LuaFunction func, LuaTable self, bool flag)
    {
        if (func == null)
        {
            UIEventListener.VectorDelegate dele = (param0, param1) => { };
            return dele;
        }
        if (!flag)
        {
            UIEventListener_VectorDelegate_Event target = new UIEventListener_VectorDelegate_Event(func);
            UIEventListener.VectorDelegate dele = target.Call;
            target.method = dele.Method;
            return dele;
        }
        else
        {
            UIEventListener_VectorDelegate_Event target = new UIEventListener_VectorDelegate_Event(func, self);
            UIEventListener.VectorDelegate dele = target.CallWithSelf;
            target.method = dele.Method;
            return dele;
        }
    }

    /// <summary>
    /// Tests the value at pos against UIEventListener.VectorDelegate.
    /// </summary>
    private bool Check_UIEventListener_VectorDelegate(IntPtr L, int pos)
    {
        return TypeChecker.CheckDelegateType(typeof(UIEventListener.VectorDelegate), L, pos);
    }

    private void Push_UIEventListener_VectorDelegate(IntPtr L, UIEventListener.VectorDelegate o)
    {
        ToLua.Push(L, o);
    }

    /// <summary>
    /// ObjectDelegate takes two parameters. A null func gives an empty two-argument lambda.
    /// </summary>
    public UIEventListener.ObjectDelegate UIEventListener_ObjectDelegate(LuaFunction func, LuaTable self, bool flag)
    {
        if (func == null)
        {
            UIEventListener.ObjectDelegate dele = (param0, param1) => { };
            return dele;
        }
        if (!flag)
        {
            UIEventListener_ObjectDelegate_Event target = new UIEventListener_ObjectDelegate_Event(func);
            UIEventListener.ObjectDelegate dele = target.Call;
            target.method = dele.Method;
            return dele;
        }
        else
        {
            UIEventListener_ObjectDelegate_Event target = new UIEventListener_ObjectDelegate_Event(func, self);
            UIEventListener.ObjectDelegate dele = target.CallWithSelf;
            target.method = dele.Method;
            return dele;
        }
    }

    /// <summary>
    /// Tests the value at pos against UIEventListener.ObjectDelegate.
    /// </summary>
    private bool Check_UIEventListener_ObjectDelegate(IntPtr L, int pos)
    {
        return TypeChecker.CheckDelegateType(typeof(UIEventListener.ObjectDelegate), L, pos);
    }

    private void Push_UIEventListener_ObjectDelegate(IntPtr L, UIEventListener.ObjectDelegate o)
    {
        ToLua.Push(L, o);
    }

    /// <summary>
    /// KeyCodeDelegate takes two parameters and is built the same way, wrapping a
    /// UIEventListener_KeyCodeDelegate_Event.
    /// </summary>
    public UIEventListener.KeyCodeDelegate UIEventListener_KeyCodeDelegate(LuaFunction func, LuaTable self, bool flag)
    {
        if (func == null)
        {
            UIEventListener.KeyCodeDelegate dele = (param0, param1) => { };
            return dele;
        }
        if (!flag)
        {
            UIEventListener_KeyCodeDelegate_Event target = new UIEventListener_KeyCodeDelegate_Event(func);
            UIEventListener.KeyCodeDelegate dele = target.Call;
            target.method = dele.Method;
            return dele;
        }
        else
        {
            UIEventListener_KeyCodeDelegate_Event target = new UIEventListener_KeyCodeDelegate_Event(func, self);
            UIEventListener.KeyCodeDelegate dele = target.CallWithSelf;
            target.method = dele.Method;
            return dele;
        }
    }

    /// <summary>
    /// Tests the value at pos against UIEventListener.KeyCodeDelegate.
    /// </summary>
    private bool Check_UIEventListener_KeyCodeDelegate(IntPtr L, int pos)
    {
        return TypeChecker.CheckDelegateType(typeof(UIEventListener.KeyCodeDelegate), L, pos);
    }

    private void Push_UIEventListener_KeyCodeDelegate(IntPtr L, UIEventListener.KeyCodeDelegate o)
    {
        ToLua.Push(L, o);
    }

    /// <summary>
    /// OnDragFinished takes no parameters. With no Lua function it becomes an empty callback, and
    /// otherwise flag chooses Call or CallWithSelf.
    /// </summary>
    public UIProgressBar.OnDragFinished UIProgressBar_OnDragFinished(LuaFunction func, LuaTable self, bool flag)
    {
        if (func == null)
        {
            UIProgressBar.OnDragFinished dele = () => { };
            return dele;
        }
        if (!flag)
        {
            UIProgressBar_OnDragFinished_Event target = new UIProgressBar_OnDragFinished_Event(func);
            UIProgressBar.OnDragFinished dele = target.Call;
            target.method = dele.Method;
            return dele;
        }
        else
        {
            // With flag set, the self table is carried into CallWithSelf.
            UIProgressBar_OnDragFinished_Event target = new UIProgressBar_OnDragFinished_Event(func, self);
            UIProgressBar.OnDragFinished dele = target.CallWithSelf;
            target.method = dele.Method;
            return dele;
        }
    }

    private bool Check_UIProgressBar_OnDragFinished(IntPtr L, int pos)
    {
        return TypeChecker.CheckDelegateType(typeof(UIProgressBar.OnDragFinished), L, pos);
    }

    private void Push_UIProgressBar_OnDragFinished(IntPtr L, UIProgressBar.OnDragFinished o)
    {
        ToLua.Push(L, o);
    }

    /// <summary>
    /// SpringPanel.OnFinished takes no parameters and follows the same null, no-self and with-self
    /// branches.
    /// </summary>
    public SpringPanel.OnFinished SpringPanel_OnFinished(LuaFunction func, LuaTable self, bool flag)
    {
        if (func == null)
        {
            SpringPanel.OnFinished dele = () => { };
            return dele;
        }
        if (!flag)
        {
            SpringPanel_OnFinished_Event target = new SpringPanel_OnFinished_Event(func);
            SpringPanel.OnFinished dele = target.Call;
            target.method = dele.Method;
            return dele;
        }
        else
        {
            SpringPanel_OnFinished_Event target = new SpringPanel_OnFinished_Event(func, self);
            SpringPanel.OnFinished dele = target.CallWithSelf;
            target.method = dele.Method;
            return dele;
        }
    }

    /// <summary>
    /// Tests the value at pos against SpringPanel.OnFinished.
    /// </summary>
    private bool Check_SpringPanel_OnFinished(IntPtr L, int pos)
    {
        return TypeChecker.CheckDelegateType(typeof(SpringPanel.OnFinished), L, pos);
    }

    private void Push_SpringPanel_OnFinished(IntPtr L, SpringPanel.OnFinished o)
    {
        ToLua.Push(L, o);
    }

    /// <summary>
    /// OnCenterCallback takes one parameter. Its null fallback ignores that argument.
    /// </summary>
    public UICenterOnChild.OnCenterCallback UICenterOnChild_OnCenterCallback(LuaFunction func, LuaTable self, bool flag)
    {
        if (func == null)
        {
            UICenterOnChild.OnCenterCallback dele = (param0) => { };
            return dele;
        }
        if (!flag)
        {
            UICenterOnChild_OnCenterCallback_Event target = new UICenterOnChild_OnCenterCallback_Event(func);
            UICenterOnChild.OnCenterCallback dele = target.Call;
            target.method = dele.Method;
            return dele;
        }
        else
        {
            // With flag set, the event object is built from func and self and bound through
            // CallWithSelf.
            UICenterOnChild_OnCenterCallback_Event target = new UICenterOnChild_OnCenterCallback_Event(func, self);
            UICenterOnChild.OnCenterCallback dele = target.CallWithSelf;
            target.method = dele.Method;
            return dele;
        }
    }

    private bool Check_UICenterOnChild_OnCenterCallback(IntPtr L, int pos)
    {
        return TypeChecker.CheckDelegateType(typeof(UICenterOnChild.OnCenterCallback), L, pos);
    }

    private void Push_UICenterOnChild_OnCenterCallback(IntPtr L, UICenterOnChild.OnCenterCallback o)
    {
        ToLua.Push(L, o);
    }

    /// <summary>
    /// OnInitializeItem takes three parameters. The null fallback accepts all three and does
    /// nothing.
    /// </summary>
    public UIWrapContent.OnInitializeItem UIWrapContent_OnInitializeItem(LuaFunction func, LuaTable self, bool flag)
    {
        if (func == null)
        {
            UIWrapContent.OnInitializeItem dele = (param0, param1, param2) => { };
            return dele;
        }
        if (!flag)
        {
            UIWrapContent_OnInitializeItem_Event target = new UIWrapContent_OnInitializeItem_Event(func);
            // Binds Call and records its MethodInfo on the event object straight afterwards.
            UIWrapContent.OnInitializeItem dele = target.Call;
            target.method = dele.Method;
            return dele;
        }
        else
        {
            UIWrapContent_OnInitializeItem_Event target = new UIWrapContent_OnInitializeItem_Event(func, self);
            UIWrapContent.OnInitializeItem dele = target.CallWithSelf;
            target.method = dele.Method;
            return dele;
        }
    }

    /// <summary>
    /// Tests the value at pos against UIWrapContent.OnInitializeItem.
    /// </summary>
    private bool Check_UIWrapContent_OnInitializeItem(IntPtr L, int pos)
    {
        return TypeChecker.CheckDelegateType(typeof(UIWrapContent.OnInitializeItem), L, pos);
    }

    private void Push_UIWrapContent_OnInitializeItem(IntPtr L, UIWrapContent.OnInitializeItem o)
    {
        ToLua.Push(L, o);
    }

    /// <summary>
    /// UIToggle.Validate returns bool. With no Lua function it always answers false.
    /// </summary>
    public UIToggle.Validate UIToggle_Validate(LuaFunction func, LuaTable self, bool flag)
    {
        if (func == null)
        {
            UIToggle.Validate dele = (param0) =>
            {
                // Every check answers false when no Lua function is supplied.
                return false;
            };
            return dele;
        }
        if (!flag)
        {
            UIToggle_Validate_Event target = new UIToggle_Validate_Event(func);
            UIToggle.Validate dele = target.Call;
            target.method = dele.Method;
            return dele;
        }
        else
        {
            UIToggle_Validate_Event target = new UIToggle_Validate_Event(func, self);
            UIToggle.Validate dele = target.CallWithSelf;
            target.method = dele.Method;
            return dele;
        }
    }

    /// <summary>
    /// Tests the value at pos against UIToggle.Validate.
    /// </summary>
    private bool Check_UIToggle_Validate(IntPtr L, int pos)
    {
        return TypeChecker.CheckDelegateType(typeof(UIToggle.Validate), L, pos);
    }

    private void Push_UIToggle_Validate(IntPtr L, UIToggle.Validate o)
    {
        ToLua.Push(L, o);
    }

    /// <summary>
    /// LoadFunction takes one parameter and returns a reference type. With no Lua function it
    /// returns null for every input, so callers of the fallback receive null.
    /// </summary>
    public Localization.LoadFunction Localization_LoadFunction(LuaFunction func, LuaTable self, bool flag)
    {
        if (func == null)
        {
            Localization.LoadFunction dele = (param0) =>
            {
                // The fallback's result is null, unlike the other fallbacks, which return no
                // value, false or '\0'.
                return null;
            };
            return dele;
        }
        if (!flag)
        {
            Localization_LoadFunction_Event target = new Localization_LoadFunction_Event(func);
            Localization.LoadFunction dele = target.Call;
            target.method = dele.Method;
            return dele;
        }
        else
        {
            // With flag set, the event object holds self and the returned delegate is
            // CallWithSelf.
            Localization_LoadFunction_Event target = new Localization_LoadFunction_Event(func, self);
            Localization.LoadFunction dele = target.CallWithSelf;
            target.method = dele.Method;
            return dele;
        }
    }

    /// <summary>
    /// Tests the value at pos against Localization.LoadFunction.
    /// </summary>
    private bool Check_Localization_LoadFunction(IntPtr L, int pos)
    {
        return TypeChecker.CheckDelegateType(typeof(Localization.LoadFunction), L, pos);
    }

    private void Push_Localization_LoadFunction(IntPtr L, Localization.LoadFunction o)
    {
        ToLua.Push(L, o);
    }

    /// <summary>
    /// OnLocalizeNotification takes no parameters. The null fallback is an empty lambda, and the
    /// bound paths follow the flag rule.
    /// </summary>
    public Localization.OnLocalizeNotification Localization_OnLocalizeNotification(LuaFunction func, LuaTable self, bool flag)
    {
        if (func == null)
        {
            Localization.OnLocalizeNotification dele = () => { };
            return dele;
        }
        if (!flag)
        {
            Localization_OnLocalizeNotification_Event target = new Localization_OnLocalizeNotification_Event(func);
            Localization.OnLocalizeNotification dele = target.Call;
            target.method = dele.Method;
            return dele;
        }
        else
        {
            Localization_OnLocalizeNotification_Event target = new Localization_OnLocalizeNotification_Event(func, self);
            Localization.OnLocalizeNotification dele = target.CallWithSelf;
            target.method = dele.Method;
            return dele;
        }
    }

    /// <summary>
    /// Tests the value at pos against Localization.OnLocalizeNotification.
    /// </summary>
    private bool Check_Localization_OnLocalizeNotification(IntPtr L, int pos)
    {
        return TypeChecker.CheckDelegateType(typeof(Localization.OnLocalizeNotification), L, pos);
    }

    private void Push_Localization_OnLocalizeNotification(IntPtr L, Localization.OnLocalizeNotification o)
    {
        ToLua.Push(L, o);
    }

    /// <summary>
    /// SpringPosition.OnFinished is a parameterless delegate separate from SpringPanel.OnFinished.
    /// It uses the same null fallback and flag choice.
    /// </summary>
    public SpringPosition.OnFinished SpringPosition_OnFinished(LuaFunction func, LuaTable self, bool flag)
    {
        if (func == null)
        {
            SpringPosition.OnFinished dele = () => { };
            return dele;
        }
        if (!flag)
        {
            SpringPosition_OnFinished_Event target = new SpringPosition_OnFinished_Event(func);
            SpringPosition.OnFinished dele = target.Call;
            target.method = dele.Method;
            return dele;
        }
        else
        {
            // With flag set, func and self go into the event object and the returned delegate is
            // bound to CallWithSelf, after its MethodInfo is recorded.
            SpringPosition_OnFinished_Event target = new SpringPosition_OnFinished_Event(func, self);
            SpringPosition.OnFinished dele = target.CallWithSelf;
            target.method = dele.Method;
            return dele;
        }
    }
}
