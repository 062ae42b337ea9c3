/*
 * Holds bookkeeping for a sent protocol: a receive time, resend count and user data.
 */
namespace LANRAREL.IO
{
    // 发送协议信息
    public struct SyncInfo
    {
        public double RecvTime;
        // 已经重发次数
        public ushort Times;
        // 应用自定义的数据
        public ushort UserData;
    }
    
}
