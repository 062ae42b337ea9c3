///////////////////////////////////////////////////////////////
//
/// 主摄像机相关控制类
///
//////////////////////////////////////////////////////////////

using UnityEngine;
using System;
using LuaInterface;

namespace FenreVio
{
    /// <summary>
    /// Snaps to a target plus followOffset each late update, blends the field of view between
    /// normal and concentrated values, and adds a decaying random shake. Init must run first to set
    /// instance, the base rotation and cmr.
    /// </summary>
    public class CMainCamera : MonoBehaviour
    {
        public static CMainCamera instance = null;

        public GameObject target;
        public Vector3 baseOffset;
        public Vector3 baseRotationEuler = Vector3.zero;
        private Quaternion baseRotation = Quaternion.identity;
        [NoToLua]
        public bool m_Concentrated;
        public const float s_NormalFieldOfView = 22;
        public const float s_ConcentratedFieldOfView = 8;
        [NoToLua]
        public float smoothing = 10;
        [NoToLua]
        public Vector3 focusOffset = new Vector3(0f, -1f, 0f);
        public float m_ConcentratedFieldOfView;
        public float m_CameraFieldChangeRate;
        /// <summary>
        /// Example: baseOffset (0,10,-10) with the default focusOffset gives (0,9,-10).
        /// </summary>
        public Vector3 followOffset { get { return this.baseOffset + this.focusOffset; } }
        public Camera cmr;
        private Transform cmr_trans;
        Vector3 originPos = Vector3.zero;
        float shake;
        float shakeAmount = 0.2f;
        float decreaseFactor = 3; 
        public bool bLockPos = false;//是否暂停更新摄像机朝向
        Camera uiCamera;
        public void Init()
        {
            instance = this;
            if (target == null)
            {
                this.target = GameObject.FindGameObjectWithTag("Player");
            }
            baseRotation = Quaternion.Euler(this.baseRotationEuler);
            this.transform.rotation = baseRotation;
            this.cmr = this.transform.GetComponent<Camera>();
            this.cmr_trans = this.cmr.transform;
        }

        public void OnLateUpdate(float deltaTime)
        {

            // While the target is null it is searched again by the "Player" tag every frame.
            if (target == null)
            {
                this.target = GameObject.FindGameObjectWithTag("Player");
            }
            if (target == null)
            {
                return;
            }
            // A locked camera skips following, the FOV blend and the shake.
            if (bLockPos)
            {
                return;
            }
            

            float _tmpf = 0;
            // smoothing * deltaTime serves only as the default FOV blend factor: smoothing 10 at
            // 0.016 s gives 0.16.
            _tmpf = smoothing * deltaTime;
            //拿到跟随点位置给摄像机
            Vector3 _moveDir = target.transform.position + this.followOffset;
            this.transform.position = _moveDir;

            //相机震动   
            originPos = this.transform.localPosition;

            // Zero means "use the default": the concentrated FOV falls back to 8 and the rate
            // falls back to the smoothing factor. Mathf.Lerp clamps the factor to 0..1.
            float concentratedFieldOfView = m_ConcentratedFieldOfView == 0 ? s_ConcentratedFieldOfView : m_ConcentratedFieldOfView;
            float cameraFieldChangeRate = m_CameraFieldChangeRate == 0 ? _tmpf : m_CameraFieldChangeRate * deltaTime;
            // 视野变化添加插值
            if (this.cmr)
                cmr.fieldOfView = Mathf.Lerp(cmr.fieldOfView, m_Concentrated ? concentratedFieldOfView : s_NormalFieldOfView, cameraFieldChangeRate);
            // 相机震动
            if (shake > 0)
            {
                this.transform.localPosition = originPos + UnityEngine.Random.insideUnitSphere * shakeAmount;
                // shake counts down by decreaseFactor per second: 1 with a factor of 3 lasts about
                // 0.33 s.
                shake -= decreaseFactor * deltaTime;
            }
            else
            {
                shake = 0f;
                this.transform.localPosition = originPos;
            }
        }
        /// <summary>
        /// 获得当前朝向
        /// </summary>
        public Quaternion GetCameraRotation()
        {
            return Quaternion.Euler(0f, this.transform.rotation.eulerAngles.y, 0f);
        }

        //显示/关闭主相机视角内的UI
        public void UILayer(bool show)
        {
            // The UI camera is found by path on first use and then cached.
            uiCamera = uiCamera == null ? GameObject.Find("UI Root(Clone)/Camera").GetComponent<Camera>() : uiCamera;
            uiCamera.enabled = show;
            if (!show)
            {
                // Clears or sets bit 13 of the culling mask, which hides or shows layer 13 in the
                // main camera.
                this.cmr.cullingMask &= ~(1 << 13);
            }
            else
            {
                this.cmr.cullingMask |= 1 << 13;
            }
        }

        //摄像机不跟随立即看向go
        public void LookAtImmidiate(GameObject go)
        {
            target = go;
            // Snaps at once; the next OnLateUpdate keeps following go as the new target.
            this.transform.position = go.transform.position + this.followOffset;
        }

        public void SetFieldOfView(float value, float rate)
        {
            m_ConcentratedFieldOfView = value;
            m_CameraFieldChangeRate = rate;
        }

        public void SetCameraShakeParam(float _shake, float _shakeAmount, float _decreaseFactor)
        {
            shake = _shake;
            shakeAmount = _shakeAmount;
            decreaseFactor = _decreaseFactor;
        }

        public void Concentrate(bool value)
        {
            m_Concentrated = value;
            // Ending concentration clears the custom FOV, so the next Concentrate(true) uses 8
            // unless SetFieldOfView runs again. The custom rate is kept.
            m_ConcentratedFieldOfView = !value ? 0f : m_ConcentratedFieldOfView;
        }
    }
}
