/*
 * One pooled visual effect. Init stores the placement settings and takes a GameObject from
 * GameObjectPool; if none is ready, it starts an asynchronous load and finishes setup in
 * updateForItem. BindTo applies the quality level, scales the particles and places the object.
 * OnLateUpdate, driven by GfxManager, counts down the lifetime, calls Stop when it runs out, and
 * keeps a following effect on its bind target. Stop starts a fade countdown, and when that ends
 * OnLateUpdate resets the player and returns true so the manager can recycle it. reset removes the
 * scaling before the GameObject goes back to its pool.
 */
using UnityEngine;

namespace FenreVio
{
	public class GfxPlayer : IAsyncObject,INoKeyPoolObj
	{
        private GameObject m_obj = null;
        private Vector3 m_offset = Vector3.zero;
        private Vector3 m_RotatEuler = Vector3.zero;
        private Transform m_bindRoot = null;
        private float m_scale = 1;
        /// <summary>
        /// Remaining lifetime in seconds, counted down each frame; m_length keeps the starting
        /// value so Stop can size the fade.
        /// </summary>
        private float m_suriveTime = 0;
        private float m_length = 0;
        /// <summary>
        /// Fade countdown set by Stop and counted down while m_isFadeoutting is true.
        /// </summary>
        private float m_limitLife = 0;
        private bool m_limitLife_define_flag = false;
        private float m_limitLife_define = 0.0f;
        private bool m_isFadeoutting = false;
        /// <summary>
        /// True when length &lt;= 0; such an effect never stops on its own and lasts until Stop is
        /// called.
        /// </summary>
        private bool m_bInfinite = false;
        private bool m_isFollow = false;
        private bool m_inheritRotation = true;
        /// <summary>
        /// The bind's lossy scale at the moment BindTo applied it, kept so reset can divide the
        /// same factor back out.
        /// </summary>
        private Vector3 m_bindLossyScale = Vector3.one;
        public int id = -1;
        private bool m_bScaled = false;

        private ParticleSystem[] _particles;

        /// <summary>
        /// Particles are stopped early only when CFps.FPS is above this value and fx_level is above
        /// 0.
        /// </summary>
        const float GFX_FADE_FPS = 20f;
        /// <summary>
        /// Fade time in seconds for infinite effects, and a factor of m_length for timed ones.
        /// </summary>
        const float INFINITE_FADE_TIME = 0.2f;

		public GfxPlayer()
		{
		}

        public void Init( string path, Transform bindTo, 
                    Vector3 offset, Vector3 euler, float scale, float length,
                    bool isFollow, bool inheritRotation, bool needLimitLife = false, float limitLife = 0.0f)
        {
            m_bindRoot = bindTo;
            m_offset = offset;
            m_RotatEuler = euler;
            m_length = length;
            m_suriveTime = length;
            m_bInfinite = m_suriveTime <= 0.0f;
            m_isFollow = isFollow;
            m_inheritRotation = inheritRotation;

            // The clamp keeps the scale from being zero, so reset's division by m_scale stays
            // finite.
            m_scale = Mathf.Max(scale, 0.0001f);

            //创建特效
            m_obj = GameObjectPool.Instance.Instantiate(path);
            // Not cleared by reset; Init overwrites both on every use because the parameters have
            // defaults.
            m_limitLife_define_flag = needLimitLife;
            m_limitLife_define = limitLife;

            if (m_obj != null)
            {
                m_isReady = true;
                BindTo();
            }
            else
            {
                // Until the load completes, m_obj stays null, so Stop and reset skip all
                // GameObject work.
                AsyncLoadInfo loadInfo = ResourcesManager.Instance.AsyncLoadGameObject(path,LoadPriority.eLow,AssetBundleSystem.AssetBundleUnloadMode.Early,false);
                WaitforResource(Singleton<AsyncObjectQueue>.instance, loadInfo);
            }
        }

		/// <summary>
		/// Called with the finished load. The lifetime keeps counting in OnLateUpdate while the
		/// load runs, so an effect that ran out of time meanwhile is shown only until its fade
		/// countdown ends.
		/// </summary>
		protected override void updateForItem( AsyncLoadInfo loadInfo)
        {
            m_obj = GameObjectPool.Instance.Instantiate(loadInfo.asset as GameObject);
            m_isReady = true;
            BindTo();
			ResourcesManager.Instance.RecycleLoader(loadInfo);
        }
        protected override void updateForBadResource(AsyncLoadInfo loadInfo)
        {
            Debug.LogError(string.Format("entity {0} created failed !", loadInfo.m_path));
            ResourcesManager.Instance.RecycleLoader(loadInfo);
            // The manager still lists this player. The cleared fields make a later OnLateUpdate
            // call Stop and, once that countdown ends, return true so the player is recycled.
            destory();
        }

        /// <summary>
        /// Returns true only in the frame the fade countdown ends, after destory has run; every
        /// other path returns false.
        /// </summary>
        public bool OnLateUpdate(float deltaTime)
        {
            //结束时间，消失
            if (m_isFadeoutting == true)
            {
                m_limitLife -= deltaTime;

                if (m_limitLife <= 0.0f )
                {
                    destory();
                    return true;
                }
            }
            else if (!m_bInfinite)
            {
                m_suriveTime -= deltaTime;
                if (m_suriveTime <= 0.0f)
                {
                    Stop();
                    // Returning false leaves the player registered, and the fade countdown starts
                    // on the next frame.
                    return false;
                }
            }

            // The Unity bool check also fails for a transform that has been destroyed, so
            // following stops by itself.
            if (m_bindRoot
                && isReady
                && m_isFollow == true)
            {
                RefreshBind();
            }
            return false;
        }

        void BindTo()
        {
			FxSetting fxList = m_obj.GetComponent<FxSetting>();
			if (fxList != null)
				fxList.ApplyFx(GfxManager.Instance.fx_level);
			

            _particles = m_obj.GetComponentsInChildren<ParticleSystem>();
		

            // Scales particles by the bind's world scale and by m_scale. reset divides both back
            // out, so the pooled GameObject returns at its original scale. The scale is captured
            // here, when it is applied, even when this runs later after an async load.
            m_bindLossyScale = m_bindRoot != null ? m_bindRoot.lossyScale : Vector3.one;
            // Multiplies each particle's local scale axis by axis, for example (1,1,1) bound under
            // a (2,2,2) parent becomes (2,2,2).
            if (m_bindRoot != null && m_bindRoot.lossyScale != Vector3.one)
            {
                for (int i = 0; i < _particles.Length; ++i)
                {
                    _particles[i].transform.localScale = Vector3.Scale(_particles[i].transform.localScale, m_bindRoot.lossyScale);
                }
            }

            // For example, m_scale 2 doubles each particle's local scale; reset later divides by
            // 2.
            if (m_scale != 1.0f)
            {
                for (int i = 0; i < _particles.Length; ++i)
                {
                    _particles[i].transform.localScale *= m_scale;
                }
                m_bScaled = true;
            }
            if (m_bindRoot != null) 
            {
                RefreshBind();
            }
            else
            {
                // With no bind target, the offset is a world position and the euler angles are a
                // world rotation.
                m_obj.transform.position = m_offset;
                m_obj.transform.rotation = Quaternion.Euler(m_RotatEuler);
            }
        }

        /// <summary>
        /// The offset is scaled by the bind's lossy scale and applied with Translate in the
        /// effect's own space after the rotation is set, so it turns with the target when rotation
        /// is inherited. The extra euler rotation is applied last, also in local space.
        /// </summary>
        void RefreshBind()
        {
            m_obj.transform.position = m_bindRoot.position;
            if (m_inheritRotation == true)
            {
                m_obj.transform.rotation = m_bindRoot.rotation;
            }
            else
            {
                m_obj.transform.rotation = Quaternion.identity;
            }
            m_obj.transform.Translate(Vector3.Scale(m_offset, m_bindRoot.lossyScale));
            m_obj.transform.Rotate(m_RotatEuler);
        }

        public void Stop()
        {
            if (m_obj)
            {
                // Particles are stopped only when the effect is cut short or is infinite; one that
                // expires naturally keeps playing through its fade.
                if (m_bInfinite || m_suriveTime>0)
                {
					if (CFps.FPS > GFX_FADE_FPS && GfxManager.Instance.fx_level > 0)
						fadeout(m_obj.transform);
                }
            }
            m_isFadeoutting = true;

            // Example: length 5 stopped with 3 s left gives min(1.0, 3) = 1.0 s. A natural expiry
            // has no time left, so the result is <= 0 and the player is destroyed next frame. An
            // infinite effect gets 0.2 s. Calling Stop again restarts the countdown.
            m_limitLife = m_limitLife_define_flag == true ? 
                m_limitLife_define :
                ( m_bInfinite ? INFINITE_FADE_TIME : Mathf.Min(INFINITE_FADE_TIME * m_length, m_suriveTime) );
				
        }

        public void OnDisplayerStop()
        {
            // Effects with no bind target ignore the display stopping.
            if (m_bindRoot != null) //只有跟随的才这么处理
            {
                Stop();
            }
        }

        private void fadeout(Transform t)
        {
            // Fetched here when BindTo has not run yet, for example while still loading.
            if (_particles == null)
                _particles = t.GetComponentsInChildren<ParticleSystem>();
            for (int i = 0; i < _particles.Length; ++i)
            {
                _particles[i].Stop();//停止播放特效
            }
        }

        public void reset()
        {
            // Cancels any load still pending, so updateForItem cannot bind a GameObject to a
            // player that has been reset.
            CancelAllWaitResources();
            if (m_obj)
            {
                // Removes m_scale first and then the bind scale, the reverse of the order BindTo
                // applied them, leaving the pooled object at its original scale.
                if (m_bScaled)
                {
                    for (int i = 0; i < _particles.Length; ++i)
                    {
                        _particles[i].transform.localScale /= m_scale;
                    }
                }
                if (m_bindLossyScale != Vector3.one)
                {
                    Vector3 scale = new Vector3(1.0f / m_bindLossyScale.x, 1.0f / m_bindLossyScale.y, 1.0f / m_bindLossyScale.z);
                    for(int i=0;i<_particles.Length;++i)
                    {
                        _particles[i].transform.localScale = Vector3.Scale(_particles[i].transform.localScale, scale);
                    }
                }
                GameObjectPool.Instance.Recycle(m_obj);
            }

            m_bScaled = false;
            _particles = null;
            m_obj = null;
            m_bindRoot = null;
            m_offset = Vector3.zero;
            m_RotatEuler = Vector3.zero;
            m_scale = 1;
            m_suriveTime = 0;
            m_isFadeoutting = false;
            m_limitLife = 0.0f;
            m_bInfinite = false;
            m_isFollow = false;
            m_inheritRotation = true;
            
        }
        
        public void destory()
        {
			// Only resets; returning the player to the pool is done by GfxManager.
			reset();
        }
	}
}
