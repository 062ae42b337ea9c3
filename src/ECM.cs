/*
 * At Start, merges every SkinnedMeshRenderer under this object into a single renderer on the root.
 * For each source renderer it collects the materials, one combine instance per submesh, and bone
 * weights rebased into a merged bone list. Each source bone is matched by name against transforms
 * gathered before any object is destroyed. The source objects are then destroyed, the merged mesh,
 * bones, bind poses and materials are given to a new renderer, and the root's Animation component
 * is started.
 */
using UnityEngine;
using System.Collections.Generic;

public class ECM : MonoBehaviour
{
    void Start()
    {
        List<CombineInstance> combineInstances = new List<CombineInstance>();
        List<Material> materials = new List<Material>();
        List<Transform> bones = new List<Transform>();
        List<BoneWeight> boneWeights = new List<BoneWeight>();
        List<Matrix4x4> bindposes = new List<Matrix4x4>();

        Transform[] newBones = gameObject.GetComponentsInChildren<Transform>();

        SkinnedMeshRenderer[] smrs = gameObject.GetComponentsInChildren<SkinnedMeshRenderer>();

        foreach(SkinnedMeshRenderer smr in smrs)
        {
            materials.AddRange(smr.materials);
            // Weights index into their own renderer's bone array. Adding the number of bones
            // already collected makes them index into the merged list: after a first renderer with
            // 20 bones, index 3 becomes 23.
            int boneOffset = bones.Count;
            Transform[] smrBones = smr.bones;
            Matrix4x4[] smrBindposes = smr.sharedMesh.bindposes;
            BoneWeight[] smrWeights = smr.sharedMesh.boneWeights;

            for (int sub = 0; sub < smr.sharedMesh.subMeshCount; sub++)
            {
                CombineInstance combineInstance = new CombineInstance();
                combineInstance.mesh = smr.sharedMesh;                
                combineInstance.subMeshIndex = sub;
                combineInstances.Add(combineInstance);
                foreach (BoneWeight bw in smrWeights)
                {
                    BoneWeight w = bw;
                    w.boneIndex0 += boneOffset;
                    w.boneIndex1 += boneOffset;
                    w.boneIndex2 += boneOffset;
                    w.boneIndex3 += boneOffset;
                    boneWeights.Add(w);
                }
            }

            foreach(Transform bone in smr.bones)
            {
                foreach (Transform newBone in newBones)
                {
                    if (newBone.name != bone.name) continue;
                    bones.Add(newBone);
                    // The bind pose is taken from the bone's position in its source array, so it
                    // stays paired with the bone matched by name.
                    bindposes.Add(smrBindposes[System.Array.IndexOf(smrBones, bone)]);
                    break;
                }
            }
            // Destroy takes effect after the current frame's update, so the source objects still
            // exist for the rest of this loop.
            Destroy(smr.gameObject);
        }

        SkinnedMeshRenderer r =  gameObject.AddComponent<SkinnedMeshRenderer>();
        r.sharedMesh = new Mesh();

        // mergeSubMeshes false keeps one submesh per CombineInstance, in the same order as the
        // appended materials. useMatrices false leaves vertices in their source mesh space.
        r.sharedMesh.CombineMeshes(combineInstances.ToArray(), false, false);
        r.sharedMesh.boneWeights = boneWeights.ToArray();
        r.sharedMesh.bindposes = bindposes.ToArray();
        r.bones = bones.ToArray();
        r.materials = materials.ToArray();

        GetComponent<Animation>().Play();
    }

	void Update ()
    {
	
	}
}
