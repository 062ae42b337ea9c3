/*
 * Defines the SyncNetimeRe message, protocol type 15. It carries six longs: id, orignate_time,
 * receive_time, transmit_time, and client and server send times. The payload limit is 1024 bytes.
 * id and orignate_time lead the payload here, as they do in SyncNetime. Clone copies every field
 * by value, and marshal and unmarshal must list the fields in the same order.
 */
using LANRAREL.Common;
using LANRAREL.IO;

namespace LANRAREL
{
    public class SyncNetimeRe : Protocol
    {
        public const int PROTOCOL_TYPE = 15;
        public long id;
        public long orignate_time;
        public long receive_time;
        public long transmit_time;
        public long client_send_time;
        public long server_send_time;

        public SyncNetimeRe()
            : base(PROTOCOL_TYPE, 1024, 1)
        {
            id = 0;
            orignate_time = 0;
            receive_time = 0;
            transmit_time = 0;
            client_send_time = 0;
            server_send_time = 0;
        }

        public override object Clone()
        {
            SyncNetimeRe instance = new SyncNetimeRe();
            instance.id = id;
            instance.orignate_time = orignate_time;
            instance.receive_time = receive_time;
            instance.transmit_time = transmit_time;
            instance.client_send_time = client_send_time;
            instance.server_send_time = server_send_time;
            return instance;
        }

        /// <summary>
        /// Wire order: id, orignate_time, receive_time, transmit_time, client_send_time,
        /// server_send_time.
        /// </summary>
        public override OctetsStream marshal(OctetsStream os)
        {
            return os
                .marshal(id)
                .marshal(orignate_time)
                .marshal(receive_time)
                .marshal(transmit_time)
                .marshal(client_send_time)
                .marshal(server_send_time)
                ;
        }

        /// <summary>
        /// Reads the six longs back in marshal's order. Reordering either method alone would shift
        /// every later value into the wrong field.
        /// </summary>
        public override OctetsStream unmarshal(OctetsStream os)
        {
            id = os.unmarshal_long();
            orignate_time = os.unmarshal_long();
            receive_time = os.unmarshal_long();
            transmit_time = os.unmarshal_long();
            client_send_time = os.unmarshal_long();
            server_send_time = os.unmarshal_long();
            return os;
        }
    } // class SyncNetimeRe
} // namespace LANRAREL
