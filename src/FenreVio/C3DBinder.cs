/*
 * Builds an entity's game object from a pooled instance of its prefab, or else starts an async
 * load and waits for it on the shared async queue. Once components are initialised, it marks
 * itself ready and notifies Lua. Its key is its object type, and destroying it zeroes the custom
 * data.
 */
using UnityEngine;
namespace FenreVio
{
	public class C3DBinder : Entity
	{
		public int m_customData;
		public C3DBinder():base()
		{
			m_sceneNode.enable = false;
		}
		public override int key ()
		{
			return (int) m_objType;
		}
		public override void CreateObject (LoadPriority loadPriority)
		{
			m_gameObj = GameObjectPool.Instance.Instantiate(_prefabPath);
			if(m_gameObj != null)
			{
				InitCompoment();
			}
			else
			{
				AsyncLoadInfo loadinfo =  ResourcesManager.Instance.AsyncLoadGameObject(_prefabPath,loadPriority,AssetBundleSystem.AssetBundleUnloadMode.Early,false);
				WaitforResource(Singleton<AsyncObjectQueue>.instance,loadinfo);
			}
		}
		protected override void InitCompoment()
		{
			base.InitCompoment();
			m_isReady = true;
			NoticeLuaEntityReady ();
		}
       
		public override void DestoryObject ()
		{
			base.DestoryObject ();
			m_customData = 0;
		}		
		public override void reset ()
		{
			base.reset ();
		}
	}
}
