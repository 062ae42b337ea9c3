/*
 * Resolves an entity's posture and flags into a clip, plays it on the Animation given to Init, and
 * reports play, stop and loop events through the AnimEventHolder callback. The owner sets the
 * flags and calls ToState, or calls SetState and later replays through RefreshMoveAnim or TurnDir.
 * The rate set by SetSpeed is not applied to the Animation here: it only travels with each event
 * and scales the time OnUpdate counts, which must run every frame for loop events. OnOwnerDestory
 * drops the Animation, and reset returns everything to its defaults.
 */
using UnityEngine;

namespace FenreVio
{
    /// <summary>
    /// Plays an entity's state animations: the state, stand state, fight/lean-on/run flags and
    /// turn direction pick a StateAnimNames entry, the weapon group (AnimDB.Reg) gives its short
    /// name, the cluster's map and the model prefix give the clip name "{prefix}_{name}". Clips
    /// missing from the Animation come from AnimationClipCache, else are loaded at once. Play,
    /// loop and stop are reported to AnimEventHolder with the play rate.
    /// </summary>
    public class AnimStateMachine
    {
        internal delegate void AnimEventCallback(AnimEvent evt, string anim, float speed);

        string m_prefix;
        AnimationCluster m_cluster;
        Animation m_anim;
        AnimEventCallback m_animEvent;
        CharStates m_state = CharStates.e_idle;
        TURN_DIR m_turnDir = TURN_DIR.none;
        /// <summary>
        /// The last clip Play started; null after it is stopped or the owner is gone, which also
        /// halts loop counting.
        /// </summary>
        string m_curAnim;
        float m_curTime;
        float m_rate = 1f;
        float m_walkSpeed = 1f;
        float m_runSpeed = 1f;
        float m_prowlRate = 1f;

        public CharStandState StandState { get; set; }
        public int WeaponAnimGroup { get; set; }
        public bool isFighting { get; set; }
        public bool IsLeanOn { get; set; }
        public bool isRuning { get; set; }
        public float prowl_RateParam { set { m_prowlRate = value; } }
        internal AnimationCluster AnimCluster { get { return m_cluster; } }
        internal AnimEventCallback AnimEventHolder { set { m_animEvent = value; } }

        /// <summary>
        /// A change while standing still replays the state, so a rider shows its turn clip.
        /// </summary>
        public TURN_DIR TurnDir
        {
            set
            {
                bool changed = m_turnDir != value;
                m_turnDir = value;
                // Moving is left alone because StateAnim ignores the turn direction for move
                // clips.
                if (changed && m_state != CharStates.e_moving && m_anim != null)
                    ToState(m_state);
            }
        }

        internal void Init(string prefix, AnimationCluster cluster, Animation anim)
        {
            m_prefix = prefix;
            m_cluster = cluster;
            m_anim = anim;
        }

        public void SetBaseSpeed(float walk, float run)
        {
            m_walkSpeed = walk > 0 ? walk : 1f;
            m_runSpeed = run > 0 ? run : 1f;
        }

        /// <summary>
        /// Move clips play at speed / base speed (times the prowl rate when prowling).
        /// </summary>
        public void SetSpeed(float speed, bool running)
        {
            // E.g. speed 3 while running with a run base of 6 gives 0.5, and a prowl rate of 0.8
            // makes it 0.4. The posture is read now; a later change to prowl does not rescale.
            m_rate = speed / (running ? m_runSpeed : m_walkSpeed);
            if (StandState == CharStandState.e_prowl)
                m_rate *= m_prowlRate;
        }

        public void RefreshMoveAnim()
        {
            // Replays the move clip after flags such as isRuning or StandState changed; an
            // unchanged clip that is still playing only cross-fades again.
            if (m_state == CharStates.e_moving)
                ToState(m_state);
        }

        public void SetState(CharStates state)
        {
            m_state = state;
        }

        /// <summary>
        /// Under control nothing is played here: the controlling skill plays its own clips.
        /// </summary>
        public void ToState(CharStates state)
        {
            m_state = state;
            if (state == CharStates.e_control)
                return;
            // A null name means AnimDB has no clip for this state and weapon group; it is logged
            // and nothing plays, though m_state already holds the new state.
            string shortName = AnimDB.GetAnimName(StateAnim(state), WeaponAnimGroup);
            if (shortName == null)
            {
                Debug.LogError(string.Format("no anim for state {0} group {1}", StateAnim(state), WeaponAnimGroup));
                return;
            }
            string mapped = null;
            // The cluster's map can rename the short name; names not in it are used as they are.
            if (m_cluster != null)
                m_cluster.m_AnimGrpMap.TryGetValue(shortName, out mapped);
            Play(CharacterAnimStringCache.BuildRealAnimName(m_prefix, mapped ?? shortName), AnimDB.GetStateAnimFadeTime(shortName));
        }

        StateAnimNames StateAnim(CharStates state)
        {
            bool ride = StandState == CharStandState.e_ride;
            if (state == CharStates.e_moving)
            {
                switch (StandState)
                {
                    case CharStandState.e_prowl: return StateAnimNames.prowlWalk;
                    case CharStandState.e_prone: return isRuning ? StateAnimNames.proneMoveFast : StateAnimNames.proneMove;
                    case CharStandState.e_supine: return isRuning ? StateAnimNames.supineMoveFast : StateAnimNames.supineMove;
                    case CharStandState.e_ride: return isRuning ? StateAnimNames.rideRun : StateAnimNames.rideWalk;
                }
                return isRuning ? StateAnimNames.run : StateAnimNames.walk;
            }
            if (state == CharStates.e_death)
            {
                switch (StandState)
                {
                    case CharStandState.e_prone: return StateAnimNames.proneDie;
                    case CharStandState.e_supine: return StateAnimNames.supineDie;
                    case CharStandState.e_ride: return StateAnimNames.rideDie;
                }
                return StateAnimNames.die;
            }
            // The checks run in order: moving, death, ride turn, posture idles, lean-on, then
            // fight. E.g. riding with a left turn while idle gives rideTurnLeft, and e_aim gives
            // fight_idle even when not fighting.
            if (ride && m_turnDir != TURN_DIR.none)
                return m_turnDir == TURN_DIR.left ? StateAnimNames.rideTurnLeft : StateAnimNames.rideTurnRight;
            switch (StandState)
            {
                case CharStandState.e_prowl: return StateAnimNames.prowl_idle;
                case CharStandState.e_prone: return StateAnimNames.prone_idle;
                case CharStandState.e_supine: return StateAnimNames.supine_idle;
                case CharStandState.e_ride: return StateAnimNames.ride_idle;
            }
            if (IsLeanOn)
                return StateAnimNames.blindage_idle;
            return isFighting || state == CharStates.e_aim ? StateAnimNames.fight_idle : StateAnimNames.idle;
        }

        /// <summary>
        /// Plays a clip of a state anim set at the given rate.
        /// </summary>
        public void PlayStateAnim(string realAnim, float speed)
        {
            // The rate is replaced before Play so its events carry it; the fade time is looked up
            // by the full clip name here, while ToState uses the short name.
            m_rate = speed;
            Play(realAnim, AnimDB.GetStateAnimFadeTime(realAnim));
        }

        public void PlayAnimation(string anim, float fade)
        {
            Play(anim, fade);
        }

        public void StopAnim(string anim, float fade = 0f)
        {
            if (m_anim == null)
                return;
            m_anim.Stop(anim);
            // Stop is sent to the Animation for any name, but only the current clip raises the
            // event and is forgotten.
            if (anim == m_curAnim)
            {
                RaiseEvent(AnimEvent.e_AnimStop, m_curAnim);
                m_curAnim = null;
            }
        }

        void Play(string anim, float fade)
        {
            if (m_anim == null || string.IsNullOrEmpty(anim))
                return;
            // Three tries in turn: a state already on the Animation, one added from
            // AnimationClipCache, then a blocking load from animRootPath/prefix/anim and the cache
            // again. If all of them fail, the current clip keeps playing.
            if (m_anim[anim] == null && !AnimationClipCache.TryAddClipTo(anim, m_anim)
                && !(AnimationClipLoader.Instance.SyncLoadAnim(string.Format("{0}/{1}/{2}", AnimationConst.animRootPath, m_prefix, anim), anim)
                     && AnimationClipCache.TryAddClipTo(anim, m_anim)))
            {
                Debug.LogError(string.Format("PlayAnimation null,{0},{1}", m_prefix, anim));
                return;
            }
            // A new clip, or the same one after the Animation stopped, counts as a restart: the
            // old clip's stop event goes first, then the time resets and play is reported.
            // Replaying the running clip only cross-fades.
            bool restart = anim != m_curAnim || !m_anim.isPlaying;
            if (restart && m_curAnim != null)
                RaiseEvent(AnimEvent.e_AnimStop, m_curAnim);
            m_anim.CrossFade(anim, fade);
            if (restart)
            {
                m_curAnim = anim;
                m_curTime = 0f;
                RaiseEvent(AnimEvent.e_AnimPlay, anim);
            }
        }

        void RaiseEvent(AnimEvent evt, string anim)
        {
            if (m_animEvent != null)
                m_animEvent(evt, anim, m_rate);
        }

        /// <summary>
        /// Counts the playing clip's time at the play rate and reports each pass over its end as
        /// a loop.
        /// </summary>
        public void OnUpdate(float dt)
        {
            if (m_anim == null || m_curAnim == null)
                return;
            AnimationState st = m_anim[m_curAnim];
            float length = st != null ? st.length : 0f;
            m_curTime += dt * m_rate;
            // A loop, so a long frame counts every pass: length 2, time 1.5 and dt 3 at rate 1
            // give 4.5, two loop events and 0.5 left. A missing state or a zero length counts
            // none.
            while (length > 0f && m_curTime >= length)
            {
                m_curTime -= length;
                RaiseEvent(AnimEvent.e_AnimLoop, m_curAnim);
            }
        }

        /// <summary>
        /// After this, Play, StopAnim and OnUpdate do nothing until Init supplies an Animation
        /// again; unlike reset, the callback and flags stay.
        /// </summary>
        public void OnOwnerDestory()
        {
            if (m_curAnim != null)
                RaiseEvent(AnimEvent.e_AnimStop, m_curAnim);
            m_curAnim = null;
            m_anim = null;
        }

        public void reset()
        {
            OnOwnerDestory();
            m_prefix = null;
            m_cluster = null;
            m_animEvent = null;
            m_state = CharStates.e_idle;
            m_turnDir = TURN_DIR.none;
            StandState = CharStandState.e_standing;
            WeaponAnimGroup = 0;
            isFighting = IsLeanOn = isRuning = false;
            m_rate = m_walkSpeed = m_runSpeed = m_prowlRate = 1f;
        }

        public void DebugOutPut()
        {
            Debug.Log(string.Format("AnimStateMachine {0}: state {1} stand {2} group {3} fight {4} leanOn {5} run {6} anim {7} time {8}",
                m_prefix, m_state, StandState, WeaponAnimGroup, isFighting, IsLeanOn, isRuning, m_curAnim, m_curTime));
        }
    }
}
