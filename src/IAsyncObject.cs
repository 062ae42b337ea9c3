using UnityEngine;


/// <summary>
/// Two walking directions; neither ListVisiter nor the wrappers shown here read it.
/// </summary>
public enum DIRECTION
{
    Forward,
    Backward
}

//异步操作对象的定义
public interface IAsyncObject
{
    AsyncObjectQueue m_queue
    { get; set; }
    bool isProcessing
    {
        get;
    }
    bool isReady
    {
        get;
    }

    void WaitforResource(AsyncObjectQueue queue, AsyncLoadInfo info);
    bool UpdateforWait();

    void CancelWaitResources(AsyncLoadInfo info);
    void CancelAllWaitResources();
}
