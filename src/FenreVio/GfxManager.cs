/*
 * Keeps every effect that is playing under an integer id. PlayGfx takes a GfxPlayer from a pool or
 * makes a new one, gives it a fresh id, and records it in both a lookup dictionary and an update
 * list. OnLateUpdate walks that list each frame; when a player reports it is finished, it is
 * removed from both collections and returned to the pool. Setup registers the scene-load listeners
 * that make PlayGfx refuse new effects, returning -1, while a scene is loading.
 */
using System.Collections.Generic;
using UnityEngine;
using LuaInterface;

namespace FenreVio
{
    public class GfxManager
    {
        private static GfxManager _instance = null;
        /// <summary>
        /// Created lazily on first access, with no locking.
        /// </summary>
        public static GfxManager Instance
        {
            get
            {
                if (_instance == null)
                    _instance = new GfxManager();
                return _instance;
            }
        }

        /// <summary>
        /// Scratch field shared by both PlayGfx overloads; it keeps pointing at the last player
        /// started, even after that player is recycled.
        /// </summary>
        GfxPlayer player;

        private IDAllocer_Int32 m_IDAllocer = new IDAllocer_Int32(1);
        private StackObjPool s_pool = new StackObjPool(50);
        private Dictionary<int, GfxPlayer> m_dicQuery = new Dictionary<int, GfxPlayer>();
        private List<GfxPlayer> m_updateList = new List<GfxPlayer>();

        public int m_ceiling = 100;
        /// <summary>
        /// PlayGfx never checks this, so a caller that wants the m_ceiling cap (100 by default)
        /// must read IsFull before playing.
        /// </summary>
        public bool IsFull { get { return m_updateList.Count >= m_ceiling; } }
		private int mFxLevel = 2;
		/// <summary>
		/// Passed to FxSetting.ApplyFx for each new effect; GfxPlayer.Stop also stops particles
		/// early only when this is above 0.
		/// </summary>
		public int fx_level { get { return mFxLevel; } set { mFxLevel = value; } }
        
		private GfxManager()
		{
		}

		[NoToLua]
		public void Setup()
		{
			GlobalEventDispatcher.Instance.addEventListener(GlobalEvents.e_LoadScene, new GlobalEventDispatcher.CommonEvent2(OnLoadScene));
			GlobalEventDispatcher.Instance.addEventListener(GlobalEvents.e_LoadSceneFinished, new GlobalEventDispatcher.CommonEvent2(OnLoadSceneFinished));
		}
		/// <summary>
		/// Set to true by e_LoadScene and back to false by e_LoadSceneFinished, but only once Setup
		/// has registered the listeners.
		/// </summary>
		private bool sceneLoadingState = false;
		private void OnLoadScene()
		{
			sceneLoadingState = true;
		}
		private void OnLoadSceneFinished()
		{
			sceneLoadingState = false;
		}
		//=====================================公共接口=================================
        public int PlayGfx(string path, Transform bindTo, Vector3 offset, Vector3 euler, float scale, float length, bool isFollow, bool inheritRotation)
        {
			if (sceneLoadingState)
			{
				// While loading, nothing is allocated or registered, and callers get -1 in place
				// of an id.
				return -1;
			}
            // Returns null when the pool is empty or holds something other than a GfxPlayer; a new
            // player is made in that case.
            player = s_pool.alloc() as GfxPlayer;
            if (player == null)
                player = new GfxPlayer();
                
            player.id = m_IDAllocer.AllocID();
            player.Init(path, bindTo, offset, euler, scale, length, isFollow, inheritRotation);
            // Dictionary.Add throws if the id is already present, so ids from the allocator must
            // not repeat among live players.
            m_dicQuery.Add(player.id, player);
            m_updateList.Add(player);
            return player.id;
        }

        /// <summary>
        /// Same as the first overload, but needLimitLife and limitLife fix how long the player
        /// lingers after Stop, in place of the duration Stop would compute.
        /// </summary>
        public int PlayGfx(string path, Transform bindTo, Vector3 offset, Vector3 euler, float scale, float length, bool isFollow, bool inheritRotation, bool needLimitLife, float limitLife)
        {
			if (sceneLoadingState)
			{
				return -1;
			}
            player = s_pool.alloc() as GfxPlayer;
            if (player == null)
                player = new GfxPlayer();
                
            player.id = m_IDAllocer.AllocID();
            player.Init(path, bindTo, offset, euler, scale, length, isFollow, inheritRotation, needLimitLife, limitLife);
            m_dicQuery.Add(player.id, player);
            m_updateList.Add(player);
            return player.id;
        }

        public void StopGfx(int id)
        {
            GfxPlayer player = null;
            if (m_dicQuery.TryGetValue(id, out player))
            {
                // Stop only starts the fade countdown; the player stays registered until
                // OnLateUpdate sees that countdown end. Unknown ids are ignored.
                player.Stop();
            }
        }

        //====================================End公共接口=================================

        [NoToLua]
        public void OnDisplayerStop(int gfxID)
        {
            GfxPlayer player = null;
            if (m_dicQuery.TryGetValue(gfxID, out player))
            {
                player.OnDisplayerStop();
            }
        }

        [NoToLua]
        public void OnLateUpdate(float deltaTime)
        {
            // Walks backwards so that RemoveAt does not shift entries that have not been visited
            // yet.
            for (int i = m_updateList.Count-1; i>=0; --i )
            {
                GfxPlayer player = m_updateList[i];
                // True only in the frame a player's fade countdown runs out, after it has already
                // reset itself.
                bool recycle = player.OnLateUpdate(deltaTime);
                if (recycle == true)
                {
                    m_updateList.RemoveAt(i);
                    m_dicQuery.Remove(player.id);
                    s_pool.recycle(player);
                }
            }
        }

        [NoToLua]
        public void ClearAll()
        {
            // Destroys every player at once, whatever its state, emptying both collections back
            // into the pool.
            for (int i = m_updateList.Count - 1; i >= 0; --i)
            {
                GfxPlayer player = m_updateList[i];
                player.destory();
                m_updateList.RemoveAt(i);
                m_dicQuery.Remove(player.id);
                s_pool.recycle(player);
            }
        }
    }
}
