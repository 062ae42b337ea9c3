/*
 * Defines the Continue message: protocol type 7 with one signed byte, reset, as its payload.
 * Decode rejects payloads above 1024 bytes.
 */
using LANRAREL.Common;
using LANRAREL.IO;

namespace LANRAREL
{
    public class Continue : Protocol
    {
        public const int PROTOCOL_TYPE = 7;
        public sbyte reset;

        public Continue()
            : base(PROTOCOL_TYPE, 1024, 1)
        {
            // Zero is the value sent when the caller sets nothing.
            reset = 0;
        }

        public override object Clone()
        {
            Continue instance = new Continue();
            instance.reset = reset;
            return instance;
        }

        public override OctetsStream marshal(OctetsStream os)
        {
            return os
                .marshal(reset)
                ;
        }

        /// <summary>
        /// Must read the same fields in the same order that marshal writes.
        /// </summary>
        public override OctetsStream unmarshal(OctetsStream os)
        {
            reset = os.unmarshal_sbyte();
            return os;
        }
    } // class Continue
} // namespace LANRAREL
