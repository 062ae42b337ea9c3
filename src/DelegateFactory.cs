/*
 * Declares one static field for each of a set of delegate types, covering System, UnityEngine, UI
 * widget, localization, expansion-pack and building-manager callbacks, and exposes Init as the
 * public entry point, which only calls Register. The fields have no access modifier, so they are
 * private to the class. Nothing here assigns them, so each starts as null and is shared across the
 * whole class rather than held per instance. Init has no guard, so every call runs Register again.
 */
using System;
using UnityEngine;

public partial class DelegateFactory
{
	#region Delegate
	/// <summary>
	/// Where two declaring types share a nested delegate name, a prefix tells the fields apart. For
	/// example, cameraVoidDelegate holds UICamera.VoidDelegate and listenerVoidDelegate holds
	/// UIEventListener.VoidDelegate; likewise gridOnReposition and tableOnReposition, and
	/// springPanelOnFinished and springPositionOnFinished.
	/// </summary>
	static System.Action action;
	static UnityEngine.Events.UnityAction unityAction;
	/// <summary>
	/// Int32 gets Predicate, Action, Comparison and Func. The same Predicate, Action and Comparison
	/// triple recurs below for ExpansionPackInfo, String and ECExpPackDepend. These match the
	/// delegate parameter types of List&lt;T&gt;.Find, List&lt;T&gt;.ForEach and
	/// List&lt;T&gt;.Sort.
	/// </summary>
	static System.Predicate<System.Int32> intPredicate;
	static System.Action<System.Int32> intAction;
	static System.Comparison<System.Int32> intComparison;
	static System.Func<System.Int32,System.Int32> intFunc;
	static System.Comparison<UnityEngine.Transform> transformComparison;
	static UnityEngine.Camera.CameraCallback cameraCallback;
	static EventDelegate.Callback eventDelegateCallback;
	static UnityEngine.Application.LowMemoryCallback lowMemoryCallback;
	static UnityEngine.Application.AdvertisingIdentifierCallback advertisingIdentifierCallback;
	static UnityEngine.Application.LogCallback logCallback;
	static UnityEngine.AudioClip.PCMReaderCallback pcmReaderCallback;
	static UnityEngine.AudioClip.PCMSetPositionCallback pcmSetPositionCallback;
	static DataPoolMgr.OnLoadDpProgress onLoadDpProgress;
	static UnityEngine.RectTransform.ReapplyDrivenProperties reapplyDrivenProperties;
	static ModelSelect.OnPicked onPicked;
	static UIFollowTarget.OnVisibilityChange onVisibilityChange;
	static UICamera.GetKeyStateFunc getKeyStateFunc;
	static UICamera.GetAxisFunc getAxisFunc;
	static UICamera.GetAnyKeyFunc getAnyKeyFunc;
	static UICamera.GetMouseDelegate getMouseDelegate;
	static UICamera.GetTouchDelegate getTouchDelegate;
	static UICamera.RemoveTouchDelegate removeTouchDelegate;
	static UICamera.OnScreenResize onScreenResize;
	static UICamera.OnCustomInput onCustomInput;
	static UICamera.OnSchemeChange onSchemeChange;
	static UICamera.VoidDelegate cameraVoidDelegate;
	static UICamera.BoolDelegate cameraBoolDelegate;
	static UICamera.FloatDelegate cameraFloatDelegate;
	static UICamera.VectorDelegate cameraVectorDelegate;
	static UICamera.ObjectDelegate cameraObjectDelegate;
	static UICamera.KeyCodeDelegate cameraKeyCodeDelegate;
	static UICamera.MoveDelegate cameraMoveDelegate;
	static UICamera.GetTouchCountCallback getTouchCountCallback;
	static UICamera.GetTouchCallback getTouchCallback;
	static UIPanel.OnGeometryUpdated onGeometryUpdated;
	static UIPanel.OnClippingMoved onClippingMoved;
	static UIPanel.OnCreateMaterial onCreateMaterial;
	static UIDrawCall.OnCreateDrawCall onCreateDrawCall;
	static UILabel.ModifierFunc modifierFunc;
	static UIWidget.OnDimensionsChanged onDimensionsChanged;
	static UIWidget.OnPostFillCallback onPostFillCallback;
	static UIDrawCall.OnRenderCallback onRenderCallback;
	static UIWidget.HitCheck hitCheck;
	static UIGrid.OnReposition gridOnReposition;
	static UITable.OnReposition tableOnReposition;
	static UIInput.OnValidate onValidate;
	static UIScrollView.OnDragNotification onDragNotification;
	static UIEventListener.VoidDelegate listenerVoidDelegate;
	static UIEventListener.BoolDelegate listenerBoolDelegate;
	static UIEventListener.FloatDelegate listenerFloatDelegate;
	static UIEventListener.VectorDelegate listenerVectorDelegate;
	static UIEventListener.ObjectDelegate listenerObjectDelegate;
	static UIEventListener.KeyCodeDelegate listenerKeyCodeDelegate;
	static UIProgressBar.OnDragFinished onDragFinished;
	static SpringPanel.OnFinished springPanelOnFinished;
	static UICenterOnChild.OnCenterCallback onCenterCallback;
	static UIWrapContent.OnInitializeItem onInitializeItem;
	static UIToggle.Validate toggleValidate;
	static Localization.LoadFunction loadFunction;
	static Localization.OnLocalizeNotification onLocalizeNotification;
	static SpringPosition.OnFinished springPositionOnFinished;
	/// <summary>
	/// EventHandler&lt;T&gt; follows the standard .NET event signature of a sender object plus an
	/// args object, here DownloadEndEventArgs. The two ExpansionPackManager callbacks after it are
	/// custom delegate types instead.
	/// </summary>
	static EventHandler<ExpansionPackManager.DownloadEndEventArgs> downloadEndEventHandler;
	static ExpansionPackManager.OnDownloadEndCallback onDownloadEndCallback;
	static ExpansionPackManager.OnInstallEndCallback onInstallEndCallback;
	static System.Predicate<ExpansionPackInfo> expansionPackInfoPredicate;
	static System.Action<ExpansionPackInfo> expansionPackInfoAction;
	static System.Comparison<ExpansionPackInfo> expansionPackInfoComparison;
	static System.Predicate<System.String> stringPredicate;
	static System.Action<System.String> stringAction;
	static System.Comparison<System.String> stringComparison;
	static System.Predicate<ECExpPackDepend> expPackDependPredicate;
	static System.Action<ECExpPackDepend> expPackDependAction;
	static System.Comparison<ECExpPackDepend> expPackDependComparison;
	static BuildingUpdateMgr.OnCloseToRoleDelegate onCloseToRoleDelegate;
	#endregion
	/// <summary>
	/// Init takes no arguments and returns nothing. Its only work is the Register call, so
	/// everything that calling Init does comes from Register.
	/// </summary>
	public static void Init()
	{
		Register();
	}
}
