/*
 * Base manager whose hooks Init, Tick, FixedTick and Release report success by default, while
 * GameEventNotice ignores events; subclasses override what they need.
 */
using UnityEngine;

public class CManagerBase 
{
    public virtual bool Init()
    {
        return true;
    }
    public virtual bool Tick(float deltaTime)
    {
        return true;
    }

    public virtual bool FixedTick(float deltaTime)
    {
        return true;
    }

    public virtual bool Release()
    {
        return true;
    }

    public virtual void GameEventNotice(GAME_EVENT_TYPE eventType,object obj)
    {

    }
}
