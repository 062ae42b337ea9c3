/*
 * Provides the base for pooled scene entities, whose logical state lives apart from the GameObject
 * that may or may not exist. Init records the id, type, prefab path, position and rotation in
 * caches and adds the scene node. CreateObject or SyncCreateObject then take an instance from
 * GameObjectPool or load one; the async path waits until both the GameObject and the entity's
 * extra resources are in before InitCompoment binds transforms, animation, mount points and
 * renderers. A bad prefab is replaced by a default one, and the bad flag then turns off animation,
 * mount points and renderer bookkeeping. DestoryObject tears these down in a set order and returns
 * the instance to the pool, and reset also restores transform and scale defaults.
 */
using UnityEngine;
using LuaInterface;
using FenreVio.AnimSet;
using System.Collections.Generic;
using System;

namespace FenreVio
{
    public abstract class Entity : IAsyncObject, IUpdater, IPoolObj<int>
    {
        #region PoolObj
        /// <summary>
        /// Each subclass supplies the integer under which the object pool files it.
        /// </summary>
        public abstract int key();
        #endregion PoolObj

        #region Fields
        /// <summary>
        /// Exposed to Lua through logicID4Lua, widened to double.
        /// </summary>
        public long m_logicID;

        [NoToLua]
        public ObjectType m_objType;
        /// <summary>
        /// Null until an instance arrives from the pool or a load; DestoryObject recycles it and
        /// sets it back to null.
        /// </summary>
        protected GameObject m_gameObj;
        public bool m_isVisitable = true;

        /// <summary>
        /// While true, the Rotation setter updates only the cache and leaves the GameObject's
        /// rotation alone.
        /// </summary>
        public bool m_isMounted = false;

        /// <summary>
        /// Set when the requested prefab failed and a default prefab stands in. It stops animation
        /// loading, mount-point setup, renderer tracking, extra resource loading, anim sets and the
        /// release in ResetEntityRes.
        /// </summary>
        protected bool m_BadResFlag = false;

        /* scale properties */
        protected float m_scale = 1f;
        /// <summary>
        /// The prefab's own local scale, captured in InitCompoment and put back before the instance
        /// returns to the pool.
        /// </summary>
        protected Vector3 m_oldScale = Vector3.one;
        /// <summary>
        /// Records a Scale set before the GameObject existed, so InitCompoment can apply it later.
        /// </summary>
        protected bool m_scaleDirty = false;

        /* clone properties */
        public bool cloneFlag = false;

        /* entity resources */
        internal ObjResLoader m_resLoader = null;

        /// <summary>
        /// Its isActive state decides whether CreateObject and SyncCreateObject create anything at
        /// all.
        /// </summary>
        protected SceneNodeComponent m_sceneNode = null;

        protected Entity.MountPointManager m_mountPt = new Entity.MountPointManager();
       
        internal AffectorHolder m_affectorHolder = new AffectorHolder();
        internal CEntityBindGfxManager m_bingGfxMgr = null;
        public CBinderManager m_BinderMgr = new CBinderManager();
        protected Animation m_animPlayer = null;
        protected AnimSetDisplayerHolder m_asdHolder = new AnimSetDisplayerHolder();

        public string _prefabName = string.Empty;
        public string _prefixName = string.Empty;
        public string _prefabPath = string.Empty;

        public RenderComponent m_renderComponent = new RenderComponent();

        public CObjMiniMapManager m_miniMap = new CObjMiniMapManager();
        /// <summary>
        /// Nonzero while a delayed DelayInit is pending, so DestoryObject can cancel it.
        /// </summary>
        protected int m_delayTaskID = 0;
        #endregion Fields

        #region Contructors
        public Entity()
        {
            // Every component that keeps a back-reference to the entity is built here, so it
            // exists before Init or any Position write reaches the scene node.
            m_sceneNode = new SceneNodeComponent(this);
            m_sceneNode.enable = true;

            m_resLoader = new ObjResLoader(this);
            m_bingGfxMgr = new CEntityBindGfxManager(this);
            m_miniMap.Init(this);
        }

        #endregion Constructors

        #region Properties
        /// <summary>
        /// The logical id widened to double for the Lua side.
        /// </summary>
        public double logicID4Lua
        {
            get
            {
                return this.m_logicID;
            }
        }
        public int ObjType
        {
            get { return (int)m_objType; }
            set { m_objType = (ObjectType)value; }
        }
        public bool SetTarget(bool isTarget)
        {
            if (m_sceneNode == null)
            {
                return false;
            }
            m_sceneNode.SetTarget(isTarget);
            return true;
        }
        /// <summary>
        /// Any write marks the scale as dirty, so it survives until InitCompoment if no GameObject
        /// exists yet. The value is applied uniformly on all three axes.
        /// </summary>
        public virtual float Scale
        {
            get { return m_scale; }
            set
            {
                m_scaleDirty = true;
                m_scale = value;
                if (m_gameObj != null)
                {
                    m_gameObj.transform.localScale = new Vector3(m_scale, m_scale, m_scale);
                }
            }
        }
        public GameObject gameObject
        {
            get { return m_gameObj; }
        }
        public GameObject m_miniMapIcon
        {
            get { if (m_miniMap != null) return m_miniMap.m_miniMapIcon; else return null; }
        }
        [NoToLua]
        internal SceneNodeComponent SceneNode
        {
            get { return m_sceneNode; }
        }
        #endregion Properties

        #region Initialisation
        [NoToLua]
        public virtual void Init(long logieID, ObjectType ot, string prefabPath, Vector3 position, Quaternion rotation, bool visitable)
        {
            // Readiness is cleared before the new identity is stored, so callers that check
            // isReady treat the entity as unbuilt.
            m_isReady = false;

            m_logicID = logieID;

            m_objType = ot;

            m_isVisitable = visitable;
            _prefabPath = prefabPath;
            _prefixName = ECUnityHelper.GetPrefixName(prefabPath);

            // The Position and Rotation setters fill the caches, which InitCompoment later copies
            // onto the GameObject.
            Position = position;

            Rotation = rotation;

            m_BinderMgr.Init(this);

            // The entity joins the scene only after its position is set.
            m_sceneNode.AddToScene();
        }
        public virtual bool UpdateSceneNode()
        {
            if (m_sceneNode == null)
            {
                return false;
            }
            m_sceneNode.UpdatePosition(this.Position);
            return true;
        }
        /// <summary>
        /// An instance from the pool is used first. On a miss, an async load is queued and the
        /// object arrives later in updateForItem. Extra resources are requested into m_resLoader in
        /// both cases. On a pool hit with resources already ready, initialisation is deferred
        /// through DelayTaskManager. Otherwise whichever of updateForItem and updateForBadResource
        /// completes the set runs it.
        /// </summary>
        [NoToLua]
        public virtual void CreateObject(LoadPriority loadPriority)
        {
            if (!m_sceneNode.isActive)
                return;
            m_gameObj = GameObjectPool.Instance.Instantiate(_prefabPath);
            if (m_gameObj == null)
            {
                var loadInfo = ResourcesManager.Instance.AsyncLoadGameObject(_prefabPath, loadPriority, AssetBundleSystem.AssetBundleUnloadMode.Early, false);
                this.WaitforResource(Singleton<AsyncObjectQueue>.instance, loadInfo);
            }
            EntityResFactory.LoadEntityRes(_prefabPath, m_resLoader);
            if (m_gameObj != null)
            {
                if (this.m_resLoader.CheckReady())
                {
                    m_delayTaskID = Singleton<DelayTaskManager>.instance.DoItDelay(DelayInit, 1);
                }
            }
        }

        /// <summary>
        /// The task id is cleared first, because the task has now run and must not be removed
        /// later.
        /// </summary>
        protected virtual void DelayInit()
        {
            m_delayTaskID = 0;
            this.m_resLoader.FlushEntityState(m_gameObj);
            this.InitCompoment();
        }

        /// <summary>
        /// Loads without waiting. A missing prefab falls back to the default resource for this
        /// object type and sets the bad flag, which skips the extra resource load. InitCompoment
        /// runs at once.
        /// </summary>
        [NoToLua]
        public virtual void SyncCreateObject()
        {
            if (!m_sceneNode.isActive)
                return;
            m_gameObj = GameObjectPool.Instance.Instantiate(_prefabPath);
            if (m_gameObj == null)
            {
                GameObject prefab = ResourcesManager.Instance.LoadGameObject(_prefabPath, AssetBundleSystem.AssetBundleUnloadMode.Early);
                if (prefab == null)
                {
                    m_BadResFlag = true;
                    prefab = ResourcesManager.Instance.LoadGameObject(DefaultResources.GetDefaultResPathByObjectType(m_objType), AssetBundleSystem.AssetBundleUnloadMode.Early);
                }
                m_gameObj = GameObjectPool.Instance.Instantiate(prefab);
            }
            if (!m_BadResFlag)
            {
                EntityResFactory.SyncLoadEntityRes(_prefabPath, m_gameObj);
            }
            InitCompoment();
        }

        [NoToLua]
        public virtual void DestoryObject()
        {

            // Cancels a pending DelayInit, so it cannot initialise an instance that has already
            // been recycled.
            if (m_delayTaskID != 0)
            {
                Singleton<DelayTaskManager>.instance.RemoveTask(m_delayTaskID);
                m_delayTaskID = 0;
            }
            m_bingGfxMgr.OnEntityDestory();
            m_affectorHolder.OnEntityDestory();

            // The Lua destroy callback runs while the GameObject and animation state still exist.
            OnEntityDestroy();

            StopCurAnimSet(true);

            CancelAllWaitResources();

            m_asdHolder.Release();

            m_mountPt.Reset();

            m_BinderMgr.Reset();

            m_miniMap.Reset();

            // Materials are restored from the render states before ResetEntityRes clears the
            // shared meshes and materials.
            resetRenders();

            m_resLoader.reset();

            ResetEntityRes(m_gameObj);

            if (m_animPlayer != null)
            {
                AnimationClipCache.RecycleClip(m_animPlayer);
                m_animPlayer = null;
            }
            _lastPlayAnim = null;

            // Scale and name are put back before recycling, so the pooled instance matches the
            // prefab for its next user.
            if (m_gameObj)
            {
                m_gameObj.transform.localScale = m_oldScale;
                m_gameObj.name = _prefabName;
                GameObjectPool.Instance.Recycle(m_gameObj);
            }
            m_gameObj = null;

            m_isReady = false;

            this.m_BadResFlag = false;
        }

        /// <summary>
        /// Applies only to prefabs registered in EntityDisplayStaticManager and not replaced by a
        /// default. For each skinned renderer it drops a cache reference to the shared mesh and
        /// material and clears them. For each mesh renderer it does the same for the material and
        /// the mesh on its MeshFilter. Other renderer types are left alone.
        /// </summary>
        public void ResetEntityRes(GameObject go)
        {
            if (!EntityDisplayStaticManager.Contains(_prefabPath))
            {
                return;
            }

            if (go == null)
            {
                return;
            }

            if (m_BadResFlag)
            {
                return;
            }

            Renderer[] renderers = go.GetComponentsInChildren<Renderer>();

            if (renderers != null)
            {
                for (int i = 0; i < renderers.Length; i++)
                {
                    SkinnedMeshRenderer skin = renderers[i] as SkinnedMeshRenderer;
                    if (skin != null)
                    {

                        if (skin.sharedMesh != null)
                        {
                            Singleton<ResourcesCacheHandler>.instance.decreaseReferenceCount(skin.sharedMesh);
                        }
                        skin.sharedMesh = null;

                        if (skin.sharedMaterial != null)
                        {
                            Singleton<ResourcesCacheHandler>.instance.decreaseReferenceCount(skin.sharedMaterial);
                        }
                        skin.sharedMaterial = null;
                    }
                    else
                    {
                        MeshRenderer mesh = renderers[i] as MeshRenderer;
                        if (mesh != null)
                        {
                            if (mesh.sharedMaterial != null)
                            {
                                Singleton<ResourcesCacheHandler>.instance.decreaseReferenceCount(mesh.sharedMaterial);
                            }
                            mesh.sharedMaterial = null;

                            MeshFilter filter = mesh.gameObject.GetComponent<MeshFilter>();
                            if (filter != null)
                            {
                                if (filter.sharedMesh != null)
                                {
                                    Singleton<ResourcesCacheHandler>.instance.decreaseReferenceCount(filter.sharedMesh);
                                }
                                filter.sharedMesh = null;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Copies the cached position and rotation onto the object and remembers its name for
        /// DestoryObject. The bone-dependent parts are skipped when a default prefab stands in.
        /// </summary>
        protected virtual void InitCompoment()
        {
            m_gameObj.transform.position = this.Position;
            m_gameObj.transform.rotation = this.Rotation;
            _prefabName = m_gameObj.name;
            m_asdHolder.Owner = this;

            if (!m_BadResFlag)
            {
                m_animPlayer = m_gameObj.GetComponent<Animation>();

                m_mountPt.Init(m_gameObj.transform, _prefixName);

                flushRenders();
            }

            // The original scale is captured before any pending Scale is applied, so m_oldScale
            // always holds the prefab's own value.
            m_oldScale = m_gameObj.transform.localScale;

            if (m_scaleDirty)
            {
                m_gameObj.transform.localScale = new Vector3(m_scale, m_scale, m_scale);
            }
        }

        /// <summary>
        /// Calls the global Lua function OnEntityCreateReady with this entity when it is
        /// registered, and does nothing otherwise.
        /// </summary>
        protected virtual void NoticeLuaEntityReady()
        {
            LuaFunction luaFunc = LuaCallBackHolder.GetFunction("OnEntityCreateReady");
            if (luaFunc != null)
            {
                luaFunc.Call<Entity>(this);
            }
        }

        protected virtual void OnEntityDestroy()
        {
            LuaFunction luaFunc = LuaCallBackHolder.GetFunction("OnEntityDestroy");
            if (luaFunc != null)
            {
                luaFunc.Call<Entity>(this);
            }
        }

        /// <summary>
        /// A GameObject asset becomes the instance; any other asset goes to the resource loader.
        /// Initialisation runs on whichever arrival leaves both the instance present and the loader
        /// ready, and the load-info object is handed back either way.
        /// </summary>
        protected override void updateForItem(AsyncLoadInfo loadInfo)
        {
            if (loadInfo.assetType == typeof(GameObject))
            {
                m_gameObj = GameObjectPool.Instance.Instantiate(loadInfo.asset as GameObject);
            }
            else
            {
                m_resLoader.OnResLoaded(loadInfo, true);
            }

            if (m_gameObj != null && m_resLoader.CheckReady())
            {
                m_resLoader.FlushEntityState(m_gameObj);
                this.InitCompoment();
            }
            ResourcesManager.Instance.RecycleLoader(loadInfo);
        }

        /// <summary>
        /// A failed main prefab is replaced by the generic default prefab and initialised at once,
        /// without waiting for the resource loader. A failed extra resource is reported to the
        /// loader as unsuccessful.
        /// </summary>
        protected override void updateForBadResource(AsyncLoadInfo loadInfo)
        {
            Debug.LogError(string.Format("entity {0} created failed !", loadInfo.m_path));
            if (loadInfo.assetType == typeof(GameObject))
            {
                this.m_BadResFlag = true;

                GameObject prefab = ResourcesManager.Instance.LoadGameObject(DefaultResources.defaultComResPath, AssetBundleSystem.AssetBundleUnloadMode.Early);
                m_gameObj = GameObjectPool.Instance.Instantiate(prefab);
                this.InitCompoment();
            }
            else
            {
                m_resLoader.OnResLoaded(loadInfo, false);
            }
            ResourcesManager.Instance.RecycleLoader(loadInfo);
        }
        #endregion Initialisation

        #region Cleanup
        [NoToLua]
        public virtual void reset()
        {
            // The entity leaves the scene before its position is zeroed.
            ReleaseAngleLock();
            m_sceneNode.RemoveFromScene();
            this.Position = Vector3.zero;
            this.Rotation = Quaternion.identity;
            this.cloneFlag = false;
            this.DestoryObject();
            // Scale state is reset only after DestoryObject, because that method still needs
            // m_oldScale to restore the instance.
            this.m_oldScale = Vector3.one;
            this.m_scaleDirty = false;
            this.m_scale = 1.0f;
        }
        public void destory()
        {
            reset();
        }
        #endregion Cleanup

        #region Renders
        public bool isVisable()
        {
            if (!m_isReady) return false;
            return m_sceneNode.isActive;
        }

        /// <summary>
        /// Rebuilds the tracked renderer list from the instance, keeping only exact MeshRenderer
        /// and SkinnedMeshRenderer types. Each keeps its current shared material as the original.
        /// </summary>
        protected void flushRenders()
        {
            Renderer[] renders = m_gameObj.GetComponentsInChildren<Renderer>();
            m_renderComponent.m_renders.Clear();

            for (int i = 0; i < renders.Length; i++)
            {
                if ((renders[i].GetType() != typeof(MeshRenderer)) && (renders[i].GetType() != typeof(SkinnedMeshRenderer)))
                {
                    continue;
                }

                // A renderer already tracked by any entity in the binder manager is skipped, so
                // each renderer is listed under only one entity.
                bool temp = true; Dictionary<Entity, string>.Enumerator eor = m_BinderMgr.Entitys.GetEnumerator();
                while (eor.MoveNext())
                {

                    List<RenderComponent.RenderState> tryFind2 = eor.Current.Key.m_renderComponent.m_renders;
                    for (int k = 0; k < tryFind2.Count; k++)
                    {
                        if (tryFind2[k].m_render == renders[i])
                        {
                            temp = false;
                            break;

                        }
                    }
                    if (!temp)
                    {
                        break;
                    }
                }
                eor.Dispose();

                if (temp)
                {
                    RenderComponent.RenderState state;

                    state = new RenderComponent.RenderState();
                    state.m_render = renders[i];
                    state.m_oriMaterial = renders[i].sharedMaterial;

                    m_renderComponent.m_renders.Add(state);
                }
            }
        }

        /// <summary>
        /// Each state is copied out, updated and stored back at its index, so the new original
        /// material reaches the list itself.
        /// </summary>
        protected void flushOriMaterial()
        {

            for (int i = 0; i < m_renderComponent.m_renders.Count; i++)
            {
                RenderComponent.RenderState state = m_renderComponent.m_renders[i];
                state.m_oriMaterial = state.m_render.sharedMaterial;
                m_renderComponent.m_renders[i] = state;
            }
        }
        #endregion Renders

        #region Animation
        protected void resetRenders()
        {
            // Materials are restored before the list is cleared, since after clearing the original
            // materials would no longer be known.
            RenderEffectSystem.RestoreMaterial(m_renderComponent);
            m_renderComponent.m_renders.Clear();
        }

        [NoToLua]
        public virtual string BuildRealAnimName(string animName)
        {
            return CharacterAnimStringCache.BuildRealAnimName(_prefixName, animName);
        }
        /// <summary>
        /// Tries the clip cache first. On a miss it loads the clip synchronously from
        /// models/anim/&lt;prefix&gt;/&lt;anim&gt; and asks the cache again, so it returns false if
        /// the load did not fill the cache.
        /// </summary>
        protected bool LoadAnim(string anim)
        {
            if (m_animPlayer == null || m_BadResFlag)
            {
                return false;
            }
            if (AnimationClipCache.TryAddClipTo(anim, m_animPlayer))
            {
                return true;
            }
            string fullPath = string.Format("models/anim/{0}/{1}", _prefixName, anim);

            AnimationClipLoader.Instance.SyncLoadAnim(fullPath, anim);

            return AnimationClipCache.TryAddClipTo(anim, m_animPlayer);
        }

        string _lastPlayAnim;

        /// <summary>
        /// A clip missing from the Animation component is loaded on demand; if that fails, only an
        /// error is logged. A successful cross-fade is remembered for ResumeAnimation.
        /// </summary>
        public virtual void PlayAnimation(string anim, float fadetime)
        {
            if (m_animPlayer != null)
            {
                if (m_animPlayer[anim] == null)
                {
                    if (!LoadAnim(anim))
                    {
                        Debug.LogError("PlayAnimation null," + _prefabPath + "," + anim);
                        return;
                    }
                }
                m_animPlayer.CrossFade(anim, fadetime);
                _lastPlayAnim = anim;
            }
        }

        public virtual void StopAnimation(string anim)
        {
            if (m_animPlayer != null)
            {
                m_animPlayer.Stop(anim);
            }
        }

        /// <summary>
        /// Replays the last clip with a 0.1 fade, but only when nothing is playing.
        /// </summary>
        public virtual void ResumeAnimation()
        {
            if (m_animPlayer != null)
            {
                if (!m_animPlayer.isPlaying && !string.IsNullOrEmpty(_lastPlayAnim))
                {
                    PlayAnimation(_lastPlayAnim, 0.1f);
                }
            }
        }


        /// <summary>
        /// Returns -1 when the entity is not ready or a default prefab stands in.
        /// </summary>
        public virtual int PlayAnimSet(string name, float fadetime, bool iterate = false, bool limitGfx = false)
        {
            if (this.isReady && (!this.m_BadResFlag))
            {
                return m_asdHolder.PlayAnimSet(name, fadetime, iterate, limitGfx);
            }
            return -1;
        }

        public virtual void StopAnimSet(int player_id)
        {
            if (this.isReady)
            {
                m_asdHolder.StopAnimSet(player_id);
            }
        }

        public virtual void StopCurAnimSet(bool immediate = false)
        {
            var eo = m_asdHolder.PlayerDictionary.GetEnumerator();
            while (eo.MoveNext())
            {
                m_asdHolder.StopAnimSet(eo.Current.Key);
            }
            eo.Dispose();

            if (immediate)
            {
                // Ticking with zero time applies the stops now instead of waiting for the next
                // OnLateUpdate.
                m_asdHolder.LateTick(0.0f);
            }
        }
        #endregion Animation

        #region Gfx
        /// <summary>
        /// A null mount point plays the effect with no parent transform. An empty string means the
        /// entity's root transform. A nonzero tag looks the point up through the binder manager.
        /// Returns -1 before the entity is ready.
        /// </summary>
        public virtual int PlayGfx(string path, string mountPoint, int tag, Vector3 offset, Vector3 rotation, float scale, float length, bool bFollow, bool inheritRotation)
        {
            if (!this.isReady)
            {
                return -1;
            }
            Transform go = null;
            if (mountPoint != null)
            {
                go = this.GetMountPoint(mountPoint, tag, mountPoint == string.Empty);
            }
            return GfxManager.Instance.PlayGfx(path, go, offset, rotation, scale, length, bFollow, inheritRotation);
        }

        public virtual void StopGfx(int id)
        {
            GfxManager.Instance.StopGfx(id);
        }
        #endregion Gfx

        #region Sound
        public virtual int PlaySound(string path, float maxDistance, bool follow, float volume)
        {
            // The sound starts at the cached position and follows the transform only when
            // following is requested and the instance is ready.
            Transform transform = follow && isReady ? m_gameObj.transform : null;
            return AudioManager.Instance.Play3DSound(path, this.Position, maxDistance, transform, volume);
        }
        #endregion Sound

        #region BindGfx
        public int BindGfx(string prefabPath, string mount, Vector3 offset, Vector3 rotation)
        {
            // Returns 0 before the entity is ready.
            if (!isReady)
            {
                return 0;
            }
            return m_bingGfxMgr.BindGfx(prefabPath, mount, offset, rotation);
        }

        public void UnbindGfx(int id)
        {
            m_bingGfxMgr.UnbindGfx(id);
        }
        #endregion BindGfx

        #region IUpdater
        public bool valid { get; set; }
        public virtual void OnUpdate(float deltaTime)
        {
        }

        public virtual void OnLateUpdate(float deltaTime)
        {
            m_asdHolder.LateTick(deltaTime);
        }

        public virtual void OnFixedUpdate(float deltaTime)
        {
        }
        #endregion IUpdater

        #region Transform
        /// <summary>
        /// The cache holds the position. The GameObject is updated only when it exists, but the
        /// scene node is updated every time.
        /// </summary>
        public virtual Vector3 Position
        {
            get { return positionCache; }
            set
            {
                positionCache = value;
                if (m_gameObj)
                {
                    m_gameObj.transform.position = value;
                }
                m_sceneNode.UpdatePosition(value);
            }
        }

        public virtual Quaternion Rotation
        {
            get { return rotationCache; }
            set
            {
                rotationCache = value;
                // A mounted entity keeps its GameObject rotation even though the cache changes.
                if (m_gameObj && !m_isMounted)
                {
                    m_gameObj.transform.rotation = value;
                }
            }
        }
        protected bool lockAngle = false;
        protected Vector3 positionCache = Vector3.zero;
        protected Quaternion rotationCache = Quaternion.identity;
        public virtual void LockAngle()
        {
            lockAngle = true;
        }

        public virtual void ReleaseAngleLock()
        {
            lockAngle = false;
        }

        public float angleY
        {
            get { return this.Rotation.eulerAngles.y; }
            set
            {
                // Keeps the X and Z Euler angles and replaces only Y. The change goes through the
                // Rotation setter, so the mount rule still applies.
                Vector3 euler = Rotation.eulerAngles; euler.y = value;
                this.Rotation = Quaternion.Euler(euler);
            }
        }

        #endregion Transform

        #region Misc
        public bool isChar()
        {
            return isChar(m_objType);
        }
        public static bool isChar(ObjectType ot)
        {
            // Four object types count as characters.
            return ot == ObjectType.e_character || ot == ObjectType.e_CombineMonster || ot == ObjectType.e_Player || ot == ObjectType.e_EquipNPC;
        }
        public static bool isObj(ObjectType ot)
        {
            return ot == ObjectType.e_dynamicObj || ot == ObjectType.e_DeadBox;
        }
        public static bool isPickup(ObjectType ot)
        {
            return ot == ObjectType.e_Pickup;
        }

        public static bool isBuild(ObjectType ot)
        {
            return ot == ObjectType.e_Build;
        }

        public static bool isUIModel(ObjectType ot)
        {
            return ot == ObjectType.e_UIModel;
        }

        public static bool isBinder(ObjectType ot)
        {
            return ot == ObjectType.e_Binder;
        }

        public static bool isVehicle(ObjectType ot)
        {
            return ot == ObjectType.e_Vehicle;
        }
        #endregion Misc

        #region MountPoint
        /// <summary>
        /// With an empty name it returns the root transform when isRoot is set and null otherwise.
        /// A nonzero tag sends the lookup to the binder manager, and zero sends it to this entity's
        /// own mount-point cache.
        /// </summary>
        public Transform GetMountPoint(string name, int tag, bool isRoot = false)
        {
            if (string.IsNullOrEmpty(name))
            {
                if (isRoot)
                {
                    return gameObject.transform;
                }
                else
                {
                    return null;
                }
            }
            if (tag != 0)
            {
                return m_BinderMgr.GetMountPoint(tag, name);
            }
            else
            {
                return m_mountPt.FindMountPoint(name);
            }
        }

        /// <summary>
        /// Caches mount-point transforms by name for one model instance. Init clears the cache
        /// before taking the new root and prefix, and DestoryObject resets it.
        /// </summary>
        protected class MountPointManager
        {
            Transform _rootNode;
            string _prefix;

            Dictionary<string, Transform> m_mountCache = new Dictionary<string, Transform>();
            public void Init(Transform root, string prefix)
            {
                Reset();
                _rootNode = root;
                _prefix = prefix;
            }

            public void Reset()
            {
                _rootNode = null;
                _prefix = null;
                m_mountCache.Clear();
            }
            public Transform FindMountPoint(string name)
            {
                Transform target = null;
                // Returns null before InitCompoment or after Reset, and also when a default prefab
                // stands in.
                if (_rootNode == null)
                {
                    return null;
                }
                if (!m_mountCache.TryGetValue(name, out target))
                {
                    // A path from the mount database for this prefix is preferred; otherwise the
                    // whole hierarchy is searched by name.
                    string path = EntityMountDB.Get(_prefix, name);

                    if (path != null)
                    {
                        target = _rootNode.Find(path);
                    }
                    else
                    {
                        target = ForceFindMountPos(name, _rootNode);
                    }
                    // Only hits are cached, so a missing name is searched again on every call.
                    if (target != null)
                    {
                        m_mountCache.Add(name, target);
                    }
                }

                return target;
            }
            /// <summary>
            /// Searches the tree depth-first in preorder. It skips any subtree whose name contains
            /// "Clone", except the root itself, so objects instantiated under the model are not
            /// searched.
            /// </summary>
            Transform ForceFindMountPos(string name, Transform t)
            {
                string tname = t.name;
                if (tname.Contains("Clone") && t != _rootNode)
                {
                    return null;
                }
                if (tname == name)
                {
                    return t;
                }
                else
                {
                    for (int i = 0; i < t.childCount; i++)
                    {
                        var result = ForceFindMountPos(name, t.GetChild(i));
                        if (result != null)
                        {
                            return result;
                        }
                    }
                }
                return null;
            }
        }
        #endregion MountPoint

        public void SetMiniMapIcon(int eMini)
        {
            m_miniMap.SetMiniMapIcon(eMini);
        }
        [NoToLua]
        public virtual Entity Clone(Entity clone, long id)
        {
            // The base entity cannot clone and returns null.
            return null;
        }
    }
}
