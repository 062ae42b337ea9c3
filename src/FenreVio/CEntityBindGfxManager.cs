/*
 * Attaches prefab instances to mount points on an owner entity and tracks each one under an
 * integer id. The id lets an instance be recycled alone through UnbindGfx, or all together through
 * OnEntityDestory. BindGfx tries the pool first and falls back to loading the prefab through
 * ResourcesManager. It gives the instance the owner's layer before parenting it.
 */
using UnityEngine;
using System.Collections.Generic;

namespace FenreVio
{
	internal class CEntityBindGfxManager
	{
		private Entity m_owner;

		private Dictionary<int, GameObject> _bindGfxDic = new Dictionary<int, GameObject>();
		private IDAllocer_Int32 _gfxIDAlloc = new IDAllocer_Int32(1);
		
		
		internal CEntityBindGfxManager(Entity owner)
		{
			m_owner = owner;
		}
		
		/// <summary>
		/// Returns -1 when the mount is not found, -2 when the prefab cannot be loaded, and
		/// otherwise a new id from an allocator seeded with 1.
		/// </summary>
		internal int BindGfx( string prefabPath, string mount, Vector3 offset, Vector3 rotation )
		{
			Transform transform = m_owner.GetMountPoint(mount, 0);
			if (transform == null)
			{
				return -1;
			}
			
			GameObject bindGfx = GameObjectPool.Instance.Instantiate(prefabPath);
			if (bindGfx == null)
			{
				GameObject obj = ResourcesManager.Instance.LoadGameObject(prefabPath, AssetBundleSystem.AssetBundleUnloadMode.Early);
				if (obj == null)
				{
					return -2;
				}
				bindGfx = GameObjectPool.Instance.Instantiate(obj);
			}
			
			ECUnityHelper.SetLayer(bindGfx, m_owner.gameObject.layer);
			
			bindGfx.transform.position = offset;
			bindGfx.transform.rotation = Quaternion.Euler(rotation);
			// With worldPositionStays false, the values assigned above are kept as local values,
			// so offset and rotation become relative to the mount point.
			bindGfx.transform.SetParent( transform, false );
			
			int id = _gfxIDAlloc.AllocID();
			_bindGfxDic.Add(id, bindGfx);
			
			return id;
		}
		
		internal void UnbindGfx(int id)
		{
			GameObject gfx = null;
			// An unknown or already removed id is ignored.
			bool exist = _bindGfxDic.TryGetValue( id, out gfx );
			if (exist == true)
			{
				_bindGfxDic.Remove(id);
				
				GameObjectPool.Instance.Recycle( gfx );
			}
		}
		
		internal void OnEntityDestory()
		{
			foreach( KeyValuePair<int, GameObject> kv in _bindGfxDic )
			{
				GameObjectPool.Instance.Recycle(kv.Value);
			}
			// Clearing the map after recycling makes later UnbindGfx calls with old ids do
			// nothing.
			_bindGfxDic.Clear();
		}
	}
}
