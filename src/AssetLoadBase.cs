/*
 * Describes one pooled asynchronous asset load. A shared base holds the path, priority, state and
 * reference count, and two subclasses load either through Unity's Resources.LoadAsync or through
 * an AssetBundleLoader. Callers fill in the fields, call DoLoad once to start, then poll OnUpdate
 * each frame until it returns true. At that point m_state is e_loaded with asset set, or
 * e_invalid. reset and destory clear the object so the pool can hand it out again.
 */
using System;
using AssetBundleSystem;
using UnityEngine;

public abstract class AsyncLoadInfo : INoKeyPoolObj
{
	public LoadState m_state = LoadState.e_invalid;
	public LoadPriority m_loadPriority;
	public string m_path;
	public int nCustomData = -1;
	public int m_refCount;
	public bool recycleFlag;
	public abstract UnityEngine.Object asset { get; set; }
	public abstract Type assetType { get; }
	public bool m_alwaysKeep;

	public abstract bool DoLoad();
	public abstract bool OnUpdate();
	public abstract void destory();

	/// <summary>
	/// Returns the object to its pooled state. nCustomData becomes 0 rather than the -1 a new
	/// object starts with, and m_loadPriority is left as it was.
	/// </summary>
	public virtual void reset()
	{
		recycleFlag = false;
		m_alwaysKeep = false;
		m_state = LoadState.e_invalid;
		nCustomData = 0;
		m_refCount = 0;
		m_path = null;
	}
}


public class AsyncResourcesLoadInfo : AsyncLoadInfo, INoKeyPoolObj
{
	private UnityEngine.Object m_asset;
	private ResourceRequest m_request;
	private bool m_triedInner;
	public Type m_assetType;

	public override UnityEngine.Object asset
	{
		get { return m_asset; }
		set { m_asset = value; }
	}

	public override Type assetType
	{
		get { return m_assetType; }
	}

	/// <summary>
	/// If the plain path gives a null request, a second try is made at once under "inner/", so
	/// "ui/icon" becomes "inner/ui/icon". m_triedInner records this so OnUpdate does not retry
	/// again.
	/// </summary>
	public override bool DoLoad()
	{
		m_triedInner = false;
		m_request = Resources.LoadAsync(m_path, this.m_assetType);
		if (m_request == null)
		{
			m_triedInner = true;
			string innerPath = string.Format("inner/{0}", m_path);
			m_request = Resources.LoadAsync(innerPath, this.m_assetType);
		}
		m_state = m_request != null ? LoadState.e_loading : LoadState.e_invalid;
		return true;
	}

	/// <summary>
	/// Returns false while a request is pending or a retry has just started, and true once the load
	/// has ended or was never started.
	/// </summary>
	public override bool OnUpdate()
	{
		if (m_state == LoadState.e_loading)
		{
			if (m_request.isDone)
			{
				// A finished request with no asset is retried once under the "inner/" folder.
				if (m_request.asset == null && !m_triedInner)
				{
					m_triedInner = true;
					m_request = Resources.LoadAsync(string.Format("inner/{0}", m_path), this.m_assetType);
					return false;
				}
				m_asset = m_request.asset;
				m_state = (m_asset == null) ? LoadState.e_invalid : LoadState.e_loaded;
				return true;
			}
			return false;
		}
		return true;
	}

	public override void reset()
	{
		m_asset = null;
		m_request = null;
		m_assetType = null;
		base.reset();
	}

	public override void destory()
	{
		reset();
	}
}

public class ASyncABResourcesLoadInfo : AsyncLoadInfo, INoKeyPoolObj
{
	public string m_realPath;
	private UnityEngine.Object m_asset;
	public Type m_assetType;

	public LoadAssetObjAsyncRequest m_result;
	public AssetBundleLoader loader;
	public AssetBundleUnloadMode abUnloadMode = AssetBundleUnloadMode.Early;

	public override UnityEngine.Object asset
	{
		get { return m_asset; }
		set { m_asset = value; }
	}

	public override Type assetType
	{
		get { return m_assetType; }
	}

	/// <summary>
	/// Needs loader set beforehand. It loads m_realPath rather than m_path and always enters
	/// e_loading, so a failure only shows as a null obj when the request completes.
	/// </summary>
	public override bool DoLoad()
	{
		m_result = loader.LoadAssetObjectAsync(m_realPath, this.m_assetType, abUnloadMode);
		m_state = LoadState.e_loading;
		return true;
	}

	public override bool OnUpdate()
	{
		if (m_state == LoadState.e_loading)
		{
			if (m_result.isDone)
			{
				m_asset = m_result.obj;
				m_state = (m_asset == null) ? LoadState.e_invalid : LoadState.e_loaded;
				return true;
			}
			return false;
		}
		return true;
	}

	public override void reset()
	{
		m_asset = null;
		m_result = null;
		m_assetType = null;
		m_realPath = null;
		this.loader = null;
		base.reset();
	}

	public override void destory()
	{
		reset();
	}
}
