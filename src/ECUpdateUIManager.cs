/*
 * Builds an NGUI root with its own orthographic camera and manages dialogs made from prefabs
 * placed under that camera. Each new dialog gets its anchor and stretch components pointed at this
 * camera and is recorded in a set. It is also registered with an ECUIZOrder through a UIZOrder
 * component; enabling that component moves the dialog to the top, and disabling it recomputes
 * depths. ECUpdateUIManagerInstance holds one shared instance built with the parameterless
 * constructor.
 */
using System.Collections.Generic;
using UnityEngine;

public class ECUpdateUIManager
{
	public ECUpdateUIManager() : this("UpdateUIRoot")
	{

	}

	public ECUpdateUIManager(string rootName)
	{
		this.CreateUIRoot(rootName);
	}

	private void CreateUIRoot(string rootName)
	{
		this.m_rootObject = new GameObject(rootName);
		UIRoot uiroot = this.m_rootObject.AddComponent<UIRoot>();
		// The manual height is read from SGScreenConfig during construction. SGScreenConfig.init
		// must run before the first manager is built, or the height falls back to 720.
		uiroot.manualHeight = SGScreenConfig.GetManualHeight();
		uiroot.scalingStyle = UIRoot.Scaling.ConstrainedOnMobiles;
		uiroot.fitWidth = true;
		uiroot.fitHeight = true;
		this.m_camera = NGUITools.AddChild<Camera>(this.m_rootObject);
		float num = -1f;
		int num2 = 8;
		this.m_camera.gameObject.layer = num2;
		this.m_camera.depth = num + 1f;
		this.m_camera.backgroundColor = Color.grey;
		// The camera is on layer 8 and culls every other layer, so it draws only layer 8 objects.
		// Its depth is 0, from the -1 + 1 above.
		this.m_camera.cullingMask = 1 << num2;
		this.m_camera.orthographicSize = 1f;
		this.m_camera.orthographic = true;
		this.m_camera.nearClipPlane = -2f;
		this.m_camera.farClipPlane = 2f;
		this.m_camera.gameObject.AddComponent<UICamera>();
		this.m_camera.gameObject.AddComponent<UITick>();
		this.m_uiMountRoot = this.m_camera.gameObject;
	}

	public void Destroy()
	{
		// Destroying the root also destroys every dialog under it.
		this.m_dialogSet.Clear();
		this.DestroyUIRoot();
	}

	private void DestroyUIRoot()
	{
		this.m_uiMountRoot = null;
		if (this.m_rootObject != null)
		{
			UnityEngine.Object.Destroy(this.m_rootObject);
			this.m_rootObject = null;
		}
	}

	public GameObject CreateDialog(string prefabName)
	{
		GameObject uiasset = this.GetUIAsset(prefabName);
		if (uiasset == null)
		{
			return null;
		}
		// Instantiates the prefab as a child of the camera object. A missing prefab or a failed
		// instantiation returns null before the dialog is registered anywhere.
		GameObject gameObject = NGUITools.AddChild(this.m_uiMountRoot, uiasset);
		if (gameObject == null)
		{
			return null;
		}
		UIAnchor[] componentsInChildren = gameObject.GetComponentsInChildren<UIAnchor>();
		foreach (UIAnchor uianchor in componentsInChildren)
		{
			uianchor.uiCamera = this.m_camera;
		}
		UIStretch[] componentsInChildren2 = gameObject.GetComponentsInChildren<UIStretch>();
		foreach (UIStretch uistretch in componentsInChildren2)
		{
			uistretch.uiCamera = this.m_camera;
		}
		this.m_dialogSet.Add(gameObject);
		this.RefreshZOrder(gameObject);
		return gameObject;
	}

	public TComponent CreateDialog<TComponent>(string prefabName) where TComponent : Component
	{
		GameObject gameObject = this.CreateDialog(prefabName);
		if (gameObject == null)
		{
			return (TComponent)((object)null);
		}
		return gameObject.GetComponent<TComponent>();
	}

	public void DestroyDialog(GameObject dialog)
	{
		this.m_dialogSet.Remove(dialog);
		this.m_zOrder.UnregisterUI(dialog);
		UnityEngine.Object.Destroy(dialog);
	}

	public void DestroyDialog(Component dialog)
	{
		this.DestroyDialog(dialog.gameObject);
	}

	public ECUIZOrder ZOrder
	{
		get
		{
			return this.m_zOrder;
		}
	}

	public void RefreshZOrder(GameObject dialog)
	{
		UIZOrder uizorder = dialog.GetComponent<UIZOrder>();
		if (uizorder == null)
		{
			uizorder = dialog.AddComponent<UIZOrder>();
		}
		UILayerType layer = uizorder.layer;
		this.ZOrder.RegisterUI(dialog, (int)layer, uizorder.manualThickness, uizorder.thickness);
		// Clearing the handlers first stops repeated calls for the same dialog from adding
		// duplicate handlers.
		uizorder.RemoveAllEventHandlers();
		uizorder.OnEnableEvent += delegate(object sender, System.EventArgs args)
		{
			this.ZOrder.MoveUIToTop(dialog);
		};
		uizorder.OnDisableEvent += delegate(object sender, System.EventArgs args)
		{
			this.ZOrder.RefreshZValue();
		};
	}

	private GameObject GetUIAsset(string name)
	{
		// Loads from a Resources folder, so the name is relative to Prefab/UI, for example
		// MessageBox/MB_DEFAULT.
		string path = "Prefab/UI/" + name;
		GameObject gameObject = Resources.Load(path, typeof(GameObject)) as GameObject;
		if (gameObject == null)
		{
			Debug.Log(string.Format("Failed to load UI asset: {0}", path));
		}
		return gameObject;
	}

	private GameObject m_rootObject;

	private GameObject m_uiMountRoot;

	private Camera m_camera;

	private HashSet<GameObject> m_dialogSet = new HashSet<GameObject>();

	private ECUIZOrder m_zOrder = new ECUIZOrder();
}


public static class ECUpdateUIManagerInstance
{
	public static ECUpdateUIManager Value
	{
		get
		{
			return ECUpdateUIManagerInstance.m_instance;
		}
	}

	private static ECUpdateUIManager m_instance = new ECUpdateUIManager();
}
