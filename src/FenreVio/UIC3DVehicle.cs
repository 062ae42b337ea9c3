using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using AssetBundleSystem;
using LuaInterface;
using UnityEngine;
using UnityEngine.Rendering;

// Token: 0x0200107F RID: 4223
public class SmoothRotater
{
	// Token: 0x0600851F RID: 34079 RVA: 0x005D6556 File Offset: 0x005D4756
	public bool isRotating
	{
		get
		{
			return this.m_isRotating;
		}
	}

	// Token: 0x06008520 RID: 34080 RVA: 0x005D6560 File Offset: 0x005D4760
	public Quaternion LookAt(Vector3 dir, float speed)
	{
		// The target keeps only yaw, so pitch and roll in dir never reach the result.
		this.m_turnTo = SmoothRotater.calcQuaternion(dir);
		this.m_isRotating = true;
		this.m_angleSpeed = speed;
		return this.m_turnTo;
	}

	// Token: 0x06008521 RID: 34081 RVA: 0x005D6586 File Offset: 0x005D4786
	public Quaternion LookAtImmidite(Vector3 dir)
	{
		this.m_isRotating = false;
		return SmoothRotater.calcQuaternion(dir);
	}

	// Token: 0x06008522 RID: 34082 RVA: 0x005D6596 File Offset: 0x005D4796
	public void TurnTo(Quaternion to, float speed)
	{
		this.m_turnTo = to;
		this.m_isRotating = true;
		this.m_angleSpeed = speed;
	}

	// Token: 0x06008523 RID: 34083 RVA: 0x005D65B0 File Offset: 0x005D47B0
	public Quaternion TurnTo(float angleY, float speed)
	{
		this.m_turnTo = Quaternion.Euler(0f, angleY, 0f);
		this.m_isRotating = true;
		this.m_angleSpeed = speed;
		return this.m_turnTo;
	}

	// Token: 0x06008524 RID: 34084 RVA: 0x005D65DC File Offset: 0x005D47DC
	public Quaternion TurnToImmidite(float angleY)
	{
		this.m_isRotating = false;
		return Quaternion.Euler(0f, angleY, 0f);
	}

	// Token: 0x06008525 RID: 34085 RVA: 0x005D65F8 File Offset: 0x005D47F8
	public Quaternion OnUpdate(Quaternion ori, float deltaTime)
	{
		if (!this.m_isRotating)
		{
			return ori;
		}
		// The slerp fraction is capped at 1, so a large speed times deltaTime lands on the target
		// instead of overshooting it.
		Quaternion result = Quaternion.Slerp(ori, this.m_turnTo, Mathf.Min(1f, this.m_angleSpeed * deltaTime));
		// Only the yaw gap is measured, which matches the yaw-only targets that calcQuaternion and
		// Quaternion.Euler(0, angleY, 0) produce.
		float num = Mathf.Abs(Mathf.DeltaAngle(ori.eulerAngles.y, this.m_turnTo.eulerAngles.y));
		// Once within turnThreshold degrees (1 by default) the rotation snaps to the target and
		// stops, so it never creeps forever on small slerp steps.
		if (num <= this.turnThreshold)
		{
			result = this.m_turnTo;
			this.m_isRotating = false;
		}
		return result;
	}

	// Token: 0x06008526 RID: 34086 RVA: 0x005D666D File Offset: 0x005D486D
	public void Stop()
	{
		this.m_isRotating = false;
	}

	// Token: 0x06008527 RID: 34087 RVA: 0x005D6678 File Offset: 0x005D4878
	public static Quaternion calcQuaternion(Vector3 dir)
	{
		// LookRotation needs a non-zero dir, and the x and z Euler angles are zeroed so the model
		// only turns about the vertical axis.
		Quaternion quaternion = Quaternion.LookRotation(dir);
		Vector3 eulerAngles = quaternion.eulerAngles;
		eulerAngles.x = 0f;
		eulerAngles.z = 0f;
		return Quaternion.Euler(eulerAngles);
	}

	// Token: 0x040046F8 RID: 18168
	private Quaternion m_turnTo = Quaternion.identity;

	// Token: 0x040046F9 RID: 18169
	private bool m_isRotating;

	// Token: 0x040046FA RID: 18170
	private float m_angleSpeed;

	// Token: 0x040046FB RID: 18171
	public float turnThreshold = 1f;
}

namespace FenreVio
{
	// Token: 0x02001080 RID: 4224
	public class TUnityObjectPool<T> : Singleton<TUnityObjectPool<T>> where T : UnityEngine.Object
	{
		// Token: 0x06008529 RID: 34089 RVA: 0x005D66F8 File Offset: 0x005D48F8
		public T InstantiateObject(string path, string ext)
		{
			// Pool queues are keyed by the loaded source asset, so every instance made from one
			// asset shares a queue.
			T t = ResourcesManager.Instance.LoadResource<T>(path, ext, AssetBundleUnloadMode.Early, false);
			Queue<T> queue = null;
			if (this.m_cacheData.TryGetValue(t, out queue) && queue.Count > 0)
			{
				T result = queue.Dequeue();
				this.curCacheCount--;
				// m_oToMap records which source each handed-out object came from; Recycle depends
				// on this entry to know where the object goes back.
				this.m_oToMap.Add(result, t);
				return result;
			}
			T t2 = UnityEngine.Object.Instantiate<T>(t);
			this.m_oToMap.Add(t2, t);
			return t2;
		}

		// Token: 0x0600852A RID: 34090 RVA: 0x005D6778 File Offset: 0x005D4978
		public void Recycle(T node)
		{
			// An object this pool never handed out is destroyed rather than cached.
			if (!this.m_oToMap.ContainsKey(node))
			{
				UnityEngine.Object.Destroy(node);
				return;
			}
			T key = this.m_oToMap[node];
			this.m_oToMap.Remove(node);
			// Once more than maxCacheCount (100) objects sit idle across all queues, recycled
			// objects are destroyed instead of kept.
			if (this.curCacheCount > this.maxCacheCount)
			{
				UnityEngine.Object.Destroy(node);
			}
			else
			{
				Queue<T> queue = null;
				if (!this.m_cacheData.TryGetValue(key, out queue))
				{
					queue = new Queue<T>();
					this.m_cacheData.Add(key, queue);
				}
				queue.Enqueue(node);
				this.curCacheCount++;
			}
		}

		// Token: 0x0600852B RID: 34091 RVA: 0x005D6810 File Offset: 0x005D4A10
		public void ReleaseCache()
		{
			// Objects still handed out lose their source record here, so recycling them later
			// destroys them.
			this.m_oToMap.Clear();
			foreach (Queue<T> queue in this.m_cacheData.Values)
			{
				foreach (T obj in queue)
				{
					UnityEngine.Object.Destroy(obj);
				}
			}
			this.m_cacheData.Clear();
			this.curCacheCount = 0;
		}

		// Token: 0x040046FC RID: 18172
		private Dictionary<T, Queue<T>> m_cacheData = new Dictionary<T, Queue<T>>();

		// Token: 0x040046FD RID: 18173
		private Dictionary<T, T> m_oToMap = new Dictionary<T, T>();

		// Token: 0x040046FE RID: 18174
		private int curCacheCount;

		// Token: 0x040046FF RID: 18175
		private int maxCacheCount = 100;
	}

	// Token: 0x02001081 RID: 4225
	public class UIC3DVehicle : Entity
	{
		// Token: 0x0600852D RID: 34093 RVA: 0x005D68C4 File Offset: 0x005D4AC4
		public C3DUIModel Driver
		{
			get
			{
				return this.m_driver;
			}
		}

		// Token: 0x0600852E RID: 34094 RVA: 0x005D68CC File Offset: 0x005D4ACC
		public bool HasDriver()
		{
			return this.m_driver != null;
		}

		public override Vector3 Position
		{
			get
			{
				return base.Position;
			}
			set
			{
				base.Position = value;
				// Passengers take the same world position as the vehicle on every move.
				foreach (C3DUIModel cuimodel in this.m_passengerSet)
				{
					cuimodel.Position = value;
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
				foreach (C3DUIModel cuimodel in this.m_passengerSet)
				{
					cuimodel.Rotation = value;
				}
				base.Rotation = value;
			}
		}

		// Token: 0x06008533 RID: 34099 RVA: 0x005D69D4 File Offset: 0x005D4BD4
		public void SetStateAnimSet(CharStates state, string animset)
		{
			// state indexes a five-slot array, so a state value of 5 or more throws.
			this._stateAnimSets[(int)state] = animset;
		}

		// Token: 0x06008534 RID: 34100 RVA: 0x005D69E0 File Offset: 0x005D4BE0
		private void ToState(CharStates eState)
		{
			// The state is cached even before loading ends, so InitCompoment can replay it through
			// ToState.
			bool flag = this.m_stateCache == eState;
			this.m_stateCache = eState;
			if (!this.isReady)
			{
				return;
			}
			this.m_asm.ToState(eState);
			foreach (C3DUIModel c3DUIModel in this.m_passengerSet)
			{
				c3DUIModel.ToState(eState);
			}
			// Re-entering the current state keeps a running anim set instead of restarting it.
			if (flag && this.m_animSetID != 0)
			{
				return;
			}
			if (this.m_animSetID != 0)
			{
				base.StopAnimSet(this.m_animSetID);
			}
			this.m_animSetID = 0;
			if (!string.IsNullOrEmpty(this._stateAnimSets[(int)eState]))
			{
				// A new anim set plays only when this state has a non-empty name; otherwise the id
				// stays 0.
				this.m_animSetID = base.PlayAnimSet(this._stateAnimSets[(int)eState], 0.5f, true, false);
			}
		}

		// Token: 0x06008535 RID: 34101 RVA: 0x005D6ABC File Offset: 0x005D4CBC
		public override void DestoryObject()
		{
			foreach (C3DUIModel cuimodel in this.m_passengerSet)
			{
				// Passengers are unbound but stay in the set, unlike AllPassengerOff, which also
				// kicks them off and clears it.
				this.m_BinderMgr.UnBind(cuimodel);
			}
			this._cacheList.Clear();
			this.m_animSetID = 0;
			this.m_asm.OnOwnerDestory();
			this.OnEntityDestroy();
			if (this.m_uiModel != null)
			{
				// The head text child is detached and pooled on its own before the model goes back
				// to the pool.
				GameObject gameObject = ECUnityHelper.FindChild(this.m_uiModel, "HeadText");
				if (gameObject != null)
				{
					gameObject.transform.SetParent(null);
					GameObjectPool.Instance.Recycle(gameObject);
				}
				this.m_uiModel.transform.SetParent(null);
				// The scale saved at init is put back before pooling, so a later user does not
				// inherit this vehicle's scale.
				this.m_uiModel.transform.localScale = this.m_oldScale;
				this.m_uiModel.name = this._prefixName;
				GameObjectPool.Instance.Recycle(this.m_uiModel);
				this.m_uiModel = null;
			}
			base.DestoryObject();
			this.m_animIniter.Reset();
			this.m_animCluster = null;
		}

		// Token: 0x06008536 RID: 34102 RVA: 0x005D6BD0 File Offset: 0x005D4DD0
		public override void reset()
		{
			// Passengers leave before the objects are destroyed, so each gets OnKickOff while
			// still bound.
			this.AllPassengerOff();
			this.DestoryObject();
			this.m_stateCache = CharStates.e_begin;
			Array.Clear(this._stateAnimSets, 0, this._stateAnimSets.Length);
			this.m_asm.reset();
			base.reset();
		}

		// Token: 0x06008537 RID: 34103 RVA: 0x005D6C02 File Offset: 0x005D4E02
		public override int key()
		{
			return (int)this.m_objType;
		}

		// Token: 0x06008538 RID: 34104 RVA: 0x005D6C0A File Offset: 0x005D4E0A
		[NoToLuaAttribute]
		public void SetUIGameObject(GameObject go)
		{
			// Any AudioListener in the loaded model is removed at once, before the model is
			// parented here.
			AudioListener audioListener = go.GetComponentInChildren<AudioListener>();
			if (audioListener != null)
			{
				UnityEngine.Object.DestroyImmediate(audioListener);
			}
			GameObject gameObject = ECUnityHelper.FindChild(go, "HeadText");
			if (gameObject != null)
			{
				gameObject.transform.SetParent(null);
				GameObjectPool.Instance.Recycle(gameObject);
			}
			if (this.m_uiModel != null)
			{
				GameObjectPool.Instance.Recycle(this.m_uiModel);
			}
			this.m_uiModel = go;
			// The model is zeroed in world space, then parented with worldPositionStays false so
			// it sits at the root's local origin.
			this.m_uiModel.transform.position = Vector3.zero;
			this.m_uiModel.transform.rotation = Quaternion.identity;
			ECUnityHelper.SetLayer(this.m_uiModel, LayerMask.NameToLayer("UIModel"));
			this.m_uiModel.transform.SetParent(this.m_gameObj.transform, false);
		}

		// Token: 0x06008539 RID: 34105 RVA: 0x005D6C48 File Offset: 0x005D4E48
		public override void CreateObject(LoadPriority loadPriority)
		{
			this.m_animCluster = AnimDB.GetAnimationCluster(this.m_animClusterID);
			this.m_animIniter.Init(this.m_animCluster.initAnimListID, this._prefixName);
			this.m_animIniter.DoAsyncLoad(this);
			// When the pool has no instance ready, the root prefab is loaded and instantiated
			// directly.
			this.m_gameObj = GameObjectPool.Instance.Instantiate("other/UIModel");
			if (this.m_gameObj == null)
			{
				GameObject original = ResourcesManager.Instance.LoadGameObject("other/UIModel", AssetBundleUnloadMode.Early, false);
				this.m_gameObj = GameObjectPool.Instance.Instantiate(original);
			}
			GameObject gameObject = GameObjectPool.Instance.Instantiate(this._prefabPath);
			if (gameObject != null)
			{
				this.SetUIGameObject(gameObject);
			}
			else
			{
				AsyncLoadInfo loadInfo = ResourcesManager.Instance.AsyncLoadGameObject(this._prefabPath, loadPriority, AssetBundleUnloadMode.Early, false);
				base.WaitforResource(Singleton<AsyncObjectQueue>.instance, loadInfo);
			}
			EntityResFactory.LoadEntityRes(this._prefabPath, this.m_resLoader);
			// If everything was already available, init runs through a delayed task instead of
			// inside this call.
			if (this.m_uiModel != null && this.m_animIniter.CheckReady() && this.m_resLoader.CheckReady())
			{
				this.m_delayTaskID = Singleton<DelayTaskManager>.instance.DoItDelay(new NoParamDelayTask.DelayMethod(this.DelayInit), 1);
			}
		}

		// Token: 0x0600853A RID: 34106 RVA: 0x005D6D68 File Offset: 0x005D4F68
		protected override void updateForItem(AsyncLoadInfo loadInfo)
		{
			if (loadInfo.assetType == typeof(AnimationClip))
			{
				this.m_animIniter.OnAnimClipLoaded(loadInfo.asset as AnimationClip, loadInfo.m_path);
			}
			else if (loadInfo.assetType == typeof(GameObject))
			{
				GameObject gameObject = GameObjectPool.Instance.Instantiate(loadInfo.asset as GameObject);
				this.SetUIGameObject(gameObject);
			}
			else
			{
				this.m_resLoader.OnResLoaded(loadInfo, true);
			}
			// Each finished load checks all three conditions, so init runs after whichever load
			// completes last.
			if (this.m_uiModel != null && this.m_animIniter.CheckReady() && this.m_resLoader.CheckReady())
			{
				this.m_resLoader.FlushEntityState(this.m_uiModel);
				this.InitCompoment();
			}
			// Every load info is handed back to the manager after use, whatever its asset type.
			ResourcesManager.Instance.RecycleLoader(loadInfo);
		}

		// Token: 0x0600853B RID: 34107 RVA: 0x005D6E59 File Offset: 0x005D5059
		protected override void DelayInit()
		{
			this.m_delayTaskID = 0;
			this.m_resLoader.FlushEntityState(this.m_uiModel);
			this.InitCompoment();
		}

		// Token: 0x0600853C RID: 34108 RVA: 0x005D6E7A File Offset: 0x005D507A
		protected override void updateForBadResource(AsyncLoadInfo loadInfo)
		{
			if (loadInfo.assetType == typeof(GameObject))
			{
				// When the model fails to load, every passenger is sent off because none can be
				// bound.
				this.AllPassengerOff();
			}
			else
			{
				if (loadInfo.assetType == typeof(AnimationClip))
				{
					this.m_animIniter.OnAnimClipLoaded(loadInfo.asset as AnimationClip, loadInfo.m_path);
				}
				else
				{
					this.m_resLoader.OnResLoaded(loadInfo, false);
				}
				if (this.m_uiModel != null && this.m_animIniter.CheckReady() && this.m_resLoader.CheckReady())
				{
					this.m_resLoader.FlushEntityState(this.m_uiModel);
					this.InitCompoment();
				}
			}
			base.updateForBadResource(loadInfo);
		}

		// Token: 0x0600853D RID: 34109 RVA: 0x005D6EC0 File Offset: 0x005D50C0
		protected override void InitCompoment()
		{
			this._prefabName = this.m_uiModel.name;
			// With m_BadResFlag set, animation and render setup are skipped, but the vehicle is
			// still marked ready and Lua is notified.
			if (!this.m_BadResFlag)
			{
				this.m_mountPt.Init(this.m_uiModel.transform, this._prefixName);
				this.m_animPlayer = this.m_uiModel.GetComponent<Animation>();
				this.m_animPlayer.cullingType = AnimationCullingType.AlwaysAnimate;
				this.m_animIniter.AddAllClipToAnimation(this.m_animPlayer);
				this.m_asm.Init(this._prefixName, this.m_animCluster, this.m_animPlayer);
				// A weapon anim group of 0 means none was chosen before init, so the cluster
				// default is applied.
				if (this.m_asm.WeaponAnimGroup == 0)
				{
					this.SetAnimGroup(this.m_animCluster.defaultAnimGrp);
				}
				this.flushRenders();
				this.EnableLightProbe(false);
			}
			this.m_oldScale = this.m_uiModel.transform.localScale;
			this.m_asdHolder.Owner = this;
			if (this.m_scaleDirty)
			{
				this.m_uiModel.transform.localScale = new Vector3(this.m_scale, this.m_scale, this.m_scale);
			}
			this.m_isReady = true;
			// The state requested before loading ended is applied now that the animation player
			// exists.
			this.ToState(this.m_stateCache);
			base.NoticeLuaEntityReady();
		}

		// Token: 0x0600853E RID: 34110 RVA: 0x005D6FD8 File Offset: 0x005D51D8
		public override void OnUpdate(float deltaTime)
		{
			if (!this.isReady)
			{
				return;
			}
			// The loop runs backward so RemoveAt does not skip entries; riders not yet ready stay
			// queued for a later frame.
			for (int i = this._cacheList.Count - 1; i >= 0; i--)
			{
				if (this._cacheList[i].m_rider.isReady)
				{
					// Riders bind at the named mount point with zero offset, turned -90 degrees
					// about Y, at scale 1.
					this.m_BinderMgr.Bind(this._cacheList[i].m_mount, this._cacheList[i].m_rider, Vector3.zero, Quaternion.Euler(0f, -90f, 0f), 1f);
					this._cacheList[i].m_rider.OnRideStateChanged(true);
					this._cacheList.RemoveAt(i);
				}
			}
			this.m_asm.OnUpdate(deltaTime);
			base.OnUpdate(deltaTime);
		}

		// Token: 0x0600853F RID: 34111 RVA: 0x005D70B0 File Offset: 0x005D52B0
		private void EnableLightProbe(bool enable)
		{
			LightProbeUsage lightProbeUsage = (!enable) ? LightProbeUsage.Off : LightProbeUsage.BlendProbes;
			foreach (RenderComponent.RenderState renderState in this.m_renderComponent.m_renders)
			{
				renderState.m_render.lightProbeUsage = lightProbeUsage;
			}
		}

		// Token: 0x06008540 RID: 34112 RVA: 0x005D7128 File Offset: 0x005D5328
		public void SetAnimGroup(int animGrp)
		{
			int weaponAnimGroup = this.m_asm.WeaponAnimGroup;
			this.m_asm.WeaponAnimGroup = animGrp;
			// The state machine replays the current state only when ready and the group actually
			// changed.
			if (this.isReady && animGrp != weaponAnimGroup)
			{
				this.m_asm.ToState(this.m_stateCache);
			}
		}

		// Token: 0x06008541 RID: 34113 RVA: 0x005D7178 File Offset: 0x005D5378
		[NoToLuaAttribute]
		public bool OnPassengerOn(C3DUIModel cc, string bindTo, bool isDriver)
		{
			if (this.m_passengerSet.Contains(cc))
			{
				return false;
			}
			// A vehicle holds at most one driver, and a second one is refused.
			if (this.HasDriver() && isDriver)
			{
				Debug.Log(string.Format("already have a driver {0}, {1} is illegal", this.m_driver.m_logicID, cc.m_logicID));
				return false;
			}
			if (isDriver)
			{
				this.m_driver = cc;
			}
			this.m_passengerSet.Add(cc);
			// A rider is bound in OnUpdate once its model is ready, not here.
			this._cacheList.Add(new UIC3DVehicle.RiderCacheData
			{
				m_rider = cc,
				m_mount = bindTo
			});
			return true;
		}

		// Token: 0x06008542 RID: 34114 RVA: 0x005D7208 File Offset: 0x005D5408
		[NoToLuaAttribute]
		public bool OnPassengerOff(C3DUIModel cc)
		{
			// A rider not in the set is ignored and returns false.
			if (!this.m_passengerSet.Remove(cc))
			{
				return false;
			}
			if (this.m_driver == cc)
			{
				this.m_driver = null;
			}
			this.m_BinderMgr.UnBind(cc);
			this._cacheList.RemoveAll((UIC3DVehicle.RiderCacheData d) => d.m_rider == cc);
			return true;
		}

		// Token: 0x06008543 RID: 34115 RVA: 0x005D7240 File Offset: 0x005D5440
		public void AllPassengerOff()
		{
			foreach (C3DUIModel cuimodel in this.m_passengerSet)
			{
				this.m_BinderMgr.UnBind(cuimodel);
				cuimodel.OnKickOff();
			}
			this.m_passengerSet.Clear();
			this.m_driver = null;
		}

		// Token: 0x0400470D RID: 18189
		private const string rootPrefabPath = "other/UIModel";

		// Token: 0x0400470E RID: 18190
		private CharStates m_stateCache;

		// Token: 0x0400470F RID: 18191
		protected GameObject m_uiModel;

		// Token: 0x04004710 RID: 18192
		private C3DUIModel m_driver;

		// Token: 0x04004711 RID: 18193
		public int m_animClusterID;

		// Token: 0x04004712 RID: 18194
		internal AnimationCluster m_animCluster;

		// Token: 0x04004713 RID: 18195
		private int m_animSetID;

		// Token: 0x04004714 RID: 18196
		private AnimStateMachine m_asm = new AnimStateMachine();

		// Token: 0x04004715 RID: 18197
		private HashSet<C3DUIModel> m_passengerSet = new HashSet<C3DUIModel>();

		// Token: 0x04004716 RID: 18198
		private List<UIC3DVehicle.RiderCacheData> _cacheList = new List<UIC3DVehicle.RiderCacheData>();

		// Token: 0x04004717 RID: 18199
		private AnimIniter m_animIniter = new AnimIniter();

		// Token: 0x04004718 RID: 18200
		private string[] _stateAnimSets = new string[5];

		// Token: 0x02001082 RID: 4226
		private struct RiderCacheData
		{
			// Token: 0x04004719 RID: 18201
			public C3DUIModel m_rider;

			// Token: 0x0400471A RID: 18202
			public string m_mount;
		}
	}
}
