/*
 * Records the equipment parts and attached prefabs of one entity and replays them onto its model.
 * Records may be written before there is an owner. OnInit binds the swapper to a GameObject, sets
 * the owner and recreates every recorded part and attachment. OnLateUpdate, run while an owner is
 * set, completes attachments that have become ready and reports model changes. OnGameObjectDestory
 * removes live objects but keeps the records, while reset wipes them as well.
 */
using UnityEngine;
using System.Runtime.InteropServices;

namespace FenreVio
{
	internal class EquipManager
	{
		Entity                  m_owner;
        /// <summary>
        /// One entry per mount slot, indexed by EntityMountSlotConst.GetBindSlotIdx. dependsPos is
        /// the slot whose attached object acts as parent; a negative value makes the owner the
        /// parent.
        /// </summary>
        BinderInfo[]            m_binderSlot = new BinderInfo[EntityMountSlotConst.SLOT_CAPACITY];
        /// <summary>
        /// Indexed directly by equip position, so PutOnEquip and PutOffEquip accept only positions
        /// 0 to 3.
        /// </summary>
        EquipData[]             _equipDataList = new EquipData[4];
		bool                    m_isModelDirty;
        bool                    _bSyncFlag;
        C3DEquipSwaper          m_combine = new C3DEquipSwaper();

		public EquipManager()
		{
 		}
		/// <summary>
		/// Copies the records into other without sharing live objects: bindEntity becomes null and
		/// waiting becomes false, so other builds its own attachments in its OnInit.
		/// </summary>
		internal void CloneData(EquipManager other)
		{
			for (int i = 0; i < _equipDataList.Length; i++)
			{
				other._equipDataList[i] = _equipDataList[i];
			}
			for (int i = 0; i < m_binderSlot.Length; i++)
			{
				other.m_binderSlot[i].prefabPath = m_binderSlot[i].prefabPath;
				other.m_binderSlot[i].mount = m_binderSlot[i].mount;
				other.m_binderSlot[i].dependsPos = m_binderSlot[i].dependsPos;
				other.m_binderSlot[i].offset = m_binderSlot[i].offset;
				other.m_binderSlot[i].rotation = m_binderSlot[i].rotation;
				other.m_binderSlot[i].isWaitting = false;
				other.m_binderSlot[i].bindEntity = null;
				other.m_binderSlot[i].customData = m_binderSlot[i].customData;
				other.m_binderSlot[i].materialPath = m_binderSlot[i].materialPath;
				other.m_binderSlot[i].scale = m_binderSlot[i].scale;
			}
		}
        public bool SyncFlag
        {
            get { return _bSyncFlag; }
            set { _bSyncFlag = value; }
        }
		/// <summary>
		/// The swapper and m_owner are set before the parts are replayed, because PutOn builds part
		/// names from m_owner's prefix. Attachments are only requested here, and OnLateUpdate
		/// completes them.
		/// </summary>
		public void OnInit(Entity entity, GameObject go)
		{
			m_combine.Init(go);
			m_owner = entity;
			for (int i = 0; i < _equipDataList.Length; i++)
			{
				if (!string.IsNullOrEmpty(_equipDataList[i].postFixName))
				{
					PutOn(_equipDataList[i].pos, _equipDataList[i].rootPath, _equipDataList[i].postFixName, _equipDataList[i].coverMask);
				}

			}
			for (int i = 0; i < m_binderSlot.Length; i++)
			{
				if (!string.IsNullOrEmpty(m_binderSlot[i].prefabPath))
				{
					CreateBinderEntity(i);
				}
			}
 		}
        private struct EquipData
        {
			public int pos;
			public string rootPath;
			public string postFixName;
			public int coverMask;
            public static EquipData zero;
            static EquipData()
            {
                zero.pos = 0;
                zero.coverMask = 0;
                zero.postFixName = null;
                zero.rootPath = null;
            }
        }
		/// <summary>
		/// With no owner nothing is torn down. Records survive, so a later OnInit rebuilds them.
		/// </summary>
		public void OnGameObjectDestory()
		{
			if (m_owner != null)
			{
                m_combine.reset();
				for (int i = m_binderSlot.Length - 1; i >= 0; i--)
				{
					DestoryBinderEntity(i);
				}
			}
             _bSyncFlag = false;
			m_owner = null;
		}
        public void reset()
        {
            OnGameObjectDestory();
            System.Array.Clear(_equipDataList, 0, _equipDataList.Length);
            System.Array.Clear(m_binderSlot, 0, m_binderSlot.Length);
        }
		void PutOn(int pos, string rootPath, string prefabPostFixName, int coverMask)
		{
            // With prefix "hero" and postfix "arm01" the part name becomes "hero_arm01".
            string customPostfixName = string.Format("{0}_{1}", m_owner._prefixName, prefabPostFixName);
            m_combine.PartOn(pos, customPostfixName, coverMask, _bSyncFlag);
		}
        /// <summary>
        /// Records the part and applies it only when an owner exists. A matching postfix name
        /// returns early, even when rootPath or coverMask differ.
        /// </summary>
        public void PutOnEquip(int Pos, string rootPath, string prefabPostFixName,int coverMask)
		{
            if(_equipDataList[Pos].postFixName == prefabPostFixName)
			{
				return;
			}
            EquipData n;
            n = new EquipData();
            n.pos = Pos;
            n.rootPath = rootPath;
            n.postFixName = prefabPostFixName;
            n.coverMask = coverMask;
			_equipDataList[Pos] = n;

            if (m_owner != null)
            {
                PutOn(Pos, rootPath, prefabPostFixName, coverMask);
            }
        }
        public void PutOffEquip(int Pos)
        {
            _equipDataList[Pos] = EquipData.zero;
			if (m_owner != null)
			{
				m_combine.PartOff(Pos);
			}
        }

		#region attache object
		/// <summary>
		/// Returns for an empty prefab path or for a mount outside the slot array. An unknown
		/// dependMount gives a negative index, so the owner becomes the parent. Settings are stored
		/// first, and without an owner they wait for OnInit.
		/// </summary>
		public void Bind(string prefabPath, string mount, string dependMount, Vector3 offset, Vector3 rotation,string materialPath, int customData, float scale)
		{
			if (string.IsNullOrEmpty(prefabPath))
				return;
			int slotIdx = EntityMountSlotConst.GetBindSlotIdx(mount);
			if (slotIdx < 0 || slotIdx >= m_binderSlot.Length)
                return;
			int depentsSlot = EntityMountSlotConst.GetBindSlotIdx(dependMount);
			// A live attachment with the same prefab and material path is left unchanged, and the
			// new settings are dropped.
			if (m_binderSlot[slotIdx].bindEntity != null && m_binderSlot[slotIdx].prefabPath == prefabPath && 
				m_binderSlot[slotIdx].materialPath == materialPath )
			{
				return;
			}

			m_binderSlot[slotIdx].prefabPath = prefabPath;
			m_binderSlot[slotIdx].mount      = mount;
			m_binderSlot[slotIdx].materialPath = materialPath;
			m_binderSlot[slotIdx].offset     = offset;
			m_binderSlot[slotIdx].rotation   = Quaternion.Euler(rotation);
			m_binderSlot[slotIdx].dependsPos = depentsSlot;
			m_binderSlot[slotIdx].customData = customData;
			m_binderSlot[slotIdx].scale =scale;
			if (m_owner == null)
				return;
			CreateBinderEntity(slotIdx);
		}
		public void UnBind(string mount)
		{
			int slotIdx = EntityMountSlotConst.GetBindSlotIdx(mount);
			if (slotIdx < 0)
				return;
			UnBind(slotIdx);
		}
		/// <summary>
		/// Destroys the live object while the slot still holds its parent index. It then clears
		/// path and mount, so OnInit skips this slot.
		/// </summary>
		public void UnBind(int pos)
		{
			DestoryBinderEntity(pos);
			m_binderSlot[pos].prefabPath = null;
			m_binderSlot[pos].mount = null;
			m_isModelDirty = true;
		}
 
		/// <summary>
		/// Replaces any existing object and marks the new one waiting. OnLateUpdate attaches it
		/// once it is ready.
		/// </summary>
		void CreateBinderEntity(int pos)
		{
			DestoryBinderEntity(pos);
			m_binderSlot[pos].bindEntity = C3DObjectManager.Instance.CreateBinder(m_binderSlot[pos].prefabPath, m_binderSlot[pos].customData);
			m_binderSlot[pos].isWaitting = true;
		}
		/// <summary>
		/// A waiting object was never attached, so it is only destroyed. An attached one is first
		/// unbound from its parent, which is either the depended slot's object or the owner.
		/// </summary>
		void DestoryBinderEntity(int pos)
		{
			if (m_binderSlot[pos].bindEntity != null)
			{
				if (!m_binderSlot[pos].isWaitting)
				{
					int depensPos = m_binderSlot[pos].dependsPos;
					Entity entity = m_owner;
					if (depensPos >= 0)
						entity = m_binderSlot[depensPos].bindEntity;
					if (entity != null)
						entity.m_BinderMgr.UnBind(m_binderSlot[pos].bindEntity);
				}
				C3DObjectManager.Instance.DestoryObj(m_binderSlot[pos].bindEntity);
				m_binderSlot[pos].isWaitting = false;
				m_binderSlot[pos].bindEntity = null;
			}
		}
		#endregion

		struct BinderInfo
		{
			public string prefabPath;
			public string mount;
			public string materialPath ;
			public Vector3 offset;
			public Quaternion rotation;
			public C3DBinder bindEntity;
			public bool isWaitting;
			public int dependsPos;
			public int customData;
			public float scale;
		}

		/// <summary>
		/// Returns false with no owner. Otherwise it returns true once for each batch of changes
		/// from the swapper or from completed attachments.
		/// </summary>
		public bool OnLateUpdate()
		{
			if (m_owner == null)
				return false;

			if (m_combine.OnLateUpdate())
				m_isModelDirty = true;

			for (int slotIdx = 0; slotIdx < m_binderSlot.Length; slotIdx++)
			{
				if (m_binderSlot[slotIdx].isWaitting)
				{
					if (m_binderSlot[slotIdx].bindEntity.isReady)
					{
						int depensPos = m_binderSlot[slotIdx].dependsPos;
						Entity entity = m_owner;
						if (depensPos >= 0)
							entity = m_binderSlot[depensPos].bindEntity;
						// Without a ready parent the slot stays waiting and is retried on the next
						// call. The material is swapped before binding.
						if (entity != null && entity.isReady)
						{
							if (m_binderSlot[slotIdx].materialPath != null)
							{
								RenderEffectSystem.ChangeMaterial(m_binderSlot[slotIdx].bindEntity.m_renderComponent, m_binderSlot[slotIdx].materialPath);
							}
							entity.m_BinderMgr.Bind(m_binderSlot[slotIdx].mount, m_binderSlot[slotIdx].bindEntity, m_binderSlot[slotIdx].offset,
								m_binderSlot[slotIdx].rotation, m_binderSlot[slotIdx].scale);
							m_binderSlot[slotIdx].isWaitting = false;
							m_isModelDirty = true;
						}
					}
				}
			}

			if (m_isModelDirty)
			{
				m_isModelDirty = false;
				return true;
			}

			return false;
		}
	}
}
