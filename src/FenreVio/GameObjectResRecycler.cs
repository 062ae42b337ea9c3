/*
 * Releases the meshes and materials held by an entity's renderers back to ResCacheHolder's caches,
 * reversing what GameObjectCombiner attached. Each recycle lowers the cache's reference count and
 * clears the slot on the component. The owner is returned as passed.
 */
using UnityEngine;

namespace FenreVio
{
    static class GameObjectResRecycler
    {
        public static GameObject ResRecycleEntityRes(GameObject owner)
        {
            // Collects renderers on the owner and all its descendants. Renderer types other than
            // skinned and mesh renderers are skipped.
            Renderer[] allRenderers = owner.GetComponentsInChildren<Renderer>();
            if (allRenderers != null)
            {
                for (int i = 0; i < allRenderers.Length; i++)
                {
                    SkinnedMeshRenderer skinnedMeshRenderer = allRenderers[i] as SkinnedMeshRenderer;
                    if (skinnedMeshRenderer != null)
                    {
                        ResCacheHolder.instance.m_materialCache.RecycleFromComponent(skinnedMeshRenderer);
                        ResCacheHolder.instance.m_meshCache.RecycleFromComponent(skinnedMeshRenderer);
                    }
                    else
                    {
                        // A plain MeshRenderer keeps its mesh on a sibling MeshFilter, so the mesh
                        // is recycled from that component rather than from the renderer.
                        MeshRenderer meshRenderer = allRenderers[i] as MeshRenderer;

                        if (meshRenderer != null)
                        {
                            ResCacheHolder.instance.m_materialCache.RecycleFromComponent(meshRenderer);
                            MeshFilter meshFilter = meshRenderer.gameObject.GetComponent<MeshFilter>();
                            if (meshFilter != null)
                            {
                                ResCacheHolder.instance.m_meshCache.RecycleFromComponent(meshFilter);
                            }
                        }
                    }
                }
            }

            return owner;
        }
    }
}
