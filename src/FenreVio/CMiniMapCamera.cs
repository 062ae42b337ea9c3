/*
 * Keeps the minimap camera a fixed offset above the player target each late update, looking
 * straight down with a yaw chosen in Init. Init writes instance and overrides inspector values for
 * rotation and offset. CObjMiniMapManager reads this camera's rotation to align static icons.
 */
using UnityEngine;
/// <summary>
/// 小地图相机
/// </summary>
namespace FenreVio
{
    public class CMiniMapCamera : MonoBehaviour
    {
        public static CMiniMapCamera instance = null;

        public GameObject target;
        //摄像头相对位置
        public Vector3 baseRotationEuler = Vector3.zero;
        private Quaternion baseRotation = Quaternion.identity;
        /// <summary>
        /// 小地图不允许场景缩放，固定不变为小地图相机的位置。
        /// </summary>
        public float smoothing = 10;
        public Vector3 baseOffset = new Vector3(0f, 20f, 0f);
        public Vector3 followOffset { get { return baseOffset; } }
        public Camera cmr;
        private Transform cmr_trans;
        Vector3 originPos = Vector3.zero;
        public bool bLockPos = false;//是否暂停更新摄像机朝向
        public void Init()
        {

            instance = this;
            if (target == null)
            {
                this.target = GameObject.FindGameObjectWithTag("Player");
            }
            // These values replace whatever the inspector held: pitch 90 looks straight down, and
            // yaw -135 sets the map's heading.
            baseRotationEuler = new Vector3(90f, -135, 0f);
            baseRotation = Quaternion.Euler(this.baseRotationEuler);
            this.baseOffset = new Vector3(0f, 20f, 0f);
            this.transform.rotation = baseRotation;
            this.cmr = this.transform.GetComponent<Camera>();
            this.cmr_trans = this.cmr.transform;
        }
        
        public void OnLateUpdate(float deltaTime)
        {

            if (target == null)
            {
                this.target = GameObject.FindGameObjectWithTag("Player");
            }
            if (target == null)
            {
                return;
            }
            if (bLockPos)
            {
                return;
            }

            float _tmpf = 0;
            _tmpf = smoothing * deltaTime;
            //拿到跟随点位置给摄像机
            Vector3 _moveDir = target.transform.position + this.followOffset;
            // The position snaps each frame with no smoothing, and the rotation is never changed
            // here after Init.
            this.transform.position = _moveDir;
            originPos = this.transform.localPosition;
        }
        /// <summary>
        /// 获得当前朝向
        /// </summary>
        public Quaternion GetCameraRotation()
        {
            // Only the yaw is returned: pitch and roll are dropped.
            return Quaternion.Euler(0f, this.transform.rotation.eulerAngles.y, 0f);
        }
        //摄像机不跟随立即看向go
        public void LookAtImmidiate(GameObject go)
        {
            target = go;
            this.transform.position = go.transform.position + this.followOffset;
        }
    }
}
