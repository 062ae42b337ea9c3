/*
 * Builds and caches render data for skinned characters. CombineMesh bakes several skinned
 * renderers into one renderer with a merged mesh, a packed texture atlas and remapped uvs, and
 * stores the result with a reference count under a name derived from its source meshes.
 * RecycleMesh detaches that data from a renderer and destroys it once no other user holds the
 * cached entry. SwapMesh instead keeps each renderer's own mesh and rebinds its bones by name to a
 * shared skeleton.
 */
using UnityEngine;
using System.Collections.Generic;

namespace FenreVio
{
    //3D游戏辅助工具类
    //游戏工具基本原则，如果数据可以合并，优先合并
    public static class C3DGameAssist
    {
        /// <summary>
        /// One cached combined result. m_ref counts the renderers using it, and because it is a
        /// struct it must be written back into the dictionary after each change.
        /// </summary>
        struct CombineCache
        {
            public int m_ref;
            public Mesh combineMeshCache;
            public Texture2D combineTexCache;
            public Vector2[] combineUVCache;
        }
        static Dictionary<string, CombineCache> m_cacheData = new Dictionary<string, CombineCache>();
        /// <summary>
        /// Set to true and never changed in this class, so CombineMesh always allocates a new atlas
        /// texture and caches every new result.
        /// </summary>
        static bool useCache = true;
        //模拟资源池回收
        public static void RecycleMesh(SkinnedMeshRenderer render)
        {
            // A renderer missing its mesh, material or texture is logged and left untouched.
            if(render.sharedMesh == null||render.material == null||render.material.mainTexture == null)
            {
                Debug.LogError(string.Format("RecycleMesh error sharedMesh null :{0} material null :{1}"
                    , render.sharedMesh != null
                    , render.sharedMaterial != null));
                return;
            }

            //记录
            Mesh mesh = render.sharedMesh;
            // Reading material gives this renderer its own material instance in Unity, so clearing
            // its texture does not touch other renderers.
            Texture tex = render.material.mainTexture;
            render.sharedMesh = null;
            render.material.mainTexture = null;

            string name = mesh.name;
            CombineCache data;
            // A cached entry still held by other renderers is only decremented. At zero it is
            // removed and its mesh and texture are destroyed, and a mesh not in the cache is
            // destroyed directly.
            if(m_cacheData.TryGetValue(name,out data))
            {
                data.m_ref--;
                if(data.m_ref <= 0)
                {
                    m_cacheData.Remove(name);
                }
                else
                {
                    m_cacheData[name] = data;
                    return;
                }
            }


            Object.Destroy(mesh);
            Object.Destroy(tex);
        }
        //清空相同模型组合后的数据
        public static void ClearCacheCombineData()
        {
            // Forgets every entry without destroying any assets; a later RecycleMesh on a renderer
            // still using one destroys its mesh and texture directly.
            m_cacheData.Clear();
        }
        public static void CombineMesh(SkinnedMeshRenderer mainRender, List<SkinnedMeshRenderer> renders, Transform root)
        {
            //1.合并
            List<CombineInstance> combineInstances = new List<CombineInstance>();
            List<Transform> boneSet = new List<Transform>();
            // Only active transforms under root can become bones. Each renderer bone is matched to
            // the first transform with the same name, and a bone with no match is left out of the
            // list.
            Transform[] boneTransforms = root.GetComponentsInChildren<Transform>(false);
            List<Texture2D> texs = new List<Texture2D>();
            int texWidth = 0;
            int texHeight = 0;
            int uvCount = 0;
            List<Vector2[]> uvsOld = new List<Vector2[]>();
            List<int> uvRects = new List<int>();
            for (int j = 0; j < renders.Count; j++)
            {
                SkinnedMeshRenderer render = renders[j];

                Transform[] renderBones = render.bones;

                //把对应subMesh都添加到列表中
                for (int i = 0; i < render.sharedMesh.subMeshCount; i++)
                {
                    // Each submesh becomes its own combine instance, and all of them are merged
                    // into one submesh below.
                    CombineInstance ci = new CombineInstance();
                    ci.mesh = render.sharedMesh;
                    ci.subMeshIndex = i;
                    combineInstances.Add(ci);
                }

                uvsOld.Add(render.sharedMesh.uv);
                uvCount += render.sharedMesh.uv.Length;
                // uvRects maps each renderer to its index in texs, or to -1 when it has no
                // texture, so the uv pass below can find the matching atlas rect.
                uvRects.Add(render.material.mainTexture != null ? texs.Count : -1);
                if (render.material.mainTexture != null)
                {
                    texs.Add(render.GetComponent<Renderer>().material.mainTexture as Texture2D);
                    // Widths and heights are summed over all textures to size the atlas. Example:
                    // two 256 by 256 textures give 512 by 512 before CMath.get2Pow.
                    texWidth += render.GetComponent<Renderer>().material.mainTexture.width;
                    texHeight += render.GetComponent<Renderer>().material.mainTexture.height;
                }

                //关联骨骼列表
                foreach (Transform rb in renderBones)
                {
                    foreach (Transform tranbone in boneTransforms)
                    {
                        if (tranbone.name != rb.name)
                        {
                            continue;
                        }
                        boneSet.Add(tranbone);
                        break;
                    }
                }
            }

            string combineName = "combine";
            for (int i = 0; i < combineInstances.Count; i++)
            {
                // Each submesh prepends its mesh name, so the key depends on both the meshes and
                // their order. Example: mesh A with two submeshes, then mesh B, gives
                // B_A_A_combine.
                combineName = string.Format("{0}_{1}", combineInstances[i].mesh.name, combineName);
            }

            //缓存判断
            CombineCache cache;
            // A hit reuses the cached mesh, texture and uvs and adds a reference; only the bone
            // list is rebuilt for this root.
            if(m_cacheData.TryGetValue(combineName,out cache))
            {
                //资源缓存只复制资源，不需要改变
                mainRender.sharedMesh = cache.combineMeshCache;
                mainRender.bones = boneSet.ToArray();
                mainRender.material.mainTexture = cache.combineTexCache;
                mainRender.sharedMesh.uv = cache.combineUVCache;
                cache.m_ref++;
                m_cacheData[combineName] = cache;
                return;
            }

            //需要新建的缓存连同资源一块加上去
            mainRender.sharedMesh = new Mesh();
            mainRender.sharedMesh.name = combineName;
            // mergeSubMeshes true yields one submesh for the single material, and useMatrices
            // false keeps the source vertices untransformed.
            mainRender.sharedMesh.CombineMeshes(combineInstances.ToArray(), true, false);
            mainRender.bones = boneSet.ToArray();
            //2.合并贴图
            int w = CMath.get2Pow(texWidth);
            int h = CMath.get2Pow(texHeight);
            Texture2D texNew = null;
            if (useCache)
            {
                texNew = new Texture2D(w, h);
            }
            else if (mainRender.material.mainTexture != null && mainRender.material.mainTexture.width >= w && mainRender.material.mainTexture.height >= h)
                texNew = mainRender.material.mainTexture as Texture2D;
            else
            {
                texNew = new Texture2D(w, h);
            }
            texNew.name = mainRender.sharedMesh.name;
            // PackTextures with zero padding packs into an atlas no larger than maxAltasSize. It
            // returns each texture's rect in 0 to 1 atlas coordinates, in the order of texs.
            Rect[] uvs = texNew.PackTextures(texs.ToArray(), 0, maxAltasSize);
            //3.替换贴图UV信息
            Vector2[] uvTanks = new Vector2[uvCount];
            int uvKeep = 0;
            // Each uv set maps into the rect of its renderer's texture; a renderer without a
            // texture has no rect, and its uvs are left at zero.
            for (int i = 0; i < uvsOld.Count; i++)
            {
                Vector2[] uvarray = uvsOld[i];
                if (uvRects[i] < 0) { uvKeep += uvarray.Length; continue; }
                Rect rect = uvs[uvRects[i]];
                foreach (var uv in uvarray)
                {
                    // Example: uv (0.5, 0.5) in a rect spanning x 0 to 0.5 and y 0.5 to 1 becomes
                    // (0.25, 0.75).
                    uvTanks[uvKeep].x = Mathf.Lerp(rect.xMin, rect.xMax, uv.x);
                    uvTanks[uvKeep].y = Mathf.Lerp(rect.yMin, rect.yMax, uv.y);
                    uvKeep++;
                }
            }
            mainRender.material.mainTexture = texNew;
            mainRender.sharedMesh.uv = uvTanks;

            //加入缓存，下一次可用
            if(useCache)
            {
                // A new entry starts with one reference, held by this mainRender.
                cache = new CombineCache();
                cache.m_ref ++;
                cache.combineMeshCache = mainRender.sharedMesh;
                cache.combineTexCache = texNew;
                cache.combineUVCache = uvTanks;
                m_cacheData.Add(combineName, cache);
            }
        }



        /// <summary>
        /// Largest atlas size handed to PackTextures.
        /// </summary>
        public static int maxAltasSize = 512;

        /// <summary>
        /// Each renderer keeps its own mesh, and its bones are replaced by same-named active
        /// transforms under root. Renderer j takes the root bone of baserenders[j], so baserenders
        /// needs at least as many entries as renders.
        /// </summary>
        public static void SwapMesh(List<SkinnedMeshRenderer> renders, SkinnedMeshRenderer[] baserenders, Transform root)
        {
            Transform[] boneTransforms = root.GetComponentsInChildren<Transform>(false);
            List<Transform> boneSet = new List<Transform>();
            for (int j = 0; j < renders.Count; j++)
            {
                SkinnedMeshRenderer render = renders[j];
                boneSet.Clear();
                Transform[] renderBones = render.bones;
                foreach (Transform rb in renderBones)
                {
                    foreach (Transform tranbone in boneTransforms)
                    {
                        if (tranbone.name != rb.name)
                        {
                            continue;
                        }
                        boneSet.Add(tranbone);
                        break;
                    }
                }
                render.bones = boneSet.ToArray();
                render.rootBone = baserenders[j].rootBone;
            }
        }

    }
}
