/*
 * Drives a scene character and a cutscene camera entity. C3DCharacter loads its model, animation
 * clips and entity resources either asynchronously or all at once. InitCompoment runs once all
 * three are ready: it sets up animation, equipment and animation events, then replays the state
 * requested during loading, which m_stateCache holds. After a failed model is swapped for the
 * default one, most animation calls are skipped. Each frame advances smooth rotation and movement
 * before animation; while riding, position and rotation go to caches and a driver forwards moves
 * and turns to its vehicle. C3DCutsceneTargetObj owns a separate camera that it tweens and places
 * directly.
 */
using System;
using UnityEngine;
using AssetBundleSystem;
using LuaInterface;
using FenreVio.AnimSet;

namespace FenreVio
{
public class C3DCharacter : Entity
{
    /// <summary>
    /// Plays all of the character's animation; it is only driven once isReady is true and
    /// m_BadResFlag is false.
    /// </summary>
    protected AnimStateMachine m_asm           = new AnimStateMachine();
    /// <summary>
    /// Loads the cluster's initial clip list; its CheckReady is one of the three conditions that
    /// gate InitCompoment.
    /// </summary>
    private AnimIniter         m_animIniter    = new AnimIniter();
    /// <summary>
    /// Last requested state. It is kept even while not ready so InitCompoment can replay it, and it
    /// is re-entered when the anim group changes.
    /// </summary>
    protected CharStates       m_stateCache;

    /// <summary>
    /// Both advance in OnUpdate, even before the model is ready.
    /// </summary>
    protected MoveAgent        m_moveAgent     = new MoveAgent();
    protected SmoothRotater    m_smoothRotater = new SmoothRotater();

    internal EquipManager      m_equipMgr      = new EquipManager();
    private AnimEventManager m_animEvtMgr = new AnimEventManager();

    /// <summary>
    /// Selects the AnimationCluster fetched at load time and the id passed to BuildRealAnimName; it
    /// must be set before CreateObject or SyncCreateObject.
    /// </summary>
    public int m_animClusterID;
    internal AnimationCluster m_animCluster = null;

    /// <summary>
    /// When true, position writes update the event manager's region, and EnableAnimEvent has routed
    /// the state machine's animation events to it.
    /// </summary>
    private bool       m_enableAnimEvt = false;

    /// <summary>
    /// A non-null ride switches Position and Rotation writes to cache-only updates.
    /// </summary>
    private C3DVehicle m_Ride = null;
    public string m_rideMountPt = null;
    public bool         isSkill = false;
	public bool   isBeControl = false;
    public float angleSpeed;
                            
    /// <summary>
    /// Pending lean-on facing: the next ToState or PlayAnimSet applies it once, immediately, then
    /// clears the flag.
    /// </summary>
    private bool cachedAngle = false;
    private float angleCache4LeanOn;

	/// <summary>
	/// If set, InitCompoment plays this anim set directly instead of replaying the cached state.
	/// </summary>
	public string initedAnimSet = null;

    /// <summary>
    /// Facing and flag for a stop-on-arrival move; OnUpdate consumes both when the move agent
    /// stops.
    /// </summary>
    private float stopFace_dir;
    private bool stopAnim_when_reach;
    /*----------------------------------------------------------------
    //  构造函数   C3DCharacter(void)
    //-----------------------*/
    public C3DCharacter(): base()
    {
        m_sceneNode.enable = true;                       
    }

    //-----DEBUG--------
    protected AnimStateMachine animPlayer { get { return m_asm; } }
    //-----DEBUG--------

	
	internal EquipManager equipMgr { get { return m_equipMgr; } }

    public C3DVehicle Ride           { get { return m_Ride; } }
    /// <summary>
    /// False whenever not riding.
    /// </summary>
    public bool       isDriver       { get { return m_Ride != null ? m_Ride.Driver == this : false; } }
    public bool       isMoving       { get { return m_moveAgent.isMoving; } }
    public override int key()        { return (int)m_objType; }
    public int currentAnimGrp        { get { return m_asm.WeaponAnimGroup; } }
    public int defaultAnimGrp
    {
        get
        {
            AnimationCluster clus = m_asm.AnimCluster;
            // Never below 1: a cluster default of 0, or no cluster at all, gives 1.
            return clus != null ? Mathf.Max(clus.defaultAnimGrp, 1) : 1;
        }
    }
    public override Vector3 Position
    {
        get
        {
            return base.Position;
        }
        set
        {
            // A driver moves the vehicle instead of itself.
            if (isDriver)
                m_Ride.Position = value;
            else
            {
				// A passenger only records the position and moves its scene node; base.Position is
				// not written, and OnRideStateChanged later restores it from positionCache.
				if(m_Ride != null)
				{
					positionCache = value;	
					m_sceneNode.UpdatePosition(value);	//要求m_sceneNode一定要优先更新
				}
				else
				{
					base.Position = value;
				}

                // The region is looked up from x and z only.
                if (m_enableAnimEvt)
                    m_animEvtMgr.AreaGroup = CGamePathFinder.GetRegionID(value.x, value.z);
            }
        }
    }
    public override Quaternion Rotation
    {
        get
        {
            return base.Rotation;
        }
        set
        {
            // A rider's rotation is only cached, like its position.
            if (m_Ride != null)
                rotationCache = value;
            else
                base.Rotation = value;
            // While a stop-on-arrival move is pending, each new rotation set outside the smooth
            // turn becomes the facing that is restored on arrival.
            if(stopAnim_when_reach)
                stopFace_dir = angleY;
        }
    }

    public float AngleCache4LeanOn { set { angleCache4LeanOn = value; } }
    public bool CachedAngle { set { cachedAngle = value; } }

    //=====================================================================
    public override void Init(long logieID, ObjectType ot, string prefabPath, Vector3 position, Quaternion rotation, bool visitable)
    {
        base.Init(logieID, ot, prefabPath, position, rotation, visitable);
        isSkill = false;
    }

    public CharStandState StandState
    {
        get { return m_asm.StandState; }
        set
        {
            m_asm.StandState = value;
            // Every assignment restarts the state machine at e_begin, even when the value is
            // unchanged.
            ToState(CharStates.e_begin);
        }
    }
	
	public bool isFighting
	{
		get
		{
			return m_asm.isFighting;
		}
		set
		{
			bool oldVal = m_asm.isFighting;
			m_asm.isFighting = value;
			// Only a real change restarts at e_begin.
			if(oldVal != value)
				ToState(CharStates.e_begin);
		}
	}
    public bool isLeanOn
    {
        get
        {
            return m_asm.IsLeanOn;
        }
        set
        {
            bool oldVal = m_asm.IsLeanOn;
            m_asm.IsLeanOn = value;
            // The extra !oldVal means only the switch from false to true restarts at e_begin;
            // leaving lean-on does not.
            if (oldVal != value && !oldVal ) 
                ToState( CharStates.e_begin );
        }
    }

    public void SetBaseSpeed(float walk_speed, float run_speed)
    {
        m_asm.SetBaseSpeed(walk_speed, run_speed);
    }


    public void ToRunning(float speed)
    {
        bool oldRunning = m_asm.isRuning;
        m_asm.isRuning = true;
        // The move animation is rebuilt only when the run flag actually flips; the speed below is
        // always set, even before ready.
        if(isReady && oldRunning != m_asm.isRuning && !m_BadResFlag)
            m_asm.RefreshMoveAnim();
        m_asm.SetSpeed(speed, true);
    }
    public void SetProwlParam(float param)
    {
        m_asm.prowl_RateParam = param;
    }

    public void ToWalk(float speed)
    {
        bool oldRunning = m_asm.isRuning;
        m_asm.isRuning = false;
        if (isReady && oldRunning != m_asm.isRuning && !m_BadResFlag)
            m_asm.RefreshMoveAnim();
        m_asm.SetSpeed(speed, false);
    }

    public void ToState(CharStates eState ,bool ignoreCache = false)
    {
        // Cached before the readiness check so that a state asked for during loading is replayed
        // by InitCompoment.
        m_stateCache = eState;
        // With ignoreCache, a pending lean-on angle is left for a later call.
        if(cachedAngle && !ignoreCache)
        {
            TurnTo(angleCache4LeanOn, true);
            cachedAngle = false;
        }
        if (isReady && !m_BadResFlag)
            m_asm.ToState(eState);
    }

	public int ToState(CharStates eState, string animSet, float fade)
	{
		m_stateCache = eState;
		if(cachedAngle)
		{
			TurnTo(angleCache4LeanOn, true);
			cachedAngle = false;
        }
		// Returns -1 while not ready or on the fallback model; the state is still cached.
		if(!isReady || m_BadResFlag)
			return -1;
		// The state is recorded with SetState, and its animation comes from the named anim set.
		m_asm.SetState(eState);
        return PlayStateAnimSet(animSet, fade);
	}

    public int PlayAnimSetIgnoreCache(string name, float fadetime, bool iterate = false, bool limitGfx = false)
    {
        // Calls the base version, so there is no pending lean-on turn and no readiness check here.
        return base.PlayAnimSet(name, fadetime, iterate, limitGfx);
    }

    public override int PlayAnimSet(string name, float fadetime, bool iterate = false, bool limitGfx = false)
    {
        if (cachedAngle)
        {
            TurnTo(angleCache4LeanOn, true);
            cachedAngle = false;
        }
        if (!isReady || m_BadResFlag)
            return -1;

        return m_asdHolder.PlayAnimSet(name, fadetime, iterate, limitGfx);
    }

    [NoToLuaAttribute]
    public override string BuildRealAnimName(string animName)
    {
        return AnimDB.GetRealAnimName(_prefixName, m_animClusterID, animName);
    }

    private int PlayStateAnimSet(string animSetName, float fade)
    {
        // animSetName must be a key of anim_name_Dic. Names containing "common" hold a generic
        // clip name that is expanded with the prefix and cluster; for example, an entry "run"
        // becomes AnimDB.GetRealAnimName(_prefixName, m_animClusterID, "run").
        string realAnimName = AnimSetMgr.Instance.anim_name_Dic[animSetName].anim;
        if (animSetName.Contains("common"))
            realAnimName = BuildRealAnimName(realAnimName);
        m_asm.PlayStateAnim(realAnimName, 1f);

        FenreVio.AnimSet.AnimSetDisplayerManager displayerManager = FenreVio.AnimSet.AnimSetDisplayerManager.Instance;
        // A fresh displayer is bound to this holder and registered under its id before it plays.
        FenreVio.AnimSet.AnimSetDisplayer displayer = displayerManager.AllocDisplayer();
        displayer.OwnerHolder = m_asdHolder;
        displayer.IsDirty = false;
        displayer.AnimName = realAnimName;
        m_asdHolder.PlayerDictionary.Add(displayer.id, displayer);
        return displayer.PlayAnimSet(animSetName, false, false);
    }

    [NoToLuaAttribute]
    public override void CreateObject(LoadPriority loadPriority)
    {
        // An inactive scene node loads nothing.
        if (!m_sceneNode.isActive)
            return;

        // A cluster must exist for m_animClusterID, because its initAnimListID drives clip
        // loading.
        m_animCluster = AnimDB.GetAnimationCluster(m_animClusterID);
        m_animIniter.Init(m_animCluster.initAnimListID, _prefixName);
        m_gameObj = GameObjectPool.Instance.Instantiate(_prefabPath);
        // On a pool miss, the model is loaded asynchronously and arrives in updateForItem.
        if (m_gameObj == null)
        {
            AsyncLoadInfo loadInfo = ResourcesManager.Instance.AsyncLoadGameObject(_prefabPath, loadPriority);
            this.WaitforResource(Singleton<AsyncObjectQueue>.instance, loadInfo);
        }
        m_animIniter.DoAsyncLoad(this);

        EntityResFactory.LoadEntityRes(_prefabPath, m_resLoader);

        // If model, clips and resources are all available now, initialisation is scheduled through
        // DelayInit, and m_delayTaskID keeps the task handle.
        if (m_gameObj != null && m_animIniter.CheckReady() && m_resLoader.CheckReady())
            m_delayTaskID = Singleton<DelayTaskManager>.instance.DoItDelay(DelayInit, 1);
    }

    public  void SetSyncLoadEquip(bool bSync)
    {
        m_equipMgr.SyncFlag = bSync;
    }

    [NoToLuaAttribute]
    public override void SyncCreateObject()
    {
        if (!m_sceneNode.isActive)
            return;

        m_gameObj = GameObjectPool.Instance.Instantiate(_prefabPath);
        // On a pool miss the prefab is loaded now. If that fails, the default character is used
        // and m_BadResFlag is set, which skips entity resources below and most animation work
        // later.
        if (m_gameObj == null)
        {
            GameObject tmpObj = ResourcesManager.Instance.LoadGameObject(_prefabPath);
			if(tmpObj == null)
			{
				m_BadResFlag = true;
				tmpObj = ResourcesManager.Instance.LoadGameObject(DefaultResources.defaultCharacterResPath);
			}
			
			m_gameObj = GameObjectPool.Instance.Instantiate(tmpObj);
        }
		if(!m_BadResFlag)
        	EntityResFactory.SyncLoadEntityRes(_prefabPath, m_gameObj);
        
        // The cluster and clips are still set up on the fallback model.
        m_animCluster = AnimDB.GetAnimationCluster(m_animClusterID);
        m_animIniter.Init(m_animCluster.initAnimListID, _prefixName);
        m_animIniter.DoSyncLoad();
        
        InitCompoment();
    }

    protected override void InitCompoment()
    {
        base.InitCompoment();
		// On the fallback model, animation, equipment and events are not set up, yet the character
		// still becomes ready and Lua is notified.
		if(!m_BadResFlag)
		{
	        m_animIniter.AddAllClipToAnimation(m_animPlayer);
	        m_asm.Init(_prefixName, m_animCluster, m_animPlayer);
	        
	        // Group 0 means none has been set yet (Clone copies the source group first), so the
	        // default group is applied.
	        if (m_asm.WeaponAnimGroup == 0)
	            SetAnimGroup( this.defaultAnimGrp, true);
	        
	        m_equipMgr.OnInit(this, m_gameObj);
	        m_animEvtMgr.Init(this);
		}
		
        m_isReady = true;
        NoticeLuaEntityReady();        

        
        if(initedAnimSet != null)
        {
			PlayAnimSet(initedAnimSet, 0);//默认idle动作直接播放，提高首次响应时间
			// The cache is reset so that a later replay starts at e_begin rather than at an
			// earlier state.
			m_stateCache = CharStates.e_begin;
		}
		else
        	ToState(m_stateCache);
    }

    protected override void updateForItem(AsyncLoadInfo loadInfo)
    {
        // Each finished load is routed by asset type. Initialisation happens on whichever load
        // completes the set of model, clips and resources.
        if (loadInfo.assetType == typeof(AnimationClip))
        {
            m_animIniter.OnAnimClipLoaded(loadInfo.asset as AnimationClip, loadInfo.m_path);
        }
        else if (loadInfo.assetType == typeof(GameObject))
        {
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
		Debug.LogError(string.Format("character resources {0} loaded failed !", loadInfo.m_path));		
		// A failed model is replaced with the default character. A failed clip or other resource
		// counts as done, so readiness can still be reached.
		if (loadInfo.assetType == typeof(GameObject))
		{
			m_BadResFlag = true;
			GameObject tmpObj = ResourcesManager.Instance.LoadGameObject(DefaultResources.defaultCharacterResPath);
			m_gameObj = GameObjectPool.Instance.Instantiate(tmpObj);
			// The fallback model initialises at once, without waiting for pending clips or
			// resources.
			InitCompoment();
		}
		else
		{
			if (loadInfo.assetType == typeof(AnimationClip))
			{
				m_animIniter.OnAnimClipLoaded(loadInfo.asset as AnimationClip, loadInfo.m_path);
			}
			else
			{
				m_resLoader.OnResLoaded(loadInfo, false);
			}

			if (m_gameObj != null && m_animIniter.CheckReady() && m_resLoader.CheckReady())
			{
				m_resLoader.FlushEntityState(m_gameObj);
				InitCompoment();
			}
		}

        ResourcesManager.Instance.RecycleLoader(loadInfo);
    }

    //=====================================================================
    [NoToLuaAttribute]
    public override Entity Clone(Entity clone, long id)
    {
        // An existing instance of the right type is reused; otherwise a new one is made.
        C3DCharacter peer = clone as C3DCharacter;
        if (peer == null)
            peer = new C3DCharacter();

        peer.cloneFlag = true;
        peer.Init(id, m_objType, _prefabPath, Position, Rotation, m_isVisitable);
        peer.m_asm.WeaponAnimGroup = this.m_asm.WeaponAnimGroup;
        peer.m_enableAnimEvt = this.m_enableAnimEvt;
        peer.angleSpeed = this.angleSpeed;
        peer.m_animClusterID = this.m_animClusterID;
		peer.initedAnimSet = this.initedAnimSet;
        this.m_equipMgr.CloneData(peer.equipMgr);
        // Copies always load synchronously, so a copy with an active scene node is ready on
        // return.
        peer.SyncCreateObject();
        return peer;
    }

    //=====================================================================
    public override void OnUpdate(float deltaTime)
    {

        
        if (m_smoothRotater.isRotating)
        {
            // The Rotation setter overwrites stopFace_dir while a stop-on-arrival move is pending.
            // Saving and restoring it keeps smooth turning from changing the arrival facing.
            float keptFaceDir = stopFace_dir;
            Rotation = m_smoothRotater.OnUpdate(Rotation, deltaTime);
            stopFace_dir = keptFaceDir;
        }
        
        if (m_moveAgent.isMoving)
        {
            Position = m_moveAgent.OnUpdate(Position, deltaTime);
            // Runs on the frame the agent reports arrival.
            if (!m_moveAgent.isMoving && stopAnim_when_reach)
            {
                // Controlled characters keep their current heading.
                if (!isBeControl)
                {
                    this.TurnTo(stopFace_dir, true);
                }
                stopAnim_when_reach = false;
                // Skill and controlled characters set the state directly on the state machine,
                // bypassing ToState, so the state cache and any pending lean-on angle stay
                // unchanged. Others go through ToState. In both cases aim is kept if it was
                // cached; otherwise the state is idle.
                if (isSkill || isBeControl)
                {
                    m_asm.SetState( CharStates.e_aim == m_stateCache ? CharStates.e_aim : CharStates.e_idle);
                }
                else
                    ToState(CharStates.e_aim == m_stateCache ? CharStates.e_aim : CharStates.e_idle);
                // Lua is told of the stop with this entity's id, if the callback is registered.
                LuaFunction callback = LuaCallBackHolder.GetFunction("RoleManager.MoveStopCallback");
                if (callback != null)
                {
                    callback.Call(logicID4Lua);
                }
            }
        }

        // Movement and rotation above run even before loading finishes; animation does not.
        if (!isReady || m_BadResFlag)
            return;

        m_asm.OnUpdate(deltaTime);
                        
        if (m_enableAnimEvt)
        {
            m_animEvtMgr.OnAnimUpdate(deltaTime);
        }

        base.OnUpdate(deltaTime);
    }   

    public override void OnLateUpdate(float deltaTime)
    {
        base.OnLateUpdate(deltaTime);
        if (!isReady || m_BadResFlag)
            return;

        // Original materials are flushed only when the equipment manager reports a change.
        if (m_equipMgr.OnLateUpdate())
            flushOriMaterial();
    }

    //=====================================================================
    public override void PlayAnimation(string anim, float fadetime)
    {
        if (!isReady || m_BadResFlag)
            return;

        m_asm.PlayAnimation(anim, fadetime);
    }

    //=====================================================================
    public override void StopAnimation(string anim)
    {
        if (!isReady || m_BadResFlag)
            return;

        m_asm.StopAnim(anim);
    }


    //=====================================================================
    public void TurnTo(float angle, bool immediate)
    {
        // A locked character ignores every turn request, including pending lean-on turns.
        if (this.lockAngle)
            return;
        
        if (isDriver)
            m_Ride.TurnTo(angle, immediate);
        else
        {
            // An immediate turn writes Rotation at once; otherwise the rotator eases there at
            // angleSpeed during OnUpdate.
            if(immediate)
                Rotation = m_smoothRotater.TurnToImmidite(angle);
            else
                m_smoothRotater.TurnTo(angle, angleSpeed);
        }
    }
    /// <summary>
    /// Always smooth, at a speed the caller gives.
    /// </summary>
    public void TurnTo(float angle, float angularSpeed)
    {
        if (this.lockAngle) 
            return;

        if (isDriver)
            m_Ride.TurnTo(angle, angularSpeed);
        else
        {
            m_smoothRotater.TurnTo(angle, angularSpeed);
        }
    }

    public Quaternion LookAt(Vector3 pos, bool immediate = false)
    {
        Quaternion tmp_rotation = Quaternion.identity;
        Vector3    dir       = pos - this.Position;
        if (this.isDriver)
            tmp_rotation = m_Ride.LookAt(pos, immediate);
        else
        {
            // A target closer than the stop distance (compared with the squared length) leaves the
            // heading unchanged and returns identity.
            if (dir.sqrMagnitude < CharacterConst.MOVE_STOP_DISTANCE)
                return tmp_rotation;

            dir.Normalize();
            if (immediate)
            {
                Rotation = m_smoothRotater.LookAtImmidite(dir);
                tmp_rotation = Rotation;
            }
            else
                tmp_rotation = m_smoothRotater.LookAt(dir, angleSpeed);
        }
        SmoothRotater.calcQuaternion(dir);
        return tmp_rotation;
    }

    //=====================================================================
    public void MoveTo(Vector3 pos, float speed)
    {
        if (isDriver)
            m_Ride.MoveTo(pos, speed);
        else
        {
            m_moveAgent.MoveTo(pos, speed);
            m_stateCache = CharStates.e_moving;
            if (isReady && !m_BadResFlag)
            {
                // The current run flag is passed on, so a walking character keeps walking.
                m_asm.SetSpeed(speed, m_asm.isRuning);
                this.m_asm.ToState(CharStates.e_moving);
            }
        }
    }
    public void MoveTo(Vector3 dest, float time, bool faceTo)
    {
        // A zero time becomes 0.0001 s to avoid dividing by zero; for example, 10 units in 2 s
        // gives speed 5. Unlike the other overload, this one neither forwards to a vehicle nor
        // changes state.
        time = time == 0 ? 0.0001f : time;
        float speed = Vector3.Distance(dest, Position)/time;
        m_moveAgent.MoveTo(dest, speed);
        if (faceTo)
        {
            var dir = this.LookAt(dest, true);
            // The facing toward dest becomes the arrival facing.
            this.stopFace_dir = dir.eulerAngles.y;
        }
    }
    public void Move(Vector3 from, int angle, float speed)
    {
        // The destination lies along angle from the start point, at speed × 3 × REPORT_MOVE_DELTA;
        // speed 4 and a delta d give 12d units.
        Vector3 m_destPos = CGame3DUtility.GetDestPos(from, angle, speed * 3 * CharacterConst.REPORT_MOVE_DELTA);
        this.LookAt(m_destPos);
        this.MoveTo(m_destPos, speed);        
    }

    //=====================================================================
    public void StopMoving(bool ignoreCache = false)
    {
        if (isDriver)
            m_Ride.StopMoving();
        else
        {            
            // Aim is kept if it was the cached state; otherwise the character returns to idle.
            // ignoreCache is passed on to ToState.
            m_moveAgent.Stop();
            if(isReady && !m_BadResFlag)
                ToState(CharStates.e_aim == m_stateCache 
                        ? CharStates.e_aim 
                        : CharStates.e_idle, ignoreCache);
        }
    }
    public void StopMoveTo(Vector3 dest, float speed, int face_dir)
    {
        if (isDriver)
        {
            m_Ride.StopMoveTo(dest, speed, face_dir);
        }
        else
        {
            // MoveTo caches e_moving. The given face_dir is stored after the smooth LookAt, and
            // OnUpdate restores it on arrival.
            this.MoveTo(dest, speed);
            this.LookAt(dest);
            stopFace_dir = face_dir;
            stopAnim_when_reach = true;
        }
    }
    public void StopMoveTo(Vector3 dest, float time)
    {
        if (isDriver)
        {
            // The same zero-time guard as MoveTo applies. The vehicle receives the facing toward
            // dest, truncated to whole degrees.
            time = time == 0 ? 0.0001f : time;
            float speed = Vector3.Distance(dest, Position) / time;
            var dir = this.LookAt(dest, true);
            m_Ride.StopMoveTo(dest, speed, (int)dir.eulerAngles.y);
        }
        else
        {
            // Here the arrival facing is the direction toward dest, set by MoveTo with faceTo.
            this.MoveTo(dest, time, true);
            m_stateCache = CharStates.e_moving;
            stopAnim_when_reach = true;
            if (isReady && !m_BadResFlag)
                m_asm.ToState(CharStates.e_moving);
        }
    }

    //=====================================================================

 
    public void PutOnEquip(int Pos, string rootPath, string prefabPostFixName,int coverMask)
    {
        m_equipMgr.PutOnEquip(Pos, rootPath, prefabPostFixName, coverMask);
    }
    public void PutOffEquip(int Pos)
    {
        m_equipMgr.PutOffEquip(Pos);
    }

	public void Bind(string prefabPath, string mount, int customData, float scale)
	{
		// The overloads differ only in what they pass to EquipManager.Bind; shorter ones pass a
		// null dependsMount and a zero offset and rotation.
		m_equipMgr.Bind(prefabPath, mount, null, Vector3.zero, Vector3.zero, null, customData, scale);
	}
	public void Bind(string prefabPath, string mount, string material, int customData, float scale)
	{
		m_equipMgr.Bind(prefabPath, mount, null, Vector3.zero, Vector3.zero, material, customData, scale);
	}
	public void Bind(string prefabPath, string mount,string dependsMount,  string material, Vector3 offset,Vector3 rotation,int customData, float scale)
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

    public void ResetAnimGroup()
    {
        SetAnimGroup(this.defaultAnimGrp, true);
    }
    /// <summary>
    /// Set Anim Group
    /// </summary>
    public void SetAnimGroup(int animGrp, bool notChangeState = true)
    {        
        int oldWpnAnim = m_asm.WeaponAnimGroup;
        m_asm.WeaponAnimGroup = animGrp;
        // The cached state is re-entered only when the group really changed, notChangeState is
        // true and the character is ready.
        if (isReady && animGrp != oldWpnAnim && notChangeState && !m_BadResFlag)
            m_asm.ToState(m_stateCache);
    }

    public int GetAnimGroup()
    {
        return m_asm.WeaponAnimGroup;
    }


    //=====================================================================
    public override void DestoryObject()
    {
        m_moveAgent.Stop();
        m_smoothRotater.Stop();
        m_equipMgr.OnGameObjectDestory();
        if (m_gameObj != null)
        {
            // The bubble and HeadText children are detached and returned to the pool individually
            // before base teardown.
            Transform bubbleObj = m_gameObj.transform.Find("bubble");
            if (bubbleObj != null)
            {
                bubbleObj.SetParent(null);
                GameObjectPool.Instance.Recycle(bubbleObj.gameObject);
            }
            Transform textObj = m_gameObj.transform.Find("HeadText");
            if (textObj != null)
            {
                textObj.SetParent(null);
                GameObjectPool.Instance.Recycle(textObj.gameObject);
            }
        }

        m_asm.OnOwnerDestory();

        base.DestoryObject();
        // Cleared after base teardown so that the next load fetches the cluster again.
        m_animIniter.Reset();
        m_animCluster = null;
    }

    //=====================================================================
    public override void reset()
    {
        // The ride is dropped without calling the vehicle.
        m_Ride = null;
        m_rideMountPt = null;
        m_stateCache = CharStates.e_begin;
        m_enableAnimEvt = false;
        isBeControl = false;

        base.reset();
        m_equipMgr.reset();
        m_asm.reset();
    }

    public void EnableAnimEvent(bool enable)
    {
        if (enable)
        {
            // Enabling routes the state machine's animation events to the event manager; disabling
            // removes the handler.
            m_enableAnimEvt = true;
            m_asm.AnimEventHolder = m_animEvtMgr.OnAnimEvent;
        }
        else
        {
            m_enableAnimEvt = false;
            m_asm.AnimEventHolder = null;
        }
    }

    public bool RideOn(C3DVehicle ride, string bindTo, bool isDriver)
    {
        if (m_BadResFlag)
            return false;
        // The vehicle may refuse, and the character then stays unmounted.
        if (ride.OnPassengerOn(this, bindTo, isDriver) == false)
            return false;

        m_Ride          = ride;
        m_rideMountPt   = bindTo;
        OnRideStateChanged(true);

        return true;
    }

    public void RideOff()
    {
        if (m_Ride == null)
            return;
        // If the vehicle refuses, the character stays mounted.
        if (m_Ride.OnPassengerOff(this) == false)
            return;

        m_Ride          = null;
        m_rideMountPt   = null;
        OnRideStateChanged(false);
    }

    [NoToLuaAttribute]
    public void OnKickOff()
    {
        if (m_Ride == null)
            return;

        // Unlike RideOff, this does not call the vehicle.
        m_Ride          = null;
        m_rideMountPt   = null;
        OnRideStateChanged(false);
    }

    [NoToLuaAttribute]
    public void OnRideStateChanged(bool On)
    {
        if (On)
        {
            // Setting StandState restarts the state machine at e_begin.
            StandState = CharStandState.e_ride;
        }
        else
        {
            StandState = CharStandState.e_standing;
            // m_Ride is already null here, so the cached position is written through the
            // non-riding branch of Position.
            Position = positionCache;
            SetTurnDir(TURN_DIR.none);
        }
    }

    [NoToLuaAttribute]
    public void UpdatePositionByVehicle(Vector3 pos)
    {
        // Same bookkeeping as a passenger's Position write, for positions pushed in from outside.
        positionCache = pos;
        m_sceneNode.UpdatePosition(pos);
        if (m_enableAnimEvt)
            m_animEvtMgr.AreaGroup = CGamePathFinder.GetRegionID(pos.x, pos.z);
    }


    [NoToLuaAttribute]
    public void SetTurnDir(TURN_DIR td)
    {
        m_asm.TurnDir = td;
    }



    //DEBUG
    public void AnimDebugOutPut()
    {
        m_asm.DebugOutPut();
    }


    public override void ResumeAnimation()
    {
        // The cached state is re-entered only while the player is playing; binders resume once the
        // character is ready.
        if (this.m_animPlayer != null && this.m_animPlayer.isPlaying)
        {
            ToState(this.m_stateCache, false);
        }
        if (isReady)
        {
            m_BinderMgr.ResumeAnimation();
        }
    }
}

public class C3DCutsceneTargetObj : Entity
{
    /// <summary>
    /// Created once by CreateObject and kept across scene loads until DestoryObject destroys it.
    /// </summary>
    private GameObject cameraObj;
    private Camera mCustsceneCamera;

    private TweenPosition mTweenPos;
    private TweenRotation mTweenRotate;

    public C3DCutsceneTargetObj()
    {

    }

    public override int key() { return (int)m_objType; }

    public override void DestoryObject()
    {
        base.DestoryObject();
        if (cameraObj != null)
        {
            UnityEngine.Object.Destroy(cameraObj);
            cameraObj = null;
        }
    }

    public override void CreateObject(LoadPriority loadPriority)
    {
        if (cameraObj == null)
        {
            // The camera is tagged MainCamera and then copies the main camera's pose, field of
            // view and culling mask. If the main camera is unavailable, it stays active with its
            // previous pose.
            cameraObj = new GameObject("CinemaCamera");
            UnityEngine.Object.DontDestroyOnLoad(cameraObj);
            cameraObj.tag = "MainCamera";
            mCustsceneCamera = cameraObj.AddComponent<Camera>();
        }

        cameraObj.SetActive(true);

        GameObject mainCameraObj = CMainCamera.instance.gameObject;
        if (mainCameraObj == null || CMainCamera.instance.cmr == null) return;
        cameraObj.transform.position = mainCameraObj.transform.position;
        cameraObj.transform.rotation = mainCameraObj.transform.rotation;

        mCustsceneCamera.fieldOfView = CMainCamera.instance.cmr.fieldOfView;
        mCustsceneCamera.cullingMask = CMainCamera.instance.cmr.cullingMask;
    }

    public void CameraSmootMove(Vector3 toPosition,float time)
    {
        if (cameraObj == null) return;
        CameraSmootMove(cameraObj.transform.position, toPosition, time);
    }

    public void CameraSmootMove(Vector3 fromPos , Vector3 toPos, float time)
    {
        if (cameraObj == null) return;
        // The tween is added on first use and reused; ResetToBeginning followed by PlayForward
        // restarts it from fromPos.
        if (mTweenPos == null)
        {
            mTweenPos = cameraObj.AddComponent<TweenPosition>();
        }
        mTweenPos.enabled = true;
        mTweenPos.duration = time;
        mTweenPos.from = fromPos;
        mTweenPos.to = toPos;
        mTweenPos.ResetToBeginning();
        mTweenPos.PlayForward();

    }

    public void CameraSmootRotate(Vector3 toRotate,float time)
    {
        if (cameraObj == null) return;
        // Starts from the camera's current Euler angles.
        CameraSmootRotate(cameraObj.transform.rotation.eulerAngles, toRotate, time);
    }

    public void CameraSmootRotate(Vector3 fromRotate, Vector3 toRotate, float time)
    {
        if (cameraObj == null) return;
        if (mTweenRotate == null)
        {
            mTweenRotate = cameraObj.AddComponent<TweenRotation>();
        }
        mTweenRotate.enabled = true;
        mTweenRotate.duration = time;
        mTweenRotate.from = fromRotate;
        mTweenRotate.to = toRotate;
        mTweenRotate.ResetToBeginning();
        mTweenRotate.PlayForward();
    }

    public void CameraMove(Vector3 offset)
    {
        if (cameraObj == null) return;

        // offset is used as an absolute world position, and the scene node is moved and activated
        // along with it.
        positionCache = offset;
        cameraObj.transform.position = offset;
        m_sceneNode.UpdatePosition(offset);
        m_sceneNode.SetActive(true);
        m_sceneNode.SetActiveState(true);
    }

    public void CameraRotate(Vector3 offset)
    {
        if (cameraObj == null) return;

        cameraObj.transform.localEulerAngles = offset;
    }

    public void CameraFov(float fov)
    {
        if (mCustsceneCamera == null) return;

        mCustsceneCamera.fieldOfView = fov;
    }

}

}
