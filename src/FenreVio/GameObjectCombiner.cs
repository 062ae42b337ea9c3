/*
 * Attaches cached meshes and materials to the named children of an entity GameObject, following a
 * per-prefab render config. EntityDisplayStaticManager supplies the config for the prefab path,
 * and each entry names a child, a mesh and a material. ResCacheHolder's mesh and material caches
 * do each assignment and count the reference. A failed assignment is logged and the loop moves on,
 * so one bad entry never stops the rest. The same owner is always returned, whether or not
 * anything was assigned.
 */
using UnityEngine;

namespace FenreVio
{
    static class GameObjectCombiner
    {
        public static GameObject CombineEntity(GameObject owner, string prefabPath)
        {

            // With no config for this path the owner is returned untouched, so prefabs without an
            // entry pass through unchanged.
            EntiyDisplayStatic cfg = EntityDisplayStaticManager.Get(prefabPath);
            if (cfg == null)
            {
                return owner;
            }

            for (int i = 0; i < cfg.m_renderSt.Count; i++)
            {
                RenderStatic r = cfg.m_renderSt[i];
                GameObject curChild = ECUnityHelper.FindChild(owner, r.m_ownerName);
                if (curChild == null)
                    continue;

                // Filter entries put the mesh on a MeshFilter and the material on a MeshRenderer
                // of the same child. If the MeshFilter is missing, neither is assigned. If only
                // the MeshRenderer is missing, the mesh stays assigned without a material.
                if (r.m_isFilter)
                {
                    MeshFilter meshFilter = curChild.GetComponent<MeshFilter>();
                    if (meshFilter == null)
                        continue;

                    if(!ResCacheHolder.instance.m_meshCache.TryAddResToComponent(r.m_meshName,meshFilter))
                    {
                        UnityEngine.Debug.LogError(string.Format("{0} add mesh {1} error",r.m_ownerName,r.m_meshName));                    
                    }


                    MeshRenderer meshRenderer = curChild.GetComponent<MeshRenderer>();
                    if (meshRenderer == null)
                        continue;

                    if (!ResCacheHolder.instance.m_materialCache.TryAddResToComponent(r.m_materialName, meshRenderer))
                    {
                        UnityEngine.Debug.LogError(string.Format("{0} add material {1} error", r.m_ownerName, r.m_materialName));
                    }
                }
                else
                {
                    // Skinned entries take both mesh and material from one SkinnedMeshRenderer.
                    // Here the material is assigned before the mesh.
                    SkinnedMeshRenderer skinnedRender = curChild.GetComponent<SkinnedMeshRenderer>();
                    if (skinnedRender == null)
                        continue;

                    if (!ResCacheHolder.instance.m_materialCache.TryAddResToComponent(r.m_materialName, skinnedRender))
                    {
                        UnityEngine.Debug.LogError(string.Format("{0} add material {1} error", r.m_ownerName, r.m_materialName));
                    }
                    if (!ResCacheHolder.instance.m_meshCache.TryAddResToComponent(r.m_meshName, skinnedRender))
                    {
                        UnityEngine.Debug.LogError(string.Format("{0} add mesh {1} error", r.m_ownerName, r.m_meshName));
                    }
                    
                }
            }

            
            return owner;
        }
    }
}
