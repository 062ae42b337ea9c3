/*
 * Runs a vehicle entity that moves, turns, plays state animations and carries C3DCharacter riders.
 * Creation matches the character flow: look up the cluster, start loading clips, take the prefab
 * from the pool or load it asynchronously, and run InitCompoment only when the object, clips and
 * entity resources are all ready. Riders join through OnPassengerOn, which puts them in
 * m_passengerSet and a pending list. After readiness, each OnUpdate binds the pending riders whose
 * own models are ready. Position, rotation and state changes are pushed to passengers, and turn
 * direction is pushed to the driver. Movement and rotation advance every frame, even before
 * readiness.
 */
using System.Collections.Generic;
using LuaInterface;
using UnityEngine;

namespace FenreVio
{

    public class C3DVehicle : Entity
    {
        /// <summary>
        /// A rider waiting to be bound, together with the mount name to bind it to.
        /// </summary>
        private struct RiderCacheData
        {
            public C3DCharacter m_rider;
            public string m_mount;
        }
        public MoveAgent m_moveAgent;
        public SmoothRotater m_smoothRotater;

        /// <summary>
        /// Default turn speed used by TurnTo(angle, immediate) and by the non-immediate form of
        /// LookAt.
        /// </summary>
        public float angleSpeed;

        //=======动画播放相关
        private bool m_enableAnimEvt = false;
        private AnimStateMachine m_asm;
        //动作状态枚举缓存
        private CharStates m_stateCache;
        //动作事件管理器
        private AnimEventManager m_animEvtMgr;
        // 内置动画初始器
        private AnimIniter m_animIniter;

        public int m_animClusterID;
        internal AnimationCluster m_animCluster;
        

        /// <summary>
        /// At most one driver exists, and it is also in m_passengerSet. Only the driver receives
        /// turn-direction changes.
        /// </summary>
        private C3DCharacter m_driver = null;
        private HashSet<C3DCharacter> m_passengerSet;
        /// <summary>
        /// Riders that have been added but not yet bound. InitCompoment rebuilds this list from the
        /// passenger set.
        /// </summary>
        private List<RiderCacheData> _cacheList = new List<RiderCacheData>();

        /// <summary>
        /// Id of the running state animation set, or 0 when none is running.
        /// </summary>
        private int _curAnimSetID = 0;
        /// <summary>
        /// One animation-set name per state, indexed by the state's integer value. Names are set
        /// with SetStateAnimSet and cleared in reset.
        /// </summary>
        private string[] _stateAnimSets = new string[5];

        /// <summary>
        /// Facing yaw and flag armed by StopMoveTo, applied in OnUpdate when the move agent stops.
        /// </summary>
        private float stopFace_dir = 0f;
        private bool stopAnim_when_reach = false;
       
        //构造方式和3DObj统一，便于使用EntityFactory
        public C3DVehicle()
        {
            m_moveAgent = new MoveAgent();
            m_smoothRotater = new SmoothRotater();
            m_asm = new AnimStateMachine();
            m_animEvtMgr = new AnimEventManager();
            m_passengerSet = new HashSet<C3DCharacter>();
            m_animIniter = new AnimIniter();
        }
                
        //==============成员访问================
        public C3DCharacter Driver
        {
            get { return m_driver; }
        }

        public bool hasDriver
        {
            get { return m_driver != null; }
        }

        public override Vector3 Position
        {
            get { return base.Position; }
            // Passengers follow every position change. When animation events are enabled, the
            // region id at x,z becomes the event area group.
            set
            {
                base.Position = value;
                foreach (var p in m_passengerSet)
                {
                    p.UpdatePositionByVehicle(value);
                }
                if (m_enableAnimEvt)
                {
                    m_animEvtMgr.AreaGroup = CGamePathFinder.GetRegionID(value.x, value.z);
                }
            }
        }

        public override Quaternion Rotation
        {
            get { return base.Rotation; }
            // Passengers receive the exact rotation before the vehicle's own rotation is set.
            set
            {
                foreach (var p in m_passengerSet)
                {
                    p.Rotation = value;
                }
                base.Rotation = value;
            }
        }
        

        //==============自定义接口==============


        public override int key()
        {
            return (int)m_objType;
        }

        [NoToLua]
        public override void CreateObject(LoadPriority loadPriority)
        {
            // Nothing is loaded while the scene node is inactive.
            if (!m_sceneNode.isActive)
            {
                return;
            }

            m_animCluster = AnimDB.GetAnimationCluster(m_animClusterID);
            m_animIniter.Init(m_animCluster.initAnimListID, _prefixName);

            m_gameObj = GameObjectPool.Instance.Instantiate(_prefabPath);
            if (m_gameObj == null)
            {
                AsyncLoadInfo loadInfo = ResourcesManager.Instance.AsyncLoadGameObject(_prefabPath, loadPriority);
                WaitforResource(AsyncObjectQueue.instance, loadInfo);
            }

            // Before readiness this only records the group, since SetAnimGroup forwards to the
            // state machine only when ready.
            SetAnimGroup(m_animCluster.defaultAnimGrp);

            // 异步初始化动画
            m_animIniter.DoAsyncLoad(this);

            // 准备模型必要的资源
            EntityResFactory.LoadEntityRes(_prefabPath, m_resLoader);

            //---初始化数据---end

            if (m_gameObj != null && m_animIniter.CheckReady() && m_resLoader.CheckReady())
            {
                // Everything was available synchronously, so no load callback will arrive;
                // initialization is scheduled through DelayTaskManager instead.
                m_delayTaskID = DelayTaskManager.instance.DoItDelay(DelayInit, 1);
            }
        }

        protected override void updateForItem(AsyncLoadInfo loadInfo)
        {
            if (loadInfo.assetType == typeof(AnimationClip))
            {
                m_animIniter.OnAnimClipLoaded(loadInfo.asset as AnimationClip, loadInfo.m_path);
            }
            else if (loadInfo.assetType == typeof(GameObject))
            {
                // The loaded prefab instance becomes the vehicle's game object directly.
                m_gameObj = GameObjectPool.Instance.Instantiate(loadInfo.asset as GameObject);
            }
            else
            {
                m_resLoader.OnResLoaded(loadInfo, true);
            }

            if (m_gameObj != null && m_animIniter.CheckReady() && m_resLoader.CheckReady())
            {
                m_resLoader.FlushEntityState(m_gameObj);
                InitCompoment();
            }

            // The loader is recycled on every path.
            ResourcesManager.Instance.RecycleLoader(loadInfo);
        }

        protected override void updateForBadResource(AsyncLoadInfo loadInfo)
        {
            if (loadInfo.assetType == typeof(GameObject))
            {
                // When the vehicle prefab fails, all passengers are kicked off and initialization
                // never runs, so the vehicle stays not ready.
                AllPassengerOff();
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

                if (m_gameObj != null && m_animIniter.CheckReady() && m_resLoader.CheckReady())
                {
                    m_resLoader.FlushEntityState(m_gameObj);
                    InitCompoment();
                }
            }

            base.updateForBadResource(loadInfo);
        }

        protected override void InitCompoment()
        {
            // m_animPlayer is used right after the base initialization. A weapon group of 0 means
            // none was chosen, so group 1 is applied.
            base.InitCompoment();
            // 初始化动画播放器
            m_animIniter.AddAllClipToAnimation(m_animPlayer);
            m_asm.Init(_prefixName, m_animCluster, m_animPlayer);
            if (m_asm.WeaponAnimGroup == 0)
                this.SetAnimGroup(1);
            m_animEvtMgr.Init(this);
            m_smoothRotater.turnThreshold = 5.0f;
            // Readiness must be set before ToState so that the cached state reaches the state
            // machine and the passengers.
            m_isReady = true;
            ToState(m_stateCache);
           
            // Every current passenger is queued again with its own m_rideMountPt, so that riders
            // who joined before readiness get bound in OnUpdate.
            _cacheList.Clear();
            foreach (C3DCharacter c in m_passengerSet)
            { 
                RiderCacheData data;
                data.m_rider = c;
                data.m_mount = c.m_rideMountPt;
                _cacheList.Add(data);
            }
            NoticeLuaEntityReady();
        }

        /// <summary>
        /// The new set takes effect on the next ToState into that state.
        /// </summary>
        public void SetStateAnimSet(CharStates state, string animset)
        {
            _stateAnimSets[(int)state] = animset;
        }

        private void ToState(CharStates eState)
        {
            // The state is cached even when not ready. When ready, it is forwarded to the state
            // machine and to every passenger.
            bool isSameState = m_stateCache == eState;
            m_stateCache = eState;

            if (!isReady)
                return;

            m_asm.ToState(eState);

            foreach (C3DCharacter p in m_passengerSet)
            {
                p.ToState(eState);
            }


            // 播放状态集动作
            if (!isSameState || _curAnimSetID == 0)
            {
                if (_curAnimSetID != 0)
                    StopAnimSet(_curAnimSetID);

                _curAnimSetID = 0;
                if (!string.IsNullOrEmpty(_stateAnimSets[(int)eState]))
                {
                    // 状态集动作播放完成后依然维持在播放最后一帧，调用回调而不是直接回归平常状态的理由为：反复调用导致的问题
                    _curAnimSetID = PlayAnimSet(_stateAnimSets[(int)eState], 0.5f, true, false);
                }
            }
        }

        public override void DestoryObject()
        {
            // Passengers are unbound from the binder but stay in the passenger set. Pending binds,
            // movement and rotation are stopped before the base teardown.
            foreach (C3DCharacter c in m_passengerSet)
            {
                m_BinderMgr.UnBind(c);
            }
            _cacheList.Clear();
            m_moveAgent.Stop();
            m_smoothRotater.Stop();
            _curAnimSetID = 0;
            m_asm.OnOwnerDestory();
            base.DestoryObject();
			m_animIniter.Reset();
            m_animCluster = null;
        }
        public override void reset()
        {
            // Every passenger is kicked off first, then the cached state, the event flag and all
            // state animation sets are cleared.
            AllPassengerOff();
            m_stateCache = CharStates.e_begin;
            m_enableAnimEvt = false;
            System.Array.Clear(_stateAnimSets, 0, _stateAnimSets.Length);
            m_asm.reset();
            base.reset();
        }

        public void SetBaseSpeed(float walk_speed, float run_speed)
        {
            m_asm.SetBaseSpeed(walk_speed, run_speed);
        }

        public override void OnUpdate(float deltaTime)
        {
            // Rotation and movement advance before the readiness check. When rotation finishes,
            // the turn direction is cleared.
            if (m_smoothRotater.isRotating)
            {
                Rotation = m_smoothRotater.OnUpdate(Rotation, deltaTime);
                if (!m_smoothRotater.isRotating)
                {
                    SetTurnDir(TURN_DIR.none);
                }
            }

            if (m_moveAgent.isMoving)
            {
                Position = m_moveAgent.OnUpdate(Position, deltaTime);

                // On arriving with the StopMoveTo flag set, the vehicle snaps to the stored
                // facing, disarms the flag and returns to e_begin.
                if (!m_moveAgent.isMoving && stopAnim_when_reach)
                {
                    TurnTo(stopFace_dir, true);   // 到达终点后站到指定位置
                    stopAnim_when_reach = false;
                    ToState(CharStates.e_begin);
                }
            }

            if (!isReady)
                return;

            // 添加上人
            for (int i = _cacheList.Count - 1; i >= 0; --i)
            {
                if (_cacheList[i].m_rider.isReady)
                {
                    m_BinderMgr.Bind(_cacheList[i].m_mount, _cacheList[i].m_rider, Vector3.zero, Quaternion.Euler(0, -90, 0), 1f);
                    _cacheList[i].m_rider.OnRideStateChanged(true);
                    _cacheList.RemoveAt(i);
                }
            }

            m_asm.OnUpdate(deltaTime);

            if (m_enableAnimEvt)
            {
                m_animEvtMgr.OnAnimUpdate(deltaTime);
            }

            base.OnUpdate(deltaTime);
        }

        //----------------------------动画API

        public override void PlayAnimation(string anim, float fadetime)
        {
            if (!isReady)
                return;

            m_asm.PlayAnimation(anim, fadetime);
        }

        public override void StopAnimation(string anim)
        {
            if (!isReady)
                return;
            m_asm.StopAnim(anim,0);
        }



        [NoToLua]
        public bool OnPassengerOn(C3DCharacter cc, string bindTo, bool isDriver)
        {
            // 防止重复添加
            if (m_passengerSet.Contains(cc)) 
            {
                return false;
            }

            if (hasDriver && isDriver)
            {
                Debug.Log(string.Format("already have a driver {0}, {1} is illegal", m_driver.m_logicID, cc.m_logicID));
                return false;
            }

            if (isDriver)
            {
                m_driver = cc;          
            }
            m_passengerSet.Add(cc);
            RiderCacheData data = new RiderCacheData();
            data.m_rider = cc;
            data.m_mount = bindTo;
            _cacheList.Add(data);
            return true;
        }

        [NoToLua]
        public bool OnPassengerOff(C3DCharacter cc)
        {
            // Returns false for a rider that is not a passenger. Otherwise it drops the rider's
            // pending entries, clears the driver if needed and unbinds it. The rider itself is not
            // notified.
            if (!m_passengerSet.Remove(cc))
            {
                return false;
            }
            _cacheList.RemoveAll(d => d.m_rider == cc);
            if (m_driver == cc)
            {
                m_driver = null;
			}
            m_BinderMgr.UnBind(cc);    
            return true;
        }

        

        /// <summary>
        /// Unbinds each passenger and tells it through OnKickOff before clearing the set and the
        /// driver.
        /// </summary>
        public void AllPassengerOff()
        {
            foreach (C3DCharacter c in m_passengerSet)
            {
                m_BinderMgr.UnBind(c);
                c.OnKickOff();
            }
            m_passengerSet.Clear();
            m_driver = null;
        }

        public void KickPassengerOff(C3DCharacter cc)
        {
            // Does the same removal as OnPassengerOff, and also notifies the rider through
            // OnKickOff.
            if (!m_passengerSet.Remove(cc))
            {
                return;
            }
            _cacheList.RemoveAll(d => d.m_rider == cc);
            if (m_driver == cc) { 
                m_driver = null;
            }
            m_BinderMgr.UnBind(cc);
            cc.OnKickOff();
        }

        public void MoveTo(Vector3 pos, float speed)
        {
            m_moveAgent.MoveTo(pos, speed);
            // The moving state is cached even before readiness. Speed is applied only when ready,
            // and the current run flag is kept.
            ToState(CharStates.e_moving);
            if (isReady)
            {
                m_asm.SetSpeed(speed, m_asm.isRuning);
            }
        }

        //--------自己模拟寻路：到达中途点后停止辆-----------------
        public void StopMoving()
        {
            // Before readiness the cached state is not reset to e_begin.
            m_moveAgent.Stop();
            m_smoothRotater.Stop();
            SetTurnDir(TURN_DIR.none);
            if (isReady)
            {
                ToState(CharStates.e_begin);
            }
        }

        /// <summary>
        /// Starts the move and a turn toward the destination. It also arms the facing that OnUpdate
        /// applies on arrival.
        /// </summary>
        public void StopMoveTo(Vector3 dest, float speed, int face_dir) {
            MoveTo(dest, speed);
            LookAt(dest);
            stopFace_dir = face_dir;
            stopAnim_when_reach = true;
        }
        //------------------end

        /// <summary>
        /// 转身
        /// </summary>
        /// <param name="angle">偏航角</param>
        /// <param name="immediate"> 是否立即转向</param>
        public void TurnTo(float angle, bool immediate)
        {
            // An immediate turn sets the rotation at once. Otherwise the rotater starts a turn at
            // angleSpeed, and only the turn direction is updated here.
            if (immediate)
            {
                Rotation = m_smoothRotater.TurnToImmidite(angle);
            }
            else
            {
                Quaternion dir = m_smoothRotater.TurnTo(angle, angleSpeed);
                UpdateDir(dir);
            }
        }

        public void TurnTo(float angle, float angleSpeed)
        {
            Quaternion dir = m_smoothRotater.TurnTo(angle, angleSpeed);
            UpdateDir(dir);

        }

        public Quaternion LookAt(Vector3 pos, bool immediate = false)
        {
            Quaternion result = Quaternion.identity;

            Vector3 target_dir = pos - Position;
            // The squared distance is compared with MOVE_STOP_DISTANCE. When the target is this
            // close, identity is returned and no turn happens.
            if (target_dir.sqrMagnitude < CharacterConst.MOVE_STOP_DISTANCE)
            {
                return result;
            }

            target_dir.Normalize();
            if (immediate)
            {
                Rotation = m_smoothRotater.LookAtImmidite(target_dir);
                result = Rotation;
            }
            else
            {
                Quaternion dir = m_smoothRotater.LookAt(target_dir, angleSpeed);
                UpdateDir(dir);
                result = dir;
            }
            return result;
        }

        private void UpdateDir(Quaternion lookat)
        {
            // Uses the sign of the raw yaw difference, taken from eulerAngles in the 0 to 360
            // range. For example, a target at 10 with a current yaw of 350 gives -340, which
            // selects left.
            float delta = lookat.eulerAngles.y - Rotation.eulerAngles.y;
            if (delta > 0)
            {
                SetTurnDir(TURN_DIR.right);
            }
            else if (delta < 0)
            {
                SetTurnDir(TURN_DIR.left);
            }
            else
            {
                SetTurnDir(TURN_DIR.none);
            }
        }

        /// <summary>
        /// The direction goes to the state machine and to the driver only, not to the other
        /// passengers.
        /// </summary>
        private void SetTurnDir(TURN_DIR td)
        {
            m_asm.TurnDir = td;
            if (m_driver != null)
            {
                m_driver.SetTurnDir(td);
            }
        }

        public void EnableAnimEvent(bool enable)
        {
            // Routes state-machine animation events to the event manager. The same flag enables
            // area-group updates in the Position setter and event ticking in OnUpdate.
            if (enable)
            {
                m_enableAnimEvt = true;
                m_asm.AnimEventHolder = m_animEvtMgr.OnAnimEvent;
            }
            else
            {
                m_enableAnimEvt = false;
                m_asm.AnimEventHolder = null;
            }
        }

        public void SetAnimGroup(int animGrp)
        {
            // The group is always stored. The cached state is replayed on the state machine
            // directly, without passengers or animation sets, only when the vehicle is ready and
            // the group has changed.
            int group = m_asm.WeaponAnimGroup;
            m_asm.WeaponAnimGroup = animGrp;

            if (isReady)
            {
                if (animGrp != group)
                {
                    m_asm.ToState(m_stateCache);
                }
            }
        }

        public int GetAnimGroup()
        {
            return m_asm.WeaponAnimGroup;
        }

    } // endof class C3DVehicle
} // endof namespace FenreVio
