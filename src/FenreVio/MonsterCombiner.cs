/*
 * Combines seven monster body parts (head, arms, legs, torso, pelvis, by index) into one skinned
 * mesh on the owner, and lets parts be removed. A removed part can optionally leave a detached
 * copy of itself in the scene. Init fills both renderer arrays with the found parts, so every part
 * starts out present. PartOff nulls a slot and marks the model dirty, and OnLateUpdate then calls
 * FlushModel to recombine the remaining slots. Nothing is loaded asynchronously, so a dirty model
 * is rebuilt on the next late update.
 */
using System;
using LuaInterface;
using UnityEngine;

namespace FenreVio
{
    public class MonsterCombiner : IObjCombiner
    {
        /// <summary>
        /// Slot order for both renderer arrays and for HasPart's mask bits, from bit 0 head to bit
        /// 6 pelvis.
        /// </summary>
        private static readonly string[] KEY_WORDS = new string[7] { "head", "armL", "armR", "legL", "legR", "torso", "pelvis" };
        private GameObject m_ownerObject;
        private SkinnedMeshRenderer[] m_baseRenders;
        /// <summary>
        /// Parts still attached. A removed slot is null and is left out of the next combine.
        /// </summary>
        private SkinnedMeshRenderer[] m_switchRenders;
        private bool m_modelDirty;
        public MonsterCombiner()
        {
            int num = 7;
            m_baseRenders = new SkinnedMeshRenderer[num];
            m_switchRenders = new SkinnedMeshRenderer[num];
        }

        public void Init(GameObject obj)
        {
            m_ownerObject = obj;
            SkinnedMeshRenderer[] componentsInChildren = m_ownerObject.GetComponentsInChildren<SkinnedMeshRenderer>();
            string[] keyWords = KEY_WORDS;
            for (int j = 0; j < keyWords.Length; j++)
            {
                // The first renderer whose name contains the keyword wins. A keyword with no match
                // leaves both slots null, and HasPart then reports that part as missing.
                foreach (SkinnedMeshRenderer skinnedMeshRenderer in componentsInChildren)
                {
                    if (skinnedMeshRenderer != null && skinnedMeshRenderer.name.Contains(keyWords[j]))
                    {
                        m_baseRenders[j] = skinnedMeshRenderer;
                        m_switchRenders[j] = m_baseRenders[j];
                        break;
                    }
                }
            }
        }

        public void PartOn(int idx, string prefabPath)
        {
        }

        public void PartOff(int idx, bool bCreateLimbs)
        {
            // With bCreateLimbs, a pooled clone of the part is released at the owner's world
            // position and rotation, shown, and stripped of its bones and root bone. This class
            // keeps no reference to the clone. Removing an already empty slot only marks the model
            // dirty again.
            if (null != m_switchRenders[idx] && bCreateLimbs)
            {
                GameObject gameObject = m_switchRenders[idx].gameObject;
                GameObject limbObject = GameObjectPool.Instance.Instantiate(gameObject);
                limbObject.transform.SetParent(null, false);
                limbObject.transform.position = m_ownerObject.transform.position;
                limbObject.transform.rotation = m_ownerObject.transform.rotation;
                limbObject.SetActive(true);
                SkinnedMeshRenderer component = limbObject.GetComponent<SkinnedMeshRenderer>();
                component.bones = null;
                component.rootBone = null;
            }
            m_switchRenders[idx] = null;
            m_modelDirty = true;
        }

        /// <summary>
        /// Returns false if any slot with its bit set in mask has been removed. For example, mask
        /// 0b11 asks for head and left arm. Bits above 6 are ignored.
        /// </summary>
        public bool HasPart(int mask)
        {
            for (int i = 0; i < 7; i++)
            {
                int num = 1 << i;
                if ((num & mask) > 0 && null == m_switchRenders[i])
                {
                    return false;
                }
            }
            return true;
        }

        public bool OnLateUpdate()
        {
            if (m_modelDirty)
            {
                FlushModel();
                return true;
            }
            return false;
        }

        public void FlushModel()
        {
            // On the first build the owner gets its own renderer with a copy of the head's base
            // material, and all base part objects are hidden. Every base slot is dereferenced, so
            // Init must have matched all seven keywords. Later builds recycle the old combined
            // mesh first.
            SkinnedMeshRenderer component = m_ownerObject.GetComponent<SkinnedMeshRenderer>();
            if (null == component)
            {
                component = m_ownerObject.AddComponent<SkinnedMeshRenderer>();
                component.material = UnityEngine.Object.Instantiate(m_baseRenders[0].sharedMaterial);
                component.material.name = m_ownerObject.name;
                SkinnedMeshRenderer[] baseRenders = m_baseRenders;
                foreach (SkinnedMeshRenderer skinnedMeshRenderer in baseRenders)
                {
                    skinnedMeshRenderer.gameObject.SetActive(false);
                }
            }
            else
            {
                C3DGameAssist.RecycleMesh(component);
            }
            C3DGameAssist.CombineMesh(component, m_baseRenders, m_switchRenders, m_ownerObject.transform, false);
            Animation animation = m_ownerObject.GetComponent<Animation>();
            if ((bool)animation)
            {
                animation.cullingType = AnimationCullingType.BasedOnRenderers;
            }
            m_modelDirty = false;
        }

        public void reset()
        {
            // Without an owner there is nothing to undo. Otherwise base parts are shown again and
            // the combined renderer is destroyed.
            if (null == m_ownerObject)
            {
                return;
            }
            SkinnedMeshRenderer[] baseRenders = m_baseRenders;
            foreach (SkinnedMeshRenderer skinnedMeshRenderer in baseRenders)
            {
                if (skinnedMeshRenderer != null)
                {
                    skinnedMeshRenderer.gameObject.SetActive(true);
                }
            }
            SkinnedMeshRenderer component = m_ownerObject.GetComponent<SkinnedMeshRenderer>();
            if (null != component)
            {
                C3DGameAssist.RecycleMesh(component);
                UnityEngine.Object.DestroyImmediate(component);
            }
            m_ownerObject = null;
            Array.Clear(m_baseRenders, 0, m_baseRenders.Length);
            Array.Clear(m_switchRenders, 0, m_baseRenders.Length);
        }
    }

}
