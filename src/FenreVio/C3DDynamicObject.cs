/*
 * Drives a simple scene object. Once its model is in place, it becomes ready, plays its prefixed
 * idle1 animation, tells Lua it is ready and runs an optional Lua callback. A failed model load is
 * replaced by the default object model, which is initialised straight away.
 */
using UnityEngine;
using LuaInterface;
using AssetBundleSystem;

namespace FenreVio
{
public class C3DDynamicObject : Entity
{
    public LuaInterface.LuaFunction m_afterCreate;
    public C3DDynamicObject()
    {

    }

    protected override void InitCompoment()
    {
        base.InitCompoment();
        m_isReady = true;

        string idle = BuildRealAnimName("idle1");
        PlayAnimation(idle, 0);
        NoticeLuaEntityReady();

        // The callback is disposed and cleared after its first call, so it runs at most once.
        if (m_afterCreate != null)
        {
            m_afterCreate.Call();
            m_afterCreate.Dispose();
            m_afterCreate = null;
        }
    }

    //=====================================================================
    public override int key() { return (int)m_objType; }
    public override void reset()
    {
        base.reset();
    }


    //========================================================
    protected override void updateForBadResource(AsyncLoadInfo loadInfo)
    {
        base.updateForBadResource(loadInfo);
        m_BadResFlag = true;
        GameObject tmpObj = ResourcesManager.Instance.LoadGameObject(DefaultResources.defaultObjResPath);
        m_gameObj = GameObjectPool.Instance.Instantiate(tmpObj);
        InitCompoment();
    }

    [NoToLuaAttribute]
    public override void DestoryObject()
    {
        base.DestoryObject();
    }
}

}
