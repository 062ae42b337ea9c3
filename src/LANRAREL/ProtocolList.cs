/*
 * Binds each protocol type code to an instance of its Protocol class through Protocol.Register.
 * The codes 1 to 15, 35, 36 and 107 each appear exactly once.
 */
using LANRAREL.IO;

namespace LANRAREL
{
    public class ProtocolList
    {
        public ProtocolList()
        {
        }

        public static void RegisterProtocols()
        {
            Protocol.Register(5, new TransResponse());
            Protocol.Register(1, new Challenge());
            Protocol.Register(35, new UDPC2SGameProtocols());
            Protocol.Register(14, new SyncNetime());
            Protocol.Register(8, new GameProtocol());
            Protocol.Register(3, new AuthResult());
            Protocol.Register(11, new UDPGameProtocol());
            // ServerStatus and ServerLog take their codes, 10 and 107, from their own
            // PROTOCOL_TYPE constants, so changing a constant moves the registration with it.
            Protocol.Register((int)ServerStatus.PROTOCOL_TYPE, new ServerStatus());
            Protocol.Register((int)ServerLog.PROTOCOL_TYPE, new ServerLog());
            Protocol.Register(9, new Kickout());
            Protocol.Register(36, new UDPS2CGameProtocols());
            Protocol.Register(7, new Continue());
            Protocol.Register(13, new UDPKeepAlive());
            Protocol.Register(15, new SyncNetimeRe());
            Protocol.Register(4, new TransChallenge());
            Protocol.Register(6, new TransAuthResult());
            Protocol.Register(2, new Response());
            Protocol.Register(12, new KeepAlive());
                }
    }

}
