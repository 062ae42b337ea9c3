/*
 * Declares the game client's callbacks for connection events (outdated client, server maintenance,
 * failed auth, send timeouts, kickouts, reloads, incoming game protocols) and getters for its
 * identity, versions, local time and random numbers.
 */
using System;
using LANRAREL.Common;

namespace LANRAREL
{
    public interface IGameClient
    {
        void OnClientOutOfDate();
        void OnServerMaintaining(Octets info);
        void OnAuthFailed();

        void OnSendGameProtocolTimeout();
        void OnTimeoutClear();
        void OnKickout(int reason);

        void DoReload();
        // 收到游戏层的协议消息
        void OnRecvGameProtocol(Octets lua_prot);


        Octets GetClientId();
        Octets GetExeVer();
        Octets GetResVer();
        int GetLocalTime();
        long GetLocalTimeInMicroSec();
        String GetDeviceID();

        int RandomInt();
    }
}
