/*
 * Wraps an opaque game payload together with two send times and two lists of longs. It is protocol
 * type 8 and allows payloads of up to 1,024,000 bytes, while the other messages here allow 1024.
 * Clone deep-copies the Octets and both vectors, so a copy shares no buffer with the original.
 * marshal and unmarshal must keep the same five fields in the same order.
 */
using LANRAREL.Common;
using LANRAREL.IO;

namespace LANRAREL
{
    public class GameProtocol : Protocol
    {
        public const int PROTOCOL_TYPE = 8;
        public Octets data;
        public long client_send_time;
        public long server_send_time;
        public LongVector extra_roles;
        public LongVector extra_camps;

        /// <summary>
        /// The size given here is the limit that Decode checks through SizePolicy before
        /// unmarshalling.
        /// </summary>
        public GameProtocol()
            : base(PROTOCOL_TYPE, 1024000, 1)
        {
            data = new Octets();
            client_send_time = 0;
            server_send_time = 0;
            extra_roles = new LongVector();
            extra_camps = new LongVector();
        }

        public override object Clone()
        {
            GameProtocol instance = new GameProtocol();
            // Deep copies, so changing the clone's payload leaves this instance's data as it was.
            instance.data = (Octets)data.Clone();
            instance.client_send_time = client_send_time;
            instance.server_send_time = server_send_time;
            instance.extra_roles = (LongVector)extra_roles.Clone();
            instance.extra_camps = (LongVector)extra_camps.Clone();
            return instance;
        }

        public override OctetsStream marshal(OctetsStream os)
        {
            return os
                .marshal(data)
                .marshal(client_send_time)
                .marshal(server_send_time)
                .marshal(extra_roles)
                .marshal(extra_camps)
                ;
        }

        public override OctetsStream unmarshal(OctetsStream os)
        {
            // data is replaced with a freshly read Octets.
            data = os.unmarshal_Octets();
            client_send_time = os.unmarshal_long();
            server_send_time = os.unmarshal_long();
            // The vectors are filled in place, not replaced.
            os.unmarshal(extra_roles);
            os.unmarshal(extra_camps);
            return os;
        }
    } // class GameProtocol
} // namespace LANRAREL
