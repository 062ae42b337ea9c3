/*
 * Every Create method follows one path: Alloc takes a pooled instance for the object type or makes
 * a new one, type-specific fields are set, Init gives it id, path and placement, Register files it
 * and adds it to the update list, and loading starts. DestoryObj undoes whichever registration the
 * entity had (id table, binder set, cutscene slot, main player) before removing it from updates
 * and recycling it. Binders and the cutscene target stay outside the id tables, and binders take
 * ids from their own allocator. The id tables are separate, so a character and a building may
 * share a logic id.
 */
using System.Collections.Generic;
using UnityEngine;
using LuaInterface;

namespace FenreVio
{
    /// <summary>
    /// Creates, registers by logic id, updates and destroys the scene's entities. Each kind has
    /// its own id table (characters of every character type, dynamic objects, buildings, pickups,
    /// dead boxes, vehicles, sub objects); a new entity under a taken id replaces the old one.
    /// Destroyed entities go back to a pool keyed by object type while needCache is set. The
    /// character created as ObjectType.e_Player is the host player's (MainPlayerController).
    /// </summary>
    public class C3DObjectManager : UpdateObjectManager
    {
        /// <summary>
        /// Created on first use of Instance; the constructor is private.
        /// </summary>
        private static C3DObjectManager _instance = null;

        /// <summary>
        /// One pool bucket per ObjectType value, indexed by the type number.
        /// </summary>
        private ObjArrayPool s_ObjectPool = new ObjArrayPool((int)ObjectType.Count, 50);
        private Dictionary<long, Entity> m_chars = new Dictionary<long, Entity>();
        private Dictionary<long, Entity> m_objs = new Dictionary<long, Entity>();
        private Dictionary<long, Entity> m_buildings = new Dictionary<long, Entity>();
        private Dictionary<long, Entity> m_pickups = new Dictionary<long, Entity>();
        private Dictionary<long, Entity> m_deadBoxes = new Dictionary<long, Entity>();
        private Dictionary<long, Entity> m_vehicles = new Dictionary<long, Entity>();
        private Dictionary<long, Entity> m_subObjs = new Dictionary<long, Entity>();
        /// <summary>
        /// Binders have no id table; this set is what ClearAll and DestoryObj use to find them.
        /// </summary>
        private HashSet<Entity> m_binders = new HashSet<Entity>();
        /// <summary>
        /// Binder ids start at 1 and are handed back on destroy, so they may equal ids in the
        /// tables without clashing.
        /// </summary>
        private IDAllocer_Int64 m_binderIDAllocer = new IDAllocer_Int64(1);
        private C3DCutsceneTargetObj m_cutsceneTarget = null;
        /// <summary>
        /// While true, destroyed entities go back to the pool; otherwise they are destroyed
        /// outright.
        /// </summary>
        private bool m_needCache = true;

        private C3DObjectManager() { }

        public static C3DObjectManager Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new C3DObjectManager();
                }
                return _instance;
            }
        }

        public bool needCache
        {
            get { return m_needCache; }
        }

        public void Init()
        {
            // ClearAll runs first, so calling Init again starts from an empty scene.
            ClearAll();
            Debug.Log("C3DObjectManager ready");
        }

        /// <summary>
        /// Every character type shares m_chars; Binder and CutsceneTarget give null, and any type
        /// not named here falls to m_objs, which is where plain dynamic objects land.
        /// </summary>
        private Dictionary<long, Entity> TableOf(ObjectType ot)
        {
            if (Entity.isChar(ot)) return m_chars;
            switch (ot)
            {
                case ObjectType.e_Build: return m_buildings;
                case ObjectType.e_Pickup: return m_pickups;
                case ObjectType.e_DeadBox: return m_deadBoxes;
                case ObjectType.e_Vehicle: return m_vehicles;
                case ObjectType.e_SubObject: return m_subObjs;
                case ObjectType.e_Binder:
                case ObjectType.e_CutsceneTarget: return null;
            }
            return m_objs;
        }

        private T Alloc<T>(ObjectType ot) where T : Entity, new()
        {
            // A pooled instance of another class fails the as cast, so a fresh T is made instead.
            return s_ObjectPool.alloc((int)ot) as T ?? new T();
        }

        /// <summary>
        /// Needs a type with a table: Binder and CutsceneTarget give null here, which is why their
        /// create methods track them on their own.
        /// </summary>
        private void Register(Entity e)
        {
            Dictionary<long, Entity> table = TableOf(e.m_objType);
            Entity old;
            // The old entity is destroyed while the table still maps the id to it, so DestoryObj
            // removes it; then the new one takes the slot.
            if (table.TryGetValue(e.m_logicID, out old))
                DestoryObj(old);
            table[e.m_logicID] = e;
            // Any e_Player registration becomes the host's character; the cast gives null if the
            // entity is not a C3DCharacter.
            if (e.m_objType == ObjectType.e_Player)
                MainPlayerController.Instance.m_Char = e as C3DCharacter;
            addToUpdateList(e);
        }

        private static Entity Find(Dictionary<long, Entity> table, long id)
        {
            Entity e;
            table.TryGetValue(id, out e);
            return e;
        }

        private static Quaternion Yaw(float angle)
        {
            return Quaternion.Euler(0, angle, 0);
        }

        private C3DCharacter NewCharacter(long id, int objType, string path, Vector3 pos, float angle, bool visitable, int animClusterID, string initAnimSet)
        {
            // Shared by the async and sync creators, which differ only in how the object is loaded
            // afterwards.
            C3DCharacter c = Alloc<C3DCharacter>((ObjectType)objType);
            c.m_animClusterID = animClusterID;
            c.initedAnimSet = initAnimSet;
            c.Init(id, (ObjectType)objType, path, pos, Yaw(angle), visitable);
            Register(c);
            return c;
        }

        public C3DCharacter CreateCharacter(long id, int objType, string path, Vector3 pos, float angle = 0f, bool visitable = true, int animClusterID = 1, string initAnimSet = null)
        {
            C3DCharacter c = NewCharacter(id, objType, path, pos, angle, visitable, animClusterID, initAnimSet);
            c.CreateObject(LoadPriority.eNormal);
            return c;
        }

        public C3DCharacter SyncCreateCharacter(long id, int objType, string path, Vector3 pos, float angle = 0f, bool visitable = true, int animClusterID = 1, string initAnimSet = null)
        {
            C3DCharacter c = NewCharacter(id, objType, path, pos, angle, visitable, animClusterID, initAnimSet);
            // Loads at once instead of queuing at normal priority as CreateCharacter does.
            c.SyncCreateObject();
            return c;
        }

        /// <summary>
        /// afterCreate is called once when the object is ready.
        /// </summary>
        public C3DDynamicObject CreateDynamicObject(long id, int objType, string path, Vector3 pos, float angle, bool visitable, LuaFunction afterCreate)
        {
            C3DDynamicObject o = Alloc<C3DDynamicObject>((ObjectType)objType);
            // Pickups, dead boxes and sub objects pass null; the type number decides which table
            // they go to.
            o.m_afterCreate = afterCreate;
            o.Init(id, (ObjectType)objType, path, pos, Yaw(angle), visitable);
            Register(o);
            o.CreateObject(LoadPriority.eNormal);
            return o;
        }

        public C3DDynamicObject CreatePickupObj(long id, string path, Vector3 pos, float angle, bool visitable)
        {
            return CreateDynamicObject(id, (int)ObjectType.e_Pickup, path, pos, angle, visitable, null);
        }

        public C3DDynamicObject CreateDeadBox(long id, string path, Vector3 pos, float angle, bool visitable)
        {
            return CreateDynamicObject(id, (int)ObjectType.e_DeadBox, path, pos, angle, visitable, null);
        }

        public C3DDynamicObject CreateSubObject(long id, string path, Vector3 pos, float angle)
        {
            // Sub objects are always created not visitable.
            return CreateDynamicObject(id, (int)ObjectType.e_SubObject, path, pos, angle, false, null);
        }

        /// <summary>
        /// name is shown on the building's head text.
        /// </summary>
        public C3DCampObject CreateBuilding(long id, string path, Vector3 pos, float angle, bool visitable, string name)
        {
            C3DCampObject b = Alloc<C3DCampObject>(ObjectType.e_Build);
            b.CampObjName = name;
            b.Init(id, ObjectType.e_Build, path, pos, Yaw(angle), visitable);
            Register(b);
            b.CreateObject(LoadPriority.eNormal);
            return b;
        }

        /// <summary>
        /// Makes a building of an object already in the scene, where it stands.
        /// </summary>
        public C3DCampObject AddBuilding(long id, GameObject go, bool visitable)
        {
            C3DCampObject b = Alloc<C3DCampObject>(ObjectType.e_Build);
            // The object's name is used as the path and its current transform as the placement;
            // nothing is loaded, and the given object is attached after registering.
            b.Init(id, ObjectType.e_Build, go.name, go.transform.position, go.transform.rotation, visitable);
            Register(b);
            b.SetGameObject(go);
            return b;
        }

        /// <summary>
        /// initCB is called with the vehicle before it loads.
        /// </summary>
        public C3DVehicle CreateVehicle(long id, string path, Vector3 pos, float angle, LuaFunction initCB, int animClusterID, bool visitable = false)
        {
            C3DVehicle v = Alloc<C3DVehicle>(ObjectType.e_Vehicle);
            v.m_animClusterID = animClusterID;
            v.Init(id, ObjectType.e_Vehicle, path, pos, Yaw(angle), visitable);
            Register(v);
            // initCB runs after the vehicle is registered and before loading starts, then is
            // disposed, so it runs once.
            if (initCB != null)
            {
                initCB.Call(v);
                initCB.Dispose();
            }
            v.CreateObject(LoadPriority.eNormal);
            return v;
        }

        /// <summary>
        /// The cutscene camera entity; a previous one is destroyed first.
        /// </summary>
        public C3DCutsceneTargetObj CreateCutsceneTarget(long id, Vector3 pos, float angle, bool visitable, string path)
        {
            // Only one cutscene target exists; DestoryObj ignores null, so the first call does
            // nothing here.
            DestoryCutsceneObj();
            C3DCutsceneTargetObj t = Alloc<C3DCutsceneTargetObj>(ObjectType.e_CutsceneTarget);
            t.Init(id, ObjectType.e_CutsceneTarget, path, pos, Yaw(angle), visitable);
            m_cutsceneTarget = t;
            // Not registered in any table; the update list and m_cutsceneTarget are its only
            // references here.
            addToUpdateList(t);
            t.CreateObject(LoadPriority.eNormal);
            return t;
        }

        /// <summary>
        /// An attachment for EquipManager, outside the id tables; it loads in the background.
        /// </summary>
        public C3DBinder CreateBinder(string prefabPath, int customData)
        {
            C3DBinder b = Alloc<C3DBinder>(ObjectType.e_Binder);
            b.m_customData = customData;
            // Placed at the origin with no rotation and loaded with eHigh priority, where the
            // other creations use eNormal.
            b.Init(m_binderIDAllocer.AllocID(), ObjectType.e_Binder, prefabPath, Vector3.zero, Quaternion.identity, false);
            m_binders.Add(b);
            addToUpdateList(b);
            b.CreateObject(LoadPriority.eHigh);
            return b;
        }

        /// <summary>
        /// A copy of src under id, registered like src; null for kinds that cannot be cloned.
        /// </summary>
        public Entity Clone(long id, Entity src, bool visitable)
        {
            // The pool bucket is chosen by src.key(); Clone may fill the pooled instance or return
            // null for kinds it cannot copy, in which case the unused instance goes back to the
            // pool.
            Entity pooled = s_ObjectPool.alloc(src.key()) as Entity;
            Entity peer = src.Clone(pooled, id);
            if (peer == null)
            {
                if (pooled != null)
                    s_ObjectPool.recycle(pooled);
                return null;
            }
            peer.m_isVisitable = visitable;
            // Registered under the copy's own type, so it replaces any entity already at id in
            // that table.
            Register(peer);
            return peer;
        }

        /// <summary>
        /// Null when the id is absent or the stored entity is not of the requested class.
        /// </summary>
        public C3DCharacter GetChar(long id) { return Find(m_chars, id) as C3DCharacter; }
        public C3DDynamicObject GetObj(long id) { return Find(m_objs, id) as C3DDynamicObject; }
        public C3DCampObject GetBuilding(long id) { return Find(m_buildings, id) as C3DCampObject; }
        public C3DDynamicObject GetDeadBox(long id) { return Find(m_deadBoxes, id) as C3DDynamicObject; }
        public C3DVehicle GetVehicle(long id) { return Find(m_vehicles, id) as C3DVehicle; }
        public C3DCutsceneTargetObj GetCutsceneTarget() { return m_cutsceneTarget; }
        public C3DDynamicObject GetPickupObj(long id) { return Find(m_pickups, id) as C3DDynamicObject; }
        public C3DDynamicObject GetSubObj(long id) { return Find(m_subObjs, id) as C3DDynamicObject; }

        /// <summary>
        /// Unregisters the entity and resets it (Lua hears OnEntityDestroy) into the pool.
        /// </summary>
        public void DestoryObj(Entity obj)
        {
            if (obj == null)
                return;
            Dictionary<long, Entity> table = TableOf(obj.m_objType);
            // Removes only when the table maps the id to this very object, so destroying an entity
            // that was already replaced never drops its successor.
            if (table != null && Find(table, obj.m_logicID) == obj)
                table.Remove(obj.m_logicID);
            // Remove succeeds only for binders, whose id is then returned to the binder allocator.
            if (m_binders.Remove(obj))
                m_binderIDAllocer.Collect(obj.m_logicID);
            if (obj == m_cutsceneTarget)
                m_cutsceneTarget = null;
            if (obj == MainPlayerController.Instance.m_Char)
                MainPlayerController.Instance.m_Char = null;
            removeFromUpdateList(obj);
            Recycle(obj);
        }

        public void DestoryObj(long id, int objType)
        {
            // Binder and CutsceneTarget types have no table and are ignored here;
            // DestoryCutsceneObj covers the cutscene target.
            Dictionary<long, Entity> table = TableOf((ObjectType)objType);
            if (table != null)
                DestoryObj(Find(table, id));
        }

        public void DestroyBuildingObj(long id) { DestoryObj(Find(m_buildings, id)); }
        public void DestoryPickupObj(long id) { DestoryObj(Find(m_pickups, id)); }
        public void DestoryDeadBox(long id) { DestoryObj(Find(m_deadBoxes, id)); }
        public void DestoryCutsceneObj() { DestoryObj(m_cutsceneTarget); }

        private void Recycle(Entity obj)
        {
            if (m_needCache)
                s_ObjectPool.recycle(obj);
            else
                obj.destory();
        }

        public void ClearAll()
        {
            // Entities are gathered into a list first because DestoryObj removes them from these
            // tables and the set, which would break enumerating them directly.
            List<Entity> all = new List<Entity>(m_binders);
            foreach (Dictionary<long, Entity> table in new[] { m_chars, m_objs, m_buildings, m_pickups, m_deadBoxes, m_vehicles, m_subObjs })
                all.AddRange(table.Values);
            if (m_cutsceneTarget != null)
                all.Add(m_cutsceneTarget);
            foreach (Entity e in all)
                DestoryObj(e);
            clearUpdate();
        }

        /// <summary>
        /// The AOI grid's verdict for an entity: shown entities are created if they have no
        /// object yet (they are skipped while out of range) or made active; hidden ones inactive.
        /// </summary>
        public void ShowObject(Entity obj, bool show)
        {
            // With no object yet, hiding does nothing and showing starts a normal-priority load.
            GameObject go = obj.gameObject;
            if (go != null)
                go.SetActive(show);
            else if (show && obj.isProcessing)
                obj.CreateObject(LoadPriority.eNormal);
        }
    }
}
