/*
 * Dresses a skinned character from four equipment slots, each paired with a base body renderer
 * that Init finds by keyword. PartOn stages a slot's new prefab, taken from the pool at once or
 * loaded asynchronously, and marks the model dirty; the load callbacks fill in the staged object
 * and recompute readiness. OnLateUpdate calls FlushModel once the model is dirty and ready.
 * FlushModel swaps the staged objects into m_equipParts and then either bakes all visible
 * renderers into one combined mesh on the owner or rebinds each renderer to the owner's skeleton.
 * Init must run before any part is put on.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

namespace FenreVio
{
    /// <summary>
    /// Current state of one equipped slot: the pooled object, its renderers, their original bones
    /// and root bones kept for restoring before pooling, and the mask of base slots it hides.
    /// </summary>
    struct EquipPart
    {
        public GameObject _obj;
        public SkinnedMeshRenderer[] _renders;
        public List<Transform[]> _oriBones;
        public List<Transform> _rootBone;
        public int _coverMask;
        /// <summary>
        /// The lists are cleared rather than set to null, so their allocations are reused by the
        /// next equip in this slot.
        /// </summary>
        public void reset()
        {
            _obj = null;
            _renders = null;
            if (_oriBones != null)
            {
                _oriBones.Clear();
            }
            if (_rootBone != null)
            {
                _rootBone.Clear();
            }
            _coverMask = 0;
        }
    }
    /// <summary>
    /// Staging for one slot between PartOn and the next FlushModel; defaultValue is the empty state
    /// that every slot is reset to.
    /// </summary>
    struct EquipWaitingData
    {
        public static readonly EquipWaitingData defaultValue;
        static EquipWaitingData()
        {
            defaultValue.prefab = string.Empty;
            defaultValue.obj = null;
            defaultValue.loadInfo = null;
            defaultValue.isLoading = false;
            defaultValue.coverMask = 0;
        }
        public string prefab;
        public GameObject obj;
        public AsyncLoadInfo loadInfo;
        public bool isLoading;
        public int coverMask;
    }

    public class C3DCharEquipCombiner : IAsyncObject
    {
        GameObject m_ownerObject;
        bool m_modelDirty;
        bool m_isCombine;
        /// <summary>
        /// All four arrays are indexed by slot, and slot i matches CharEquipConst.KEY_WORDS[i].
        /// </summary>
        EquipPart[] m_equipParts = new EquipPart[4];
        SkinnedMeshRenderer[] m_baseRenders = new SkinnedMeshRenderer[4];
        EquipWaitingData[] m_waittingDatas = new EquipWaitingData[4];

        /// <summary>
        /// Scratch list reused by FlushModel and cleared before each use.
        /// </summary>
        List<SkinnedMeshRenderer> renders2Combine = new List<SkinnedMeshRenderer>();

        public C3DCharEquipCombiner(bool isCombine)
        {
            m_isCombine = isCombine;
        }
        //此方法只执行一次，在应用没有实例化出来的时候
        public void Init(GameObject obj)
        {
            m_ownerObject = obj;
            SkinnedMeshRenderer[] renders = m_ownerObject.GetComponentsInChildren<SkinnedMeshRenderer>();
            // For each keyword the last child renderer whose name contains it wins; a keyword with
            // no match leaves that slot's base renderer null.
            for (int i = 0; i < CharEquipConst.KEY_WORDS.Length; i++)
            {
                foreach (SkinnedMeshRenderer render in renders)
                {
                    if (render != null && render.name.Contains(CharEquipConst.KEY_WORDS[i]))
                    {
                        m_baseRenders[i] = render;
                    }
                }
            }
            // Nothing is pending after Init, so the combiner reports ready.
            m_isReady = true;
        }
        public void PartOn(int idx, string prefabPath, int coverMask)
        {
            // Replacing a slot while it is still loading cancels the old request and returns its
            // loader before the slot is restaged.
            if(m_waittingDatas[idx].isLoading)
            {
                CancelWaitResources(m_waittingDatas[idx].loadInfo);
                ResourcesManager.Instance.RecycleLoader(m_waittingDatas[idx].loadInfo);
                m_waittingDatas[idx].loadInfo = null;
            }

            m_waittingDatas[idx] = EquipWaitingData.defaultValue;
            m_waittingDatas[idx].prefab = prefabPath;
            m_waittingDatas[idx].coverMask = coverMask;
            


            // A pool hit is staged at once, inactive and parented to the owner. Otherwise an async
            // load starts with the slot index in nCustomData, so updateForItem knows which slot to
            // fill.
            GameObject gameObject = GameObjectPool.Instance.Instantiate(prefabPath);
            if (gameObject != null)
            {
                gameObject.SetActive(false);
                gameObject.transform.SetParent(m_ownerObject.transform);
                m_waittingDatas[idx].obj = gameObject;
            }
            else
            {
                m_waittingDatas[idx].isLoading = true;
                m_waittingDatas[idx].loadInfo =  ResourcesManager.Instance.AsyncLoadGameObject(prefabPath,
                                LoadPriority.eHigh,
                                AssetBundleSystem.AssetBundleUnloadMode.Early,
                                false);
                m_waittingDatas[idx].loadInfo.nCustomData = idx;
                WaitforResource(Singleton<AsyncObjectQueue>.instance,m_waittingDatas[idx].loadInfo);
            }
            // The swap itself waits for FlushModel; until then the staged object stays inactive
            // and the old part stays equipped.
            m_modelDirty = true;
        }

        public void PartOff(int idx)
        {
            // A pending load is cancelled first; the equipped object is always recycled.
            if (m_waittingDatas[idx].isLoading)
            {
                CancelWaitResources(m_waittingDatas[idx].loadInfo);
                ResourcesManager.Instance.RecycleLoader(m_waittingDatas[idx].loadInfo);
                m_waittingDatas[idx].loadInfo = null;
            }
            // recycleEquip puts the cached bones back before pooling, so the pooled object returns
            // bound to its own skeleton.
            recycleEquip(idx);
            m_waittingDatas[idx] = EquipWaitingData.defaultValue;
            m_equipParts[idx].reset();

            // The next flush then falls back to this slot's base renderer, unless an earlier
            // slot's coverMask hides it.
            m_modelDirty = true;
        }

        protected override void updateForItem(AsyncLoadInfo loadInfo)
        {
            // The slot index comes back through the nCustomData set in PartOn.
            int idx = loadInfo.nCustomData;
            m_waittingDatas[idx].obj = GameObjectPool.Instance.Instantiate(loadInfo.asset as GameObject);
            m_waittingDatas[idx].obj.SetActive(false);
            m_waittingDatas[idx].obj.transform.SetParent(m_ownerObject.transform);
            m_waittingDatas[idx].isLoading = false;
            m_waittingDatas[idx].loadInfo = null;
            ResourcesManager.Instance.RecycleLoader(loadInfo);

            // Readiness is recomputed over all slots, so one finished load does not unblock the
            // flush while another slot is still loading.
            FlushReadyState();
        }

        protected override void updateForBadResource(AsyncLoadInfo loadInfo)
        {
            // A failed load empties the slot's staging, so the flush keeps the part already
            // equipped there, or the base renderer if there is none.
            m_waittingDatas[loadInfo.nCustomData] = EquipWaitingData.defaultValue;
            ResourcesManager.Instance.RecycleLoader(loadInfo);

            FlushReadyState();
        }

        void FlushReadyState()
        {
            // Reports not ready as soon as any slot is still loading; only a full pass with no
            // pending load sets the flag back.
            m_isReady = false;
            foreach (EquipWaitingData data in m_waittingDatas)
            {
                if (data.isLoading)
                {
                    return;
                }
            }
            m_isReady = true;
        }

        public bool OnLateUpdate()
        {
            // Returns true only on the call that rebuilt the model.
            if(m_modelDirty && isReady)
            {
                FlushModel();
                return true;
            }
            return false;
        }
        public void FlushModel()
        {
            if(m_isCombine)
            {
                //处理合并
                SkinnedMeshRenderer render = m_ownerObject.GetComponent<SkinnedMeshRenderer>();
                // The first combine adds a renderer to the owner with its own copy of slot 0's
                // base material and hides every base renderer. Later combines first hand the
                // previous combined mesh and texture back through RecycleMesh.
                if (render == null)
                {
                    render = m_ownerObject.AddComponent<SkinnedMeshRenderer>();
                    render.material = GameObject.Instantiate(m_baseRenders[0].sharedMaterial) as Material;
                    render.material.name = m_ownerObject.name;
                    foreach(SkinnedMeshRenderer r in m_baseRenders)
                    {
                        r.gameObject.SetActive(false);
                    }
                }
                else
                {
                    C3DGameAssist.RecycleMesh(render);
                }

                renders2Combine.Clear();
                int cullingMask = 0;
                // Slots are walked in index order, and cullingMask only holds the masks of parts
                // already seen, so a part can hide base renderers of later slots only. Example: a
                // slot 0 part with coverMask 4 sets bit 2; if slot 2 has no part, 4 & (1 << 2) is
                // nonzero and its base renderer is left out.
                for (int i = 0; i < m_waittingDatas.Length; i++)
                {
                    if (m_waittingDatas[i].obj != null)
                    {
                        // The old part is recycled before the staged one takes its place. Staging
                        // is cleared for every slot, whether or not it held an object.
                        recycleEquip(i);

                        m_equipParts[i]._obj = m_waittingDatas[i].obj;
                        m_equipParts[i]._renders = m_waittingDatas[i].obj.GetComponentsInChildren<SkinnedMeshRenderer>();
                        m_equipParts[i]._coverMask = m_waittingDatas[i].coverMask;
                    }
                    m_waittingDatas[i] = EquipWaitingData.defaultValue;


                    if (m_equipParts[i]._renders != null)
                    {
                        renders2Combine.AddRange(m_equipParts[i]._renders);
                        cullingMask = cullingMask | m_equipParts[i]._coverMask;
                    }
                    else if ((cullingMask & (1 << i)) == 0)
                    {
                        renders2Combine.Add(m_baseRenders[i]);
                    }
                }
                // In this branch the equip objects stay inactive; only their meshes and textures
                // are baked into the owner's renderer.
                C3DGameAssist.CombineMesh(render, renders2Combine, m_ownerObject.transform);
            }
            else
            {
                renders2Combine.Clear();
                int cullingToggle = 0;
                for (int i = 0; i < m_waittingDatas.Length; i++)
                {
                    //部件换装处理
                    if (m_waittingDatas[i].obj != null)
                    {
                        recycleEquip(i);

                        m_equipParts[i]._obj = m_waittingDatas[i].obj;
                        m_equipParts[i]._renders = m_waittingDatas[i].obj.GetComponentsInChildren<SkinnedMeshRenderer>();
                        //缓存原始骨骼数据
                        if (m_equipParts[i]._oriBones == null)
                        {
                            m_equipParts[i]._oriBones = new List<Transform[]>();
                        }
                        if (m_equipParts[i]._rootBone == null)
                        {
                            m_equipParts[i]._rootBone = new List<Transform>();
                        }
                        // Original bones and root bones are recorded in renderer order before
                        // SwapMesh rebinds them to the owner's skeleton, so recycleEquip can
                        // restore them index by index.
                        for(int j = 0;j< m_equipParts[i]._renders.Length;j++)
                        {
                            m_equipParts[i]._oriBones.Add(m_equipParts[i]._renders[j].bones);
                            m_equipParts[i]._rootBone.Add(m_equipParts[i]._renders[j].rootBone);
                        }

                        m_equipParts[i]._coverMask = m_waittingDatas[i].coverMask;
                    }

                    //参与渲染部分添加
                    if (m_equipParts[i]._renders != null)
                    {
                        // A slot with a part shows the part and hides its base renderer, and a
                        // covered slot hides its base renderer. Any other slot shows its base
                        // renderer and adds it to the swap.
                        m_equipParts[i]._obj.SetActive(true);
                        m_baseRenders[i].gameObject.SetActive(false);
                        renders2Combine.AddRange(m_equipParts[i]._renders);
                        cullingToggle = cullingToggle | m_equipParts[i]._coverMask;
                    }
                    else if ((cullingToggle & (1 << i)) == 0)
                    {
                        m_baseRenders[i].gameObject.SetActive(true);
                        renders2Combine.Add(m_baseRenders[i]);
                    }
                    else
                    {
                        m_baseRenders[i].gameObject.SetActive(false);
                    }
                    m_waittingDatas[i] = EquipWaitingData.defaultValue;
                }
                // SwapMesh pairs each collected renderer with the base renderer at the same list
                // position to get its root bone.
                C3DGameAssist.SwapMesh(renders2Combine, m_baseRenders, m_ownerObject.transform);
            }

            //正式驱动时，不再需要其它动画，以节省cpu
            Animation animation = m_ownerObject.GetComponent<Animation>();
            if (animation)
            {
                // BasedOnRenderers lets Unity skip animating while the character's renderers are
                // not visible.
                animation.cullingType = AnimationCullingType.BasedOnRenderers;
            }

            m_modelDirty = false;
        }
        /// <summary>
        /// Does nothing for an empty slot. Bones are restored only when originals were cached,
        /// which happens on the non-combine path.
        /// </summary>
        void recycleEquip(int i)
        {
            if (m_equipParts[i]._obj != null)
            {
                //复原骨骼结构
                if (m_equipParts[i]._oriBones != null)
                {
                    for (int j = 0; j < m_equipParts[i]._renders.Length; j++)
                    {
                        m_equipParts[i]._renders[j].bones = m_equipParts[i]._oriBones[j];
                        m_equipParts[i]._renders[j].rootBone = m_equipParts[i]._rootBone[j];
                    }
                }
                GameObjectPool.Instance.Recycle(m_equipParts[i]._obj);
                m_equipParts[i].reset();
            }
        }
        /// <summary>
        /// Cancels every pending load, even when there is no owner. With an owner it shows the base
        /// renderers again, returns all parts to the pool and removes the combined renderer along
        /// with its mesh, leaving the combiner ready for a new Init.
        /// </summary>
        public void reset()
        {
            renders2Combine.Clear();

            CancelAllWaitResources();
            if(m_ownerObject == null)
            {
                return;
            }
            for (int i = 0; i < m_baseRenders.Length; i++)
            {
                if (m_baseRenders[i] != null)
                {
                    m_baseRenders[i].gameObject.SetActive(true);
                }
            }

            for (int i = 0; i < m_equipParts.Length; i++)
            {
                recycleEquip(i);
                m_equipParts[i].reset();
            }

            SkinnedMeshRenderer render = m_ownerObject.GetComponent<SkinnedMeshRenderer>();
            if (render != null)
            {
                C3DGameAssist.RecycleMesh(render);
                // DestroyImmediate removes the component at once, so a later combine on the same
                // object adds a fresh renderer instead of finding this one.
                GameObject.DestroyImmediate(render);
            }

            m_ownerObject = null;
            Array.Clear(m_baseRenders, 0, m_baseRenders.Length);
            Array.Clear(m_waittingDatas, 0, m_baseRenders.Length);
            m_isReady = true;
        }

    }
}
