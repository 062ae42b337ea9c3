/*
 * Reference-counted caches for Unity meshes, materials and audio clips, keyed both by name and by
 * the object itself. Callers register a loaded object with CacheRes, then attach it to components
 * by name with TryAddResToComponent, which raises its count. RecycleFromComponent reads the object
 * back off a component, lowers the count and clears the slot. With _unloadDelay set, entries whose
 * count reaches zero stay cached until ClearCache(false) finds them older than _delayClearFrame
 * frames. ResCacheHolder keeps one cache per resource type and clears all three together.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace FenreVio
{  
    /// <summary>
    /// One cached object with its key, its count of component attachments, and the frame it was
    /// registered on.
    /// </summary>
    internal class ResourcesCacheInfo<T> where T : UnityEngine.Object
    {
        public string name;
        public T res;
        public int refCount;
        public int cacheFrame;
    }

    /// <summary>
    /// Subclasses decide which component types take the resource and how; this base class owns the
    /// bookkeeping in the two dictionaries.
    /// </summary>
    internal abstract class ResourcesCache<T>  where T : UnityEngine.Object
    {
        protected abstract bool TryAddResToComponentImp(Component com, T res);

        protected abstract void RecycleFromComponentImp(Component com);

        /// <summary>
        /// Returns false without touching the count when the component is null, the name is not
        /// cached, or the subclass rejects the component type. On success the count goes up by one.
        /// </summary>
        public bool TryAddResToComponent(string name, Component com)
        {
            if (com == null)
                return false;

            ResourcesCacheInfo<T> itemInfo = null;

            if (!m_cacheData.TryGetValue(name, out itemInfo))
                return false;


            if (!TryAddResToComponentImp(com,itemInfo.res))
                return false;

            itemInfo.refCount++;

            return true;
        }

        public void RecycleFromComponent(Component com)
        {
            if (com == null)
                return;
            RecycleFromComponentImp(com);
        }

        /// <summary>
        /// A null name falls back to the object's own name. A name already present is ignored, so
        /// the first object cached under it is kept. New entries start at count zero and are
        /// stamped with the current frame, which ClearCache(false) later measures age from.
        /// </summary>
        public void CacheRes(string name, T obj)
        {
            if (name == null)
                name = obj.name;

            if (m_cacheData.ContainsKey(name))
                return;

            ResourcesCacheInfo<T> cacheInfo = new ResourcesCacheInfo<T>();
            cacheInfo.name = name;
            cacheInfo.res = obj;
            cacheInfo.refCount = 0;
            cacheInfo.cacheFrame = UnityEngine.Time.frameCount;
            m_cacheData.Add(name, cacheInfo);
            m_objToInfo.Add(obj, cacheInfo);
        }

        /// <summary>
        /// Lowers the count of a named entry. When delayed unloading is off and the count drops to
        /// zero or below, the entry leaves both dictionaries and is unloaded at once.
        /// </summary>
        protected void OnResRecycle(string name)
        {

            ResourcesCacheInfo<T> itemInfo = null;
            if (m_cacheData.TryGetValue(name, out itemInfo))
            {
                itemInfo.refCount--;
            }
            if (!_unloadDelay && itemInfo.refCount <= 0)
            {
                m_cacheData.Remove(name);
                m_objToInfo.Remove(itemInfo.res);
                ResourcesManager.Instance.UnLoadResource(itemInfo.res);
            }
        }

        /// <summary>
        /// Same as the name overload, but looked up by object, which is all a component can give
        /// back. A null object, such as an empty renderer slot, is ignored.
        /// </summary>
        protected void OnResRecycle(T res)
        {
            if (res == null)
                return;

            ResourcesCacheInfo<T> itemInfo = null;
            if (m_objToInfo.TryGetValue(res, out itemInfo))
            {
                itemInfo.refCount--;
            }
            if (!_unloadDelay && itemInfo.refCount <= 0)
            {
                m_cacheData.Remove(itemInfo.name);
                m_objToInfo.Remove(itemInfo.res);
                ResourcesManager.Instance.UnLoadResource(itemInfo.res);
            }
        }

        public bool Contains(string name)
        {
            return m_cacheData.ContainsKey(name);
        }

        /// <summary>
        /// Lookup by name, used when attaching.
        /// </summary>
        protected Dictionary<string, ResourcesCacheInfo<T>> m_cacheData = new Dictionary<string, ResourcesCacheInfo<T>>();
        /// <summary>
        /// Lookup by object, used when recycling from a component.
        /// </summary>
        protected Dictionary<T, ResourcesCacheInfo<T>> m_objToInfo = new Dictionary<T, ResourcesCacheInfo<T>>();

        /// <summary>
        /// When true, zero-count entries wait for ClearCache(false) instead of being unloaded on
        /// recycle.
        /// </summary>
        internal bool _unloadDelay;
        internal int _delayClearFrame;
        internal string _cacheName;

        /// <summary>
        /// Reused between calls and cleared at the start of each partial clear.
        /// </summary>
        private List<string> _toRemove = new List<string>();
        /// <summary>
        /// With all=true, every entry is unloaded whatever its count. Otherwise only entries with
        /// count zero or below and an age over _delayClearFrame are unloaded. Example with 600: an
        /// entry cached on frame 100 is kept on frame 700 (600 is not over 600) and removed on
        /// frame 701. Age comes from cacheFrame, which is set only in CacheRes.
        /// </summary>
        public void ClearCache(bool all)
        {
            if (all)
            {
                foreach (var v in m_cacheData)
                {
                    ResourcesManager.Instance.UnLoadResource(v.Value.res);
                }
                m_cacheData.Clear();
                m_objToInfo.Clear();
            }
            else
            {
                _toRemove.Clear();
                int curFrame = UnityEngine.Time.frameCount;
                foreach (var v in m_cacheData)
                {
                    ResourcesCacheInfo<T> info = v.Value;
                    if (v.Value.refCount <= 0)
                    {
                        if (curFrame - v.Value.cacheFrame > _delayClearFrame)
                        {
                            _toRemove.Add(v.Key);
                            m_objToInfo.Remove(info.res);
                            ResourcesManager.Instance.UnLoadResource(info.res);
                        }

                    }
                }

                // Keys are removed from m_cacheData after the loop because changing a Dictionary
                // while enumerating it throws.
                for (int i = 0; i < _toRemove.Count; i++)
                {
                    m_cacheData.Remove(_toRemove[i]);
                }
            }
        }

        /// <summary>
        /// Builds the cache name followed by one tab-indented line per entry, such as
        /// "MeshCache\n\tname: body count:2". It is logged only when output is true.
        /// </summary>
        public string DebugInfo(bool output)
        {
            string v = _cacheName;
            foreach (var pair in m_cacheData)
            {
                v = string.Format("{0}\n\tname: {1} count:{2}", v, pair.Key, pair.Value.refCount);
            }
            if (output)
            {
                UnityEngine.Debug.Log(v);
            }
            return v;
        }

    }

    /// <summary>
    /// A mesh goes into a SkinnedMeshRenderer's or a MeshFilter's sharedMesh. Any other component
    /// is rejected.
    /// </summary>
    class MeshCache : ResourcesCache<Mesh>
    {
        protected override bool TryAddResToComponentImp(Component com, Mesh m)
        {
            SkinnedMeshRenderer skinnedRender = com as SkinnedMeshRenderer;
            if (skinnedRender != null)
            {
                skinnedRender.sharedMesh = m;
                return true;
            }
            MeshFilter meshFilter = com as MeshFilter;
            if (meshFilter != null)
            {
                meshFilter.sharedMesh = m;
                return true;
            }
            return false;
        }


        /// <summary>
        /// The current mesh is reported before the slot is nulled, because the object is the only
        /// key available here.
        /// </summary>
        protected override void RecycleFromComponentImp(Component com)
        {

            SkinnedMeshRenderer skinnedRender = com as SkinnedMeshRenderer;
            if (skinnedRender != null)
            {
                OnResRecycle(skinnedRender.sharedMesh);
                skinnedRender.sharedMesh = null;
                return;

            }
            MeshFilter meshFilter = com as MeshFilter;
            if (meshFilter != null)
            {
                OnResRecycle(meshFilter.sharedMesh);
                meshFilter.sharedMesh = null;
                return;
            }
        }
    }

    /// <summary>
    /// Works on any Renderer through its sharedMaterial, so both skinned and plain renderers are
    /// accepted.
    /// </summary>
    class MaterialCache : ResourcesCache<Material>
    {
        protected override bool TryAddResToComponentImp(Component com, Material m)
        {
            Renderer render = com as Renderer;
            if (render == null)
            {
                return false;
            }
            render.sharedMaterial = m;
            return true;
        }


        protected override void RecycleFromComponentImp( Component com)
        {
            Renderer render = com as Renderer;
            if (render == null)
            {
                return;
            }

            OnResRecycle(render.sharedMaterial);
            render.sharedMaterial = null;
        }
    }

    /// <summary>
    /// Clips go into an AudioSource's clip slot. Other components are rejected on attach and
    /// ignored on recycle.
    /// </summary>
    class AudioClipCache : ResourcesCache<AudioClip>
    {

        protected override bool TryAddResToComponentImp(Component com, AudioClip ac)
        {
            AudioSource aus = com as AudioSource;
            if (aus == null)
            {
                return false;
            }
            aus.clip = ac;
            return true;
        }

        protected override void RecycleFromComponentImp( Component com)
        {
            AudioSource aus = com as AudioSource;
            if (aus == null)
            {
                return;
            }

            OnResRecycle(aus.clip);
            aus.clip = null;
        }
    }

    /// <summary>
    /// All three caches delay unloading and are cleared by ClearCache(false) only after more than
    /// 600 frames without references.
    /// </summary>
    public class ResCacheHolder : Singleton<ResCacheHolder>
    {
        internal MeshCache m_meshCache = new MeshCache() { _unloadDelay = true, _cacheName = "MeshCache", _delayClearFrame = 600 };
        internal MaterialCache m_materialCache = new MaterialCache() { _unloadDelay = true, _cacheName = "MaterialCache", _delayClearFrame = 600 };
        internal AudioClipCache m_audioCache = new AudioClipCache() { _unloadDelay = true, _cacheName = "AudioCache", _delayClearFrame = 600 };

        public void ClearCache(bool all)
        {
            m_meshCache.ClearCache(all);
            m_materialCache.ClearCache(all);
            m_audioCache.ClearCache(all);
        }
     }
}
