/*
 * Gives an entity one minimap icon taken from GameObjectPool, chosen by an integer type that
 * indexes MiniMapDB for a prefab path and a static flag. Init must run first to set m_entity.
 * SetMiniMapIcon is the entry point: it skips a repeat of the shown type, recycles the current
 * icon or resets a pending holder load, then calls LoadResource. LoadResource instantiates the
 * prefab and passes it to InstantialIcon, or gives the entity and type to m_miniHolder when the
 * pool returns nothing. InstantialIcon parents, places, scales and rotates the icon and sets
 * m_miniMapInited, which Reset and SetMiniMapIcon use to decide what to recycle.
 */
using Assets.Scripts.Game3D;
using FenreVio;
using LuaInterface;
using UnityEngine;

/// <summary>
/// 小地图组件管理器。
/// </summary>

public class CObjMiniMapManager
{
    public Entity m_entity;
    [NoToLua]
    public GameObject m_miniMapIcon;//小地图怪物icon
    public int m_miniMapType;//小地图类型
    protected C3DMiniMapHolder m_miniHolder;
    /// <summary>
    /// True only after InstantialIcon finishes; a load handed to m_miniHolder leaves it false.
    /// </summary>
    private bool m_miniMapInited = false;

    public CObjMiniMapManager()
    {
        m_miniHolder = new C3DMiniMapHolder();
    }

    [NoToLua]
    static public string GetPrefabPath(int eMini)
    {
        return (MiniMapDB.Data[eMini]).path;
    }

    public static bool GetStatic(int eMini)
    {
        return (MiniMapDB.Data[eMini].isStatic);
    }
    [NoToLua]
    public void Reset()
    {
        m_miniHolder.reset();
        if (m_miniMapIcon)
        {
            GameObjectPool.Instance.Recycle(m_miniMapIcon);
        }
        m_miniMapIcon = null;
        m_miniMapInited = false;
    }
    [NoToLua]
    public void Init(Entity holder)
    {
        m_entity = holder;
        m_miniMapInited = false;
    }
    /// <summary>
    /// 实例化小地图
    /// </summary>
    [NoToLua]
    public void InstantialIcon()
    {
        if (m_miniMapIcon == null)
        {
            // Without an icon the method logs type, entity prefab name and init flag, and returns
            // with the init flag unchanged.
            Debug.LogErrorFormat("Type :{0}, Holder :{1}, Inited : {2}", m_miniMapType, m_entity._prefabName, m_miniMapInited);
            return;
        }
        bool isStatic = GetStatic(m_miniMapType);
        m_miniMapIcon.layer = LayerMask.NameToLayer("MiniMapIcon");
        // Type -1 keeps the icon inactive, yet it is still parented and counted as initialised.
        m_miniMapIcon.SetActive(m_miniMapType == -1 ? false : true);
        // 设置小地图为当前Entity的子物体
        m_miniMapIcon.transform.parent = m_entity.gameObject.transform;//父子关系的填写
        m_miniMapIcon.transform.localPosition = m_miniMapType == 6 ? new Vector3(0, -0.1f, 0) : Vector3.zero;
        // Type 6 sits 0.1 below the entity's origin and types 0, 1 and 2 sit 0.1 above it. Every
        // other type stays at the origin, because this line keeps the previous value.
        m_miniMapIcon.transform.localPosition = m_miniMapType == 0 || m_miniMapType == 1 || m_miniMapType == 2 ? new Vector3(0, 0.1f, 0) : m_miniMapIcon.transform.localPosition;
        Vector3 entityScale = m_entity.gameObject.transform.localScale;
        // Dividing by the entity's local scale cancels that scale: an entity scaled 2 gets a local
        // scale of 2.5, so the icon stays 5 units wide in the entity's parent space (7 for type
        // 6).
        m_miniMapIcon.transform.localScale = m_miniMapType == 6 ? new Vector3(7 / entityScale.x, 7 / entityScale.y, 7 / entityScale.z) : new Vector3(5 / entityScale.x, 5 / entityScale.y, 5 / entityScale.z);
        if (!isStatic)// 动态小地图，小地图随着怪物进行转动。
        {
            Quaternion rotation = new Quaternion();
            rotation.eulerAngles = new Vector3(90, 0, 0);
            // Dynamic icons are tilted 90° about X in local space, so they lie flat and turn with
            // the entity's yaw.
            m_miniMapIcon.transform.localRotation = rotation;
        }
        else// 静态小地图，小地图保持固定。
        {
            CMiniMapCamera cmc = CMiniMapCamera.instance;
            Quaternion q = cmc.transform.rotation;
            float ry = q.eulerAngles.y;
            // Static icons take a world rotation that uses the minimap camera's yaw, so they face
            // that camera whatever the entity's heading. CMiniMapCamera.instance must exist at
            // this point.
            m_miniMapIcon.transform.eulerAngles = new Vector3(90, ry, 0);
        }
        m_miniMapInited = true;
    }
    /// <summary>
    /// 加载小地图资源。
    /// </summary>
    [NoToLua]
    public void LoadResource(int eMini)
    {
        string path = GetPrefabPath(eMini);
        // An empty path loads nothing, and the type and flags stay as they were.
        if (path != string.Empty)
        {
            this.m_miniMapIcon = GameObjectPool.Instance.Instantiate(path);
            if (this.m_miniMapIcon == null)
            {
                //轮训的方式去处理槽资源加载
                this.m_miniHolder.Init(m_entity, eMini);
            }
            else
            {
                // The type must be stored before InstantialIcon, which reads it for visibility,
                // offset, scale and rotation.
                m_miniMapType = eMini;
                InstantialIcon();
            }
        }
    }
    /// <summary>
    /// 设置小地图
    /// </summary>
    /// <param name="eMini">小地图预设类型</param>
    [NoToLua]
    public void SetMiniMapIcon(int eMini)
    {
        // The same type is skipped only once it is initialised. A request for the type that is
        // still loading goes on and restarts the load.
        if (m_miniMapInited && m_miniMapType == eMini)
        {
            return;
        }
        else if (m_miniMapInited) // 清空当前小地图icon.
        {
            GameObjectPool.Instance.Recycle(m_miniMapIcon);
            m_miniMapInited = false;
            m_miniMapIcon = null;
        }
        else if (m_miniHolder != null && m_miniHolder.state == LoadState.e_loading)
        {
            // A pending holder load is reset before a new load starts.
            m_miniHolder.reset();
        }
        LoadResource(eMini);// 加载小地图Icon资源
    }
}
