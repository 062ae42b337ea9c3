/*
 * Swaps equipment meshes onto a character's four body slots (hair, torso, legs, feet, by array
 * index). It either merges everything into one skinned mesh on the owner or toggles separate part
 * objects. Init finds the base renderers. PartOn and PartOff stage changes in m_waittingDatas and
 * set m_modelDirty; a pool hit is staged at once, while a miss is loaded asynchronously and
 * finished in updateForItem or updateForBadResource. OnLateUpdate calls FlushModel once the model
 * is dirty and no slot is loading, and FlushModel moves staged objects into m_equipObject and
 * m_switchRenders and rebuilds the mesh.
 */
using System;
using FenreVio;
using UnityEngine;

namespace FenreVio
{
    public class EquipManCombiner : IAsyncObject, IObjCombiner
    {
        /// <summary>
        /// Slot order for every per-slot array and for the bits of HasPart's mask, from bit 0 hair
        /// to bit 3 feet. Init matches these as substrings of renderer names.
        /// </summary>
        private static readonly string[] KEY_WORDS = new string[4] { "hair", "torso", "legs", "feet" };
        private GameObject m_ownerObject;
        private bool m_isCombine;
        /// <summary>
        /// Body parts found on the owner by Init, one per slot, shown when a slot has no equipment.
        /// </summary>
        private SkinnedMeshRenderer[] m_baseRenders;
        /// <summary>
        /// Renderer of the equipment applied to each slot, or null when the slot shows its base
        /// part.
        /// </summary>
        private SkinnedMeshRenderer[] m_switchRenders;
        /// <summary>
        /// Pooled equipment object applied to each slot; recycleEquip hands it back to
        /// GameObjectPool.
        /// </summary>
        private GameObject[] m_equipObject;

        /// <summary>
        /// A staged change for one slot that is not yet applied. obj is set once the prefab is
        /// ready, and isLoading and loadInfo are set while an async load is pending. FlushModel
        /// resets every entry to defaultValue after using it.
        /// </summary>
        struct WaitingData
        {
            public static readonly WaitingData defaultValue;

            static WaitingData()
            {
                defaultValue.prefab = string.Empty;
                defaultValue.obj = null;
                defaultValue.loadInfo = null;
                defaultValue.isLoading = false;
            }
            public string prefab;
            public GameObject obj;
            public AsyncLoadInfo loadInfo;
            public bool isLoading;
        }

        private WaitingData[] m_waittingDatas;
        /// <summary>
        /// Bone arrays that recycleEquip writes back onto a slot's equipment renderer before
        /// pooling it, or null when none is saved.
        /// </summary>
        private Transform[][] m_oriSwitchBones;
        /// <summary>
        /// Set by PartOn and PartOff and cleared by FlushModel; OnLateUpdate rebuilds only while it
        /// is set.
        /// </summary>
        private bool m_modelDirty;
        /// <summary>
        /// num is 4 to match KEY_WORDS, and every slot starts as defaultValue so none reads as
        /// loading.
        /// </summary>
        public EquipManCombiner(bool isCombine)
        {
            m_isCombine = isCombine;
            int num = 4;
            m_baseRenders = new SkinnedMeshRenderer[num];
            m_switchRenders = new SkinnedMeshRenderer[num];
            m_equipObject = new GameObject[num];
            m_waittingDatas = new WaitingData[num];
            for (int i = 0; i < num; i++)
            {
                m_waittingDatas[i] = WaitingData.defaultValue;
            }
            m_oriSwitchBones = new Transform[num][];
        }

        public void Init(GameObject obj)
        {
            m_ownerObject = obj;
            SkinnedMeshRenderer[] componentsInChildren = m_ownerObject.GetComponentsInChildren<SkinnedMeshRenderer>();
            string[] keyWords;
            keyWords = KEY_WORDS;
            // Every renderer is tested against each keyword without stopping, so if several names
            // contain the same keyword the last one found wins. A keyword with no match leaves its
            // slot null.
            for (int j = 0; j < keyWords.Length; j++)
            {
                foreach (SkinnedMeshRenderer skinnedMeshRenderer in componentsInChildren)
                {
                    if (skinnedMeshRenderer != null && skinnedMeshRenderer.name.Contains(keyWords[j]))
                    {
                        m_baseRenders[j] = skinnedMeshRenderer;
                    }
                }
            }
            // Nothing is loading yet, so a dirty model may be flushed on the next late update.
            m_isReady = true;
        }

        public void PartOn(int idx, string prefabPath)
        {
            // A newer request replaces any load still pending for this slot: the old load is
            // cancelled and its loader recycled before the slot is reset.
            if (m_waittingDatas[idx].isLoading)
            {
                CancelWaitResources(m_waittingDatas[idx].loadInfo);
                ResourcesManager.Instance.RecycleLoader(m_waittingDatas[idx].loadInfo);
                m_waittingDatas[idx].loadInfo = null;
            }
            m_waittingDatas[idx] = WaitingData.defaultValue;
            m_waittingDatas[idx].prefab = prefabPath;
            // A pool hit is staged at once, hidden and parented under the owner until FlushModel
            // applies it.
            GameObject gameObject = GameObjectPool.Instance.Instantiate(prefabPath) as GameObject;
            if (null != gameObject)
            {
                gameObject.SetActive(false);
                gameObject.transform.SetParent(m_ownerObject.transform);
                m_waittingDatas[idx].obj = gameObject;
            }
            else
            {
                m_waittingDatas[idx].isLoading = true;
                m_waittingDatas[idx].loadInfo = ResourcesManager.Instance.AsyncLoadGameObject(prefabPath, LoadPriority.eHigh);
                // The slot index travels on the load info so updateForItem and
                // updateForBadResource know which slot to fill.
                m_waittingDatas[idx].loadInfo.nCustomData = idx;
                WaitforResource(Singleton<AsyncObjectQueue>.instance, m_waittingDatas[idx].loadInfo);
            }
            m_modelDirty = true;
        }

        public void PartOff(int idx, bool bCreateLimbs)
        {
            // The applied equipment is pooled right away, while PartOn leaves the old equipment in
            // place until FlushModel.
            recycleEquip(idx);
            if (m_waittingDatas[idx].isLoading)
            {
                CancelWaitResources(m_waittingDatas[idx].loadInfo);
                ResourcesManager.Instance.RecycleLoader(m_waittingDatas[idx].loadInfo);
                m_waittingDatas[idx].loadInfo = null;
            }
            m_waittingDatas[idx] = WaitingData.defaultValue;
            // The cancelled load may have been the last one pending, so readiness is recomputed.
            FlushReadyState();
            m_switchRenders[idx] = null;
            m_modelDirty = true;
        }

        /// <summary>
        /// Returns false if any slot with its bit set in mask has neither applied equipment nor a
        /// load in flight; a pool hit staged by PartOn counts only after FlushModel. For mask
        /// 0b0110 it checks torso (bit 1) and legs (bit 2). Mask 0 returns true, and bits above 3
        /// are ignored.
        /// </summary>
        public bool HasPart(int mask)
        {
            for (int i = 0; i < 4; i++)
            {
                int num = 1 << i;
                if ((num & mask) > 0 && null == m_switchRenders[i] && !m_waittingDatas[i].isLoading)
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Returns true only when the model was rebuilt; while any slot is loading, a dirty model
        /// waits.
        /// </summary>
        public bool OnLateUpdate()
        {
            if (m_modelDirty && isReady)
            {
                FlushModel();
                return true;
            }
            return false;
        }

        /// <summary>
        /// Finished load: the slot taken from nCustomData gets a pooled instance of the asset,
        /// staged hidden under the owner like a pool hit in PartOn.
        /// </summary>
        protected override void updateForItem(AsyncLoadInfo loadInfo)
        {
            int nCustomData = loadInfo.nCustomData;
            m_waittingDatas[nCustomData].obj = (GameObjectPool.Instance.Instantiate(loadInfo.asset as GameObject) as GameObject);
            m_waittingDatas[nCustomData].obj.SetActive(false);
            m_waittingDatas[nCustomData].obj.transform.SetParent(m_ownerObject.transform);
            m_waittingDatas[nCustomData].isLoading = false;
            m_waittingDatas[nCustomData].loadInfo = null;
            ResourcesManager.Instance.RecycleLoader(loadInfo);
            FlushReadyState();
        }

        /// <summary>
        /// Failed load: the slot is cleared, so the next flush keeps whatever that slot already
        /// shows.
        /// </summary>
        protected override void updateForBadResource(AsyncLoadInfo loadInfo)
        {
            int nCustomData = loadInfo.nCustomData;
            m_waittingDatas[nCustomData] = WaitingData.defaultValue;
            ResourcesManager.Instance.RecycleLoader(loadInfo);
            FlushReadyState();
        }

        /// <summary>
        /// Ready means no slot has a load in flight. It returns at the first loading slot, leaving
        /// m_isReady false.
        /// </summary>
        private void FlushReadyState()
        {
            this.m_isReady = false;
            WaitingData[] waittingDatas = this.m_waittingDatas;
            foreach (WaitingData waitingData in waittingDatas)
            {
                if (waitingData.isLoading)
                {
                    return;
                }
            }
            this.m_isReady = true;
        }

        public void FlushModel()
        {
            if (m_isCombine)
            {
                // Combine mode draws through a renderer on the owner itself. On the first build
                // that renderer is added with a copy of slot 0's base material, renamed after the
                // owner, and all base part objects are hidden. Every base slot is dereferenced, so
                // Init must have matched all four keywords. Later builds recycle the previous mesh
                // first.
                SkinnedMeshRenderer component = m_ownerObject.GetComponent<SkinnedMeshRenderer>();
                if (null == component)
                {
                    component = m_ownerObject.AddComponent<SkinnedMeshRenderer>();
                    component.material = UnityEngine.Object.Instantiate(m_baseRenders[0].sharedMaterial);
                    component.material.name = m_ownerObject.name;
                    SkinnedMeshRenderer[] baseRenders = m_baseRenders;
                    foreach (SkinnedMeshRenderer skinnedMeshRenderer in baseRenders)
                    {
                        skinnedMeshRenderer.gameObject.SetActive(false);
                    }
                }
                else
                {
                    C3DGameAssist.RecycleMesh(component);
                }
                // Staged objects replace the slot's applied equipment, and slots with nothing
                // staged keep what they had. Every staging entry is cleared afterwards.
                for (int i = 0; i < m_waittingDatas.Length; i++)
                {
                    if (null != m_waittingDatas[i].obj)
                    {
                        recycleEquip(i);
                        m_equipObject[i] = m_waittingDatas[i].obj;
                        // Only the first SkinnedMeshRenderer under the equipment object is used.
                        m_switchRenders[i] = m_waittingDatas[i].obj.GetComponentInChildren<SkinnedMeshRenderer>();
                    }
                    m_waittingDatas[i] = WaitingData.defaultValue;
                }
                C3DGameAssist.CombineMesh(component, m_baseRenders, m_switchRenders, m_ownerObject.transform, true);
            }
            else
            {
                for (int j = 0; j < m_waittingDatas.Length; j++)
                {
                    if (null != m_waittingDatas[j].obj)
                    {
                        recycleEquip(j);
                        m_equipObject[j] = m_waittingDatas[j].obj;
                        m_switchRenders[j] = m_waittingDatas[j].obj.GetComponentInChildren<SkinnedMeshRenderer>();
                    }
                    // Each slot shows exactly one of its base part or its equipment.
                    if (null == m_switchRenders[j])
                    {
                        m_baseRenders[j].gameObject.SetActive(true);
                    }
                    else
                    {
                        m_equipObject[j].SetActive(true);
                        m_baseRenders[j].gameObject.SetActive(false);
                    }
                    m_waittingDatas[j] = WaitingData.defaultValue;
                }
                C3DGameAssist.SwapMesh(m_baseRenders, m_switchRenders, m_ownerObject.transform, m_oriSwitchBones);
            }
            Animation animation = m_ownerObject.GetComponent<Animation>();
            if ((bool)animation)
            {
                // In both modes the Animation, if present, is set to cull based on the owner's
                // renderers.
                animation.cullingType = AnimationCullingType.BasedOnRenderers;
            }
            m_modelDirty = false;
        }

        private void recycleEquip(int i)
        {
            if (null != m_equipObject[i])
            {
                // Saved bones are restored before the object goes back to the pool, so the pooled
                // object carries its saved bone array.
                if (m_oriSwitchBones[i] != null)
                {
                    m_switchRenders[i].bones = m_oriSwitchBones[i];
                }
                m_oriSwitchBones[i] = null;
                GameObjectPool.Instance.Recycle(m_equipObject[i]);
                m_equipObject[i] = null;
                m_switchRenders[i] = null;
            }
        }

        public void reset()
        {
            // Pending loads are cancelled even when Init was never called.
            CancelAllWaitResources();
            if (null == m_ownerObject)
            {
                return;
            }
            SkinnedMeshRenderer[] baseRenders = m_baseRenders;
            foreach (SkinnedMeshRenderer skinnedMeshRenderer in baseRenders)
            {
                if (skinnedMeshRenderer != null)
                {
                    skinnedMeshRenderer.gameObject.SetActive(true);
                }
            }
            for (int j = 0; j < m_equipObject.Length; j++)
            {
                recycleEquip(j);
                m_oriSwitchBones[j] = null;
            }
            SkinnedMeshRenderer component = m_ownerObject.GetComponent<SkinnedMeshRenderer>();
            if (null != component)
            {
                C3DGameAssist.RecycleMesh(component);
                UnityEngine.Object.DestroyImmediate(component);
            }
            m_ownerObject = null;
            Array.Clear(m_baseRenders, 0, m_baseRenders.Length);
            Array.Clear(m_switchRenders, 0, m_baseRenders.Length);
            Array.Clear(m_waittingDatas, 0, m_baseRenders.Length);
            Array.Clear(m_equipObject, 0, m_baseRenders.Length);
            m_isReady = true;
        }
    }
}
