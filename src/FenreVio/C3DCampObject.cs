/*
 * Drives a camp entity whose component setup plays an idle animation, attaches a name label if a
 * name is set, shows its scene node in the scene grid and notifies Lua. SetName reuses or creates
 * a "HeadText" child and colours its label, placing a new child by the object's yaw. SetGameObject
 * swaps in an externally supplied object and recycles the previous one. Teardown hides the scene
 * node and recycles the label before the base teardown, and a failed load falls back to a default
 * build resource.
 */
using UnityEngine;

namespace FenreVio
{
	public class C3DCampObject: Entity
	{
		/// <summary>
		/// Starts empty, so InitCompoment skips SetName until CampObjName is given a value; the
		/// setter only stores the name and does not update an existing label.
		/// </summary>
		private string objname = string.Empty;
		public C3DCampObject() : base()
		{
			m_sceneNode.enable = false;
		}

		public string CampObjName
		{
			get { return objname;}
			set { objname = value;}
		}

		
		protected override void InitCompoment()
		{
			base.InitCompoment();
			m_isReady = true;
			//播放基础待机动作
			string animName = BuildRealAnimName("idle1");
			PlayAnimation(animName, 0f);

			if (!string.IsNullOrEmpty(objname))
				SetName(objname);

			Singleton<C3DSceneGrid>.instance.SetSceneNodeActive(m_sceneNode, true);

			NoticeLuaEntityReady ();
		}
		
		public override int key ()
		{
			return (int)m_objType;
		}
		
		public void SetName(string name)
		{
			// An existing HeadText child is reused, so a repeated call only changes the text and
			// colour and keeps the label's first position.
			Transform headTextTF = gameObject.transform.Find("HeadText");
			if (headTextTF == null)
			{
				var headUI = GameObjectPool.Instance.Instantiate("UI/HeadText");
				// When the pool has no instance, the prefab is loaded synchronously and then
				// instantiated through the pool.
				if (headUI == null)
				{
					var go = ResourcesManager.Instance.LoadGameObject("UI/HeadText", AssetBundleSystem.AssetBundleUnloadMode.Early, false);
				    headUI = GameObjectPool.Instance.Instantiate(go);
				}
				headTextTF = headUI.transform;
				headTextTF.name = "HeadText";
				headTextTF.parent = gameObject.transform;

                // Rounds the yaw to a quarter turn, e.g. 181.0 gives 181, then 2.01 + 0.5, which
                // truncates to 2. A yaw near 360 gives 4, which wraps to 0, the front
                // position.
                int angle = (int)(gameObject.transform.eulerAngles.y + 0.5);
				// eulerAngles.y lies in [0, 360), so after rounding the value can reach 360; the
				// modulo folds it back, e.g. 359.7 gives 360, then 0.
				angle = (360 + angle ) % 360;
				// Quarter turns are rounded to nearest, e.g. 100 gives 1.11 + 0.5, which truncates
				// to 1, and 315 gives 3.5 + 0.5 = 4, which wraps to 0.
				angle = (int)(angle / 90f + 0.5f) % 4;

			    Vector3 localPos = Vector3.zero; 
				// 默认姓名板在人物前方
				if (angle == 0)
				    localPos = new Vector3(0.5f, 0.25f, 1);
				else if (angle == 1)
				    localPos = new Vector3(-1.5f, 0.25f, 1);
				else if (angle == 2)
				    localPos = new Vector3(-1.5f, 0.25f, -1);
				else if (angle == 3)
				    localPos = new Vector3(0.5f, 0.25f, -1);

				headTextTF.localPosition = localPos;
			}
			
			// Text and colour are written on every call, whether the label was just created or
			// reused.
			UILabel label = headTextTF.Find("Label").gameObject.GetComponent<UILabel>();
			if (label != null)
			{
				label.text = name;
				label.color = new Color((float)68/255,(float)244/255,(float)255/255);//68,244,255
			}
		}

		public void SetGameObject(GameObject go)
		{
            // Readiness is cleared while the object is being replaced; InitCompoment sets it
            // again.
            m_isReady = false;

			if (m_gameObj != null)
			{
				// The old instance gets its prefab name back before it returns to the pool.
				m_gameObj.name = _prefabName;
				GameObjectPool.Instance.Recycle(m_gameObj);
			}
			m_gameObj = go;
			// The entity takes the transform of the supplied object, so go stays where it already
			// is.
			Position = m_gameObj.transform.position;
			Rotation = m_gameObj.transform.rotation;

			_prefixName = m_gameObj.name.GetPrefixName();
            InitCompoment();

            m_isReady = true;
		}

		public override void DestoryObject()
		{
			// The label was taken from the pool separately, so it is recycled here before the base
			// teardown handles the entity's own object.
			Singleton<C3DSceneGrid>.instance.SetSceneNodeActive(m_sceneNode, false);

			//把姓名板对象回收
			if (gameObject != null)
			{
				Transform headTextTF = gameObject.transform.Find("HeadText");
				if (headTextTF != null)
				{
					GameObjectPool.Instance.Recycle(headTextTF.gameObject);
				}
			}
			base.DestoryObject();
		}
        protected override void updateForBadResource(AsyncLoadInfo loadInfo)
        {
            base.updateForBadResource(loadInfo);
            // The bad-resource flag is set, then the default build resource is loaded
            // synchronously and initialised, so the entity still becomes ready and notifies Lua.
            m_BadResFlag = true;
			var go = ResourcesManager.Instance.LoadGameObject(DefaultResources.defaultBuildResPath, AssetBundleSystem.AssetBundleUnloadMode.Early, false);
            m_gameObj = GameObjectPool.Instance.Instantiate(go);
            InitCompoment();
        }
	}
}
