/*
 * Sets up and runs a character model shown in the UI. Creation looks up the animation cluster and
 * starts loading its first clips. It then takes a root object and the model prefab from the pool,
 * or loads them, and runs InitCompoment only once the model, the clips and the entity resources
 * are all present. Async results come back through updateForItem and updateForBadResource, and
 * each repeats the same three-way readiness check. Until the model is ready, ToState only records
 * the requested state in m_stateCache, and InitCompoment replays it. RideOn saves the transform
 * that RideOff or OnKickOff restores, and DestoryObject returns both objects to the pool.
 */
using LuaInterface;
using UnityEngine;

namespace FenreVio
{
    public class C3DUIModel : Entity
    {

        //===================动画(state)相关
        protected CharStates m_stateCache;

        /// <summary>
        /// Path of the root container that the model is parented under. DestoryObject renames the
        /// container back to "UIModel" before recycling it.
        /// </summary>
        const string rootPrefabPath = "other/UIModel";
        /// <summary>
        /// The visible model, a child of m_gameObj. It is assigned only in SetUIGameObject and
        /// cleared to null in DestoryObject.
        /// </summary>
        protected GameObject m_uiModel;

        //===================动画(state)相关
        protected AnimStateMachine m_asm;
        internal int m_animClusterID;
        internal AnimationCluster m_animCluster;

        /// <summary>
        /// Vehicle being ridden. It is non-null from a successful RideOn until RideOff or
        /// OnKickOff.
        /// </summary>
        private UIC3DVehicle m_Ride;
        public string m_rideMountPt;

        // 装备特效管理
        private EquipManager m_equipMgr;

        //内置动画初始器
        private AnimIniter m_animIniter;

        /// <summary>
        /// World position, rotation and local scale saved by RideOn and restored on leaving the
        /// ride. Only the x component of the scale is restored, through the uniform Scale setter.
        /// </summary>
        private Vector3 m_cachePosForRide = Vector3.zero;
        private Vector3 m_cacheScaleForRide = Vector3.one;
        private Quaternion m_cacheRotForRide = Quaternion.identity;

        public C3DUIModel()
        {
            m_asm = new AnimStateMachine();
            m_animIniter = new AnimIniter();
            m_equipMgr = new EquipManager();
            m_sceneNode.enable = false;
        }

        // ==========================接口接口=========================

        public AnimStateMachine animPlayer
        {
            get { return m_asm; }
        }

        /// <summary>
        /// Takes the cluster default clamped to at least 1, or 1 when the state machine has no
        /// cluster; for example, a cluster default of 0 yields 1.
        /// </summary>
        public int defaultAnimGrp
        {
            get
            {
                AnimationCluster pAnimCluster = m_asm.AnimCluster;
                if (pAnimCluster != null)
                    return Mathf.Max(pAnimCluster.defaultAnimGrp, 1);
                return 1;
            }
        }

        public override int key()
        {
            return (int)m_objType;
        }

        public override float Scale
        {
            get { return m_scale; }
            // The value is always stored and marked dirty, so that InitCompoment applies it if the
            // model is not ready yet. DestoryObject uses the dirty flag to decide whether to put
            // back the prefab's own scale.
            set
            {
                m_scaleDirty = true;
                m_scale = value;
                if (m_uiModel != null && isReady)
                {
                    m_uiModel.transform.localScale = new Vector3(m_scale, m_scale, m_scale);
                }
            }
        }

        public UIC3DVehicle Ride
        {
            get { return m_Ride; }
        }

        public CharStandState StandState
        {
            get { return m_asm.StandState; }
            // Changing the stand state restarts from e_begin so the matching base animation plays.
            // Before the model is ready this is only cached.
            set
            {
                m_asm.StandState = value;
                ToState(CharStates.e_begin);
            }
        }

        //-------------------动画播放器设置状态-------------    

        // ==========================核心逻辑==========================


        /// <summary>
        /// 创建人物
        /// </summary>
        [NoToLua]
        public override void CreateObject(LoadPriority loadPriority)
        {
            //准备最基本的动画资源
            m_animCluster = AnimDB.GetAnimationCluster(m_animClusterID);
            // Clip loads report back through updateForItem on this entity.
            m_animIniter.Init(m_animCluster.initAnimListID, _prefixName);
            m_animIniter.DoAsyncLoad(this);

            m_gameObj = GameObjectPool.Instance.Instantiate(rootPrefabPath);
            // The pool returns null when the root prefab is not loaded yet. In that case it is
            // loaded synchronously and instantiated from the loaded prefab.
            if (m_gameObj == null)
            {
                // fix rootPrefereb missing bug
                GameObject rootPrefab = ResourcesManager.Instance.LoadGameObject(rootPrefabPath, AssetBundleSystem.AssetBundleUnloadMode.Early);
                m_gameObj = GameObjectPool.Instance.Instantiate(rootPrefab);
            }

            // 创建内部模型
            GameObject goPrefab = GameObjectPool.Instance.Instantiate(_prefabPath);
            if (goPrefab != null)
            {
                // 同步出来就（可能）继承了预生成的特效，也就不需要等特效资源加载完成了
                SetUIGameObject(goPrefab);
            }
            else
            {
                // The loaded prefab arrives in the GameObject branch of updateForItem.
                AsyncLoadInfo loadInfo = ResourcesManager.Instance.AsyncLoadGameObject(_prefabPath, loadPriority);
                WaitforResource(AsyncObjectQueue.instance, loadInfo);
            }

            // 准备模型必要的资源
            EntityResFactory.LoadEntityRes(_prefabPath, m_resLoader);

            // When everything was already available synchronously, no load callback will follow,
            // so DelayInit is scheduled instead. Its task id is kept so that DestoryObject can
            // cancel it.
            if (m_uiModel != null && m_animIniter.CheckReady() && m_resLoader.CheckReady())
            {
                m_delayTaskID = DelayTaskManager.instance.DoItDelay(DelayInit, 1);
            }
        }

        protected override void DelayInit()
        {
            // The task has already run, so its id is cleared to stop DestoryObject from trying to
            // remove it.
            m_delayTaskID = 0;
            m_resLoader.FlushEntityState(m_uiModel);
            InitCompoment();
        }

        /// <summary>
        /// Does the same as CreateObject, but every resource is loaded synchronously, so
        /// InitCompoment runs before the method returns and no readiness check is needed.
        /// </summary>
        [NoToLua]
        public override void SyncCreateObject()
        {
            m_animCluster = AnimDB.GetAnimationCluster(m_animClusterID);
            m_animIniter.Init(m_animCluster.initAnimListID, _prefixName);
            m_animIniter.DoSyncLoad();

            m_gameObj = GameObjectPool.Instance.Instantiate(rootPrefabPath);
            if (m_gameObj == null)
            {
                // fix rootPrefereb missing bug
                GameObject rootPrefab = ResourcesManager.Instance.LoadGameObject(rootPrefabPath, AssetBundleSystem.AssetBundleUnloadMode.Early);
                m_gameObj = GameObjectPool.Instance.Instantiate(rootPrefab);
            }

            GameObject goPrefab = GameObjectPool.Instance.Instantiate(_prefabPath);
            if (goPrefab == null)
            {
                // The pool had no instance, so the prefab is loaded directly and an instance is
                // made from it.
                GameObject mesh = ResourcesManager.Instance.LoadGameObject(_prefabPath, AssetBundleSystem.AssetBundleUnloadMode.Early);
                goPrefab = GameObjectPool.Instance.Instantiate(mesh);
            }

            EntityResFactory.SyncLoadEntityRes(_prefabPath, goPrefab);  

            SetUIGameObject(goPrefab);
            InitCompoment();

        }
          

        //==============================装备处理===================
        public void PutOnEquip(int pos, string rootPath, string prefabPostFixName, int coverMask)
        {
            m_equipMgr.PutOnEquip(pos, rootPath, prefabPostFixName, coverMask);
        }
        public void PutOffEquip(int Pos)
        {
            m_equipMgr.PutOffEquip(Pos);
        }
        //=============================自定义模型控制绑定
        public void Bind(string prefabPath, string mount, int customData, float scale)
        {
            m_equipMgr.Bind(prefabPath, mount, null, Vector3.zero, Vector3.zero, null, customData, scale);
        }
        public void Bind(string prefabPath, string mount, string material, int customData, float scale)
        {
            m_equipMgr.Bind(prefabPath, mount, null, Vector3.zero, Vector3.zero, material, customData, scale);
        }
        public void Bind(string prefabPath, string mount, string dependsMount, string material, Vector3 offset, Vector3 rotation, int customData, float scale)
        {
            m_equipMgr.Bind(prefabPath, mount, dependsMount, offset, rotation, material, customData, scale);
        }

        public void Unbind(string mount)
        {
            m_equipMgr.UnBind(mount);
        }

        public void Unbind(int pos)
        {
            m_equipMgr.UnBind(pos);
        }

        protected override void updateForItem(AsyncLoadInfo loadInfo)
        {
            // Routes each finished load by asset type. Clips go to the initializer, the model
            // becomes m_uiModel, and anything else goes to the resource loader as a success.
            if (loadInfo.assetType == typeof(AnimationClip))
            {
                m_animIniter.OnAnimClipLoaded(loadInfo.asset as AnimationClip, loadInfo.m_path);
            }
            else if (loadInfo.assetType == typeof(GameObject))
            {
                GameObject mesh = GameObjectPool.Instance.Instantiate(loadInfo.asset as GameObject);
                SetUIGameObject(mesh);
            }
            else
            {
                m_resLoader.OnResLoaded(loadInfo, true);
            }

            // The same readiness check as in CreateObject. Whichever callback completes the last
            // of the three parts triggers initialization.
            if (m_uiModel != null && m_animIniter.CheckReady() && m_resLoader.CheckReady())
            {
                m_resLoader.FlushEntityState(m_uiModel);
                InitCompoment();
            }

            // The loader is recycled on every path, after its asset has been consumed.
            ResourcesManager.Instance.RecycleLoader(loadInfo);
        }

        protected override void updateForBadResource(AsyncLoadInfo loadInfo)
        {
            // When the model itself fails, the default character resource takes its place and
            // m_BadResFlag is set. Initialization then runs at once without waiting for clips.
            // InitCompoment skips animation, mount and equipment setup, and OnUpdate, ToState and
            // PlayAnimation do nothing while the flag is set.
            if (loadInfo.assetType == typeof(GameObject))
            {
                m_BadResFlag = true;
                var goPrefab = ResourcesManager.Instance.LoadGameObject(DefaultResources.defaultCharacterResPath, AssetBundleSystem.AssetBundleUnloadMode.Early);
                GameObject go = GameObjectPool.Instance.Instantiate(goPrefab);
                SetUIGameObject(go);
                this.InitCompoment();
            }
            else
            {
                if (loadInfo.assetType == typeof(AnimationClip))
                {
                    m_animIniter.OnAnimClipLoaded(loadInfo.asset as AnimationClip, loadInfo.m_path);
                }
                else
                {
                    // 不是本体资源，就其他Entity级资源
                    m_resLoader.OnResLoaded(loadInfo, false);
                }

                if (m_uiModel != null && m_animIniter.CheckReady() && m_resLoader.CheckReady())
                {
                    m_resLoader.FlushEntityState(m_uiModel);
                    InitCompoment();
                }
            }
            base.updateForBadResource(loadInfo);
        }

        protected override void InitCompoment()
        {
            // The instance name is recorded here so that DestoryObject can restore it before
            // recycling.
            _prefabName = m_uiModel.name;            
            if (!m_BadResFlag)
            {
                m_mountPt.Init(m_uiModel.transform, _prefixName);
                m_equipMgr.OnInit(this, m_uiModel);

                // 初始化动画播放器
                m_animPlayer = m_uiModel.GetComponent<Animation>();
                // AlwaysAnimate keeps animations running even when the renderers are not visible
                // to any camera.
                m_animPlayer.cullingType = AnimationCullingType.AlwaysAnimate;

                //把初始化进来的动画片段加载到动画播放器里面
                m_animIniter.AddAllClipToAnimation(m_animPlayer);

                //设置动画播放状态机
                m_asm.Init(_prefixName, m_animCluster, m_animPlayer);
                //设置动作组
                if (m_asm.WeaponAnimGroup == 0)
                     this.SetAnimGroup(defaultAnimGrp, true);

                // A weapon group of 0 means none was chosen before readiness, so the default group
                // is applied just above. The stand state is then forced to standing.
                m_asm.StandState = CharStandState.e_standing;

                flushRenders();
                // Light probes are switched off for UI display. DestoryObject switches them back
                // on.
                EnableLightProbe(false);
            }

            // The prefab's own scale is captured before any override so that it can be restored
            // before the instance goes back to the pool.
            m_oldScale = m_uiModel.transform.localScale;
            m_asdHolder.Owner = this;

            if (m_scaleDirty)
            {
                m_uiModel.transform.localScale = new Vector3(m_scale, m_scale, m_scale);
            }

            // Readiness must be set before ToState, because ToState forwards to the state machine
            // only when ready. Otherwise the cached state would not be replayed.
            m_isReady = true;
            ToState(m_stateCache);
            NoticeLuaEntityReady();
        }

        [NoToLua]
        public void SetUIGameObject(GameObject go)
        {
            // Prepares an instance to serve as the UI model. It removes any AudioListener
            // immediately and detaches the "HeadText" child and returns it to the pool. It
            // recycles any previously held model and resets the world pose. It puts the whole
            // hierarchy in the "UIModel" layer and parents it under m_gameObj, which both creation
            // paths set beforehand.
            AudioListener listen = go.GetComponentInChildren<AudioListener>();
            if (listen != null)
            {
                GameObject.DestroyImmediate(listen);
            }

            GameObject headText = ECUnityHelper.FindChild(go, "HeadText");
            if (headText != null)
            {
                headText.transform.SetParent(null);
                GameObjectPool.Instance.Recycle(headText);
            }

            if (m_uiModel != null)
            {
                GameObjectPool.Instance.Recycle(m_uiModel);
            }

            m_uiModel = go;
            m_uiModel.transform.position = Vector3.zero;
            m_uiModel.transform.rotation = Quaternion.identity;
            ECUnityHelper.SetLayer(m_uiModel, LayerMask.NameToLayer("UIModel"));

            // Passing false for worldPositionStays makes the zeroed pose local to the root.
            m_uiModel.transform.SetParent(m_gameObj.transform, false);
        }


        /// <summary>
        /// Once the current animation stops playing, every frame falls back to e_begin, which also
        /// overwrites m_stateCache.
        /// </summary>
        public override void OnUpdate(float deltaTime)
        {
            //先判断键合法性，否则会在资源还未加载出来，也未加载失败时报错
            if (!isReady || m_BadResFlag)
            {
                return;
            }

            // 播放完成 播放普通状态
            if (!m_animPlayer.isPlaying)
            {
                ToState(CharStates.e_begin);
            }

            m_asm.OnUpdate(deltaTime);
            base.OnUpdate(deltaTime);
        }

         
        public override void OnLateUpdate(float deltaTime)
        {
            base.OnLateUpdate(deltaTime);
            if (!isReady || m_BadResFlag)
            {
                return;
            }
            // When the equipment manager reports a change, the layer is reapplied to the whole
            // hierarchy, including newly attached objects, and the original materials are
            // refreshed.
            if (m_equipMgr.OnLateUpdate())
            {
                ECUnityHelper.SetLayer(m_uiModel, LayerMask.NameToLayer("UIModel"));
                flushOriMaterial();
            }

        }

        //------------------------状态设置-------------------

        /// <summary>
        /// 播放状态动作
        /// </summary>
        /// <param name="eState">状态</param>
        public void ToState(CharStates eState)
        {
            // The state is cached first so that requests made before readiness, or while a bad
            // resource is in use, can be replayed by InitCompoment, SetAnimGroup and
            // ResumeAnimation.
            m_stateCache = eState;
            // 资源未准备完成

            if (isReady && !m_BadResFlag)
                m_asm.ToState(eState);
        }


        //----------------------------动画API

        [NoToLua]
        public override string BuildRealAnimName(string animName)
        {
            // Resolves the real clip name through AnimDB from the prefix, this model's cluster id
            // and the requested name.
            return AnimDB.GetRealAnimName(_prefixName, m_animClusterID, animName);
        }
                
        public override void PlayAnimation(string anim, float fadetime)
        {
            if (!isReady || m_BadResFlag)
                return;

            m_asm.PlayAnimation(anim, fadetime);
        }

        public void ResetAnimGroup()
        {
            SetAnimGroup(defaultAnimGrp, true);
        }

        public void SetAnimGroup(int animGrp, bool changeState = true)
        {
            // The cached state is replayed only when the group actually changes and changeState is
            // true. For example, going from 1 to 2 replays it, and going from 2 to 2 does not.
            int group = m_asm.WeaponAnimGroup;
            m_asm.WeaponAnimGroup = animGrp;
            if (group != animGrp && changeState)
            {
                ToState(m_stateCache);
            }
        }

        /// <summary>
        /// 删除对象
        /// </summary>
        public override void DestoryObject()
        {
            // Cancels a pending DelayInit so that it never runs on a torn-down object.
            if (m_delayTaskID != 0)
            {
                DelayTaskManager.instance.RemoveTask(m_delayTaskID);
                m_delayTaskID = 0;
            }

            m_affectorHolder.OnEntityDestory();
            OnEntityDestroy();
            EnableLightProbe(true);

            m_stateCache = CharStates.e_begin;

            m_equipMgr.OnGameObjectDestory();
            m_asm.OnOwnerDestory();
            m_animIniter.Reset();
            StopCurAnimSet();
            CancelAllWaitResources();
            m_asdHolder.Release();
            
            m_mountPt.Reset();
            m_BinderMgr.Reset();
            m_miniMap.Reset();
            resetRenders();
            m_resLoader.reset();
            ResetEntityRes(m_uiModel);
            m_animPlayer = null;

            // Scale and name are put back before recycling so that the pooled instance matches the
            // prefab for its next user.
            if (m_uiModel)
            {
                if (m_scaleDirty)
                {
                    m_uiModel.transform.localScale = m_oldScale;
                }
                m_uiModel.name = _prefabName;
                GameObjectPool.Instance.Recycle(m_uiModel);
            }
            m_uiModel = null;

            if (m_gameObj)
            {
                m_gameObj.name = "UIModel";
                GameObjectPool.Instance.Recycle(m_gameObj);
            }
            m_gameObj = null;
            // Clearing readiness, the cluster and the bad-resource flag lets the same object be
            // created again.
            m_isReady = false;
            m_animCluster = null;
            m_BadResFlag = false;
        }


        public override void reset()
        {
            base.reset();
            m_equipMgr.reset();
            m_asm.reset();
            // Also returns the ride transform caches to their defaults. m_Ride itself is left
            // unchanged here.
            m_cachePosForRide = Vector3.zero;
            m_cacheScaleForRide = Vector3.one;
            m_cacheRotForRide = Quaternion.identity;
        }

        void EnableLightProbe(bool enable)
        {
            // Sets every renderer held by the render component to blend probes or to no probes.
            UnityEngine.Rendering.LightProbeUsage lightProbeUsage = enable ? UnityEngine.Rendering.LightProbeUsage.BlendProbes : UnityEngine.Rendering.LightProbeUsage.Off;
            foreach (RenderComponent.RenderState rs in m_renderComponent.m_renders)
            {
                rs.m_render.lightProbeUsage = lightProbeUsage;
            }
        }

		public override void ResumeAnimation ()
		{
			// The cached state is replayed only while the player is still playing. Binders are
			// resumed only once the model is ready.
			if (m_animPlayer != null && m_animPlayer.isPlaying)
			{
				ToState(m_stateCache);
			}

			if (isReady)
				m_BinderMgr.ResumeAnimation();
		}

        /// <summary>
        /// Performs the same restoration as RideOff, but does not ask the ride for permission
        /// through OnPassengerOff. OnRideStateChanged(false) first moves to positionCache, and then
        /// the saved ride position overrides it.
        /// </summary>
        [NoToLua]
		public void OnKickOff()
        {
            if (m_Ride == null)
                return;
            m_Ride = null;
            m_rideMountPt = null;
            OnRideStateChanged(false);            
            Position = m_cachePosForRide;
            m_cachePosForRide = Vector3.zero;

            Rotation = m_cacheRotForRide;
            m_cacheRotForRide = Quaternion.identity;
            
            Scale = m_cacheScaleForRide.x;
            m_cacheScaleForRide = Vector3.one;

        }

        [NoToLua]
		public void SetTurnDir(TURN_DIR td)
        {
            m_asm.TurnDir = td;
        }

        /// <summary>
        /// Entering a ride sets the ride stand state. Leaving sets standing, returns to
        /// positionCache and clears the turn direction; each stand-state change replays e_begin.
        /// </summary>
        [NoToLua]
		public void OnRideStateChanged(bool On)
        {
            if (On)
                StandState = CharStandState.e_ride;
            else
            {
                StandState = CharStandState.e_standing;
                Position = positionCache;
                SetTurnDir(TURN_DIR.none);
            }
        }

		public bool RideOn(UIC3DVehicle ride, string bindTo, bool isDriver)
        {
            // Fails when a bad resource is in use or when the vehicle refuses the passenger. The
            // transform is saved only after the vehicle has accepted.
            if (m_BadResFlag)
                return false;

            if (!ride.OnPassengerOn(this, bindTo, isDriver))
            {
                return false;
            }
            m_cachePosForRide = gameObject.transform.position;
            m_cacheRotForRide = gameObject.transform.rotation;
            m_cacheScaleForRide = gameObject.transform.localScale;

            m_Ride = ride;
            m_rideMountPt = bindTo;
  
            OnRideStateChanged(true);

            return true;
        }


		public void RideOff()
        {
            if (m_Ride == null)
                return;
            // Leaves the ride only when the vehicle agrees. It then clears the ride, switches the
            // stand state, restores the saved transform and resets the caches.
            if (!m_Ride.OnPassengerOff(this))
            {
                return;
            }
            m_Ride = null;
            m_rideMountPt = null;
            OnRideStateChanged(false);
            Position = m_cachePosForRide;
            m_cachePosForRide = Vector3.zero;
            Rotation = m_cacheRotForRide;
            m_cacheRotForRide = Quaternion.identity;
            Scale = m_cacheScaleForRide.x;
            m_cacheScaleForRide = Vector3.one;
        }

    
    } // endof class C3DUIModel

} // endof namespace FenreVio
