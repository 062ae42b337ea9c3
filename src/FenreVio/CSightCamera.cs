/// <summary>
/// 查看角色 摄像机控制脚本
/// </summary>
using UnityEngine;
using System;
using Assets.Scripts.Game3D;
using LuaInterface;

namespace FenreVio
{
    /// <summary>
    /// Free-look camera that takes over from the main camera. Init activates it and deactivates
    /// CMainCamera, and Cancel reverses this. The camera sits as a child of a pivot, target, which
    /// is its parent. Move and MoveCameraHigt translate the pivot, Rotate turns it, and Height
    /// moves the camera along its own local axes.
    /// </summary>
    public class CSightCamera : MonoBehaviour
    {

        private static CSightCamera instance = null;

        /// <summary>
        /// 查看角色时的UI屏蔽
        /// </summary>
        /// <value>
        /// <c>true</c> if open; otherwise, <c>false</c>.
        /// </value>
        public static bool Open
        {
            // False when no instance exists or its object is inactive.
            get { return instance!= null && instance.gameObject != null && instance.gameObject.activeSelf; }
        }

        /// <summary>
        /// 获取切换进的单例 
        /// </summary>
        /// <value>
        /// The single.
        /// </value>
        public static CSightCamera Single
        {
            get
            {
                // Created lazily from the "other/SightTarget" prefab and kept across scene loads.
                // The component comes from the prefab's first child, so the prefab root becomes
                // the pivot.
                if (instance == null)
                {
                    //设置为常驻的物体，切换场景不会被自动销毁。需要手动取销毁.
                    GameObject tmpObj = UnityEngine.Object.Instantiate(
                        ResourcesManager.Instance.LoadGameObject("other/SightTarget", AssetBundleSystem.AssetBundleUnloadMode.Early)) as GameObject;
                    UnityEngine.Object.DontDestroyOnLoad(tmpObj);
                    instance = tmpObj.transform.GetChild(0).GetComponent<CSightCamera>() as CSightCamera;
                }
                return instance;
            }
        }

        public Transform target;
        public Transform player;

        private C3DCharacter central;
        Camera uiCamera;
        Camera mainCamera;
        Camera sightCamera;

        public float downMin = 320f;
        public float downMax = 40f;

        public float minHight = 6f;
        public float maxHight = 30f;
        private SceneNodeComponent nodeComponent;
        private float mapwidth;
        private float mapheight;
        /// <summary>
        /// 虚拟位置
        /// </summary>
       [NoToLua] private Vector3 baseVe3 = Vector3.zero; 
        /// <summary>
        /// 摄像机状态，MMO还是MOBA
        /// </summary>
        private CameraState state;

        public void Init(CameraState state)
        {
            this.state = state;
            // Without a main camera target, only state is stored: the camera is not activated and
            // nodeComponent may stay null.
            if (CMainCamera.instance.target == null) return;

            // The map size is cached here for the clamp in Move.
            mapwidth = CGamePathFinder.GetMapWidth();
            mapheight = CGamePathFinder.GetMapHeight();
            //激活自己，关闭主相机
            this.gameObject.SetActive(true);
            CMainCamera.instance.gameObject.SetActive(false);

            target = this.transform.parent;
            // Reset needs target assigned first, because it moves and rotates it.
            Reset();

            // The node component is created once and reused on later Init calls.
            nodeComponent = nodeComponent == null ? new SceneNodeComponent(null) : nodeComponent;
            nodeComponent.SetTarget(true);
            nodeComponent.AddToScene();
            
            UILayer(false);
        }

        /// <summary>
        /// Reading this goes through Single, so it may instantiate the prefab.
        /// </summary>
        public static bool uiLayer { get { Single.uiCamera = Single.uiCamera == null ? GameObject.Find("UI Root(Clone)/Camera").GetComponent<Camera>() : Single.uiCamera;return Single.uiCamera.enabled; } }
        //显示/关闭主相机视角内的UI
        public void UILayer(bool show)
        {
            uiCamera = uiCamera == null ? GameObject.Find("UI Root(Clone)/Camera").GetComponent<Camera>() : uiCamera;
            uiCamera.enabled = show;
            sightCamera = sightCamera == null?this.gameObject.GetComponent<Camera>():sightCamera;
            if (!show)
            {
                // Bit 13 of the sight camera's culling mask is cleared or set together with the UI
                // camera's enabled state.
                sightCamera.cullingMask &= ~(1 << 13);
            }
            else
            {
                sightCamera.cullingMask |= 1 << 13;
            }
        }
        public void OnLastUpdata(C3DCharacter central)
        {
            if (central == null)
                return;
            // Keeps the pivot's current height and moves only x and z onto the character.
            Vector3 pos = Vector3.up * target.transform.position.y;

            target.transform.position = new Vector3(central.Position.x, 0f, central.Position.z) + pos;

        }

        public void Reset()
        {
            // With no character the pivot is left where it was.
            central = MainPlayerController.Instance.GetChar();
            if (central == null)
            {
                return;
            }
            // update gridtree query range
            Singleton<C3DSceneGrid>.instance.SetTargetPosition(central.Position);
            target.transform.position = central.Position; //重置为人物位置

            // MMO takes the main camera's yaw; any other state takes the character's full
            // rotation.
            target.transform.rotation = state == CameraState.MMO ? Quaternion.Euler(0, CMainCamera.instance.transform.rotation.eulerAngles.y, 0) : central.Rotation; //角度看向主角朝向
            
        }

        public void Cancel()
        {
            // Resetting before deactivation means the next opening starts at the character.
            Reset();

            if (nodeComponent!= null)
            {
                nodeComponent.RemoveFromScene();
            }

            this.gameObject.SetActive(false);
            CMainCamera.instance.gameObject.SetActive(true);

            UILayer(true);
        }

        public void Move(Vector3 offset)
        {
            // Translates in the pivot's local space at 0.001 per unit: an offset of (100,0,0)
            // moves 0.1.
            target.transform.Translate(offset * 0.001f);
            baseVe3 = target.transform.position;

            baseVe3.y = target.transform.position.y;

            // x is held in (0, mapwidth]: a value above the width becomes the width, and a value
            // at or below 0 becomes 0.1, so -3 gives 0.1. z follows the same rule with mapheight.
            baseVe3.x = baseVe3.x > mapwidth ? mapwidth:baseVe3.x <= 0 ? 0.1f:baseVe3.x;
            baseVe3.z = baseVe3.z > mapheight ? mapheight:baseVe3.z <= 0? 0.1f:baseVe3.z;

            // The setter also updates nodeComponent, so it relies on Init having created it.
            Position = baseVe3;
        }

        //位置赋值
        public Vector3 Position
        {
            set 
            {
                if (target == null)
                {
                    return;
                }
                target.transform.position = value;
                nodeComponent.UpdatePosition(value);
            }
        }

        //角度
        public void Rotate(Vector3 offset)
        {
            if (offset == Vector3.zero)
            {
                return;
            }

            // Each input unit turns 7°. C# % keeps the sign, so 0 plus -7 gives -7, which falls
            // outside both clamps and is applied as is.
            offset = offset * 7f + target.transform.localEulerAngles;
            offset.x = offset.x % 360;
            
            // Pitch is limited to 40° either side of level. A result in (180, 320) becomes 320 and
            // one in (40, 180) becomes 40, so 35 + 7 gives 40.
            if (offset.x > 180 && offset.x < downMin )
            {
                offset.x = downMin;
            }
            else if (offset.x < 180 && offset.x > downMax)
            {
                offset.x = downMax;
            }
            target.transform.localEulerAngles = offset;
        }

        //高度
        public void Height(Vector3 offset)
        {
            if (offset == Vector3.zero)
            {
                return;
            }
            
            // At or below minHight, a non-negative z is refused; at or above maxHight, a
            // non-positive z is refused. Inside the range, Translate moves 0.005 per unit along
            // the camera's local axes.
            if (this.transform.localPosition.y <= minHight && offset.z >= 0 )
            {
                return;
            }

            if (this.transform.localPosition.y >= maxHight && offset.z <= 0)
            {
                return;
            }

            this.transform.Translate(offset * 0.005f);
        }

        public void StopMove()
        {
        }

        /// <summary>
        /// 移动目标
        /// </summary>
        /// <param name="offset"></param>
        public void MoveCameraHigt(Vector3 offset)
        {
           if (offset == Vector3.zero)
            {
                return;
            }
            
            // Moves the pivot 0.05 per unit in its local space, with no map clamp and no node
            // update, unlike Move.
            target.Translate(offset*0.05f);
        }
    }
}
