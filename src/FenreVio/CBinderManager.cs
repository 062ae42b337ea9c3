/*
 * Records which entities are attached to which mount points of an owner entity. Init must be
 * called before Bind, because Bind looks up mounts through the owner. Each attached entity's own
 * manager stores this owner as its holder. Reset can therefore both detach its children and ask
 * its holder to unbind the owner. GetMountPoint searches the entities attached at a tagged mount
 * by prefab-name prefix and then looks inside their mount points.
 */
using UnityEngine;
using System.Collections.Generic;

namespace FenreVio
{
	public class CBinderManager
	{
		private Entity m_owner;
		private Entity m_holder;
		/// <summary>
		/// These two maps are always changed together: mount name to attached entities, and each
		/// entity back to its mount name.
		/// </summary>
		private Dictionary<string,List<Entity> > m_bindInfos = new Dictionary<string, List<Entity>>();
		private Dictionary<Entity,string> m_EntityToMount = new Dictionary<Entity, string>();


		public CBinderManager()
		{

		}

		public Dictionary<Entity,string> Entitys
		{
			get{
				return m_EntityToMount ;
			}
			
		}
		public void Init(Entity owner)
		{
			m_owner = owner;
		}
		public bool Bind(string mountName,Entity attacher,Vector3 offset,Quaternion q,float scale)
		{
			// An entity can be bound only once; moving it to another mount needs UnBind first.
			if(m_EntityToMount.ContainsKey(attacher))
				return false;
			//绑定逻辑
			Transform tran = m_owner.GetMountPoint(mountName,0,false);
			if(tran == null)
				return false;
			attacher.gameObject.transform.position = offset;
			attacher.gameObject.transform.rotation = q;
			attacher.gameObject.transform.localScale =new Vector3(scale,scale,scale);
			// With worldPositionStays false, the transform's local values are kept under the
			// mount; for an unparented attacher these equal offset, q and scale.
			attacher.gameObject.transform.SetParent(tran,false);
			attacher.m_BinderMgr.SetHolder(m_owner);
			List<Entity> entitys = null;
			if(!m_bindInfos.TryGetValue(mountName,out entitys))
			{
				entitys = new List<Entity>();
				m_bindInfos.Add(mountName,entitys);
			}
			entitys.Add(attacher);
			m_EntityToMount.Add(attacher,mountName);
			return true;
		}
		public void SetHolder(Entity holder)
		{
			m_holder = holder;
		}
		public void UnBind(Entity attacher)
		{
			if(!m_EntityToMount.ContainsKey(attacher))
				return;
			var name = m_EntityToMount[attacher];
			m_EntityToMount.Remove(attacher);
			List<Entity> entitys = null;
			// A missing list means the two maps have diverged; the attacher is then left parented
			// and its holder stays set.
			if(!m_bindInfos.TryGetValue(name,out entitys))
			{
				Debug.LogError(string.Format("maybe a bug here ~"));
				return;
			}
			entitys.Remove(attacher);
			attacher.m_BinderMgr.SetHolder(null);
			attacher.gameObject.transform.SetParent(null,false);
		} 
		
		
		public void Reset()
		{
			//解绑逻辑
			foreach(var info in m_EntityToMount)
			{
				var entity = info.Key;
				entity.m_BinderMgr.SetHolder(null);
				entity.gameObject.transform.SetParent(null,false);
			}
			m_EntityToMount.Clear();
			m_bindInfos.Clear();
			
			//本物体从别的物体上解绑
			if(m_holder != null)
				m_holder.m_BinderMgr.UnBind(m_owner);
		}
		
		public bool HasBinded(Entity entity)
		{
			if(m_EntityToMount.ContainsKey(entity))
				return true;
			return false;
		}
		
		public Transform GetMountPoint(int tag,string name)
		{
			//悬挂点id
			var ep_name = CharacterConst.MOUNT_POINT[tag];
			List<Entity> entitys = null;
			if(!m_bindInfos.TryGetValue(ep_name,out entitys))
				return null;
			Transform gameObject = null;
			//获取悬挂点内指定名的物体
			foreach(var  entity in entitys)
			{
				if(entity._prefabName.StartsWith(name))
				{
					return entity.gameObject.transform;
				}
				gameObject = entity.GetMountPoint(name,0,false);
				if(gameObject != null )
				{
					return gameObject;
				}
			}
			return gameObject;
			
		}
		
		
		public void ResumeAnimation()
		{
			foreach(var info in m_EntityToMount)
			{
				info.Key.ResumeAnimation();
			}
		}
	}
}
