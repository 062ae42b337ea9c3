/*
 * A protocol message holding a return code, two address and port pairs and a token. Clone copies
 * each Octets field's bytes, so a clone shares no buffer with its source. The marshal and
 * unmarshal calls must keep the same field order and widths, since the stream carries no field
 * tags.
 */
using LANRAREL.Common;
using LANRAREL.IO;

namespace LANRAREL
{
    public class AuthResult : Protocol
    {
        public const int PROTOCOL_TYPE = 3;
        public int retcode;
        public Octets trans_ip;
        public ushort trans_port;
        public Octets udp_trans_ip;
        public ushort udp_trans_port;
        public Octets trans_token;

        public AuthResult()
            : base(PROTOCOL_TYPE, 1024, 1)
        {
            retcode = 0;
            trans_ip = new Octets();
            trans_port = 0;
            udp_trans_ip = new Octets();
            udp_trans_port = 0;
            trans_token = new Octets();
        }

        public override object Clone()
        {
            AuthResult instance = new AuthResult();
            instance.retcode = retcode;
            // Octets.Clone copies the used bytes into a new buffer, so changing the clone's
            // trans_ip leaves this one's untouched.
            instance.trans_ip = (Octets)trans_ip.Clone();
            instance.trans_port = trans_port;
            instance.udp_trans_ip = (Octets)udp_trans_ip.Clone();
            instance.udp_trans_port = udp_trans_port;
            instance.trans_token = (Octets)trans_token.Clone();
            return instance;
        }

        public override OctetsStream marshal(OctetsStream os)
        {
            // The order here must match unmarshal below: int, Octets, short, Octets, short,
            // Octets.
            return os
                .marshal(retcode)
                .marshal(trans_ip)
                .marshal((short)trans_port)
                .marshal(udp_trans_ip)
                .marshal((short)udp_trans_port)
                .marshal(trans_token)
                ;
        }

        public override OctetsStream unmarshal(OctetsStream os)
        {
            retcode = os.unmarshal_int();
            trans_ip = os.unmarshal_Octets();
            // The cast back undoes the short cast: bytes FF FF read as short -1, then (ushort)-1
            // gives 65535 again.
            trans_port = (ushort)os.unmarshal_short();
            udp_trans_ip = os.unmarshal_Octets();
            udp_trans_port = (ushort)os.unmarshal_short();
            trans_token = os.unmarshal_Octets();
            return os;
        }
    } // class AuthResult
} // namespace LANRAREL
