using System;
using LANRAREL.Common;

namespace LANRAREL
{
    /// <summary>
    /// The game's side of the network layer, called on the network thread. Events only set
    /// GameEntry's flags (sent to Lua on the main thread); game protocols go to CGameSession's
    /// queue; ids and versions come from GameEntry's fields.
    /// </summary>
    public class GameClientNet : IGameClient
    {
        private readonly System.Random random = new System.Random();

        public void OnClientOutOfDate() { GameEntry.Instance.ConnectServer(3); }

        // 5: the next Lua ServerFunc code after GameEntry.ConnectServer's 1 to 4.
        public void OnServerMaintaining(Octets info) { GameEntry.Instance.MaintainServer(5, info.getString()); }

        public void OnAuthFailed() { GameEntry.Instance.authFail(); }

        public void OnSendGameProtocolTimeout() { GameEntry.Instance.ConnectServer(2); }

        public void OnTimeoutClear() { GameEntry.Instance.ConnectServer(4); }

        public void OnKickout(int reason) { GameEntry.Instance.KickoutPlayer(reason); }

        // The server has started a new session: the login is complete and the game state reloads.
        public void DoReload()
        {
            GameEntry.Instance.ConnectServer(1);
            GameEntry.Instance.ReloadScene();
        }

        public void OnRecvGameProtocol(Octets lua_prot) { CGameSession.AddProtocol(lua_prot); }

        public Octets GetClientId() { return new Octets(GameEntry.Instance.clientId); }

        public Octets GetExeVer() { return new Octets(GameEntry.Instance.programVer); }

        public Octets GetResVer() { return new Octets(GameEntry.Instance.resBase); }

        public String GetDeviceID() { return GameEntry.Instance.deviceID; }

        // Seconds and microseconds of one clock, since the resend timeouts mix the two.
        public int GetLocalTime() { return (int)(GetLocalTimeInMicroSec() / 1000000); }

        public long GetLocalTimeInMicroSec() { return (DateTime.UtcNow - DateTime.UnixEpoch).Ticks / 10; }

        public int RandomInt()
        {
            lock (random)
                return random.Next();
        }
    }
}
