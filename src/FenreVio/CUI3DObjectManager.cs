/*
 * Creates, tracks and releases 3D models and vehicles shown in UI, through one shared manager.
 * Each create call takes an object from a pool, or constructs one when the pool returns nothing of
 * the right type. It then initialises the object with a fresh ID at the origin, starts loading it,
 * adds it to the update list and files it by logic ID in one of two dictionaries. Destroy calls
 * undo those steps and return the object to the pool; ClearAll does this for every object at once.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Object = UnityEngine.Object;
using LuaInterface;
#pragma warning disable 649

namespace FenreVio
{
    public class CUI3DObjectManager:UpdateObjectManager
    {
        private static CUI3DObjectManager _instance = null;

        private ObjArrayPool s_ObjectPool = new ObjArrayPool(18, 50);
        private Dictionary<long, C3DUIModel> m_UIModelData = new Dictionary<long, C3DUIModel>();
        private Dictionary<long, UIC3DVehicle> m_UIVehicleData = new Dictionary<long, UIC3DVehicle>();
        /// <summary>
        /// One allocator serves both models and vehicles, so IDs do not repeat across the two
        /// dictionaries.
        /// </summary>
        private IDAllocer_Int64 uiModelIDAllocer = new IDAllocer_Int64(1);

        public C3DUIModel CreateUIModel(string prefab, int animClusterID)
        {
            // The pool is asked with 7 here and 17 for vehicles; the `as` cast gives null if the
            // pooled object is of another type, which also falls back to `new`.
            var mdl = s_ObjectPool.alloc(7) as C3DUIModel;
            if (mdl == null)
            {
                mdl = new C3DUIModel();
            }

            // Init sets m_logicID, which the dictionary Add below relies on; Dictionary.Add throws
            // if that key is already present.
            mdl.Init(uiModelIDAllocer.AllocID(), ObjectType.e_UIModel, prefab, Vector3.zero, Quaternion.identity, false);
            mdl.m_animClusterID = animClusterID;
            mdl.CreateObject(LoadPriority.eHigh);
            addToUpdateList(mdl);
            m_UIModelData.Add(mdl.m_logicID, mdl);
            return mdl;
        }

        public C3DUIModel SyncCreateUIModel(string prefab, int animClusterID)
        {
            var mdl = s_ObjectPool.alloc(7) as C3DUIModel;
            if (mdl == null)
            {
                mdl = new C3DUIModel();
            }

            mdl.Init(uiModelIDAllocer.AllocID(), ObjectType.e_UIModel, prefab, Vector3.zero, Quaternion.identity, false);
            mdl.m_animClusterID = animClusterID;
            // Differs from CreateUIModel only in this call, which uses SyncCreateObject instead of
            // a high-priority CreateObject.
            mdl.SyncCreateObject();
            addToUpdateList(mdl);
            m_UIModelData.Add(mdl.m_logicID, mdl);

            return mdl;
        }

        public UIC3DVehicle CreateUIVehicle(string prefabPath, int animClusterID, LuaFunction initCB)
        {
            var mdl = s_ObjectPool.alloc(17) as UIC3DVehicle;
            if (mdl == null)
            {
                mdl = new UIC3DVehicle();
            }

            mdl.Init(uiModelIDAllocer.AllocID(), ObjectType.e_UIVehicle, prefabPath, Vector3.zero, Quaternion.identity, false);
            mdl.m_animClusterID = animClusterID;
            // The Lua callback receives the vehicle before CreateObject runs, and is disposed
            // after this single call.
            if (initCB != null)
            {
                initCB.Call(mdl);
                initCB.Dispose();
            }

            mdl.CreateObject(LoadPriority.eHigh);

            addToUpdateList(mdl);
            m_UIVehicleData.Add(mdl.m_logicID, mdl);

            return mdl;
        }

        public C3DUIModel GetUIModel(long id)
        {
            C3DUIModel mdl = null;
            if (m_UIModelData.TryGetValue(id, out mdl))
            {
                return mdl;
            }
            return null;
        }

        public UIC3DVehicle GetUIVehicle(long id)
        {
            UIC3DVehicle mdl = null;
            if (m_UIVehicleData.TryGetValue(id, out mdl))
            {
                return mdl;
            }
            return null;
        }

        /// <summary>
        /// Null is ignored; the object is removed by its own m_logicID, and Dictionary.Remove does
        /// nothing if that key is absent.
        /// </summary>
        public void DestoryObj(C3DUIModel obj)
        {
            if (obj == null)
                return;
            removeFromUpdateList(obj);
            m_UIModelData.Remove(obj.m_logicID);
            s_ObjectPool.recycle(obj);
        }

        /// <summary>
        /// Only the model dictionary is searched, so vehicle IDs are ignored here and need
        /// DestroyUIVehicle.
        /// </summary>
        public void DestoryObj(long id)
        {
            C3DUIModel mdl = null;
            if (!m_UIModelData.TryGetValue(id, out mdl))
            {
                return;
            }
            m_UIModelData.Remove(id);
            removeFromUpdateList(mdl);
            s_ObjectPool.recycle(mdl);
        }

        public void DestroyUIVehicle(long id)
        {
            UIC3DVehicle mdl = null;
            if (!m_UIVehicleData.TryGetValue(id, out mdl))
            {
                return;
            }
            m_UIVehicleData.Remove(id);
            removeFromUpdateList(mdl);
            s_ObjectPool.recycle(mdl);
        }

        public void ClearAll()
        {
            // Dictionaries are cleared only after both loops, since changing a Dictionary while
            // enumerating it invalidates the enumerator.
            clearUpdate();

            var iter1 = m_UIModelData.GetEnumerator();
            while (iter1.MoveNext())
            {
                s_ObjectPool.recycle(iter1.Current.Value);
            }

            var iter2 = m_UIVehicleData.GetEnumerator();
            while (iter2.MoveNext())
            {
                s_ObjectPool.recycle(iter2.Current.Value);
            }

            m_UIModelData.Clear();
            m_UIVehicleData.Clear();
        }

        /// <summary>
        /// The private constructor leaves Instance as the only way to get a manager.
        /// </summary>
        private CUI3DObjectManager() { }
        /// <summary>
        /// The instance is created on first access and reused afterwards.
        /// </summary>
        public static CUI3DObjectManager Instance
        {
            get
            {
                if( _instance == null)
                {
                    _instance = new CUI3DObjectManager();
                }
                return _instance;
            }
        }
    }

}
