/*
 * Swaps the meshes, materials and bone bindings of up to four skinned mesh renderers on a
 * character, so equipment parts can be shown and later removed with the originals put back. Init
 * must run first. It records each slot's original renderer state and the transform table that bone
 * indices refer to. PartOn either applies an equip at once through SyncPartOn, or stages per-slot
 * wait data and loads. The async callbacks fill that wait data in, FlushReadyState tracks it, and
 * OnLateUpdate calls FlushModel once nothing is pending. Meshes and materials come from the
 * resource cache with reference counts, which are taken when staged or bound and released when a
 * slot is cleared, restored or cancelled.
 */
using System;
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.UI;

namespace FenreVio
{
    /// <summary>
    /// 3d Equip Swaper
    /// </summary>

    class C3DEquipSwaper : IAsyncObject
    {
        /// <summary>
        /// Number of renderer slots. A cover mask uses bit i for slot i, so only its low four bits
        /// are read.
        /// </summary>
        private const int SLOT_COUNT = 4;

        /// <summary>
        /// Per slot, the renderer plus its original mesh, material, root bone and bones, and
        /// whether it currently shows those originals (m_isOri).
        /// </summary>
        SMRSlot[] m_slot = new SMRSlot[SLOT_COUNT];
        /// <summary>
        /// Per slot, resources staged by PartOn that FlushModel has not bound yet. The array is
        /// indexed by render position, not by equip index.
        /// </summary>
        EquipWait[] m_waittingDatas = new EquipWait[SLOT_COUNT];
        /// <summary>
        /// Per equip index, the prefab path and cover mask last put on. PartOff reads the mask back
        /// to learn which slots to restore.
        /// </summary>
        EquipSlot[] m_equip = new EquipSlot[SLOT_COUNT];
        GameObject m_ownerObject;

        /// <summary>
        /// Bone lookup table. Equip render data stores bones as indices into this array, so its
        /// order must match the order that data was built for: depth-first children under the
        /// chosen root, with the root included.
        /// </summary>
        Transform[] m_transforms;

        /// <summary>
        /// Set by PartOn and cleared by FlushModel. Together with readiness, it gates OnLateUpdate.
        /// </summary>
        bool m_modelDirty;

        public C3DEquipSwaper()
        { }

        /// <summary>
        /// Must run before any other call. For each keyword i, slot i takes the first renderer
        /// whose name contains that keyword and keeps its original state. If no renderer matches,
        /// the slot stays at SMRSlot.defauleValue with no renderer, and the clear and restore
        /// helpers skip it.
        /// </summary>
        public void Init(GameObject obj)
        {
            m_ownerObject = obj;

            // Renderers are gathered once here. Slots keep references to them, so renderers added
            // to the object later are never swapped.
            SkinnedMeshRenderer[] smrs = m_ownerObject.GetComponentsInChildren<SkinnedMeshRenderer>();

            for (int i = 0; i < CharEquipConst.KEY_WORDS.Length; ++i)
            {
                m_slot[i] = SMRSlot.defauleValue;

                foreach (SkinnedMeshRenderer smr in smrs)
                {
                    if (smr != null && smr.name.Contains(CharEquipConst.KEY_WORDS[i]))
                    {
                        m_slot[i] = new SMRSlot();
                        m_slot[i].m_smr = smr;
                        m_slot[i].m_oriMesh = smr.sharedMesh;
                        m_slot[i].m_oriMaterial = smr.sharedMaterial;
                        m_slot[i].m_oriRootBone = smr.rootBone;
                        m_slot[i].m_oriBones = smr.bones;
                        m_slot[i].m_isOri = true;

                        break;
                    }
                }
            }

            // Bones are resolved under a child named "000" when one exists, and otherwise under
            // the whole owner object.
            Transform root = m_ownerObject.transform.Find("000");
            if (root != null)
            {
                m_transforms = root.GetComponentsInChildren<Transform>();
            }
            else
            {
                m_transforms = m_ownerObject.GetComponentsInChildren<Transform>();
            }

            // Nothing is loading yet, so the object is ready as soon as Init finishes.
            m_isReady = true;
        }

        /// <summary>
        /// Shows equip idx on the slots its display data lists. With bSync it applies everything
        /// now. Otherwise it only stages loads, and the visible model stays unchanged until
        /// OnLateUpdate finds the model both dirty and ready.
        /// </summary>
        public void PartOn(int idx, string prefabPath, int coverMask, bool bSync)
        {
            if (bSync)
            {
                SyncPartOn(idx, prefabPath, coverMask);
                return;
            }


            EquipDisplayStatic dpStatic = EquipDisplayStaticManager.Get(prefabPath);
            if (dpStatic == null)
            {
                Debug.LogError(string.Format("{0} did not reg in DisplayDB", prefabPath));
                return;
            }

            // Drops pending loads on every slot the cover mask claims, so stale loads from an
            // earlier equip cannot land later. For example, coverMask 5 (binary 0101) cancels
            // slots 0 and 2.
            for (int i = 0; i < m_waittingDatas.Length; ++i)
            {
                int check = 0x1 << i;
                if ((coverMask & check) > 0)
                {
                    cancelLoad(i);
                }
            }

            for (int i = 0; i < dpStatic.m_renderSt.Length; ++i)
            {
                int pos = dpStatic.m_renderSt[i].m_pos;

                // The wait entry starts fresh. m_supportIdx links it back to the equip, so failure
                // handling and FlushModel can find that equip's mask.
                m_waittingDatas[pos] = EquipWait.defaultValue;
                m_waittingDatas[pos].m_supportIdx = idx;
                m_waittingDatas[pos].m_st = dpStatic.m_renderSt[i];


                m_waittingDatas[pos].m_meshWD.m_path = dpStatic.m_renderSt[i].m_mesh;
                // On a cache hit, the mesh is used at once and its reference count is raised. On a
                // miss, a high-priority async load starts, tagged with the slot position in
                // nCustomData, which updateForItem uses to find this wait entry.
                ResourceCacheInfo rci = Singleton<ResourcesCacheHandler>.instance.TryGetCache(dpStatic.m_renderSt[i].m_mesh);
                if (rci == null)
                {
                    m_waittingDatas[pos].m_meshWD.m_isLoading = true;
                    m_waittingDatas[pos].m_meshWD.m_loadInfo = ResourcesManager.Instance.AsyncLoadResource<Mesh>(dpStatic.m_renderSt[i].m_mesh, ".asset", LoadPriority.eHigh, AssetBundleSystem.AssetBundleUnloadMode.Early, false);
                    m_waittingDatas[pos].m_meshWD.m_loadInfo.nCustomData = pos;
                    WaitforResource(Singleton<AsyncObjectQueue>.instance, m_waittingDatas[pos].m_meshWD.m_loadInfo);
                }
                else
                {
                    m_waittingDatas[pos].m_meshWD.m_isLoading = false;
                    m_waittingDatas[pos].m_meshWD.m_res = rci.m_res;
                    rci.increaseReferenceCount();
                }

                m_waittingDatas[pos].m_materialWD.m_path = dpStatic.m_renderSt[i].m_material;
                // The material follows the same cache-or-load path as the mesh, with its own
                // loader and its own reference.
                ResourceCacheInfo mrci = Singleton<ResourcesCacheHandler>.instance.TryGetCache(dpStatic.m_renderSt[i].m_material);
                if (mrci == null)
                {
                    m_waittingDatas[pos].m_materialWD.m_isLoading = true;
                    m_waittingDatas[pos].m_materialWD.m_loadInfo = ResourcesManager.Instance.AsyncLoadResource<Material>(dpStatic.m_renderSt[i].m_material, ".mat", LoadPriority.eHigh, AssetBundleSystem.AssetBundleUnloadMode.Early, false);
                    m_waittingDatas[pos].m_materialWD.m_loadInfo.nCustomData = pos;
                    WaitforResource(Singleton<AsyncObjectQueue>.instance, m_waittingDatas[pos].m_materialWD.m_loadInfo);
                }
                else
                {
                    m_waittingDatas[pos].m_materialWD.m_isLoading = false;
                    m_waittingDatas[pos].m_materialWD.m_res = mrci.m_res;
                    mrci.increaseReferenceCount();
                }
            }

            // The equip record is stored so that FlushModel can read this mask when it clears
            // covered slots.
            m_equip[idx].m_prefab = prefabPath;
            m_equip[idx].m_mask = coverMask;

            m_modelDirty = true;
        }

        /// <summary>
        /// Synchronous variant. It loads each mesh and material now, reading and filling the cache,
        /// then clears the covered slots and binds the results directly. It does not touch
        /// m_modelDirty.
        /// </summary>
        void SyncPartOn(int idx, string prefabPath, int coverMask)
        {
            EquipDisplayStatic dpStatic = EquipDisplayStaticManager.Get(prefabPath);
            if (dpStatic == null)
            {
                Debug.LogError(string.Format("{0} did not reg in DisplayDB", prefabPath));
                return;
            }

            m_equip[idx].m_prefab = prefabPath;
            m_equip[idx].m_mask = coverMask;

            for (int i = 0; i < m_waittingDatas.Length; ++i)
            {
                int check = 0x1 << i;
                if ((coverMask & check) > 0)
                {
                    cancelLoad(i);
                }
            }

            // Covered slots are blanked before anything is assigned. A slot in the mask but absent
            // from the render data therefore ends up empty rather than showing its original.
            // clearSMRSlot releases any equip resources the slot held.
            for (int i = 0; i < SLOT_COUNT; ++i)
            {
                int check = 0x1 << i;
                if ((check & coverMask) > 0)
                {
                    clearSMRSlot(i);
                }
            }

            for (int i = 0; i < dpStatic.m_renderSt.Length; ++i)
            {
                EquipRenderStatic erStatic = dpStatic.m_renderSt[i];

                ResourceCacheInfo rci = Singleton<ResourcesCacheHandler>.instance.TryGetCache(erStatic.m_mesh);
                if (rci == null)
                {
                    Mesh msh = ResourcesManager.Instance.LoadResource<Mesh>(erStatic.m_mesh, ".asset", AssetBundleSystem.AssetBundleUnloadMode.Early, false);
                    if (msh != null)
                    {
                        rci = Singleton<ResourcesCacheHandler>.instance.CacheRes(erStatic.m_mesh, msh);
                    }
                }
                // An entry whose mesh or material can be neither found nor loaded is skipped,
                // which leaves that slot as it was after clearing.
                if (rci == null)
                {
                    Debug.LogError(string.Format("equip {0} syncload mesh {1} failed!", prefabPath, erStatic.m_mesh));
                    continue;
                }

                ResourceCacheInfo mrci = Singleton<ResourcesCacheHandler>.instance.TryGetCache(erStatic.m_material);
                if (mrci == null)
                {
                    Material mat = ResourcesManager.Instance.LoadResource<Material>(erStatic.m_material, ".mat", AssetBundleSystem.AssetBundleUnloadMode.Early, false);
                    if (mat != null)
                    {
                        mrci = Singleton<ResourcesCacheHandler>.instance.CacheRes(erStatic.m_material, mat);
                    }
                }
                if (mrci == null)
                {
                    Debug.LogError(string.Format("equip {0} syncload mesh {1} failed!", prefabPath, erStatic.m_material));
                    continue;
                }

                // Each assignment takes one cache reference. releaseSlotRes gives it back when the
                // slot is later cleared or restored.
                int pos = erStatic.m_pos;
                m_slot[pos].m_smr.sharedMesh = rci.m_res as Mesh;
                            rci.increaseReferenceCount();
                m_slot[pos].m_smr.sharedMaterial = mrci.m_res as Material;
                            mrci.increaseReferenceCount();

                {
                    // tmpBones is reused scratch. Bone indices outside the transform table are
                    // logged and skipped, so the bone array can come out shorter than the render
                    // data lists.
                    tmpBones.Clear();

                    for (int j = 0; j < erStatic.m_bones.Length; ++j)
                    { 
                        int boneIdx = erStatic.m_bones[j];
                        if (boneIdx < 0 || boneIdx >= m_transforms.Length)
                        {
                            Debug.LogError(string.Format("error bone idx in {0} pos:{1} idx:{2}", m_equip[pos].m_prefab, pos, boneIdx));
                            continue;
                        }
                        tmpBones.Add(m_transforms[boneIdx]);
                    }
                    m_slot[pos].m_smr.bones = tmpBones.ToArray();
                }

                {
                    // A bad root bone index is logged, and the renderer keeps its current root
                    // bone.
                    int rootBoneIdx = erStatic.m_rootBone;
                    if (rootBoneIdx < 0 || rootBoneIdx >= m_transforms.Length)
                    {
                        Debug.LogError(string.Format("error rootbone idx in {0} pos:{1} idx:{2}", m_equip[pos].m_prefab, pos, rootBoneIdx));
                    }
                    else
                    {
                        m_slot[pos].m_smr.rootBone = m_transforms[rootBoneIdx];
                    }
                }

                // Marks the slot as holding cached equip resources, so restore and clear will
                // release them.
                m_slot[pos].m_isOri = false;
            }

            // With BasedOnRenderers, Unity stops animating the object while its renderers are not
            // visible. The setting is applied again after each swap.
            Animation anim = m_ownerObject.GetComponent<Animation>();
            if (anim)
            {
                anim.cullingType = AnimationCullingType.BasedOnRenderers;
            }
        }

        /// <summary>
        /// Undoes equip idx. Each slot in its stored mask has pending loads cancelled and gets its
        /// original mesh, material and bones back. A stored mask of 0 changes no slot.
        /// </summary>
        public void PartOff( int idx)
        {
            int mask = m_equip[idx].m_mask;

            for (int i = 0; i < SLOT_COUNT; ++i)
            {
                int check = 0x1 << i;
                if ((check & mask) > 0)
                {
                    cancelLoad(i);
                    restoreSMRSlot(i);
                }
            }

            m_equip[idx] = EquipSlot.defaultValue;
        }

        /// <summary>
        /// Callback for a finished async load. nCustomData gives the slot, and assetType picks mesh
        /// or material. The asset is cached, one reference is taken for the wait entry, the loader
        /// is recycled, and readiness is recomputed.
        /// </summary>
        protected override void updateForItem(AsyncLoadInfo loadInfo)
        {
            int idx = loadInfo.nCustomData;

            if (loadInfo.assetType == typeof(Mesh))
            {
                m_waittingDatas[idx].m_meshWD.m_isLoading = false;
                m_waittingDatas[idx].m_meshWD.m_loadInfo = null;

                ResourceCacheInfo rci = Singleton<ResourcesCacheHandler>.instance.CacheRes(m_waittingDatas[idx].m_meshWD.m_path, loadInfo.asset);
                m_waittingDatas[idx].m_meshWD.m_res = rci.m_res;
                rci.increaseReferenceCount();

                ResourcesManager.Instance.RecycleLoader(loadInfo);
            }
            else if (loadInfo.assetType == typeof(Material))
            {
                m_waittingDatas[idx].m_materialWD.m_isLoading = false;
                m_waittingDatas[idx].m_materialWD.m_loadInfo = null;

                ResourceCacheInfo rci = Singleton<ResourcesCacheHandler>.instance.CacheRes(m_waittingDatas[idx].m_materialWD.m_path, loadInfo.asset);
                m_waittingDatas[idx].m_materialWD.m_res = rci.m_res;
                rci.increaseReferenceCount();

                ResourcesManager.Instance.RecycleLoader(loadInfo);
            }

            FlushReadyState();
        }

        /// <summary>
        /// Callback for a failed load. The equip that asked for it is dropped from m_equip and that
        /// slot's wait data is reset, so FlushModel skips the slot. Readiness is recomputed so the
        /// other slots can still flush.
        /// </summary>
        protected override void updateForBadResource(AsyncLoadInfo loadInfo)
        {
            int idx = loadInfo.nCustomData;

            if (loadInfo.assetType == typeof(Mesh))
            {
                Debug.LogError(string.Format("load equip mesh {0} failed!", loadInfo.m_path));
            }
            else if (loadInfo.assetType == typeof(Material))
            {
                Debug.LogError(string.Format("load equip material {0} failed!", loadInfo.m_path));
            }

            if (m_waittingDatas[idx].m_supportIdx >= 0)
            {
                m_equip[m_waittingDatas[idx].m_supportIdx] = EquipSlot.defaultValue;
            }
            m_waittingDatas[idx] = EquipWait.defaultValue;

            FlushReadyState();
        }

        /// <summary>
        /// The object is ready only when no slot has a mesh or material still loading. The loop
        /// returns at the first waiting slot, which leaves m_isReady false.
        /// </summary>
        void FlushReadyState()
        {
            m_isReady = false;
            for (int i = 0, length = m_waittingDatas.Length; i < length; ++i)
            {
                if (isWaiting(i))
                {
                    return;
                }
            }
            m_isReady = true;
        }
        /// <summary>
        /// Applies staged parts once per change. It returns true only on the frame in which
        /// FlushModel ran.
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
        /// Works in two passes. The first clears every slot covered by the mask of any equip with
        /// staged data, and the second binds the staged resources. Clearing first means no mask can
        /// blank a slot that has already been filled. For example, an equip staging slot 1 with
        /// mask 0b0011 blanks slots 0 and 1, then only slot 1 is refilled, so slot 0 stays empty.
        /// </summary>
        public void FlushModel()
        {
            for (int i = 0, length = m_waittingDatas.Length; i < length; ++i)
            {
                if (m_waittingDatas[i].m_st == null) continue;

                int supportIdx = m_waittingDatas[i].m_supportIdx;
                int mask = m_equip[supportIdx].m_mask;

                for (int j = 0, jLength = SLOT_COUNT; j < jLength; ++j)
                {
                    int check = 0x1 << j;
                    if ((check & mask) > 0)
                    {
                        clearSMRSlot(j);
                    }
                }
            }

            // The slot index equals the render position stored by PartOn, so wait entry i binds to
            // renderer i.
            for (int i = 0, length = m_waittingDatas.Length; i < length; ++i)
            {
                if (m_waittingDatas[i].m_st == null) continue;

                m_slot[i].m_smr.sharedMesh = m_waittingDatas[i].m_meshWD.m_res as Mesh;
                m_slot[i].m_smr.sharedMaterial = m_waittingDatas[i].m_materialWD.m_res as Material;

                {
                    tmpBones.Clear();

                    for (int j = 0; j < m_waittingDatas[i].m_st.m_bones.Length; ++j)
                    {
                        int boneIdx = m_waittingDatas[i].m_st.m_bones[j];
                        if (boneIdx < 0 || boneIdx >= m_transforms.Length)
                        {
                            Debug.LogError(string.Format("error bone idx in {0} pos:{1} idx:{2}", m_equip[i].m_prefab, i, boneIdx));
                            continue;
                        }
                        tmpBones.Add(m_transforms[boneIdx]);
                    }
                    m_slot[i].m_smr.bones = tmpBones.ToArray();
                }

                {
                    int rootBoneIdx = m_waittingDatas[i].m_st.m_rootBone;
                    if (rootBoneIdx < 0 || rootBoneIdx >= m_transforms.Length)
                    {
                        Debug.LogError(string.Format("error rootbone idx in {0} pos:{1} idx:{2}", m_equip[i].m_prefab, i, rootBoneIdx));
                    }
                    else
                    {
                        m_slot[i].m_smr.rootBone = m_transforms[rootBoneIdx];
                    }
                }

                m_slot[i].m_isOri = false;
                // The wait entry is reset without a release, which hands its cache references over
                // to the renderer. releaseSlotRes gives them back later.
                m_waittingDatas[i] = EquipWait.defaultValue;
            }

            Animation anim = m_ownerObject.GetComponent<Animation>();
            if (anim)
            {
                anim.cullingType = AnimationCullingType.BasedOnRenderers;
            }

            m_modelDirty = false;
        }


        /// <summary>
        /// Returns the object to its pre-Init state. It cancels all waits, restores the renderers
        /// while the owner still exists, releases staged references, and clears every slot and
        /// equip record. Init must be called again before further use.
        /// </summary>
        public void reset()
        {
            CancelAllWaitResources();
            for (int i = 0; i < SLOT_COUNT; ++i)
            {
                if (m_ownerObject != null)
                {
                    restoreSMRSlot(i);
                }
                cancelLoad(i);
                m_slot[i] = SMRSlot.defauleValue;
                m_equip[i] = EquipSlot.defaultValue;
            }
            m_ownerObject = null;
            m_transforms = null;
            m_isReady = true;
        }

        /// <summary>
        /// Puts back the original mesh, material, root bone and bones. If the slot was not showing
        /// its originals, the equip resources are released first.
        /// </summary>
        void restoreSMRSlot(int i)
        {
            if (m_slot[i].m_smr == null) return;

            if (!m_slot[i].m_isOri)
            {
                releaseSlotRes(i);
            }

            m_slot[i].m_smr.sharedMesh = m_slot[i].m_oriMesh;
            m_slot[i].m_smr.sharedMaterial = m_slot[i].m_oriMaterial;
            m_slot[i].m_smr.rootBone = m_slot[i].m_oriRootBone;
            m_slot[i].m_smr.bones = m_slot[i].m_oriBones;

            m_slot[i].m_isOri = true;
        }
        /// <summary>
        /// Blanks the renderer and marks the slot as non-original, so a later restore still calls
        /// releaseSlotRes. Because the mesh and material are null by then, that release does
        /// nothing.
        /// </summary>
        void clearSMRSlot(int i)
        {
            if (m_slot[i].m_smr == null) return;

            if (!m_slot[i].m_isOri)
            {
                releaseSlotRes(i);
            }

            m_slot[i].m_smr.sharedMesh = null;
            m_slot[i].m_smr.sharedMaterial = null;
            m_slot[i].m_smr.rootBone = null;
            m_slot[i].m_smr.bones = null;

            m_slot[i].m_isOri = false;
        }

        /// <summary>
        /// A wait entry counts as pending only while its path is set and its loading flag is on.
        /// Cache hits and finished loads have the flag off.
        /// </summary>
        bool isWaiting(int idx)
        {
            return (m_waittingDatas[idx].m_meshWD.m_path != null && m_waittingDatas[idx].m_meshWD.m_isLoading)
                || (m_waittingDatas[idx].m_materialWD.m_path != null && m_waittingDatas[idx].m_materialWD.m_isLoading);
        }

        /// <summary>
        /// Stops any in-flight loads for the slot and recycles their loaders. It then releases
        /// references the entry already held, from cache hits or finished loads, and resets the
        /// entry.
        /// </summary>
        void cancelLoad(int idx)
        {
            if (m_waittingDatas[idx].m_meshWD.m_isLoading)
            {
                CancelWaitResources(m_waittingDatas[idx].m_meshWD.m_loadInfo);
                ResourcesManager.Instance.RecycleLoader(m_waittingDatas[idx].m_meshWD.m_loadInfo);
            }

            if (m_waittingDatas[idx].m_materialWD.m_isLoading)
            {
                CancelWaitResources(m_waittingDatas[idx].m_materialWD.m_loadInfo);
                ResourcesManager.Instance.RecycleLoader(m_waittingDatas[idx].m_materialWD.m_loadInfo);
            }

            releaseWaittingRes(idx);
            m_waittingDatas[idx] = EquipWait.defaultValue;
        }

        /// <summary>
        /// Gives back the references taken for staged resources and nulls them, so a second call
        /// cannot release them twice.
        /// </summary>
        void releaseWaittingRes(int idx)
        {
            if (m_waittingDatas[idx].m_meshWD.m_res != null)
            {
                Singleton<ResourcesCacheHandler>.instance.decreaseReferenceCount(m_waittingDatas[idx].m_meshWD.m_res);
            }
            m_waittingDatas[idx].m_meshWD.m_res = null;

            if (m_waittingDatas[idx].m_materialWD.m_res != null)
            {
                Singleton<ResourcesCacheHandler>.instance.decreaseReferenceCount(m_waittingDatas[idx].m_materialWD.m_res);
            }
            m_waittingDatas[idx].m_materialWD.m_res = null;
        }
        /// <summary>
        /// Releases the references held through the renderer's current mesh and material, then
        /// clears both. Callers then assign either the originals or nulls.
        /// </summary>
        void releaseSlotRes(int idx)
        {
            if (m_slot[idx].m_smr.sharedMesh != null)
            {
                Singleton<ResourcesCacheHandler>.instance.decreaseReferenceCount(m_slot[idx].m_smr.sharedMesh);
            }

            if (m_slot[idx].m_smr.sharedMaterial != null)
            {
                Singleton<ResourcesCacheHandler>.instance.decreaseReferenceCount(m_slot[idx].m_smr.sharedMaterial);
            }

            m_slot[idx].m_smr.sharedMesh = null;
            m_slot[idx].m_smr.sharedMaterial = null;
        }

        /// <summary>
        /// Shared scratch list for building bone arrays. ToArray copies it into a new array for
        /// each renderer, so clearing it for the next slot leaves earlier arrays intact.
        /// </summary>
        private List<Transform> tmpBones = new List<Transform>();
    }
}
