/*
 * Defines the SyncNetime message, protocol type 14. It carries five longs: id, orignate_time,
 * client and server send times, and offset. The payload limit is 1024 bytes. Clone copies every
 * field by value. marshal and unmarshal must keep the same order.
 */
using LANRAREL.Common;
using LANRAREL.IO;

namespace LANRAREL
{
    public class SyncNetime : Protocol
    {
        public const int PROTOCOL_TYPE = 14;
        public long id;
        public long orignate_time;
        public long client_send_time;
        public long server_send_time;
        public long offset;

        /// <summary>
        /// All five fields start at zero.
        /// </summary>
        public SyncNetime()
            : base(PROTOCOL_TYPE, 1024, 1)
        {
            id = 0;
            orignate_time = 0;
            client_send_time = 0;
            server_send_time = 0;
            offset = 0;
        }

        public override object Clone()
        {
            SyncNetime instance = new SyncNetime();
            instance.id = id;
            instance.orignate_time = orignate_time;
            instance.client_send_time = client_send_time;
            instance.server_send_time = server_send_time;
            instance.offset = offset;
            return instance;
        }

        /// <summary>
        /// Wire order: id, orignate_time, client_send_time, server_send_time, offset.
        /// </summary>
        public override OctetsStream marshal(OctetsStream os)
        {
            return os
                .marshal(id)
                .marshal(orignate_time)
                .marshal(client_send_time)
                .marshal(server_send_time)
                .marshal(offset)
                ;
        }

        /// <summary>
        /// Reads the five longs back in the order marshal wrote them. A shorter payload makes
        /// OctetsStream fail partway through.
        /// </summary>
        public override OctetsStream unmarshal(OctetsStream os)
        {
            id = os.unmarshal_long();
            orignate_time = os.unmarshal_long();
            client_send_time = os.unmarshal_long();
            server_send_time = os.unmarshal_long();
            offset = os.unmarshal_long();
            return os;
        }
    } // class SyncNetime
} // namespace LANRAREL
