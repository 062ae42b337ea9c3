/*
 * Defines the TransAuthResult message, protocol type 6. It carries an int retcode, an int
 * server_received_count and a signed byte do_reset, with a 1024-byte payload limit. Clone copies
 * all three fields.
 */
using LANRAREL.Common;
using LANRAREL.IO;

namespace LANRAREL
{
    public class TransAuthResult : Protocol
    {
        public const int PROTOCOL_TYPE = 6;
        public int retcode;
        public int server_received_count;
        public sbyte do_reset;

        public TransAuthResult()
            : base(PROTOCOL_TYPE, 1024, 1)
        {
            retcode = 0;
            server_received_count = 0;
            // Zero is sent for every field unless the caller sets it.
            do_reset = 0;
        }

        public override object Clone()
        {
            TransAuthResult instance = new TransAuthResult();
            instance.retcode = retcode;
            instance.server_received_count = server_received_count;
            instance.do_reset = do_reset;
            return instance;
        }

        public override OctetsStream marshal(OctetsStream os)
        {
            return os
                .marshal(retcode)
                .marshal(server_received_count)
                .marshal(do_reset)
                ;
        }

        /// <summary>
        /// Reads the fields in marshal's order: two ints, then one signed byte.
        /// </summary>
        public override OctetsStream unmarshal(OctetsStream os)
        {
            retcode = os.unmarshal_int();
            server_received_count = os.unmarshal_int();
            do_reset = os.unmarshal_sbyte();
            return os;
        }
    } // class TransAuthResult
} // namespace LANRAREL
