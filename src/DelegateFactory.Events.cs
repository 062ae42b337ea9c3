/*
 * Turns script functions into typed callbacks that engine and UI code can hold. Every nested class
 * here derives from LuaDelegate, keeps the script function and an optional table through that
 * base, and exposes Call and CallWithSelf with the parameter list of one delegate signature. Call
 * forwards its arguments unchanged, while CallWithSelf puts the stored table in front of them, so
 * a script method receives it as its first argument. Where the signature has a result, Invoke's
 * last type argument names the result type and the script's return value comes back as that type.
 * Where the signature is void, func.Call is used and nothing is read back. The Type-keyed
 * dictionary and the single factory instance are static, so every user of DelegateFactory in the
 * process shares them.
 */
using System;
using System.Collections.Generic;
using LuaInterface;
using UnityEngine;

/// <summary>
/// The part of the generated DelegateFactory that the other five files lean on: the creator
/// delegate, the type-keyed table that Register fills, the instance whose methods are the
/// factories, and one LuaDelegate per registered type whose Call/CallWithSelf calls the script
/// function with the delegate's arguments (self first) and returns its result.
/// </summary>
public partial class DelegateFactory
{
    /// <summary>
    /// A creator receives the script function, the table to bind as self and a flag, and returns
    /// the finished Delegate; nothing in this file reads the flag.
    /// </summary>
    public delegate Delegate DelegateCreate(LuaFunction func, LuaTable self, bool flag);

    /// <summary>
    /// The key is the delegate Type and the value is the creator that builds it. As a Dictionary it
    /// holds each Type at most once: Add with a Type already present throws, and the indexer
    /// replaces the earlier creator.
    /// </summary>
    public static Dictionary<Type, DelegateCreate> dict = new Dictionary<Type, DelegateCreate>();
    /// <summary>
    /// This object is created once, when the class is first initialized, so static code can reach
    /// instance members of DelegateFactory through it without making new instances.
    /// </summary>
    static DelegateFactory factory = new DelegateFactory();

    /// <summary>
    /// Parameterless void shape; every wrapper below follows the same pattern of two constructors
    /// plus Call and CallWithSelf, and they differ only in parameter list and result type.
    /// </summary>
    class System_Action_Event : LuaDelegate
    {
        /// <summary>
        /// This constructor stores no table, so it pairs with Call, which never touches self.
        /// </summary>
        public System_Action_Event(LuaFunction func) : base(func) { }
        /// <summary>
        /// This constructor also binds a table, for script functions written as methods.
        /// CallWithSelf then passes that table ahead of the real arguments.
        /// </summary>
        public System_Action_Event(LuaFunction func, LuaTable self) : base(func, self) { }
        /// <summary>
        /// Calls the script with no arguments; any value it returns is discarded.
        /// </summary>
        public void Call() { func.Call(); }
        /// <summary>
        /// Same call with self as the only argument, so a function declared as function t:f()
        /// receives t as its implicit first parameter.
        /// </summary>
        public void CallWithSelf() { func.Call(self); }
    }

    /// <summary>
    /// The shape is identical to System_Action_Event; only the class differs, so each can be
    /// matched to its own delegate type.
    /// </summary>
    class UnityEngine_Events_UnityAction_Event : LuaDelegate
    {
        public UnityEngine_Events_UnityAction_Event(LuaFunction func) : base(func) { }
        public UnityEngine_Events_UnityAction_Event(LuaFunction func, LuaTable self) : base(func, self) { }
        public void Call() { func.Call(); }
        public void CallWithSelf() { func.Call(self); }
    }

    class System_Predicate_int_Event : LuaDelegate
    {
        public System_Predicate_int_Event(LuaFunction func) : base(func) { }
        public System_Predicate_int_Event(LuaFunction func, LuaTable self) : base(func, self) { }
        /// <summary>
        /// In Invoke&lt;int, bool&gt;, the leading type arguments describe the values passed and
        /// the last one describes the result. Call(7) therefore runs f(7) and returns f's answer as
        /// a bool, for example true when 7 should count as a Predicate&lt;int&gt; match.
        /// </summary>
        public bool Call(int param0) { return func.Invoke<int, bool>(param0); }
        /// <summary>
        /// With self, the type list gains LuaTable in front: Invoke&lt;LuaTable, int,
        /// bool&gt;(self, 7) runs f(self, 7), and the result type stays last.
        /// </summary>
        public bool CallWithSelf(int param0) { return func.Invoke<LuaTable, int, bool>(self, param0); }
    }

    /// <summary>
    /// Takes one int and returns nothing, so func.Call is used instead of Invoke and no result
    /// crosses back from the script.
    /// </summary>
    class System_Action_int_Event : LuaDelegate
    {
        public System_Action_int_Event(LuaFunction func) : base(func) { }
        public System_Action_int_Event(LuaFunction func, LuaTable self) : base(func, self) { }
        public void Call(int param0) { func.Call(param0); }
        public void CallWithSelf(int param0) { func.Call(self, param0); }
    }

    class System_Comparison_int_Event : LuaDelegate
    {
        public System_Comparison_int_Event(LuaFunction func) : base(func) { }
        public System_Comparison_int_Event(LuaFunction func, LuaTable self) : base(func, self) { }
        /// <summary>
        /// This is the Comparison&lt;int&gt; shape: two ints in, one int out. When used for
        /// sorting, the sign of the script's result orders the pair. For example, f(3, 5) returning
        /// -1 puts 3 before 5, 0 treats the two as equal, and 1 puts 5 first.
        /// </summary>
        public int Call(int param0, int param1) { return func.Invoke<int, int, int>(param0, param1); }
        /// <summary>
        /// Self is inserted before both compared values, so the script method sees (self, a, b),
        /// and the int it returns is handed back without change.
        /// </summary>
        public int CallWithSelf(int param0, int param1) { return func.Invoke<LuaTable, int, int, int>(self, param0, param1); }
    }

    class System_Func_int_int_Event : LuaDelegate
    {
        public System_Func_int_int_Event(LuaFunction func) : base(func) { }
        public System_Func_int_int_Event(LuaFunction func, LuaTable self) : base(func, self) { }
        /// <summary>
        /// This is the Func&lt;int, int&gt; shape: Call(4) returns f(4) as an int, so a script that
        /// doubles its input yields 8.
        /// </summary>
        public int Call(int param0) { return func.Invoke<int, int>(param0); }
        public int CallWithSelf(int param0) { return func.Invoke<LuaTable, int, int>(self, param0); }
    }

    class System_Comparison_UnityEngine_Transform_Event : LuaDelegate
    {
        public System_Comparison_UnityEngine_Transform_Event(LuaFunction func) : base(func) { }
        public System_Comparison_UnityEngine_Transform_Event(LuaFunction func, LuaTable self) : base(func, self) { }
        /// <summary>
        /// Compares two Transforms and returns the script's int, whose sign orders the pair just as
        /// in the int comparison above.
        /// </summary>
        public int Call(Transform param0, Transform param1) { return func.Invoke<Transform, Transform, int>(param0, param1); }
        public int CallWithSelf(Transform param0, Transform param1) { return func.Invoke<LuaTable, Transform, Transform, int>(self, param0, param1); }
    }

    class UnityEngine_Camera_CameraCallback_Event : LuaDelegate
    {
        public UnityEngine_Camera_CameraCallback_Event(LuaFunction func) : base(func) { }
        public UnityEngine_Camera_CameraCallback_Event(LuaFunction func, LuaTable self) : base(func, self) { }
        /// <summary>
        /// The Camera is the only argument, and nothing is returned.
        /// </summary>
        public void Call(Camera param0) { func.Call(param0); }
        public void CallWithSelf(Camera param0) { func.Call(self, param0); }
    }

    /// <summary>
    /// Uses the same parameterless void shape as the Action wrapper; the script receives nothing
    /// beyond self in the CallWithSelf form.
    /// </summary>
    class EventDelegate_Callback_Event : LuaDelegate
    {
        public EventDelegate_Callback_Event(LuaFunction func) : base(func) { }
        public EventDelegate_Callback_Event(LuaFunction func, LuaTable self) : base(func, self) { }
        public void Call() { func.Call(); }
        public void CallWithSelf() { func.Call(self); }
    }

    /// <summary>
    /// Parameterless void callback with the signature of Application.LowMemoryCallback; the script
    /// gets no arguments and returns nothing that is read.
    /// </summary>
    class UnityEngine_Application_LowMemoryCallback_Event : LuaDelegate
    {
        public UnityEngine_Application_LowMemoryCallback_Event(LuaFunction func) : base(func) { }
        public UnityEngine_Application_LowMemoryCallback_Event(LuaFunction func, LuaTable self) : base(func, self) { }
        public void Call() { func.Call(); }
        public void CallWithSelf() { func.Call(self); }
    }

    class UnityEngine_Application_AdvertisingIdentifierCallback_Event : LuaDelegate
    {
        public UnityEngine_Application_AdvertisingIdentifierCallback_Event(LuaFunction func) : base(func) { }
        public UnityEngine_Application_AdvertisingIdentifierCallback_Event(LuaFunction func, LuaTable self) : base(func, self) { }
        /// <summary>
        /// The three arguments go in declaration order (string, bool, string). With CallWithSelf
        /// they shift one place to the right, behind self, so the script sees four values.
        /// </summary>
        public void Call(string param0, bool param1, string param2) { func.Call(param0, param1, param2); }
        public void CallWithSelf(string param0, bool param1, string param2) { func.Call(self, param0, param1, param2); }
    }

    class UnityEngine_Application_LogCallback_Event : LuaDelegate
    {
        public UnityEngine_Application_LogCallback_Event(LuaFunction func) : base(func) { }
        public UnityEngine_Application_LogCallback_Event(LuaFunction func, LuaTable self) : base(func, self) { }
        /// <summary>
        /// Matches the (string, string, LogType) list of Application.LogCallback: the log text, its
        /// stack trace, and the LogType enum value as the third argument.
        /// </summary>
        public void Call(string param0, string param1, LogType param2) { func.Call(param0, param1, param2); }
        public void CallWithSelf(string param0, string param1, LogType param2) { func.Call(self, param0, param1, param2); }
    }

    class UnityEngine_AudioClip_PCMReaderCallback_Event : LuaDelegate
    {
        public UnityEngine_AudioClip_PCMReaderCallback_Event(LuaFunction func) : base(func) { }
        public UnityEngine_AudioClip_PCMReaderCallback_Event(LuaFunction func, LuaTable self) : base(func, self) { }
        /// <summary>
        /// The float array is the only argument, and no result is read back.
        /// </summary>
        public void Call(float[] param0) { func.Call(param0); }
        public void CallWithSelf(float[] param0) { func.Call(self, param0); }
    }

    class UnityEngine_AudioClip_PCMSetPositionCallback_Event : LuaDelegate
    {
        public UnityEngine_AudioClip_PCMSetPositionCallback_Event(LuaFunction func) : base(func) { }
        public UnityEngine_AudioClip_PCMSetPositionCallback_Event(LuaFunction func, LuaTable self) : base(func, self) { }
        /// <summary>
        /// One int argument and a void result; the script's return value, if any, is ignored.
        /// </summary>
        public void Call(int param0) { func.Call(param0); }
        public void CallWithSelf(int param0) { func.Call(self, param0); }
    }

    class DataPoolMgr_OnLoadDpProgress_Event : LuaDelegate
    {
        public DataPoolMgr_OnLoadDpProgress_Event(LuaFunction func) : base(func) { }
        public DataPoolMgr_OnLoadDpProgress_Event(LuaFunction func, LuaTable self) : base(func, self) { }
        /// <summary>
        /// Forwards a string and two ints in that order, and nothing comes back; CallWithSelf sends
        /// four values, with self first.
        /// </summary>
        public void Call(string param0, int param1, int param2) { func.Call(param0, param1, param2); }
        public void CallWithSelf(string param0, int param1, int param2) { func.Call(self, param0, param1, param2); }
    }

    class UnityEngine_RectTransform_ReapplyDrivenProperties_Event : LuaDelegate
    {
        public UnityEngine_RectTransform_ReapplyDrivenProperties_Event(LuaFunction func) : base(func) { }
        public UnityEngine_RectTransform_ReapplyDrivenProperties_Event(LuaFunction func, LuaTable self) : base(func, self) { }
        /// <summary>
        /// The RectTransform is the single argument, passed straight through.
        /// </summary>
        public void Call(RectTransform param0) { func.Call(param0); }
        public void CallWithSelf(RectTransform param0) { func.Call(self, param0); }
    }

    /// <summary>
    /// Parameterless and void, so Call and CallWithSelf differ only in whether self is sent.
    /// </summary>
    class ModelSelect_OnPicked_Event : LuaDelegate
    {
        public ModelSelect_OnPicked_Event(LuaFunction func) : base(func) { }
        public ModelSelect_OnPicked_Event(LuaFunction func, LuaTable self) : base(func, self) { }
        public void Call() { func.Call(); }
        public void CallWithSelf() { func.Call(self); }
    }

    class UIFollowTarget_OnVisibilityChange_Event : LuaDelegate
    {
        public UIFollowTarget_OnVisibilityChange_Event(LuaFunction func) : base(func) { }
        public UIFollowTarget_OnVisibilityChange_Event(LuaFunction func, LuaTable self) : base(func, self) { }
        /// <summary>
        /// Passes one bool per call, so Call(false) runs f(false).
        /// </summary>
        public void Call(bool param0) { func.Call(param0); }
        public void CallWithSelf(bool param0) { func.Call(self, param0); }
    }

    class UICamera_GetKeyStateFunc_Event : LuaDelegate
    {
        public UICamera_GetKeyStateFunc_Event(LuaFunction func) : base(func) { }
        public UICamera_GetKeyStateFunc_Event(LuaFunction func, LuaTable self) : base(func, self) { }
        /// <summary>
        /// Returns a bool for a KeyCode: Call(KeyCode.Space) runs f(KeyCode.Space), and the
        /// script's answer becomes the result.
        /// </summary>
        public bool Call(KeyCode param0) { return func.Invoke<KeyCode, bool>(param0); }
        public bool CallWithSelf(KeyCode param0) { return func.Invoke<LuaTable, KeyCode, bool>(self, param0); }
    }

    class UICamera_GetAxisFunc_Event : LuaDelegate
    {
        public UICamera_GetAxisFunc_Event(LuaFunction func) : base(func) { }
        public UICamera_GetAxisFunc_Event(LuaFunction func, LuaTable self) : base(func, self) { }
        /// <summary>
        /// Takes a string and returns a float; the number the script returns comes back as float
        /// through Invoke&lt;string, float&gt;.
        /// </summary>
        public float Call(string param0) { return func.Invoke<string, float>(param0); }
        public float CallWithSelf(string param0) { return func.Invoke<LuaTable, string, float>(self, param0); }
    }

    class UICamera_GetAnyKeyFunc_Event : LuaDelegate
    {
        public UICamera_GetAnyKeyFunc_Event(LuaFunction func) : base(func) { }
        public UICamera_GetAnyKeyFunc_Event(LuaFunction func, LuaTable self) : base(func, self) { }
        /// <summary>
        /// Invoke with a single type argument means there are no inputs, only the bool result; the
        /// self form adds LuaTable as the one input.
        /// </summary>
        public bool Call() { return func.Invoke<bool>(); }
        public bool CallWithSelf() { return func.Invoke<LuaTable, bool>(self); }
    }

    class UICamera_GetMouseDelegate_Event : LuaDelegate
    {
        public UICamera_GetMouseDelegate_Event(LuaFunction func) : base(func) { }
        public UICamera_GetMouseDelegate_Event(LuaFunction func, LuaTable self) : base(func, self) { }
        /// <summary>
        /// Returns the UICamera.MouseOrTouch that the script produces for the int it is given.
        /// </summary>
        public UICamera.MouseOrTouch Call(int param0) { return func.Invoke<int, UICamera.MouseOrTouch>(param0); }
        public UICamera.MouseOrTouch CallWithSelf(int param0) { return func.Invoke<LuaTable, int, UICamera.MouseOrTouch>(self, param0); }
    }

    class UICamera_GetTouchDelegate_Event : LuaDelegate
    {
        public UICamera_GetTouchDelegate_Event(LuaFunction func) : base(func) { }
        public UICamera_GetTouchDelegate_Event(LuaFunction func, LuaTable self) : base(func, self) { }
        /// <summary>
        /// Two inputs (int, bool) and a MouseOrTouch result; the type list gives the inputs in
        /// order, then the result.
        /// </summary>
        public UICamera.MouseOrTouch Call(int param0, bool param1) { return func.Invoke<int, bool, UICamera.MouseOrTouch>(param0, param1); }
        public UICamera.MouseOrTouch CallWithSelf(int param0, bool param1) { return func.Invoke<LuaTable, int, bool, UICamera.MouseOrTouch>(self, param0, param1); }
    }

    class UICamera_RemoveTouchDelegate_Event : LuaDelegate
    {
        public UICamera_RemoveTouchDelegate_Event(LuaFunction func) : base(func) { }
        public UICamera_RemoveTouchDelegate_Event(LuaFunction func, LuaTable self) : base(func, self) { }
        /// <summary>
        /// One int argument with a void result, the same shape as System_Action_int_Event.
        /// </summary>
        public void Call(int param0) { func.Call(param0); }
        public void CallWithSelf(int param0) { func.Call(self, param0); }
    }

    /// <summary>
    /// This wrapper and the next two share the parameterless void shape and differ only in the
    /// delegate type each one is bound to.
    /// </summary>
    class UICamera_OnScreenResize_Event : LuaDelegate
    {
        public UICamera_OnScreenResize_Event(LuaFunction func) : base(func) { }
        public UICamera_OnScreenResize_Event(LuaFunction func, LuaTable self) : base(func, self) { }
        public void Call() { func.Call(); }
        public void CallWithSelf() { func.Call(self); }
    }

    class UICamera_OnCustomInput_Event : LuaDelegate
    {
        public UICamera_OnCustomInput_Event(LuaFunction func) : base(func) { }
        public UICamera_OnCustomInput_Event(LuaFunction func, LuaTable self) : base(func, self) { }
        public void Call() { func.Call(); }
        public void CallWithSelf() { func.Call(self); }
    }

    class UICamera_OnSchemeChange_Event : LuaDelegate
    {
        public UICamera_OnSchemeChange_Event(LuaFunction func) : base(func) { }
        public UICamera_OnSchemeChange_Event(LuaFunction func, LuaTable self) : base(func, self) { }
        public void Call() { func.Call(); }
        public void CallWithSelf() { func.Call(self); }
    }

    class UICamera_VoidDelegate_Event : LuaDelegate
    {
        public UICamera_VoidDelegate_Event(LuaFunction func) : base(func) { }
        public UICamera_VoidDelegate_Event(LuaFunction func, LuaTable self) : base(func, self) { }
        /// <summary>
        /// The GameObject is the only argument. Each of the next five UICamera wrappers adds a
        /// second value after the GameObject: bool, float, Vector2, GameObject and KeyCode.
        /// </summary>
        public void Call(GameObject param0) { func.Call(param0); }
        public void CallWithSelf(GameObject param0) { func.Call(self, param0); }
    }

    class UICamera_BoolDelegate_Event : LuaDelegate
    {
        public UICamera_BoolDelegate_Event(LuaFunction func) : base(func) { }
        public UICamera_BoolDelegate_Event(LuaFunction func, LuaTable self) : base(func, self) { }
        /// <summary>
        /// The GameObject comes first, then the bool, and no result is read.
        /// </summary>
        public void Call(GameObject param0, bool param1) { func.Call(param0, param1); }
        public void CallWithSelf(GameObject param0, bool param1) { func.Call(self, param0, param1); }
    }

    class UICamera_FloatDelegate_Event : LuaDelegate
    {
        public UICamera_FloatDelegate_Event(LuaFunction func) : base(func) { }
        public UICamera_FloatDelegate_Event(LuaFunction func, LuaTable self) : base(func, self) { }
        /// <summary>
        /// The GameObject comes first, then the float.
        /// </summary>
        public void Call(GameObject param0, float param1) { func.Call(param0, param1); }
        public void CallWithSelf(GameObject param0, float param1) { func.Call(self, param0, param1); }
    }

    class UICamera_VectorDelegate_Event : LuaDelegate
    {
        public UICamera_VectorDelegate_Event(LuaFunction func) : base(func) { }
        public UICamera_VectorDelegate_Event(LuaFunction func, LuaTable self) : base(func, self) { }
        /// <summary>
        /// The Vector2 is passed as the second argument, so CallWithSelf sends three values: self,
        /// the GameObject and the vector.
        /// </summary>
        public void Call(GameObject param0, Vector2 param1) { func.Call(param0, param1); }
        public void CallWithSelf(GameObject param0, Vector2 param1) { func.Call(self, param0, param1); }
    }

    class UICamera_ObjectDelegate_Event : LuaDelegate
    {
        public UICamera_ObjectDelegate_Event(LuaFunction func) : base(func) { }
        public UICamera_ObjectDelegate_Event(LuaFunction func, LuaTable self) : base(func, self) { }
        /// <summary>
        /// Two GameObjects are passed in the order received.
        /// </summary>
        public void Call(GameObject param0, GameObject param1) { func.Call(param0, param1); }
        public void CallWithSelf(GameObject param0, GameObject param1) { func.Call(self, param0, param1); }
    }

    class UICamera_KeyCodeDelegate_Event : LuaDelegate
    {
        public UICamera_KeyCodeDelegate_Event(LuaFunction func) : base(func) { }
        public UICamera_KeyCodeDelegate_Event(LuaFunction func, LuaTable self) : base(func, self) { }
        /// <summary>
        /// The GameObject comes first, then the KeyCode enum value.
        /// </summary>
        public void Call(GameObject param0, KeyCode param1) { func.Call(param0, param1); }
        public void CallWithSelf(GameObject param0, KeyCode param1) { func.Call(self, param0, param1); }
    }

    class UICamera_MoveDelegate_Event : LuaDelegate
    {
        public UICamera_MoveDelegate_Event(LuaFunction func) : base(func) { }
        public UICamera_MoveDelegate_Event(LuaFunction func, LuaTable self) : base(func, self) { }
        /// <summary>
        /// A lone Vector2 argument with a void result.
        /// </summary>
        public void Call(Vector2 param0) { func.Call(param0); }
        public void CallWithSelf(Vector2 param0) { func.Call(self, param0); }
    }

    class UICamera_GetTouchCountCallback_Event : LuaDelegate
    {
        public UICamera_GetTouchCountCallback_Event(LuaFunction func) : base(func) { }
        public UICamera_GetTouchCountCallback_Event(LuaFunction func, LuaTable self) : base(func, self) { }
        /// <summary>
        /// Invoke&lt;int&gt; has no inputs, so the script's return value, for example 2, becomes
        /// the int result directly.
        /// </summary>
        public int Call() { return func.Invoke<int>(); }
        public int CallWithSelf() { return func.Invoke<LuaTable, int>(self); }
    }

    class UICamera_GetTouchCallback_Event : LuaDelegate
    {
        public UICamera_GetTouchCallback_Event(LuaFunction func) : base(func) { }
        public UICamera_GetTouchCallback_Event(LuaFunction func, LuaTable self) : base(func, self) { }
        /// <summary>
        /// Returns a UICamera.Touch for the int argument, following the same inputs-then-result
        /// type order.
        /// </summary>
        public UICamera.Touch Call(int param0) { return func.Invoke<int, UICamera.Touch>(param0); }
        public UICamera.Touch CallWithSelf(int param0) { return func.Invoke<LuaTable, int, UICamera.Touch>(self, param0); }
    }

    class UIPanel_OnGeometryUpdated_Event : LuaDelegate
    {
        public UIPanel_OnGeometryUpdated_Event(LuaFunction func) : base(func) { }
        public UIPanel_OnGeometryUpdated_Event(LuaFunction func, LuaTable self) : base(func, self) { }
        /// <summary>
        /// Parameterless and void.
        /// </summary>
        public void Call() { func.Call(); }
        public void CallWithSelf() { func.Call(self); }
    }

    class UIPanel_OnClippingMoved_Event : LuaDelegate
    {
        public UIPanel_OnClippingMoved_Event(LuaFunction func) : base(func) { }
        public UIPanel_OnClippingMoved_Event(LuaFunction func, LuaTable self) : base(func, self) { }
        /// <summary>
        /// The UIPanel is the single argument.
        /// </summary>
        public void Call(UIPanel param0) { func.Call(param0); }
        public void CallWithSelf(UIPanel param0) { func.Call(self, param0); }
    }

    class UIPanel_OnCreateMaterial_Event : LuaDelegate
    {
        public UIPanel_OnCreateMaterial_Event(LuaFunction func) : base(func) { }
        public UIPanel_OnCreateMaterial_Event(LuaFunction func, LuaTable self) : base(func, self) { }
        /// <summary>
        /// Two inputs and a Material result: the last type argument repeats Material because the
        /// result has the same type as the second input.
        /// </summary>
        public Material Call(UIWidget param0, Material param1) { return func.Invoke<UIWidget, Material, Material>(param0, param1); }
        public Material CallWithSelf(UIWidget param0, Material param1) { return func.Invoke<LuaTable, UIWidget, Material, Material>(self, param0, param1); }
    }

    class UIDrawCall_OnCreateDrawCall_Event : LuaDelegate
    {
        public UIDrawCall_OnCreateDrawCall_Event(LuaFunction func) : base(func) { }
        public UIDrawCall_OnCreateDrawCall_Event(LuaFunction func, LuaTable self) : base(func, self) { }
        /// <summary>
        /// Three arguments, forwarded in order: UIDrawCall, MeshFilter, MeshRenderer.
        /// </summary>
        public void Call(UIDrawCall param0, MeshFilter param1, MeshRenderer param2) { func.Call(param0, param1, param2); }
        public void CallWithSelf(UIDrawCall param0, MeshFilter param1, MeshRenderer param2) { func.Call(self, param0, param1, param2); }
    }

    class UILabel_ModifierFunc_Event : LuaDelegate
    {
        public UILabel_ModifierFunc_Event(LuaFunction func) : base(func) { }
        public UILabel_ModifierFunc_Event(LuaFunction func, LuaTable self) : base(func, self) { }
        /// <summary>
        /// String in, string out: Call("abc") returns f("abc") as a string.
        /// </summary>
        public string Call(string param0) { return func.Invoke<string, string>(param0); }
        public string CallWithSelf(string param0) { return func.Invoke<LuaTable, string, string>(self, param0); }
    }

    class UIWidget_OnDimensionsChanged_Event : LuaDelegate
    {
        public UIWidget_OnDimensionsChanged_Event(LuaFunction func) : base(func) { }
        public UIWidget_OnDimensionsChanged_Event(LuaFunction func, LuaTable self) : base(func, self) { }
        /// <summary>
        /// Parameterless and void.
        /// </summary>
        public void Call() { func.Call(); }
        public void CallWithSelf() { func.Call(self); }
    }

    class UIWidget_OnPostFillCallback_Event : LuaDelegate
    {
        public UIWidget_OnPostFillCallback_Event(LuaFunction func) : base(func) { }
        public UIWidget_OnPostFillCallback_Event(LuaFunction func, LuaTable self) : base(func, self) { }
        /// <summary>
        /// Five arguments in order: the widget, an int, and lists of Vector3, Vector2 and Color.
        /// Nothing is returned.
        /// </summary>
        public void Call(UIWidget param0, int param1, List<Vector3> param2, List<Vector2> param3, List<Color> param4) { func.Call(param0, param1, param2, param3, param4); }
        /// <summary>
        /// With self the script receives six values, with self at the front.
        /// </summary>
        public void CallWithSelf(UIWidget param0, int param1, List<Vector3> param2, List<Vector2> param3, List<Color> param4) { func.Call(self, param0, param1, param2, param3, param4); }
    }

    class UIDrawCall_OnRenderCallback_Event : LuaDelegate
    {
        public UIDrawCall_OnRenderCallback_Event(LuaFunction func) : base(func) { }
        public UIDrawCall_OnRenderCallback_Event(LuaFunction func, LuaTable self) : base(func, self) { }
        /// <summary>
        /// The Material is the single argument, and the result is void.
        /// </summary>
        public void Call(Material param0) { func.Call(param0); }
        public void CallWithSelf(Material param0) { func.Call(self, param0); }
    }

    class UIWidget_HitCheck_Event : LuaDelegate
    {
        public UIWidget_HitCheck_Event(LuaFunction func) : base(func) { }
        public UIWidget_HitCheck_Event(LuaFunction func, LuaTable self) : base(func, self) { }
        /// <summary>
        /// Vector3 in, bool out: the script's answer for the point is returned as a bool.
        /// </summary>
        public bool Call(Vector3 param0) { return func.Invoke<Vector3, bool>(param0); }
        public bool CallWithSelf(Vector3 param0) { return func.Invoke<LuaTable, Vector3, bool>(self, param0); }
    }

    class UIGrid_OnReposition_Event : LuaDelegate
    {
        public UIGrid_OnReposition_Event(LuaFunction func) : base(func) { }
        public UIGrid_OnReposition_Event(LuaFunction func, LuaTable self) : base(func, self) { }
        /// <summary>
        /// Parameterless and void, like the UITable wrapper below.
        /// </summary>
        public void Call() { func.Call(); }
        public void CallWithSelf() { func.Call(self); }
    }

    class UITable_OnReposition_Event : LuaDelegate
    {
        public UITable_OnReposition_Event(LuaFunction func) : base(func) { }
        public UITable_OnReposition_Event(LuaFunction func, LuaTable self) : base(func, self) { }
        public void Call() { func.Call(); }
        public void CallWithSelf() { func.Call(self); }
    }

    class UIInput_OnValidate_Event : LuaDelegate
    {
        public UIInput_OnValidate_Event(LuaFunction func) : base(func) { }
        public UIInput_OnValidate_Event(LuaFunction func, LuaTable self) : base(func, self) { }
        /// <summary>
        /// Invoke&lt;string, int, char, char&gt; lists three inputs and then the char result, which
        /// is what Call returns.
        /// </summary>
        public char Call(string param0, int param1, char param2) { return func.Invoke<string, int, char, char>(param0, param1, param2); }
        public char CallWithSelf(string param0, int param1, char param2) { return func.Invoke<LuaTable, string, int, char, char>(self, param0, param1, param2); }
    }

    class UIScrollView_OnDragNotification_Event : LuaDelegate
    {
        public UIScrollView_OnDragNotification_Event(LuaFunction func) : base(func) { }
        public UIScrollView_OnDragNotification_Event(LuaFunction func, LuaTable self) : base(func, self) { }
        /// <summary>
        /// Parameterless and void.
        /// </summary>
        public void Call() { func.Call(); }
        public void CallWithSelf() { func.Call(self); }
    }

    /// <summary>
    /// The UIEventListener wrappers that follow repeat the UICamera parameter lists for Void, Bool,
    /// Float, Vector, Object and KeyCode; only the wrapped delegate type differs.
    /// </summary>
    class UIEventListener_VoidDelegate_Event : LuaDelegate
    {
        public UIEventListener_VoidDelegate_Event(LuaFunction func) : base(func) { }
        public UIEventListener_VoidDelegate_Event(LuaFunction func, LuaTable self) : base(func, self) { }
        public void Call(GameObject param0) { func.Call(param0); }
        public void CallWithSelf(GameObject param0) { func.Call(self, param0); }
    }

    class UIEventListener_BoolDelegate_Event : LuaDelegate
    {
        public UIEventListener_BoolDelegate_Event(LuaFunction func) : base(func) { }
        public UIEventListener_BoolDelegate_Event(LuaFunction func, LuaTable self) : base(func, self) { }
        public void Call(GameObject param0, bool param1) { func.Call(param0, param1); }
        public void CallWithSelf(GameObject param0, bool param1) { func.Call(self, param0, param1); }
    }

    class UIEventListener_FloatDelegate_Event : LuaDelegate
    {
        public UIEventListener_FloatDelegate_Event(LuaFunction func) : base(func) { }
        public UIEventListener_FloatDelegate_Event(LuaFunction func, LuaTable self) : base(func, self) { }
        public void Call(GameObject param0, float param1) { func.Call(param0, param1); }
        public void CallWithSelf(GameObject param0, float param1) { func.Call(self, param0, param1); }
    }

    class UIEventListener_VectorDelegate_Event : LuaDelegate
    {
        public UIEventListener_VectorDelegate_Event(LuaFunction func) : base(func) { }
        public UIEventListener_VectorDelegate_Event(LuaFunction func, LuaTable self) : base(func, self) { }
        public void Call(GameObject param0, Vector2 param1) { func.Call(param0, param1); }
        public void CallWithSelf(GameObject param0, Vector2 param1) { func.Call(self, param0, param1); }
    }

    class UIEventListener_ObjectDelegate_Event : LuaDelegate
    {
        public UIEventListener_ObjectDelegate_Event(LuaFunction func) : base(func) { }
        public UIEventListener_ObjectDelegate_Event(LuaFunction func, LuaTable self) : base(func, self) { }
        public void Call(GameObject param0, GameObject param1) { func.Call(param0, param1); }
        public void CallWithSelf(GameObject param0, GameObject param1) { func.Call(self, param0, param1); }
    }

    class UIEventListener_KeyCodeDelegate_Event : LuaDelegate
    {
        public UIEventListener_KeyCodeDelegate_Event(LuaFunction func) : base(func) { }
        public UIEventListener_KeyCodeDelegate_Event(LuaFunction func, LuaTable self) : base(func, self) { }
        public void Call(GameObject param0, KeyCode param1) { func.Call(param0, param1); }
        public void CallWithSelf(GameObject param0, KeyCode param1) { func.Call(self, param0, param1); }
    }

    class UIProgressBar_OnDragFinished_Event : LuaDelegate
    {
        public UIProgressBar_OnDragFinished_Event(LuaFunction func) : base(func) { }
        public UIProgressBar_OnDragFinished_Event(LuaFunction func, LuaTable self) : base(func, self) { }
        /// <summary>
        /// Parameterless and void.
        /// </summary>
        public void Call() { func.Call(); }
        public void CallWithSelf() { func.Call(self); }
    }

    class SpringPanel_OnFinished_Event : LuaDelegate
    {
        public SpringPanel_OnFinished_Event(LuaFunction func) : base(func) { }
        public SpringPanel_OnFinished_Event(LuaFunction func, LuaTable self) : base(func, self) { }
        /// <summary>
        /// Parameterless and void.
        /// </summary>
        public void Call() { func.Call(); }
        public void CallWithSelf() { func.Call(self); }
    }

    class UICenterOnChild_OnCenterCallback_Event : LuaDelegate
    {
        public UICenterOnChild_OnCenterCallback_Event(LuaFunction func) : base(func) { }
        public UICenterOnChild_OnCenterCallback_Event(LuaFunction func, LuaTable self) : base(func, self) { }
        /// <summary>
        /// The GameObject is the single argument.
        /// </summary>
        public void Call(GameObject param0) { func.Call(param0); }
        public void CallWithSelf(GameObject param0) { func.Call(self, param0); }
    }

    class UIWrapContent_OnInitializeItem_Event : LuaDelegate
    {
        public UIWrapContent_OnInitializeItem_Event(LuaFunction func) : base(func) { }
        public UIWrapContent_OnInitializeItem_Event(LuaFunction func, LuaTable self) : base(func, self) { }
        /// <summary>
        /// A GameObject followed by two ints, forwarded in that order.
        /// </summary>
        public void Call(GameObject param0, int param1, int param2) { func.Call(param0, param1, param2); }
        public void CallWithSelf(GameObject param0, int param1, int param2) { func.Call(self, param0, param1, param2); }
    }

    class UIToggle_Validate_Event : LuaDelegate
    {
        public UIToggle_Validate_Event(LuaFunction func) : base(func) { }
        public UIToggle_Validate_Event(LuaFunction func, LuaTable self) : base(func, self) { }
        /// <summary>
        /// Bool in, bool out: Call(true) returns f(true) as a bool.
        /// </summary>
        public bool Call(bool param0) { return func.Invoke<bool, bool>(param0); }
        public bool CallWithSelf(bool param0) { return func.Invoke<LuaTable, bool, bool>(self, param0); }
    }

    class Localization_LoadFunction_Event : LuaDelegate
    {
        public Localization_LoadFunction_Event(LuaFunction func) : base(func) { }
        public Localization_LoadFunction_Event(LuaFunction func, LuaTable self) : base(func, self) { }
        /// <summary>
        /// Takes a string and returns the script's result as byte[].
        /// </summary>
        public byte[] Call(string param0) { return func.Invoke<string, byte[]>(param0); }
        public byte[] CallWithSelf(string param0) { return func.Invoke<LuaTable, string, byte[]>(self, param0); }
    }

    class Localization_OnLocalizeNotification_Event : LuaDelegate
    {
        public Localization_OnLocalizeNotification_Event(LuaFunction func) : base(func) { }
        public Localization_OnLocalizeNotification_Event(LuaFunction func, LuaTable self) : base(func, self) { }
        /// <summary>
        /// Parameterless and void.
        /// </summary>
        public void Call() { func.Call(); }
        public void CallWithSelf() { func.Call(self); }
    }

    class SpringPosition_OnFinished_Event : LuaDelegate
    {
        public SpringPosition_OnFinished_Event(LuaFunction func) : base(func) { }
        public SpringPosition_OnFinished_Event(LuaFunction func, LuaTable self) : base(func, self) { }
        /// <summary>
        /// Parameterless and void.
        /// </summary>
        public void Call() { func.Call(); }
        public void CallWithSelf() { func.Call(self); }
    }

    class System_EventHandler_ExpansionPackManager_DownloadEndEventArgs_Event : LuaDelegate
    {
        public System_EventHandler_ExpansionPackManager_DownloadEndEventArgs_Event(LuaFunction func) : base(func) { }
        public System_EventHandler_ExpansionPackManager_DownloadEndEventArgs_Event(LuaFunction func, LuaTable self) : base(func, self) { }
        /// <summary>
        /// This is the EventHandler&lt;T&gt; shape: the sender as object first, then the event
        /// args. CallWithSelf puts self before the sender.
        /// </summary>
        public void Call(object param0, ExpansionPackManager.DownloadEndEventArgs param1) { func.Call(param0, param1); }
        public void CallWithSelf(object param0, ExpansionPackManager.DownloadEndEventArgs param1) { func.Call(self, param0, param1); }
    }

    class ExpansionPackManager_OnDownloadEndCallback_Event : LuaDelegate
    {
        public ExpansionPackManager_OnDownloadEndCallback_Event(LuaFunction func) : base(func) { }
        public ExpansionPackManager_OnDownloadEndCallback_Event(LuaFunction func, LuaTable self) : base(func, self) { }
        /// <summary>
        /// Forwards a string, a bool and an int in that order, and nothing is returned.
        /// </summary>
        public void Call(string param0, bool param1, int param2) { func.Call(param0, param1, param2); }
        public void CallWithSelf(string param0, bool param1, int param2) { func.Call(self, param0, param1, param2); }
    }

    class ExpansionPackManager_OnInstallEndCallback_Event : LuaDelegate
    {
        public ExpansionPackManager_OnInstallEndCallback_Event(LuaFunction func) : base(func) { }
        public ExpansionPackManager_OnInstallEndCallback_Event(LuaFunction func, LuaTable self) : base(func, self) { }
        /// <summary>
        /// Forwards a string and a bool, with a void result.
        /// </summary>
        public void Call(string param0, bool param1) { func.Call(param0, param1); }
        public void CallWithSelf(string param0, bool param1) { func.Call(self, param0, param1); }
    }

    class System_Predicate_ExpansionPackInfo_Event : LuaDelegate
    {
        public System_Predicate_ExpansionPackInfo_Event(LuaFunction func) : base(func) { }
        public System_Predicate_ExpansionPackInfo_Event(LuaFunction func, LuaTable self) : base(func, self) { }
        /// <summary>
        /// This is the Predicate&lt;ExpansionPackInfo&gt; shape: one value in and the script's bool
        /// out. It is the first of a Predicate, Action and Comparison set like the one given for
        /// int.
        /// </summary>
        public bool Call(ExpansionPackInfo param0) { return func.Invoke<ExpansionPackInfo, bool>(param0); }
        public bool CallWithSelf(ExpansionPackInfo param0) { return func.Invoke<LuaTable, ExpansionPackInfo, bool>(self, param0); }
    }

    class System_Action_ExpansionPackInfo_Event : LuaDelegate
    {
        public System_Action_ExpansionPackInfo_Event(LuaFunction func) : base(func) { }
        public System_Action_ExpansionPackInfo_Event(LuaFunction func, LuaTable self) : base(func, self) { }
        /// <summary>
        /// The Action form of the set: the value is passed and nothing comes back.
        /// </summary>
        public void Call(ExpansionPackInfo param0) { func.Call(param0); }
        public void CallWithSelf(ExpansionPackInfo param0) { func.Call(self, param0); }
    }

    class System_Comparison_ExpansionPackInfo_Event : LuaDelegate
    {
        public System_Comparison_ExpansionPackInfo_Event(LuaFunction func) : base(func) { }
        public System_Comparison_ExpansionPackInfo_Event(LuaFunction func, LuaTable self) : base(func, self) { }
        /// <summary>
        /// Comparison form: the sign of the returned int orders the two ExpansionPackInfo values,
        /// for example negative puts param0 first.
        /// </summary>
        public int Call(ExpansionPackInfo param0, ExpansionPackInfo param1) { return func.Invoke<ExpansionPackInfo, ExpansionPackInfo, int>(param0, param1); }
        public int CallWithSelf(ExpansionPackInfo param0, ExpansionPackInfo param1) { return func.Invoke<LuaTable, ExpansionPackInfo, ExpansionPackInfo, int>(self, param0, param1); }
    }

    class System_Predicate_string_Event : LuaDelegate
    {
        public System_Predicate_string_Event(LuaFunction func) : base(func) { }
        public System_Predicate_string_Event(LuaFunction func, LuaTable self) : base(func, self) { }
        /// <summary>
        /// The same Predicate, Action and Comparison set begins again, this time for string:
        /// Call("x") returns f("x") as a bool.
        /// </summary>
        public bool Call(string param0) { return func.Invoke<string, bool>(param0); }
        public bool CallWithSelf(string param0) { return func.Invoke<LuaTable, string, bool>(self, param0); }
    }

    class System_Action_string_Event : LuaDelegate
    {
        public System_Action_string_Event(LuaFunction func) : base(func) { }
        public System_Action_string_Event(LuaFunction func, LuaTable self) : base(func, self) { }
        /// <summary>
        /// A single string argument and a void result.
        /// </summary>
        public void Call(string param0) { func.Call(param0); }
        public void CallWithSelf(string param0) { func.Call(self, param0); }
    }

    class System_Comparison_string_Event : LuaDelegate
    {
        public System_Comparison_string_Event(LuaFunction func) : base(func) { }
        public System_Comparison_string_Event(LuaFunction func, LuaTable self) : base(func, self) { }
        /// <summary>
        /// For example, f("a", "b") returning a negative int puts "a" before "b" when this is used
        /// as a Comparison&lt;string&gt;.
        /// </summary>
        public int Call(string param0, string param1) { return func.Invoke<string, string, int>(param0, param1); }
        public int CallWithSelf(string param0, string param1) { return func.Invoke<LuaTable, string, string, int>(self, param0, param1); }
    }

    class System_Predicate_ECExpPackDepend_Event : LuaDelegate
    {
        public System_Predicate_ECExpPackDepend_Event(LuaFunction func) : base(func) { }
        public System_Predicate_ECExpPackDepend_Event(LuaFunction func, LuaTable self) : base(func, self) { }
        /// <summary>
        /// The same three-wrapper set for ECExpPackDepend, starting with the bool-returning
        /// Predicate form.
        /// </summary>
        public bool Call(ECExpPackDepend param0) { return func.Invoke<ECExpPackDepend, bool>(param0); }
        public bool CallWithSelf(ECExpPackDepend param0) { return func.Invoke<LuaTable, ECExpPackDepend, bool>(self, param0); }
    }

    class System_Action_ECExpPackDepend_Event : LuaDelegate
    {
        public System_Action_ECExpPackDepend_Event(LuaFunction func) : base(func) { }
        public System_Action_ECExpPackDepend_Event(LuaFunction func, LuaTable self) : base(func, self) { }
        /// <summary>
        /// Passes one ECExpPackDepend and ignores anything the script returns.
        /// </summary>
        public void Call(ECExpPackDepend param0) { func.Call(param0); }
        public void CallWithSelf(ECExpPackDepend param0) { func.Call(self, param0); }
    }

    class System_Comparison_ECExpPackDepend_Event : LuaDelegate
    {
        public System_Comparison_ECExpPackDepend_Event(LuaFunction func) : base(func) { }
        public System_Comparison_ECExpPackDepend_Event(LuaFunction func, LuaTable self) : base(func, self) { }
        /// <summary>
        /// Returns the script's int for the pair, with self inserted ahead of both in the
        /// CallWithSelf form.
        /// </summary>
        public int Call(ECExpPackDepend param0, ECExpPackDepend param1) { return func.Invoke<ECExpPackDepend, ECExpPackDepend, int>(param0, param1); }
        public int CallWithSelf(ECExpPackDepend param0, ECExpPackDepend param1) { return func.Invoke<LuaTable, ECExpPackDepend, ECExpPackDepend, int>(self, param0, param1); }
    }

    class BuildingUpdateMgr_OnCloseToRoleDelegate_Event : LuaDelegate
    {
        public BuildingUpdateMgr_OnCloseToRoleDelegate_Event(LuaFunction func) : base(func) { }
        public BuildingUpdateMgr_OnCloseToRoleDelegate_Event(LuaFunction func, LuaTable self) : base(func, self) { }
        /// <summary>
        /// The Building is the single argument, and nothing is returned.
        /// </summary>
        public void Call(Building param0) { func.Call(param0); }
        public void CallWithSelf(Building param0) { func.Call(self, param0); }
    }
}
