/*
 * Owns the animation sets playing on one entity, keyed by displayer id. PlayAnimSet starts the
 * set's clip on the entity and allocates a displayer to run its timed effects. Finished or stopped
 * displayers mark themselves dirty, and LateTick recycles them once ListDirty is set. Release
 * stops and recycles every displayer and detaches the entity.
 */
using System;
using System.Collections.Generic;

namespace FenreVio.AnimSet
{
    public class AnimSetDisplayerHolder
    {
        public Entity Owner;
        public bool ListDirty = false;
        public Dictionary<int, AnimSetDisplayer> PlayerDictionary = new Dictionary<int, AnimSetDisplayer>();


        private List<int> _toDeleteList = new List<int>();

        public int PlayAnimSet(string name, float fadeTime, bool iterate = false, bool limitGfx = false)
        {
            //播放动画，传入ownerHolder实体(Entity)
            string animName = string.Empty;
            try
            {
                animName = AnimSetMgr.Instance.anim_name_Dic[name].anim;
                // For set names containing "common", the clip name is passed through
                // Owner.BuildRealAnimName first.
                if (animName != string.Empty)
                {
                    if (name.Contains("common"))
                    {
                        animName = Owner.BuildRealAnimName(animName);
                    }
                    Owner.PlayAnimation(animName, fadeTime);
                }
            }
            catch (Exception e)
            {
                // A missing name or a failed play is only logged; a displayer is still allocated
                // and registered below, with an empty AnimName if the lookup failed.
                UnityEngine.Debug.LogError("PlayAnimSet error, " + name + " , " + e.Message);
            }

            //从对象池搞出来一个AnimSetDisplayer
            AnimSetDisplayer animDisplayer = AnimSetDisplayerManager.Instance.AllocDisplayer();
            animDisplayer.OwnerHolder = this;
            animDisplayer.IsDirty = false;
            animDisplayer.AnimName = animName;
            //每个AnimSetDisplayer保留动画的名字，和entity(拥有动画的对象)
            PlayerDictionary.Add(animDisplayer.id, animDisplayer);
            //animSetDisplayer启动，传入名字即在animSetHolder包含的一系列特效
            return animDisplayer.PlayAnimSet(name, iterate, limitGfx);
        }

        public void StopAnimSet(int playerId)
        {
            AnimSetDisplayer displayer = null;
            if (PlayerDictionary.TryGetValue(playerId, out displayer))
            {
                displayer.StopAnimSet();
            }
        }

        public void LateTick(float deltaTime)
        {
            if (!ListDirty)
            {
                return;
            }
            // Dirty ids are collected first and removed in a second pass, because a Dictionary
            // cannot be changed while it is being enumerated.
            foreach (KeyValuePair<int, AnimSetDisplayer> kv in PlayerDictionary)
            {
                if (kv.Value.IsDirty)
                {
                    _toDeleteList.Add(kv.Value.id);
                }
            }
            foreach (int key in _toDeleteList)
            {
                AnimSetDisplayerManager.Instance.RecycleDisplayer(PlayerDictionary[key]);
                PlayerDictionary.Remove(key);
            }
            _toDeleteList.Clear();
            ListDirty = false;
        }

        public void Release()
        {
            // Each displayer's timer and animation are stopped before it goes back to the pool.
            foreach (KeyValuePair<int, AnimSetDisplayer> kv in PlayerDictionary)
            {
                kv.Value.StopAnimSet();
                AnimSetDisplayerManager.Instance.RecycleDisplayer(kv.Value);
            }
            _toDeleteList.Clear();
            PlayerDictionary.Clear();
            Owner = null;
            ListDirty = false;
        }

    }

}
