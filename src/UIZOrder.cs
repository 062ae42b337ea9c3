/*
 * Per-dialog settings that ECUpdateUIManager reads when it registers depth order. It also raises
 * events from Unity's OnEnable and OnDisable, so the manager can react when the dialog is shown or
 * hidden.
 */
using System;
using UnityEngine;

[AddComponentMenu("NGUI/Interaction/UIZOrder")]
public class UIZOrder : MonoBehaviour
{
	public UILayerType layer;

	public bool manualThickness;

	public float thickness;

	public bool disabled;

	public void RemoveAllEventHandlers()
	{
		this.OnEnableEvent = null;
		this.OnDisableEvent = null;
	}

	private void OnEnable()
	{
		if (this.OnEnableEvent != null)
		{
			this.OnEnableEvent(this, System.EventArgs.Empty);
		}
	}

	public event EventHandler OnEnableEvent;

	private void OnDisable()
	{
		if (this.OnDisableEvent != null)
		{
			this.OnDisableEvent(this, System.EventArgs.Empty);
		}
	}

	public event EventHandler OnDisableEvent;
}
