/*
 * Turns a character's or pet's head bone toward a target transform after animation has posed it
 * each frame. Update keeps scanning the first child of this object's first child for a known rig
 * until it finds a neck bone, which becomes the segment's first transform, and a head bone below
 * it, which becomes the last transform. SetBones can supply those two paths instead for rigs that
 * are not matched by name. LateUpdate then measures a clamped sideways angle and an upward or
 * downward angle toward the target and rotates the head bone by both. CleanData clears the found
 * bones so the next Update scans again.
 */
using UnityEngine;

public class CharacterLookatCamera : MonoBehaviour
{
    public Transform transTarget;
    public BendingSegment segment;

    /// <summary>
    /// Only ever set to false here, so LateUpdate re-reads the reference axes from the head bone
    /// every frame.
    /// </summary>
    bool getDirect;

    /// <summary>
    /// Set once a neck bone has been found; it stops further scans and lets LateUpdate run.
    /// </summary>
    bool getBones;

    /// <summary>
    /// Selects which bone-local axes LateUpdate treats as look and up, because the pet rigs and
    /// humanoid rigs are oriented differently.
    /// </summary>
    bool isForPet;

    /// <summary>
    /// When true, a child whose name matches no known prefix uses the stored paths instead of the
    /// generic search.
    /// </summary>
    bool isFromConfig;

    string headAbsolutePath;

    string neckRelativePath;

    /// <summary>
    /// Largest sideways head turn in degrees, used both as the clamp and as the amplitude when the
    /// target is behind.
    /// </summary>
    private float maxAngle = 45f;

    /* 获取骨骼节点 */
    void GetRelatedBones()
    {
        // Runs every Update, so this early exit keeps the hierarchy from being searched again
        // after a success.
        if (getBones) return;

        if (transform.childCount > 0)
        {

            // Bones are searched under each child of this first child, and the loop stops at the
            // first child that matches one of the branches below.
            Transform livingModel = transform.GetChild(0);

            for (int i = 0; i < livingModel.childCount; i++)
            {
                Transform tempTrans = livingModel.GetChild(i);

                if (tempTrans.name.StartsWith("zm01"))
                {
                    isForPet = false;
                    segment.firstTransform = tempTrans.Find("000/Bip001/Bip001 Pelvis/Bip001 Spine/Bip001 Spine1/Bip001 Neck");
                    segment.lastTransform = segment.firstTransform.Find("Bip001 Head");
                    break;
                }else if (tempTrans.name.StartsWith("zm02"))
                {
                    isForPet = false;
                    segment.firstTransform = tempTrans.Find("000/Bip001/Bip001 Pelvis/Bip001 Spine/Bip001 Spine1/Bip001 Spine2/Bip001 Neck");
                    segment.lastTransform = segment.firstTransform.Find("Bip001 Head");
                    break;
                }else if (tempTrans.name.StartsWith("cat01") || tempTrans.name.StartsWith("dog02"))
                {
                    isForPet = true;
                    segment.firstTransform = tempTrans.Find("000/Bip001/Bip001 Pelvis/Bip001 Spine/Bip001 Spine1/Bip001 Neck");
                    segment.lastTransform = segment.firstTransform.Find("Bip001 Head");
                    break;
                }else if (tempTrans.name.StartsWith("cat02"))
                {
                    isForPet = true;
                    segment.firstTransform = tempTrans.Find("000/Bip001/Bip001 Pelvis/Bip001 Spine/Bip001 Spine1/Bip001 Neck/Bip001 Neck1");
                    segment.lastTransform = segment.firstTransform.Find("Bip001 Head");
                    break;
                }
                else if (isFromConfig)
                {
                    // The first stored path is looked up from the model child and the second is
                    // looked up from the result of that.
                    segment.firstTransform = tempTrans.Find(headAbsolutePath);
                    segment.lastTransform = segment.firstTransform.Find(neckRelativePath);
                    break;
                }
                else if (tempTrans.childCount>0)
                {
                    // Any other child that has children is tried with the five-bone spine path; if
                    // that fails, only a log is written and the loop still ends.
                    Transform transSrc = tempTrans.Find("000/Bip001/Bip001 Pelvis/Bip001 Spine/Bip001 Spine1/Bip001 Spine2/Bip001 Neck");

                    if (transSrc!=null)
                    {
                        isForPet = true;
                        segment.firstTransform = tempTrans.Find("000/Bip001/Bip001 Pelvis/Bip001 Spine/Bip001 Spine1/Bip001 Spine2/Bip001 Neck");
                        segment.lastTransform = segment.firstTransform.Find("Bip001 Head");
                    }else
                    {
                        Debug.Log("Error " + tempTrans.name + " is new type with unknow bones");
                    }
                    break;
                }
            }

            // The count starts at 1 and gains one for each step from the head up to the neck. For
            // a head directly under the neck, one step gives 2.
            segment.chainLength = 1;
            if (segment.firstTransform != null)
            {

                for (var t = segment.lastTransform; t != segment.firstTransform; t = t.parent)
                {
                    // Stops at the hierarchy root, so a head that does not lie under the neck
                    // cannot make the loop climb forever.
                    if (t == t.root)
                        break;

                    segment.chainLength++;
                }
                // Only set when a neck was found, so a failed scan is retried on the next Update.
                getBones = true;
            }
        }
        
    }

    /// <summary>
    /// The first argument becomes the path to the chain's first transform and the second is looked
    /// up beneath it. Bones are resolved only on the next scan, and only while getBones is false.
    /// </summary>
    public void SetBones(string absoluteNeckPath,string relativeHeadPath,bool isPet)
    {
        isForPet = isPet;
        isFromConfig = true;
        headAbsolutePath = absoluteNeckPath;
        neckRelativePath = relativeHeadPath;
    }
    void Start()
    {

        
    }

    // Update is called once per frame
    void Update()
    {

        GetRelatedBones();

    }

    /// <summary>
    /// Runs after animation has been applied, so the rotation added here sits on top of this
    /// frame's animated pose instead of being overwritten by it.
    /// </summary>
    void LateUpdate()
    {
        Transform tmpTrans = segment.lastTransform;

        // Skips frames where time is stopped and frames before the bones are found.
        if (!getBones ||Time.deltaTime==0 ||  tmpTrans == null) return;

        if (!getDirect)
        {
            if (isForPet)
            {
                // Pet rigs look along the head bone's negative right axis and have negative up as
                // their up axis.
                segment.referenceLookDir = -segment.lastTransform.right;
                segment.referenceUpDir = -segment.lastTransform.up;
                segment.calculateUpDir = segment.referenceUpDir;
            }
            else
            {
                // Humanoid rigs look along the head bone's up axis and use negative right as their
                // up axis.
                segment.referenceLookDir = segment.lastTransform.up;
                segment.referenceUpDir = -segment.lastTransform.right;
                segment.calculateUpDir = segment.referenceUpDir;
            }
        }

        Vector3 targetDirection = (transTarget.position - segment.lastTransform.position).normalized;

        float horizontalAngle = AngleAroundAxis(segment.referenceLookDir, targetDirection, segment.referenceUpDir);

        // A target behind the head (beyond ±90°) is mapped through a sine, so the turn shrinks
        // toward the middle. At 135° it gives 45·sin 135° ≈ 31.8°, and at 180° it gives 0.
        if (Mathf.Abs(horizontalAngle) > 90f)
        {
            horizontalAngle = maxAngle * Mathf.Sin(horizontalAngle * Mathf.PI / 180);
        }
        else
        {
            // A target in front is clamped to ±maxAngle. For example, 60° becomes 45°.
            if (horizontalAngle > maxAngle)
            {
                horizontalAngle = maxAngle;
            }
            else if (horizontalAngle < -maxAngle)
            {
                horizontalAngle = -maxAngle;
            }
        }
        // The tilt axis is horizontal and at right angles to the target direction, so tilting
        // about it raises or lowers the gaze toward the target.
        Vector3 axisOfVertical = Vector3.Cross(segment.referenceUpDir, targetDirection);

        Vector3 targetDirectionInHorizonal = targetDirection - Vector3.Project(targetDirection, segment.referenceUpDir);

        // The vertical angle runs between the target direction flattened into the horizontal plane
        // and the real target direction. It is not clamped.
        float verticalAngle = AngleAroundAxis(targetDirectionInHorizonal, targetDirection, axisOfVertical);

        Vector3 axisOfHorizontal = Vector3.Cross(segment.referenceUpDir, segment.referenceLookDir);

        // The yaw about the up axis is combined with the tilt, and the result is applied in world
        // space by multiplying it in front of the current head rotation.
        Quaternion deltaRotation = Quaternion.AngleAxis(horizontalAngle, segment.referenceUpDir) * Quaternion.AngleAxis(verticalAngle, axisOfVertical);
        tmpTrans = segment.lastTransform;
        tmpTrans.rotation = deltaRotation * tmpTrans.rotation;

    }
    /// <summary>
    /// Projects both directions onto the plane at right angles to the axis and takes the unsigned
    /// angle between them. The sign comes from whether their cross product points along the axis.
    /// For example, forward to right about up gives +90°.
    /// </summary>
    static public float AngleAroundAxis(Vector3 dirA, Vector3 dirB, Vector3 axis)
    {
        dirA = dirA - Vector3.Project(dirA, axis);
        dirB = dirB - Vector3.Project(dirB, axis);

        float angle = Vector3.Angle(dirA, dirB);
        return angle * (Vector3.Dot(axis, Vector3.Cross(dirA, dirB)) < 0 ? -1 : 1);
    }

    /// <summary>
    /// Clearing getBones makes LateUpdate stop and Update search again. The last transform is left
    /// in place but goes unused until a new search succeeds.
    /// </summary>
    public void CleanData()
    {

        isForPet = false;
        getBones = false;
        getDirect = false;
        isFromConfig = false;
        segment.firstTransform = null;
    }
    void OnDestroy()
    {
        CleanData();
    }

}
