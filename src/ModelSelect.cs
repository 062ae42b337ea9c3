/*
 * Each frame, this turns a touch start on Android or iOS, or a left-mouse release elsewhere, into
 * a pick of a scene object and sends that object's name to Lua. A ray from the UI camera is cast
 * first, and a hit there stops the pick. Otherwise a ray from the camera found in Start picks the
 * object. Start must run before Update because it sets both the delegate and the camera.
 */
using UnityEngine;
using LuaInterface;
using LuaFramework;

public class ModelSelect : MonoBehaviour
{

    // 声明一个委托对象，并实现
    public delegate void OnPicked();

    // 声明一个类型为委托类型的成员变量
    public OnPicked onPicked;

    //绑定的相机  
    private Camera bindCamera;

    /// <summary>
    /// Layer mask used only by the UI-camera ray; the scene ray has no mask.
    /// </summary>
    LayerMask mask2 = 36 * 8;

    void MobilePick()
    {
        // Only the first touch is read.
        if (Input.touchCount == 0) return;
        Touch touch0 = Input.GetTouch(0);

        if (touch0.phase == TouchPhase.Began)
        {
            //判断是否点中，UI按钮
            Ray ray = UICamera.currentCamera.ScreenPointToRay(touch0.position);
            RaycastHit hit;
            // Capped at 1000 units and the mask2 layers.
            if (Physics.Raycast(ray, out hit, 1000, mask2)) //如果点中，退出
            {
                return;
            }

            //获得射线
            ray = bindCamera.ScreenPointToRay(touch0.position);
            //投射射线，如果有碰撞到物体，则射线有射线到碰撞点的距离  
            //否则射线长度为无限长  
            //获得碰撞的物体
            if (Physics.Raycast(ray, out hit))
            {
                SendSelectMessage(hit.transform.name);
            }
        }
    }

    void MousePick()
    {
        //判断是否按下鼠标左键，0左键、1右键、2中建
        if (Input.GetMouseButtonUp(0))
        {
            //获得虚拟射线
            Ray ray = UICamera.currentCamera.ScreenPointToRay(Input.mousePosition);
            RaycastHit hit;

            if (Physics.Raycast(ray, out hit, 1000, mask2)) //如果点中，退出
            {
                return;
            }
            
            //获得射线，从绑定的相机发出  
            ray = bindCamera.ScreenPointToRay(Input.mousePosition);
            //开始投射射线  
            if (Physics.Raycast(ray, out hit))
            {
                SendSelectMessage(hit.transform.name);
            }
        }
    }

    void SendSelectMessage(string objName)
    {
        // Only the hit transform's name reaches Lua, not the object itself.
        Util.CallLuaMethod("BornPanel", "OnSelectObj", objName);
    }


    void Start()
    {
        // The platform is checked once, so the pick method stays fixed for this component's
        // lifetime.
        if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
        {
            onPicked = MobilePick;
        }
        else
        {
            onPicked = MousePick;
        }

        //得到场景中的摄像机  
        GameObject obj = GameObject.Find("Main Camera");
        bindCamera = obj.GetComponent<Camera>();
    }

    void Update()
    {
        onPicked();
    }
}
