/*
 * Defines the KeepAlive message, protocol type 12: two long send times and an int count of what
 * the server has received, with a 1024-byte payload limit. Clone copies all three value fields, so
 * the copy is fully independent.
 */
using LANRAREL.Common;
using LANRAREL.IO;

namespace LANRAREL
{
    public class KeepAlive : Protocol
    {
        public const int PROTOCOL_TYPE = 12;
        public long client_send_time;
        public long server_send_time;
        public int server_received_count;

        public KeepAlive()
            : base(PROTOCOL_TYPE, 1024, 1)
        {
            client_send_time = 0;
            server_send_time = 0;
            server_received_count = 0;
        }

        public override object Clone()
        {
            KeepAlive instance = new KeepAlive();
            instance.client_send_time = client_send_time;
            instance.server_send_time = server_send_time;
            instance.server_received_count = server_received_count;
            return instance;
        }

        /// <summary>
        /// The field order here is the wire order; unmarshal must follow it exactly.
        /// </summary>
        public override OctetsStream marshal(OctetsStream os)
        {
            return os
                .marshal(client_send_time)
                .marshal(server_send_time)
                .marshal(server_received_count)
                ;
        }

        public override OctetsStream unmarshal(OctetsStream os)
        {
            client_send_time = os.unmarshal_long();
            server_send_time = os.unmarshal_long();
            // The count is read as an int after the two longs, matching marshal.
            server_received_count = os.unmarshal_int();
            return os;
        }
    } // class KeepAlive
} // namespace LANRAREL
