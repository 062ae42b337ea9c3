/*
 * Installs, in one static Register call, how each of 76 delegate types is handled by the
 * LuaInterface bridge. Four passes cover the same 76 types in the same order. A Type-keyed table
 * in dict and DelegateTraits<T> both point at a factory method that builds the delegate.
 * TypeTraits<T> gets a Check_ method, and StackTraits<T>.Push gets a Push_ method. dict is emptied
 * first so that Register can run again, and every method is reached through factory, which must be
 * ready before Register is called.
 */
using System;
using LuaInterface;
using UnityEngine;

public partial class DelegateFactory
{
    /// <summary>
    /// Runs the four passes straight through with no branching. If any call throws, the exception
    /// stops the method there: earlier registrations stay in place and later ones never happen. To
    /// support a new delegate type, add one line to each pass and give factory a builder, a Check_
    /// method and a Push_ method whose suffixes match the type. Leaving a pass out still compiles,
    /// and only that route stays unregistered for the type.
    /// </summary>
    public static void Register()
    {
        // A standard Dictionary throws on a second Add of the same key, so emptying dict first is
        // what lets Register run more than once without failing on the very first type. It also
        // drops any entry put there before, so the table afterwards reflects only the list below.
        dict.Clear();
        // Each key is the exact delegate Type, and the value wraps the factory method that builds
        // that type. A lookup by Type finds an entry only for these types. A delegate type that
        // merely has the same parameters is a different key. The creator is bound through factory
        // as it stands now, so swapping factory later does not change entries made here.
        dict.Add(typeof(System.Action), new DelegateFactory.DelegateCreate(factory.System_Action));
        // UnityAction and System.Action both take no arguments and return nothing, yet .NET treats
        // them as unrelated delegate types: an Action cannot be cast to a UnityAction. Each
        // therefore gets its own key and its own builder rather than sharing one.
        dict.Add(typeof(UnityEngine.Events.UnityAction), new DelegateFactory.DelegateCreate(factory.UnityEngine_Events_UnityAction));
        // Predicate<int>, Action<int> and Comparison<int> are the three shapes List<int> accepts
        // in Find or RemoveAll, ForEach and Sort, so these entries cover each of those calls for
        // int lists. The same trio recurs further down for ExpansionPackInfo, string and
        // ECExpPackDepend.
        dict.Add(typeof(System.Predicate<int>), new DelegateFactory.DelegateCreate(factory.System_Predicate_int));
        dict.Add(typeof(System.Action<int>), new DelegateFactory.DelegateCreate(factory.System_Action_int));
        // A Comparison<int> must return a negative number when its first argument sorts first,
        // zero for a tie and a positive number otherwise. Comparing 3 with 5 should give something
        // below zero, and 5 with 3 something above. Sorting relies only on that sign, so a built
        // delegate must keep it consistent.
        dict.Add(typeof(System.Comparison<int>), new DelegateFactory.DelegateCreate(factory.System_Comparison_int));
        // Func<int,int> differs from Action<int> by its return value. A delegate built for it must
        // hand back an int, so a doubling function given 2 returns 4 to the caller. The two are
        // unrelated types and each needs its own entry.
        dict.Add(typeof(System.Func<int,int>), new DelegateFactory.DelegateCreate(factory.System_Func_int_int));
        // Keys are closed generic types, so a lookup for Comparison<Component> does not find this
        // Comparison<Transform> entry. The Type objects differ even though contravariance lets one
        // delegate be converted to the other. Each element type needs its own line like this one.
        dict.Add(typeof(System.Comparison<UnityEngine.Transform>), new DelegateFactory.DelegateCreate(factory.System_Comparison_UnityEngine_Transform));
        // Engine delegates are nested types, so the key is the full
        // UnityEngine.Camera.CameraCallback type, which receives the Camera concerned, and not any
        // other type that happens to share the short name.
        dict.Add(typeof(UnityEngine.Camera.CameraCallback), new DelegateFactory.DelegateCreate(factory.UnityEngine_Camera_CameraCallback));
        // Delegate types from outside the engine sit in the same table. The key only has to be a
        // delegate type for which factory has a matching builder.
        dict.Add(typeof(EventDelegate.Callback), new DelegateFactory.DelegateCreate(factory.EventDelegate_Callback));
        // The three Application callbacks differ in arity. LowMemoryCallback takes nothing;
        // AdvertisingIdentifierCallback takes a string, a bool and a string; LogCallback takes the
        // log text, the stack trace and a LogType. Each builder must produce exactly those
        // parameters, which is why the three cannot share an entry.
        dict.Add(typeof(UnityEngine.Application.LowMemoryCallback), new DelegateFactory.DelegateCreate(factory.UnityEngine_Application_LowMemoryCallback));
        dict.Add(typeof(UnityEngine.Application.AdvertisingIdentifierCallback), new DelegateFactory.DelegateCreate(factory.UnityEngine_Application_AdvertisingIdentifierCallback));
        dict.Add(typeof(UnityEngine.Application.LogCallback), new DelegateFactory.DelegateCreate(factory.UnityEngine_Application_LogCallback));
        // PCMReaderCallback receives a float array that the callee fills with samples, while
        // PCMSetPositionCallback receives an int position. A delegate built for the first must
        // write into the array it is given, because that array is the only way data gets back to
        // the clip.
        dict.Add(typeof(UnityEngine.AudioClip.PCMReaderCallback), new DelegateFactory.DelegateCreate(factory.UnityEngine_AudioClip_PCMReaderCallback));
        dict.Add(typeof(UnityEngine.AudioClip.PCMSetPositionCallback), new DelegateFactory.DelegateCreate(factory.UnityEngine_AudioClip_PCMSetPositionCallback));
        // Project types such as DataPoolMgr.OnLoadDpProgress go in the same table as library ones.
        // Nothing here marks the difference, and the builder's name suffix is the only link
        // between the key and the code that creates it.
        dict.Add(typeof(DataPoolMgr.OnLoadDpProgress), new DelegateFactory.DelegateCreate(factory.DataPoolMgr_OnLoadDpProgress));
        // ReapplyDrivenProperties takes the RectTransform concerned as its only argument, so its
        // builder has a one-parameter shape unlike the parameterless delegates above.
        dict.Add(typeof(UnityEngine.RectTransform.ReapplyDrivenProperties), new DelegateFactory.DelegateCreate(factory.UnityEngine_RectTransform_ReapplyDrivenProperties));
        // DelegateCreate names no delegate type, so the compiler does not check that
        // factory.ModelSelect_OnPicked really builds a ModelSelect.OnPicked. A key paired with the
        // wrong builder compiles, and the mistake only shows when that type is requested.
        dict.Add(typeof(ModelSelect.OnPicked), new DelegateFactory.DelegateCreate(factory.ModelSelect_OnPicked));
        dict.Add(typeof(UIFollowTarget.OnVisibilityChange), new DelegateFactory.DelegateCreate(factory.UIFollowTarget_OnVisibilityChange));
        // UICamera's nested delegate types take the next eighteen entries. Several of them, such
        // as VoidDelegate and BoolDelegate, share short names with UIEventListener types further
        // down, but the outer type makes them separate keys that each need a registration.
        dict.Add(typeof(UICamera.GetKeyStateFunc), new DelegateFactory.DelegateCreate(factory.UICamera_GetKeyStateFunc));
        dict.Add(typeof(UICamera.GetAxisFunc), new DelegateFactory.DelegateCreate(factory.UICamera_GetAxisFunc));
        dict.Add(typeof(UICamera.GetAnyKeyFunc), new DelegateFactory.DelegateCreate(factory.UICamera_GetAnyKeyFunc));
        dict.Add(typeof(UICamera.GetMouseDelegate), new DelegateFactory.DelegateCreate(factory.UICamera_GetMouseDelegate));
        dict.Add(typeof(UICamera.GetTouchDelegate), new DelegateFactory.DelegateCreate(factory.UICamera_GetTouchDelegate));
        dict.Add(typeof(UICamera.RemoveTouchDelegate), new DelegateFactory.DelegateCreate(factory.UICamera_RemoveTouchDelegate));
        dict.Add(typeof(UICamera.OnScreenResize), new DelegateFactory.DelegateCreate(factory.UICamera_OnScreenResize));
        dict.Add(typeof(UICamera.OnCustomInput), new DelegateFactory.DelegateCreate(factory.UICamera_OnCustomInput));
        dict.Add(typeof(UICamera.OnSchemeChange), new DelegateFactory.DelegateCreate(factory.UICamera_OnSchemeChange));
        dict.Add(typeof(UICamera.VoidDelegate), new DelegateFactory.DelegateCreate(factory.UICamera_VoidDelegate));
        dict.Add(typeof(UICamera.BoolDelegate), new DelegateFactory.DelegateCreate(factory.UICamera_BoolDelegate));
        dict.Add(typeof(UICamera.FloatDelegate), new DelegateFactory.DelegateCreate(factory.UICamera_FloatDelegate));
        // Keys are compared as Type objects. A value declared as UICamera.VectorDelegate is not
        // found under UIEventListener.VectorDelegate even if both have identical parameter lists,
        // and the same holds for every like-named pair.
        dict.Add(typeof(UICamera.VectorDelegate), new DelegateFactory.DelegateCreate(factory.UICamera_VectorDelegate));
        dict.Add(typeof(UICamera.ObjectDelegate), new DelegateFactory.DelegateCreate(factory.UICamera_ObjectDelegate));
        dict.Add(typeof(UICamera.KeyCodeDelegate), new DelegateFactory.DelegateCreate(factory.UICamera_KeyCodeDelegate));
        dict.Add(typeof(UICamera.MoveDelegate), new DelegateFactory.DelegateCreate(factory.UICamera_MoveDelegate));
        dict.Add(typeof(UICamera.GetTouchCountCallback), new DelegateFactory.DelegateCreate(factory.UICamera_GetTouchCountCallback));
        dict.Add(typeof(UICamera.GetTouchCallback), new DelegateFactory.DelegateCreate(factory.UICamera_GetTouchCallback));
        // The UIPanel, UIDrawCall, UILabel and UIWidget hooks follow. Each is keyed by its own
        // nested type, so two hooks with the same parameters still need two entries.
        dict.Add(typeof(UIPanel.OnGeometryUpdated), new DelegateFactory.DelegateCreate(factory.UIPanel_OnGeometryUpdated));
        dict.Add(typeof(UIPanel.OnClippingMoved), new DelegateFactory.DelegateCreate(factory.UIPanel_OnClippingMoved));
        dict.Add(typeof(UIPanel.OnCreateMaterial), new DelegateFactory.DelegateCreate(factory.UIPanel_OnCreateMaterial));
        dict.Add(typeof(UIDrawCall.OnCreateDrawCall), new DelegateFactory.DelegateCreate(factory.UIDrawCall_OnCreateDrawCall));
        dict.Add(typeof(UILabel.ModifierFunc), new DelegateFactory.DelegateCreate(factory.UILabel_ModifierFunc));
        dict.Add(typeof(UIWidget.OnDimensionsChanged), new DelegateFactory.DelegateCreate(factory.UIWidget_OnDimensionsChanged));
        dict.Add(typeof(UIWidget.OnPostFillCallback), new DelegateFactory.DelegateCreate(factory.UIWidget_OnPostFillCallback));
        // UIDrawCall.OnRenderCallback sits after the UIWidget entries rather than beside
        // UIDrawCall.OnCreateDrawCall. Insertion order has no effect on keyed lookups, but the
        // three later passes repeat this exact order, which keeps the four runs comparable entry
        // by entry.
        dict.Add(typeof(UIDrawCall.OnRenderCallback), new DelegateFactory.DelegateCreate(factory.UIDrawCall_OnRenderCallback));
        dict.Add(typeof(UIWidget.HitCheck), new DelegateFactory.DelegateCreate(factory.UIWidget_HitCheck));
        // UIGrid.OnReposition and UITable.OnReposition share a name but are distinct nested types.
        // Registering only one leaves the other unknown to a lookup by Type.
        dict.Add(typeof(UIGrid.OnReposition), new DelegateFactory.DelegateCreate(factory.UIGrid_OnReposition));
        dict.Add(typeof(UITable.OnReposition), new DelegateFactory.DelegateCreate(factory.UITable_OnReposition));
        dict.Add(typeof(UIInput.OnValidate), new DelegateFactory.DelegateCreate(factory.UIInput_OnValidate));
        dict.Add(typeof(UIScrollView.OnDragNotification), new DelegateFactory.DelegateCreate(factory.UIScrollView_OnDragNotification));
        // The six UIEventListener delegates have the same names as UICamera's group, minus its
        // MoveDelegate. They are still different types and are registered separately.
        dict.Add(typeof(UIEventListener.VoidDelegate), new DelegateFactory.DelegateCreate(factory.UIEventListener_VoidDelegate));
        dict.Add(typeof(UIEventListener.BoolDelegate), new DelegateFactory.DelegateCreate(factory.UIEventListener_BoolDelegate));
        dict.Add(typeof(UIEventListener.FloatDelegate), new DelegateFactory.DelegateCreate(factory.UIEventListener_FloatDelegate));
        dict.Add(typeof(UIEventListener.VectorDelegate), new DelegateFactory.DelegateCreate(factory.UIEventListener_VectorDelegate));
        dict.Add(typeof(UIEventListener.ObjectDelegate), new DelegateFactory.DelegateCreate(factory.UIEventListener_ObjectDelegate));
        dict.Add(typeof(UIEventListener.KeyCodeDelegate), new DelegateFactory.DelegateCreate(factory.UIEventListener_KeyCodeDelegate));
        dict.Add(typeof(UIProgressBar.OnDragFinished), new DelegateFactory.DelegateCreate(factory.UIProgressBar_OnDragFinished));
        // SpringPanel.OnFinished here and SpringPosition.OnFinished a few entries later are
        // another pair of same-named but separate nested types.
        dict.Add(typeof(SpringPanel.OnFinished), new DelegateFactory.DelegateCreate(factory.SpringPanel_OnFinished));
        dict.Add(typeof(UICenterOnChild.OnCenterCallback), new DelegateFactory.DelegateCreate(factory.UICenterOnChild_OnCenterCallback));
        dict.Add(typeof(UIWrapContent.OnInitializeItem), new DelegateFactory.DelegateCreate(factory.UIWrapContent_OnInitializeItem));
        dict.Add(typeof(UIToggle.Validate), new DelegateFactory.DelegateCreate(factory.UIToggle_Validate));
        dict.Add(typeof(Localization.LoadFunction), new DelegateFactory.DelegateCreate(factory.Localization_LoadFunction));
        dict.Add(typeof(Localization.OnLocalizeNotification), new DelegateFactory.DelegateCreate(factory.Localization_OnLocalizeNotification));
        dict.Add(typeof(SpringPosition.OnFinished), new DelegateFactory.DelegateCreate(factory.SpringPosition_OnFinished));
        // The key is the constructed EventHandler<ExpansionPackManager.DownloadEndEventArgs>.
        // EventHandler<TEventArgs> takes the sender object and the event arguments. An
        // EventHandler over any other argument type is a different Type and needs its own entry.
        dict.Add(typeof(System.EventHandler<ExpansionPackManager.DownloadEndEventArgs>), new DelegateFactory.DelegateCreate(factory.System_EventHandler_ExpansionPackManager_DownloadEndEventArgs));
        dict.Add(typeof(ExpansionPackManager.OnDownloadEndCallback), new DelegateFactory.DelegateCreate(factory.ExpansionPackManager_OnDownloadEndCallback));
        dict.Add(typeof(ExpansionPackManager.OnInstallEndCallback), new DelegateFactory.DelegateCreate(factory.ExpansionPackManager_OnInstallEndCallback));
        // The Predicate, Action and Comparison trio repeats for ExpansionPackInfo, then string,
        // then ECExpPackDepend. These nine entries, three per element type, cover the List<T>
        // search, iteration and sort shapes for each.
        dict.Add(typeof(System.Predicate<ExpansionPackInfo>), new DelegateFactory.DelegateCreate(factory.System_Predicate_ExpansionPackInfo));
        dict.Add(typeof(System.Action<ExpansionPackInfo>), new DelegateFactory.DelegateCreate(factory.System_Action_ExpansionPackInfo));
        dict.Add(typeof(System.Comparison<ExpansionPackInfo>), new DelegateFactory.DelegateCreate(factory.System_Comparison_ExpansionPackInfo));
        dict.Add(typeof(System.Predicate<string>), new DelegateFactory.DelegateCreate(factory.System_Predicate_string));
        dict.Add(typeof(System.Action<string>), new DelegateFactory.DelegateCreate(factory.System_Action_string));
        // For Comparison<string> the sign rule is the same: comparing "a" with "b" should come out
        // negative, and a string compared with itself should give zero.
        dict.Add(typeof(System.Comparison<string>), new DelegateFactory.DelegateCreate(factory.System_Comparison_string));
        dict.Add(typeof(System.Predicate<ECExpPackDepend>), new DelegateFactory.DelegateCreate(factory.System_Predicate_ECExpPackDepend));
        dict.Add(typeof(System.Action<ECExpPackDepend>), new DelegateFactory.DelegateCreate(factory.System_Action_ECExpPackDepend));
        dict.Add(typeof(System.Comparison<ECExpPackDepend>), new DelegateFactory.DelegateCreate(factory.System_Comparison_ECExpPackDepend));
        // Last dict entry. With the Clear above and all 76 keys distinct, a standard Dictionary
        // ends with 76 entries. Adding a key that is already listed would throw and abort the
        // three passes below.
        dict.Add(typeof(BuildingUpdateMgr.OnCloseToRoleDelegate), new DelegateFactory.DelegateCreate(factory.BuildingUpdateMgr_OnCloseToRoleDelegate));
        // The second pass registers the same builders through DelegateTraits<T>. dict is searched
        // with a Type known only at run time, while a generic static class is reached when T is
        // known at compile time. C# gives every closed generic type its own static state, so
        // DelegateTraits<System.Action> and DelegateTraits<UnityEngine.Events.UnityAction> keep
        // separate registrations.
        LuaInterface.DelegateTraits<System.Action>.Init(new DelegateFactory.DelegateCreate(factory.System_Action));
        // Each line makes a fresh DelegateCreate around the same factory method as its dict
        // counterpart, so both routes build a given type with the same code.
        LuaInterface.DelegateTraits<UnityEngine.Events.UnityAction>.Init(new DelegateFactory.DelegateCreate(factory.UnityEngine_Events_UnityAction));
        LuaInterface.DelegateTraits<System.Predicate<int>>.Init(new DelegateFactory.DelegateCreate(factory.System_Predicate_int));
        LuaInterface.DelegateTraits<System.Action<int>>.Init(new DelegateFactory.DelegateCreate(factory.System_Action_int));
        LuaInterface.DelegateTraits<System.Comparison<int>>.Init(new DelegateFactory.DelegateCreate(factory.System_Comparison_int));
        // Func<int,int> and Action<int> both use int but are different closed types.
        // DelegateTraits<System.Func<int,int>> and DelegateTraits<System.Action<int>> therefore do
        // not share state.
        LuaInterface.DelegateTraits<System.Func<int,int>>.Init(new DelegateFactory.DelegateCreate(factory.System_Func_int_int));
        LuaInterface.DelegateTraits<System.Comparison<UnityEngine.Transform>>.Init(new DelegateFactory.DelegateCreate(factory.System_Comparison_UnityEngine_Transform));
        LuaInterface.DelegateTraits<UnityEngine.Camera.CameraCallback>.Init(new DelegateFactory.DelegateCreate(factory.UnityEngine_Camera_CameraCallback));
        LuaInterface.DelegateTraits<EventDelegate.Callback>.Init(new DelegateFactory.DelegateCreate(factory.EventDelegate_Callback));
        LuaInterface.DelegateTraits<UnityEngine.Application.LowMemoryCallback>.Init(new DelegateFactory.DelegateCreate(factory.UnityEngine_Application_LowMemoryCallback));
        LuaInterface.DelegateTraits<UnityEngine.Application.AdvertisingIdentifierCallback>.Init(new DelegateFactory.DelegateCreate(factory.UnityEngine_Application_AdvertisingIdentifierCallback));
        LuaInterface.DelegateTraits<UnityEngine.Application.LogCallback>.Init(new DelegateFactory.DelegateCreate(factory.UnityEngine_Application_LogCallback));
        LuaInterface.DelegateTraits<UnityEngine.AudioClip.PCMReaderCallback>.Init(new DelegateFactory.DelegateCreate(factory.UnityEngine_AudioClip_PCMReaderCallback));
        LuaInterface.DelegateTraits<UnityEngine.AudioClip.PCMSetPositionCallback>.Init(new DelegateFactory.DelegateCreate(factory.UnityEngine_AudioClip_PCMSetPositionCallback));
        // As in the dict pass, the compiler does not tie DelegateCreate to T.
        // DelegateTraits<DataPoolMgr.OnLoadDpProgress> would accept any other type's builder, so
        // the factory method's suffix must be checked by eye against the type argument.
        LuaInterface.DelegateTraits<DataPoolMgr.OnLoadDpProgress>.Init(new DelegateFactory.DelegateCreate(factory.DataPoolMgr_OnLoadDpProgress));
        LuaInterface.DelegateTraits<UnityEngine.RectTransform.ReapplyDrivenProperties>.Init(new DelegateFactory.DelegateCreate(factory.UnityEngine_RectTransform_ReapplyDrivenProperties));
        LuaInterface.DelegateTraits<ModelSelect.OnPicked>.Init(new DelegateFactory.DelegateCreate(factory.ModelSelect_OnPicked));
        LuaInterface.DelegateTraits<UIFollowTarget.OnVisibilityChange>.Init(new DelegateFactory.DelegateCreate(factory.UIFollowTarget_OnVisibilityChange));
        LuaInterface.DelegateTraits<UICamera.GetKeyStateFunc>.Init(new DelegateFactory.DelegateCreate(factory.UICamera_GetKeyStateFunc));
        LuaInterface.DelegateTraits<UICamera.GetAxisFunc>.Init(new DelegateFactory.DelegateCreate(factory.UICamera_GetAxisFunc));
        LuaInterface.DelegateTraits<UICamera.GetAnyKeyFunc>.Init(new DelegateFactory.DelegateCreate(factory.UICamera_GetAnyKeyFunc));
        LuaInterface.DelegateTraits<UICamera.GetMouseDelegate>.Init(new DelegateFactory.DelegateCreate(factory.UICamera_GetMouseDelegate));
        LuaInterface.DelegateTraits<UICamera.GetTouchDelegate>.Init(new DelegateFactory.DelegateCreate(factory.UICamera_GetTouchDelegate));
        LuaInterface.DelegateTraits<UICamera.RemoveTouchDelegate>.Init(new DelegateFactory.DelegateCreate(factory.UICamera_RemoveTouchDelegate));
        LuaInterface.DelegateTraits<UICamera.OnScreenResize>.Init(new DelegateFactory.DelegateCreate(factory.UICamera_OnScreenResize));
        LuaInterface.DelegateTraits<UICamera.OnCustomInput>.Init(new DelegateFactory.DelegateCreate(factory.UICamera_OnCustomInput));
        LuaInterface.DelegateTraits<UICamera.OnSchemeChange>.Init(new DelegateFactory.DelegateCreate(factory.UICamera_OnSchemeChange));
        // UICamera.VoidDelegate and UIEventListener.VoidDelegate are distinct type arguments with
        // separate static state, so both lines are needed.
        LuaInterface.DelegateTraits<UICamera.VoidDelegate>.Init(new DelegateFactory.DelegateCreate(factory.UICamera_VoidDelegate));
        LuaInterface.DelegateTraits<UICamera.BoolDelegate>.Init(new DelegateFactory.DelegateCreate(factory.UICamera_BoolDelegate));
        LuaInterface.DelegateTraits<UICamera.FloatDelegate>.Init(new DelegateFactory.DelegateCreate(factory.UICamera_FloatDelegate));
        LuaInterface.DelegateTraits<UICamera.VectorDelegate>.Init(new DelegateFactory.DelegateCreate(factory.UICamera_VectorDelegate));
        LuaInterface.DelegateTraits<UICamera.ObjectDelegate>.Init(new DelegateFactory.DelegateCreate(factory.UICamera_ObjectDelegate));
        LuaInterface.DelegateTraits<UICamera.KeyCodeDelegate>.Init(new DelegateFactory.DelegateCreate(factory.UICamera_KeyCodeDelegate));
        LuaInterface.DelegateTraits<UICamera.MoveDelegate>.Init(new DelegateFactory.DelegateCreate(factory.UICamera_MoveDelegate));
        LuaInterface.DelegateTraits<UICamera.GetTouchCountCallback>.Init(new DelegateFactory.DelegateCreate(factory.UICamera_GetTouchCountCallback));
        LuaInterface.DelegateTraits<UICamera.GetTouchCallback>.Init(new DelegateFactory.DelegateCreate(factory.UICamera_GetTouchCallback));
        // The UIPanel and UIDrawCall registrations keep the dict order, so a type missing from one
        // pass stands out when the runs are compared.
        LuaInterface.DelegateTraits<UIPanel.OnGeometryUpdated>.Init(new DelegateFactory.DelegateCreate(factory.UIPanel_OnGeometryUpdated));
        LuaInterface.DelegateTraits<UIPanel.OnClippingMoved>.Init(new DelegateFactory.DelegateCreate(factory.UIPanel_OnClippingMoved));
        LuaInterface.DelegateTraits<UIPanel.OnCreateMaterial>.Init(new DelegateFactory.DelegateCreate(factory.UIPanel_OnCreateMaterial));
        LuaInterface.DelegateTraits<UIDrawCall.OnCreateDrawCall>.Init(new DelegateFactory.DelegateCreate(factory.UIDrawCall_OnCreateDrawCall));
        LuaInterface.DelegateTraits<UILabel.ModifierFunc>.Init(new DelegateFactory.DelegateCreate(factory.UILabel_ModifierFunc));
        LuaInterface.DelegateTraits<UIWidget.OnDimensionsChanged>.Init(new DelegateFactory.DelegateCreate(factory.UIWidget_OnDimensionsChanged));
        LuaInterface.DelegateTraits<UIWidget.OnPostFillCallback>.Init(new DelegateFactory.DelegateCreate(factory.UIWidget_OnPostFillCallback));
        LuaInterface.DelegateTraits<UIDrawCall.OnRenderCallback>.Init(new DelegateFactory.DelegateCreate(factory.UIDrawCall_OnRenderCallback));
        // UIWidget.HitCheck is the 45th entry here, just as in the dict pass. Counting to the same
        // slot in each pass is a quick way to confirm that none has a missing or extra line.
        LuaInterface.DelegateTraits<UIWidget.HitCheck>.Init(new DelegateFactory.DelegateCreate(factory.UIWidget_HitCheck));
        LuaInterface.DelegateTraits<UIGrid.OnReposition>.Init(new DelegateFactory.DelegateCreate(factory.UIGrid_OnReposition));
        LuaInterface.DelegateTraits<UITable.OnReposition>.Init(new DelegateFactory.DelegateCreate(factory.UITable_OnReposition));
        LuaInterface.DelegateTraits<UIInput.OnValidate>.Init(new DelegateFactory.DelegateCreate(factory.UIInput_OnValidate));
        LuaInterface.DelegateTraits<UIScrollView.OnDragNotification>.Init(new DelegateFactory.DelegateCreate(factory.UIScrollView_OnDragNotification));
        // The UIEventListener group again follows the UIScrollView entry, in the same six-name
        // order as in dict.
        LuaInterface.DelegateTraits<UIEventListener.VoidDelegate>.Init(new DelegateFactory.DelegateCreate(factory.UIEventListener_VoidDelegate));
        LuaInterface.DelegateTraits<UIEventListener.BoolDelegate>.Init(new DelegateFactory.DelegateCreate(factory.UIEventListener_BoolDelegate));
        LuaInterface.DelegateTraits<UIEventListener.FloatDelegate>.Init(new DelegateFactory.DelegateCreate(factory.UIEventListener_FloatDelegate));
        LuaInterface.DelegateTraits<UIEventListener.VectorDelegate>.Init(new DelegateFactory.DelegateCreate(factory.UIEventListener_VectorDelegate));
        LuaInterface.DelegateTraits<UIEventListener.ObjectDelegate>.Init(new DelegateFactory.DelegateCreate(factory.UIEventListener_ObjectDelegate));
        LuaInterface.DelegateTraits<UIEventListener.KeyCodeDelegate>.Init(new DelegateFactory.DelegateCreate(factory.UIEventListener_KeyCodeDelegate));
        LuaInterface.DelegateTraits<UIProgressBar.OnDragFinished>.Init(new DelegateFactory.DelegateCreate(factory.UIProgressBar_OnDragFinished));
        LuaInterface.DelegateTraits<SpringPanel.OnFinished>.Init(new DelegateFactory.DelegateCreate(factory.SpringPanel_OnFinished));
        LuaInterface.DelegateTraits<UICenterOnChild.OnCenterCallback>.Init(new DelegateFactory.DelegateCreate(factory.UICenterOnChild_OnCenterCallback));
        LuaInterface.DelegateTraits<UIWrapContent.OnInitializeItem>.Init(new DelegateFactory.DelegateCreate(factory.UIWrapContent_OnInitializeItem));
        LuaInterface.DelegateTraits<UIToggle.Validate>.Init(new DelegateFactory.DelegateCreate(factory.UIToggle_Validate));
        LuaInterface.DelegateTraits<Localization.LoadFunction>.Init(new DelegateFactory.DelegateCreate(factory.Localization_LoadFunction));
        LuaInterface.DelegateTraits<Localization.OnLocalizeNotification>.Init(new DelegateFactory.DelegateCreate(factory.Localization_OnLocalizeNotification));
        LuaInterface.DelegateTraits<SpringPosition.OnFinished>.Init(new DelegateFactory.DelegateCreate(factory.SpringPosition_OnFinished));
        // With a generic delegate as the type argument, the closed
        // EventHandler<DownloadEndEventArgs> is what separates these static registrations from
        // those of any other EventHandler<T>.
        LuaInterface.DelegateTraits<System.EventHandler<ExpansionPackManager.DownloadEndEventArgs>>.Init(new DelegateFactory.DelegateCreate(factory.System_EventHandler_ExpansionPackManager_DownloadEndEventArgs));
        LuaInterface.DelegateTraits<ExpansionPackManager.OnDownloadEndCallback>.Init(new DelegateFactory.DelegateCreate(factory.ExpansionPackManager_OnDownloadEndCallback));
        LuaInterface.DelegateTraits<ExpansionPackManager.OnInstallEndCallback>.Init(new DelegateFactory.DelegateCreate(factory.ExpansionPackManager_OnInstallEndCallback));
        // The ExpansionPackInfo trio gets three distinct closed types as arguments, so each of
        // Predicate, Action and Comparison over that element holds its own builder.
        LuaInterface.DelegateTraits<System.Predicate<ExpansionPackInfo>>.Init(new DelegateFactory.DelegateCreate(factory.System_Predicate_ExpansionPackInfo));
        LuaInterface.DelegateTraits<System.Action<ExpansionPackInfo>>.Init(new DelegateFactory.DelegateCreate(factory.System_Action_ExpansionPackInfo));
        LuaInterface.DelegateTraits<System.Comparison<ExpansionPackInfo>>.Init(new DelegateFactory.DelegateCreate(factory.System_Comparison_ExpansionPackInfo));
        LuaInterface.DelegateTraits<System.Predicate<string>>.Init(new DelegateFactory.DelegateCreate(factory.System_Predicate_string));
        LuaInterface.DelegateTraits<System.Action<string>>.Init(new DelegateFactory.DelegateCreate(factory.System_Action_string));
        LuaInterface.DelegateTraits<System.Comparison<string>>.Init(new DelegateFactory.DelegateCreate(factory.System_Comparison_string));
        LuaInterface.DelegateTraits<System.Predicate<ECExpPackDepend>>.Init(new DelegateFactory.DelegateCreate(factory.System_Predicate_ECExpPackDepend));
        LuaInterface.DelegateTraits<System.Action<ECExpPackDepend>>.Init(new DelegateFactory.DelegateCreate(factory.System_Action_ECExpPackDepend));
        LuaInterface.DelegateTraits<System.Comparison<ECExpPackDepend>>.Init(new DelegateFactory.DelegateCreate(factory.System_Comparison_ECExpPackDepend));
        // Last builder registration. After it, each of the 76 types can be reached by Type through
        // dict and by compile-time T through DelegateTraits<T>.
        LuaInterface.DelegateTraits<BuildingUpdateMgr.OnCloseToRoleDelegate>.Init(new DelegateFactory.DelegateCreate(factory.BuildingUpdateMgr_OnCloseToRoleDelegate));
        // The third pass gives each TypeTraits<T> a checker of shape Func<IntPtr, int, bool>: a
        // pointer-sized handle and an integer in, a yes or no out. That Func type does not mention
        // T, so the compiler accepts any Check_ method here, and a mismatched suffix would test
        // values against the wrong delegate type.
        LuaInterface.TypeTraits<System.Action>.Init(new System.Func<System.IntPtr, int, bool>(factory.Check_System_Action));
        LuaInterface.TypeTraits<UnityEngine.Events.UnityAction>.Init(new System.Func<System.IntPtr, int, bool>(factory.Check_UnityEngine_Events_UnityAction));
        LuaInterface.TypeTraits<System.Predicate<int>>.Init(new System.Func<System.IntPtr, int, bool>(factory.Check_System_Predicate_int));
        LuaInterface.TypeTraits<System.Action<int>>.Init(new System.Func<System.IntPtr, int, bool>(factory.Check_System_Action_int));
        LuaInterface.TypeTraits<System.Comparison<int>>.Init(new System.Func<System.IntPtr, int, bool>(factory.Check_System_Comparison_int));
        // Check_System_Func_int_int and Check_System_Action_int are separate checkers even though
        // both types involve an int, because each check is made for one delegate type and the two
        // are not interchangeable.
        LuaInterface.TypeTraits<System.Func<int,int>>.Init(new System.Func<System.IntPtr, int, bool>(factory.Check_System_Func_int_int));
        LuaInterface.TypeTraits<System.Comparison<UnityEngine.Transform>>.Init(new System.Func<System.IntPtr, int, bool>(factory.Check_System_Comparison_UnityEngine_Transform));
        LuaInterface.TypeTraits<UnityEngine.Camera.CameraCallback>.Init(new System.Func<System.IntPtr, int, bool>(factory.Check_UnityEngine_Camera_CameraCallback));
        LuaInterface.TypeTraits<EventDelegate.Callback>.Init(new System.Func<System.IntPtr, int, bool>(factory.Check_EventDelegate_Callback));
        LuaInterface.TypeTraits<UnityEngine.Application.LowMemoryCallback>.Init(new System.Func<System.IntPtr, int, bool>(factory.Check_UnityEngine_Application_LowMemoryCallback));
        LuaInterface.TypeTraits<UnityEngine.Application.AdvertisingIdentifierCallback>.Init(new System.Func<System.IntPtr, int, bool>(factory.Check_UnityEngine_Application_AdvertisingIdentifierCallback));
        LuaInterface.TypeTraits<UnityEngine.Application.LogCallback>.Init(new System.Func<System.IntPtr, int, bool>(factory.Check_UnityEngine_Application_LogCallback));
        // The two AudioClip checkers stay separate because the reader and the position callback
        // have different parameter lists and are unrelated types.
        LuaInterface.TypeTraits<UnityEngine.AudioClip.PCMReaderCallback>.Init(new System.Func<System.IntPtr, int, bool>(factory.Check_UnityEngine_AudioClip_PCMReaderCallback));
        LuaInterface.TypeTraits<UnityEngine.AudioClip.PCMSetPositionCallback>.Init(new System.Func<System.IntPtr, int, bool>(factory.Check_UnityEngine_AudioClip_PCMSetPositionCallback));
        LuaInterface.TypeTraits<DataPoolMgr.OnLoadDpProgress>.Init(new System.Func<System.IntPtr, int, bool>(factory.Check_DataPoolMgr_OnLoadDpProgress));
        LuaInterface.TypeTraits<UnityEngine.RectTransform.ReapplyDrivenProperties>.Init(new System.Func<System.IntPtr, int, bool>(factory.Check_UnityEngine_RectTransform_ReapplyDrivenProperties));
        LuaInterface.TypeTraits<ModelSelect.OnPicked>.Init(new System.Func<System.IntPtr, int, bool>(factory.Check_ModelSelect_OnPicked));
        LuaInterface.TypeTraits<UIFollowTarget.OnVisibilityChange>.Init(new System.Func<System.IntPtr, int, bool>(factory.Check_UIFollowTarget_OnVisibilityChange));
        // The UICamera checkers follow the same eighteen-entry order as the two passes above.
        LuaInterface.TypeTraits<UICamera.GetKeyStateFunc>.Init(new System.Func<System.IntPtr, int, bool>(factory.Check_UICamera_GetKeyStateFunc));
        LuaInterface.TypeTraits<UICamera.GetAxisFunc>.Init(new System.Func<System.IntPtr, int, bool>(factory.Check_UICamera_GetAxisFunc));
        LuaInterface.TypeTraits<UICamera.GetAnyKeyFunc>.Init(new System.Func<System.IntPtr, int, bool>(factory.Check_UICamera_GetAnyKeyFunc));
        LuaInterface.TypeTraits<UICamera.GetMouseDelegate>.Init(new System.Func<System.IntPtr, int, bool>(factory.Check_UICamera_GetMouseDelegate));
        LuaInterface.TypeTraits<UICamera.GetTouchDelegate>.Init(new System.Func<System.IntPtr, int, bool>(factory.Check_UICamera_GetTouchDelegate));
        LuaInterface.TypeTraits<UICamera.RemoveTouchDelegate>.Init(new System.Func<System.IntPtr, int, bool>(factory.Check_UICamera_RemoveTouchDelegate));
        LuaInterface.TypeTraits<UICamera.OnScreenResize>.Init(new System.Func<System.IntPtr, int, bool>(factory.Check_UICamera_OnScreenResize));
        LuaInterface.TypeTraits<UICamera.OnCustomInput>.Init(new System.Func<System.IntPtr, int, bool>(factory.Check_UICamera_OnCustomInput));
        LuaInterface.TypeTraits<UICamera.OnSchemeChange>.Init(new System.Func<System.IntPtr, int, bool>(factory.Check_UICamera_OnSchemeChange));
        // TypeTraits<UICamera.VoidDelegate> is a different closed type from
        // TypeTraits<UIEventListener.VoidDelegate>, so each holds its own checker.
        LuaInterface.TypeTraits<UICamera.VoidDelegate>.Init(new System.Func<System.IntPtr, int, bool>(factory.Check_UICamera_VoidDelegate));
        LuaInterface.TypeTraits<UICamera.BoolDelegate>.Init(new System.Func<System.IntPtr, int, bool>(factory.Check_UICamera_BoolDelegate));
        LuaInterface.TypeTraits<UICamera.FloatDelegate>.Init(new System.Func<System.IntPtr, int, bool>(factory.Check_UICamera_FloatDelegate));
        LuaInterface.TypeTraits<UICamera.VectorDelegate>.Init(new System.Func<System.IntPtr, int, bool>(factory.Check_UICamera_VectorDelegate));
        LuaInterface.TypeTraits<UICamera.ObjectDelegate>.Init(new System.Func<System.IntPtr, int, bool>(factory.Check_UICamera_ObjectDelegate));
        LuaInterface.TypeTraits<UICamera.KeyCodeDelegate>.Init(new System.Func<System.IntPtr, int, bool>(factory.Check_UICamera_KeyCodeDelegate));
        LuaInterface.TypeTraits<UICamera.MoveDelegate>.Init(new System.Func<System.IntPtr, int, bool>(factory.Check_UICamera_MoveDelegate));
        LuaInterface.TypeTraits<UICamera.GetTouchCountCallback>.Init(new System.Func<System.IntPtr, int, bool>(factory.Check_UICamera_GetTouchCountCallback));
        LuaInterface.TypeTraits<UICamera.GetTouchCallback>.Init(new System.Func<System.IntPtr, int, bool>(factory.Check_UICamera_GetTouchCallback));
        LuaInterface.TypeTraits<UIPanel.OnGeometryUpdated>.Init(new System.Func<System.IntPtr, int, bool>(factory.Check_UIPanel_OnGeometryUpdated));
        LuaInterface.TypeTraits<UIPanel.OnClippingMoved>.Init(new System.Func<System.IntPtr, int, bool>(factory.Check_UIPanel_OnClippingMoved));
        LuaInterface.TypeTraits<UIPanel.OnCreateMaterial>.Init(new System.Func<System.IntPtr, int, bool>(factory.Check_UIPanel_OnCreateMaterial));
        LuaInterface.TypeTraits<UIDrawCall.OnCreateDrawCall>.Init(new System.Func<System.IntPtr, int, bool>(factory.Check_UIDrawCall_OnCreateDrawCall));
        LuaInterface.TypeTraits<UILabel.ModifierFunc>.Init(new System.Func<System.IntPtr, int, bool>(factory.Check_UILabel_ModifierFunc));
        LuaInterface.TypeTraits<UIWidget.OnDimensionsChanged>.Init(new System.Func<System.IntPtr, int, bool>(factory.Check_UIWidget_OnDimensionsChanged));
        LuaInterface.TypeTraits<UIWidget.OnPostFillCallback>.Init(new System.Func<System.IntPtr, int, bool>(factory.Check_UIWidget_OnPostFillCallback));
        LuaInterface.TypeTraits<UIDrawCall.OnRenderCallback>.Init(new System.Func<System.IntPtr, int, bool>(factory.Check_UIDrawCall_OnRenderCallback));
        // UIWidget.HitCheck again holds the 45th slot, matching the two earlier passes.
        LuaInterface.TypeTraits<UIWidget.HitCheck>.Init(new System.Func<System.IntPtr, int, bool>(factory.Check_UIWidget_HitCheck));
        LuaInterface.TypeTraits<UIGrid.OnReposition>.Init(new System.Func<System.IntPtr, int, bool>(factory.Check_UIGrid_OnReposition));
        LuaInterface.TypeTraits<UITable.OnReposition>.Init(new System.Func<System.IntPtr, int, bool>(factory.Check_UITable_OnReposition));
        LuaInterface.TypeTraits<UIInput.OnValidate>.Init(new System.Func<System.IntPtr, int, bool>(factory.Check_UIInput_OnValidate));
        LuaInterface.TypeTraits<UIScrollView.OnDragNotification>.Init(new System.Func<System.IntPtr, int, bool>(factory.Check_UIScrollView_OnDragNotification));
        // The UIEventListener checkers mirror the six like-named UICamera ones above, each set on
        // its own TypeTraits type argument.
        LuaInterface.TypeTraits<UIEventListener.VoidDelegate>.Init(new System.Func<System.IntPtr, int, bool>(factory.Check_UIEventListener_VoidDelegate));
        LuaInterface.TypeTraits<UIEventListener.BoolDelegate>.Init(new System.Func<System.IntPtr, int, bool>(factory.Check_UIEventListener_BoolDelegate));
        LuaInterface.TypeTraits<UIEventListener.FloatDelegate>.Init(new System.Func<System.IntPtr, int, bool>(factory.Check_UIEventListener_FloatDelegate));
        LuaInterface.TypeTraits<UIEventListener.VectorDelegate>.Init(new System.Func<System.IntPtr, int, bool>(factory.Check_UIEventListener_VectorDelegate));
        LuaInterface.TypeTraits<UIEventListener.ObjectDelegate>.Init(new System.Func<System.IntPtr, int, bool>(factory.Check_UIEventListener_ObjectDelegate));
        LuaInterface.TypeTraits<UIEventListener.KeyCodeDelegate>.Init(new System.Func<System.IntPtr, int, bool>(factory.Check_UIEventListener_KeyCodeDelegate));
        LuaInterface.TypeTraits<UIProgressBar.OnDragFinished>.Init(new System.Func<System.IntPtr, int, bool>(factory.Check_UIProgressBar_OnDragFinished));
        LuaInterface.TypeTraits<SpringPanel.OnFinished>.Init(new System.Func<System.IntPtr, int, bool>(factory.Check_SpringPanel_OnFinished));
        LuaInterface.TypeTraits<UICenterOnChild.OnCenterCallback>.Init(new System.Func<System.IntPtr, int, bool>(factory.Check_UICenterOnChild_OnCenterCallback));
        LuaInterface.TypeTraits<UIWrapContent.OnInitializeItem>.Init(new System.Func<System.IntPtr, int, bool>(factory.Check_UIWrapContent_OnInitializeItem));
        LuaInterface.TypeTraits<UIToggle.Validate>.Init(new System.Func<System.IntPtr, int, bool>(factory.Check_UIToggle_Validate));
        LuaInterface.TypeTraits<Localization.LoadFunction>.Init(new System.Func<System.IntPtr, int, bool>(factory.Check_Localization_LoadFunction));
        LuaInterface.TypeTraits<Localization.OnLocalizeNotification>.Init(new System.Func<System.IntPtr, int, bool>(factory.Check_Localization_OnLocalizeNotification));
        LuaInterface.TypeTraits<SpringPosition.OnFinished>.Init(new System.Func<System.IntPtr, int, bool>(factory.Check_SpringPosition_OnFinished));
        // The checker is installed for the closed EventHandler<DownloadEndEventArgs> only.
        // Handlers over other argument types get nothing from this line.
        LuaInterface.TypeTraits<System.EventHandler<ExpansionPackManager.DownloadEndEventArgs>>.Init(new System.Func<System.IntPtr, int, bool>(factory.Check_System_EventHandler_ExpansionPackManager_DownloadEndEventArgs));
        LuaInterface.TypeTraits<ExpansionPackManager.OnDownloadEndCallback>.Init(new System.Func<System.IntPtr, int, bool>(factory.Check_ExpansionPackManager_OnDownloadEndCallback));
        LuaInterface.TypeTraits<ExpansionPackManager.OnInstallEndCallback>.Init(new System.Func<System.IntPtr, int, bool>(factory.Check_ExpansionPackManager_OnInstallEndCallback));
        LuaInterface.TypeTraits<System.Predicate<ExpansionPackInfo>>.Init(new System.Func<System.IntPtr, int, bool>(factory.Check_System_Predicate_ExpansionPackInfo));
        LuaInterface.TypeTraits<System.Action<ExpansionPackInfo>>.Init(new System.Func<System.IntPtr, int, bool>(factory.Check_System_Action_ExpansionPackInfo));
        LuaInterface.TypeTraits<System.Comparison<ExpansionPackInfo>>.Init(new System.Func<System.IntPtr, int, bool>(factory.Check_System_Comparison_ExpansionPackInfo));
        // The string trio receives three separate checkers, one per closed generic delegate, as
        // the int and ExpansionPackInfo trios do.
        LuaInterface.TypeTraits<System.Predicate<string>>.Init(new System.Func<System.IntPtr, int, bool>(factory.Check_System_Predicate_string));
        LuaInterface.TypeTraits<System.Action<string>>.Init(new System.Func<System.IntPtr, int, bool>(factory.Check_System_Action_string));
        LuaInterface.TypeTraits<System.Comparison<string>>.Init(new System.Func<System.IntPtr, int, bool>(factory.Check_System_Comparison_string));
        LuaInterface.TypeTraits<System.Predicate<ECExpPackDepend>>.Init(new System.Func<System.IntPtr, int, bool>(factory.Check_System_Predicate_ECExpPackDepend));
        LuaInterface.TypeTraits<System.Action<ECExpPackDepend>>.Init(new System.Func<System.IntPtr, int, bool>(factory.Check_System_Action_ECExpPackDepend));
        LuaInterface.TypeTraits<System.Comparison<ECExpPackDepend>>.Init(new System.Func<System.IntPtr, int, bool>(factory.Check_System_Comparison_ECExpPackDepend));
        // Last checker. Every one of the 76 type arguments now has a Check_ method set, paired by
        // suffix alone.
        LuaInterface.TypeTraits<BuildingUpdateMgr.OnCloseToRoleDelegate>.Init(new System.Func<System.IntPtr, int, bool>(factory.Check_BuildingUpdateMgr_OnCloseToRoleDelegate));
        // The last pass assigns StackTraits<T>.Push with = rather than combining with +=. Its
        // delegate type, Action<IntPtr, T>, names T, so the compiler rejects a Push_ method whose
        // second parameter cannot receive a T. Pairing StackTraits<UnityEngine.Events.UnityAction>
        // with Push_System_Action would not build. This is the only pass whose type and method
        // pairing the compiler checks.
        LuaInterface.StackTraits<System.Action>.Push = new System.Action<System.IntPtr, System.Action>(factory.Push_System_Action);
        LuaInterface.StackTraits<UnityEngine.Events.UnityAction>.Push = new System.Action<System.IntPtr, UnityEngine.Events.UnityAction>(factory.Push_UnityEngine_Events_UnityAction);
        LuaInterface.StackTraits<System.Predicate<int>>.Push = new System.Action<System.IntPtr, System.Predicate<int>>(factory.Push_System_Predicate_int);
        LuaInterface.StackTraits<System.Action<int>>.Push = new System.Action<System.IntPtr, System.Action<int>>(factory.Push_System_Action_int);
        LuaInterface.StackTraits<System.Comparison<int>>.Push = new System.Action<System.IntPtr, System.Comparison<int>>(factory.Push_System_Comparison_int);
        // Push_System_Func_int_int must accept a Func<int,int> as its second parameter. A method
        // taking Action<int> would fail to compile here, which catches swapped suffixes in this
        // pass.
        LuaInterface.StackTraits<System.Func<int,int>>.Push = new System.Action<System.IntPtr, System.Func<int,int>>(factory.Push_System_Func_int_int);
        LuaInterface.StackTraits<System.Comparison<UnityEngine.Transform>>.Push = new System.Action<System.IntPtr, System.Comparison<UnityEngine.Transform>>(factory.Push_System_Comparison_UnityEngine_Transform);
        LuaInterface.StackTraits<UnityEngine.Camera.CameraCallback>.Push = new System.Action<System.IntPtr, UnityEngine.Camera.CameraCallback>(factory.Push_UnityEngine_Camera_CameraCallback);
        LuaInterface.StackTraits<EventDelegate.Callback>.Push = new System.Action<System.IntPtr, EventDelegate.Callback>(factory.Push_EventDelegate_Callback);
        LuaInterface.StackTraits<UnityEngine.Application.LowMemoryCallback>.Push = new System.Action<System.IntPtr, UnityEngine.Application.LowMemoryCallback>(factory.Push_UnityEngine_Application_LowMemoryCallback);
        LuaInterface.StackTraits<UnityEngine.Application.AdvertisingIdentifierCallback>.Push = new System.Action<System.IntPtr, UnityEngine.Application.AdvertisingIdentifierCallback>(factory.Push_UnityEngine_Application_AdvertisingIdentifierCallback);
        // As with the builders and checkers, each Application callback gets its own pusher,
        // because LogCallback, AdvertisingIdentifierCallback and LowMemoryCallback are unrelated
        // types.
        LuaInterface.StackTraits<UnityEngine.Application.LogCallback>.Push = new System.Action<System.IntPtr, UnityEngine.Application.LogCallback>(factory.Push_UnityEngine_Application_LogCallback);
        LuaInterface.StackTraits<UnityEngine.AudioClip.PCMReaderCallback>.Push = new System.Action<System.IntPtr, UnityEngine.AudioClip.PCMReaderCallback>(factory.Push_UnityEngine_AudioClip_PCMReaderCallback);
        LuaInterface.StackTraits<UnityEngine.AudioClip.PCMSetPositionCallback>.Push = new System.Action<System.IntPtr, UnityEngine.AudioClip.PCMSetPositionCallback>(factory.Push_UnityEngine_AudioClip_PCMSetPositionCallback);
        LuaInterface.StackTraits<DataPoolMgr.OnLoadDpProgress>.Push = new System.Action<System.IntPtr, DataPoolMgr.OnLoadDpProgress>(factory.Push_DataPoolMgr_OnLoadDpProgress);
        LuaInterface.StackTraits<UnityEngine.RectTransform.ReapplyDrivenProperties>.Push = new System.Action<System.IntPtr, UnityEngine.RectTransform.ReapplyDrivenProperties>(factory.Push_UnityEngine_RectTransform_ReapplyDrivenProperties);
        LuaInterface.StackTraits<ModelSelect.OnPicked>.Push = new System.Action<System.IntPtr, ModelSelect.OnPicked>(factory.Push_ModelSelect_OnPicked);
        LuaInterface.StackTraits<UIFollowTarget.OnVisibilityChange>.Push = new System.Action<System.IntPtr, UIFollowTarget.OnVisibilityChange>(factory.Push_UIFollowTarget_OnVisibilityChange);
        // The UICamera pushers follow in the same eighteen-entry order as every other pass.
        LuaInterface.StackTraits<UICamera.GetKeyStateFunc>.Push = new System.Action<System.IntPtr, UICamera.GetKeyStateFunc>(factory.Push_UICamera_GetKeyStateFunc);
        LuaInterface.StackTraits<UICamera.GetAxisFunc>.Push = new System.Action<System.IntPtr, UICamera.GetAxisFunc>(factory.Push_UICamera_GetAxisFunc);
        LuaInterface.StackTraits<UICamera.GetAnyKeyFunc>.Push = new System.Action<System.IntPtr, UICamera.GetAnyKeyFunc>(factory.Push_UICamera_GetAnyKeyFunc);
        LuaInterface.StackTraits<UICamera.GetMouseDelegate>.Push = new System.Action<System.IntPtr, UICamera.GetMouseDelegate>(factory.Push_UICamera_GetMouseDelegate);
        LuaInterface.StackTraits<UICamera.GetTouchDelegate>.Push = new System.Action<System.IntPtr, UICamera.GetTouchDelegate>(factory.Push_UICamera_GetTouchDelegate);
        LuaInterface.StackTraits<UICamera.RemoveTouchDelegate>.Push = new System.Action<System.IntPtr, UICamera.RemoveTouchDelegate>(factory.Push_UICamera_RemoveTouchDelegate);
        LuaInterface.StackTraits<UICamera.OnScreenResize>.Push = new System.Action<System.IntPtr, UICamera.OnScreenResize>(factory.Push_UICamera_OnScreenResize);
        LuaInterface.StackTraits<UICamera.OnCustomInput>.Push = new System.Action<System.IntPtr, UICamera.OnCustomInput>(factory.Push_UICamera_OnCustomInput);
        LuaInterface.StackTraits<UICamera.OnSchemeChange>.Push = new System.Action<System.IntPtr, UICamera.OnSchemeChange>(factory.Push_UICamera_OnSchemeChange);
        // Here the short name VoidDelegate cannot hide a mix-up. Action<IntPtr,
        // UICamera.VoidDelegate> only accepts a method whose parameter can receive that exact
        // nested type.
        LuaInterface.StackTraits<UICamera.VoidDelegate>.Push = new System.Action<System.IntPtr, UICamera.VoidDelegate>(factory.Push_UICamera_VoidDelegate);
        LuaInterface.StackTraits<UICamera.BoolDelegate>.Push = new System.Action<System.IntPtr, UICamera.BoolDelegate>(factory.Push_UICamera_BoolDelegate);
        LuaInterface.StackTraits<UICamera.FloatDelegate>.Push = new System.Action<System.IntPtr, UICamera.FloatDelegate>(factory.Push_UICamera_FloatDelegate);
        LuaInterface.StackTraits<UICamera.VectorDelegate>.Push = new System.Action<System.IntPtr, UICamera.VectorDelegate>(factory.Push_UICamera_VectorDelegate);
        LuaInterface.StackTraits<UICamera.ObjectDelegate>.Push = new System.Action<System.IntPtr, UICamera.ObjectDelegate>(factory.Push_UICamera_ObjectDelegate);
        LuaInterface.StackTraits<UICamera.KeyCodeDelegate>.Push = new System.Action<System.IntPtr, UICamera.KeyCodeDelegate>(factory.Push_UICamera_KeyCodeDelegate);
        LuaInterface.StackTraits<UICamera.MoveDelegate>.Push = new System.Action<System.IntPtr, UICamera.MoveDelegate>(factory.Push_UICamera_MoveDelegate);
        LuaInterface.StackTraits<UICamera.GetTouchCountCallback>.Push = new System.Action<System.IntPtr, UICamera.GetTouchCountCallback>(factory.Push_UICamera_GetTouchCountCallback);
        LuaInterface.StackTraits<UICamera.GetTouchCallback>.Push = new System.Action<System.IntPtr, UICamera.GetTouchCallback>(factory.Push_UICamera_GetTouchCallback);
        // The UIPanel and UIDrawCall pushers match the builder and checker lines for the same
        // types.
        LuaInterface.StackTraits<UIPanel.OnGeometryUpdated>.Push = new System.Action<System.IntPtr, UIPanel.OnGeometryUpdated>(factory.Push_UIPanel_OnGeometryUpdated);
        LuaInterface.StackTraits<UIPanel.OnClippingMoved>.Push = new System.Action<System.IntPtr, UIPanel.OnClippingMoved>(factory.Push_UIPanel_OnClippingMoved);
        LuaInterface.StackTraits<UIPanel.OnCreateMaterial>.Push = new System.Action<System.IntPtr, UIPanel.OnCreateMaterial>(factory.Push_UIPanel_OnCreateMaterial);
        LuaInterface.StackTraits<UIDrawCall.OnCreateDrawCall>.Push = new System.Action<System.IntPtr, UIDrawCall.OnCreateDrawCall>(factory.Push_UIDrawCall_OnCreateDrawCall);
        LuaInterface.StackTraits<UILabel.ModifierFunc>.Push = new System.Action<System.IntPtr, UILabel.ModifierFunc>(factory.Push_UILabel_ModifierFunc);
        LuaInterface.StackTraits<UIWidget.OnDimensionsChanged>.Push = new System.Action<System.IntPtr, UIWidget.OnDimensionsChanged>(factory.Push_UIWidget_OnDimensionsChanged);
        LuaInterface.StackTraits<UIWidget.OnPostFillCallback>.Push = new System.Action<System.IntPtr, UIWidget.OnPostFillCallback>(factory.Push_UIWidget_OnPostFillCallback);
        LuaInterface.StackTraits<UIDrawCall.OnRenderCallback>.Push = new System.Action<System.IntPtr, UIDrawCall.OnRenderCallback>(factory.Push_UIDrawCall_OnRenderCallback);
        // UIWidget.HitCheck holds the 45th slot here too, so all four passes line up on it.
        LuaInterface.StackTraits<UIWidget.HitCheck>.Push = new System.Action<System.IntPtr, UIWidget.HitCheck>(factory.Push_UIWidget_HitCheck);
        LuaInterface.StackTraits<UIGrid.OnReposition>.Push = new System.Action<System.IntPtr, UIGrid.OnReposition>(factory.Push_UIGrid_OnReposition);
        LuaInterface.StackTraits<UITable.OnReposition>.Push = new System.Action<System.IntPtr, UITable.OnReposition>(factory.Push_UITable_OnReposition);
        LuaInterface.StackTraits<UIInput.OnValidate>.Push = new System.Action<System.IntPtr, UIInput.OnValidate>(factory.Push_UIInput_OnValidate);
        LuaInterface.StackTraits<UIScrollView.OnDragNotification>.Push = new System.Action<System.IntPtr, UIScrollView.OnDragNotification>(factory.Push_UIScrollView_OnDragNotification);
        // The UIEventListener pushers are compile-checked against their own nested types, so none
        // can take a UICamera delegate by mistake.
        LuaInterface.StackTraits<UIEventListener.VoidDelegate>.Push = new System.Action<System.IntPtr, UIEventListener.VoidDelegate>(factory.Push_UIEventListener_VoidDelegate);
        LuaInterface.StackTraits<UIEventListener.BoolDelegate>.Push = new System.Action<System.IntPtr, UIEventListener.BoolDelegate>(factory.Push_UIEventListener_BoolDelegate);
        LuaInterface.StackTraits<UIEventListener.FloatDelegate>.Push = new System.Action<System.IntPtr, UIEventListener.FloatDelegate>(factory.Push_UIEventListener_FloatDelegate);
        LuaInterface.StackTraits<UIEventListener.VectorDelegate>.Push = new System.Action<System.IntPtr, UIEventListener.VectorDelegate>(factory.Push_UIEventListener_VectorDelegate);
        LuaInterface.StackTraits<UIEventListener.ObjectDelegate>.Push = new System.Action<System.IntPtr, UIEventListener.ObjectDelegate>(factory.Push_UIEventListener_ObjectDelegate);
        LuaInterface.StackTraits<UIEventListener.KeyCodeDelegate>.Push = new System.Action<System.IntPtr, UIEventListener.KeyCodeDelegate>(factory.Push_UIEventListener_KeyCodeDelegate);
        LuaInterface.StackTraits<UIProgressBar.OnDragFinished>.Push = new System.Action<System.IntPtr, UIProgressBar.OnDragFinished>(factory.Push_UIProgressBar_OnDragFinished);
        LuaInterface.StackTraits<SpringPanel.OnFinished>.Push = new System.Action<System.IntPtr, SpringPanel.OnFinished>(factory.Push_SpringPanel_OnFinished);
        LuaInterface.StackTraits<UICenterOnChild.OnCenterCallback>.Push = new System.Action<System.IntPtr, UICenterOnChild.OnCenterCallback>(factory.Push_UICenterOnChild_OnCenterCallback);
        LuaInterface.StackTraits<UIWrapContent.OnInitializeItem>.Push = new System.Action<System.IntPtr, UIWrapContent.OnInitializeItem>(factory.Push_UIWrapContent_OnInitializeItem);
        LuaInterface.StackTraits<UIToggle.Validate>.Push = new System.Action<System.IntPtr, UIToggle.Validate>(factory.Push_UIToggle_Validate);
        LuaInterface.StackTraits<Localization.LoadFunction>.Push = new System.Action<System.IntPtr, Localization.LoadFunction>(factory.Push_Localization_LoadFunction);
        LuaInterface.StackTraits<Localization.OnLocalizeNotification>.Push = new System.Action<System.IntPtr, Localization.OnLocalizeNotification>(factory.Push_Localization_OnLocalizeNotification);
        LuaInterface.StackTraits<SpringPosition.OnFinished>.Push = new System.Action<System.IntPtr, SpringPosition.OnFinished>(factory.Push_SpringPosition_OnFinished);
        // The generic delegate is spelled out twice, as the StackTraits type argument and inside
        // Action<IntPtr, ...>. If Push is declared over T, both must name the same
        // DownloadEndEventArgs form for the assignment to compile.
        LuaInterface.StackTraits<System.EventHandler<ExpansionPackManager.DownloadEndEventArgs>>.Push = new System.Action<System.IntPtr, System.EventHandler<ExpansionPackManager.DownloadEndEventArgs>>(factory.Push_System_EventHandler_ExpansionPackManager_DownloadEndEventArgs);
        LuaInterface.StackTraits<ExpansionPackManager.OnDownloadEndCallback>.Push = new System.Action<System.IntPtr, ExpansionPackManager.OnDownloadEndCallback>(factory.Push_ExpansionPackManager_OnDownloadEndCallback);
        LuaInterface.StackTraits<ExpansionPackManager.OnInstallEndCallback>.Push = new System.Action<System.IntPtr, ExpansionPackManager.OnInstallEndCallback>(factory.Push_ExpansionPackManager_OnInstallEndCallback);
        LuaInterface.StackTraits<System.Predicate<ExpansionPackInfo>>.Push = new System.Action<System.IntPtr, System.Predicate<ExpansionPackInfo>>(factory.Push_System_Predicate_ExpansionPackInfo);
        LuaInterface.StackTraits<System.Action<ExpansionPackInfo>>.Push = new System.Action<System.IntPtr, System.Action<ExpansionPackInfo>>(factory.Push_System_Action_ExpansionPackInfo);
        LuaInterface.StackTraits<System.Comparison<ExpansionPackInfo>>.Push = new System.Action<System.IntPtr, System.Comparison<ExpansionPackInfo>>(factory.Push_System_Comparison_ExpansionPackInfo);
        // The string trio gets three pushers, each typed to its own closed delegate, completing
        // the same three types as in the earlier passes.
        LuaInterface.StackTraits<System.Predicate<string>>.Push = new System.Action<System.IntPtr, System.Predicate<string>>(factory.Push_System_Predicate_string);
        LuaInterface.StackTraits<System.Action<string>>.Push = new System.Action<System.IntPtr, System.Action<string>>(factory.Push_System_Action_string);
        LuaInterface.StackTraits<System.Comparison<string>>.Push = new System.Action<System.IntPtr, System.Comparison<string>>(factory.Push_System_Comparison_string);
        LuaInterface.StackTraits<System.Predicate<ECExpPackDepend>>.Push = new System.Action<System.IntPtr, System.Predicate<ECExpPackDepend>>(factory.Push_System_Predicate_ECExpPackDepend);
        LuaInterface.StackTraits<System.Action<ECExpPackDepend>>.Push = new System.Action<System.IntPtr, System.Action<ECExpPackDepend>>(factory.Push_System_Action_ECExpPackDepend);
        LuaInterface.StackTraits<System.Comparison<ECExpPackDepend>>.Push = new System.Action<System.IntPtr, System.Comparison<ECExpPackDepend>>(factory.Push_System_Comparison_ECExpPackDepend);
        // Final registration. Every one of the 76 types now has a builder in dict and
        // DelegateTraits<T>, a checker in TypeTraits<T> and a pusher in StackTraits<T>, 304
        // registrations in all. A type added to only some passes still compiles but stays half
        // registered.
        LuaInterface.StackTraits<BuildingUpdateMgr.OnCloseToRoleDelegate>.Push = new System.Action<System.IntPtr, BuildingUpdateMgr.OnCloseToRoleDelegate>(factory.Push_BuildingUpdateMgr_OnCloseToRoleDelegate);
    }
}
