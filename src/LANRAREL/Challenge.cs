/*
 * A protocol message carrying one byte field, server_rand1, which goes on the wire as a compact
 * size followed by those bytes.
 */
using LANRAREL.Common;
using LANRAREL.IO;

namespace LANRAREL
{
    public class Challenge : Protocol
    {
        public const int PROTOCOL_TYPE = 1;
        public Octets server_rand1;

        public Challenge()
            : base(PROTOCOL_TYPE, 1024, 1)
        {
            server_rand1 = new Octets();
        }

        public override object Clone()
        {
            Challenge instance = new Challenge();
            // A copy of the bytes, so the clone and the source can change independently.
            instance.server_rand1 = (Octets)server_rand1.Clone();
            return instance;
        }

        public override OctetsStream marshal(OctetsStream os)
        {
            return os
                .marshal(server_rand1)
                ;
        }

        public override OctetsStream unmarshal(OctetsStream os)
        {
            // The field is replaced with a newly read buffer, not filled in place.
            server_rand1 = os.unmarshal_Octets();
            return os;
        }
    } // class Challenge
} // namespace LANRAREL
