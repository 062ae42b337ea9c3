/*
 * Message type 4 carrying one octet string, server_rand2: the constructor starts it empty, Clone
 * copies it through Octets.Clone, and marshal and unmarshal write and read that single field.
 */
using LANRAREL.Common;
using LANRAREL.IO;

namespace LANRAREL
{
    public class TransChallenge : Protocol
    {
        public const int PROTOCOL_TYPE = 4;
        public Octets server_rand2;

        public TransChallenge()
            : base(PROTOCOL_TYPE, 1024, 1)
        {
            server_rand2 = new Octets();
        }

        public override object Clone()
        {
            TransChallenge instance = new TransChallenge();
            instance.server_rand2 = (Octets)server_rand2.Clone();
            return instance;
        }

        public override OctetsStream marshal(OctetsStream os)
        {
            return os
                .marshal(server_rand2)
                ;
        }

        public override OctetsStream unmarshal(OctetsStream os)
        {
            // Replaces the field with the Octets the stream yields rather than filling the
            // existing one.
            server_rand2 = os.unmarshal_Octets();
            return os;
        }
    } // class TransChallenge
} // namespace LANRAREL
