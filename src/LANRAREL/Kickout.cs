/*
 * Defines the Kickout message, protocol type 9, whose whole payload is one int, reason. Payloads
 * over 1024 bytes fail Decode.
 */
using LANRAREL.Common;
using LANRAREL.IO;

namespace LANRAREL
{
    public class Kickout : Protocol
    {
        public const int PROTOCOL_TYPE = 9;
        public int reason;

        public Kickout()
            : base(PROTOCOL_TYPE, 1024, 1)
        {
            // Zero is sent unless the caller sets a reason.
            reason = 0;
        }

        public override object Clone()
        {
            Kickout instance = new Kickout();
            instance.reason = reason;
            return instance;
        }

        public override OctetsStream marshal(OctetsStream os)
        {
            return os
                .marshal(reason)
                ;
        }

        public override OctetsStream unmarshal(OctetsStream os)
        {
            reason = os.unmarshal_int();
            return os;
        }
    } // class Kickout
} // namespace LANRAREL
