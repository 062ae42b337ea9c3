/*
 * Message type 35 with no body. marshal and unmarshal hand back the stream untouched, so only the
 * type and the settings passed to Protocol set it apart, and Clone just makes a new instance.
 */
using LANRAREL.Common;
using LANRAREL.IO;

namespace LANRAREL
{
    public class UDPC2SGameProtocols : Protocol
    {
        public const int PROTOCOL_TYPE = 35;

        public UDPC2SGameProtocols()
            : base(PROTOCOL_TYPE, 10240, 0)
        {
        }

        public override object Clone()
        {
            UDPC2SGameProtocols instance = new UDPC2SGameProtocols();
            return instance;
        }

        public override OctetsStream marshal(OctetsStream os)
        {
            return os;
        }

        public override OctetsStream unmarshal(OctetsStream os)
        {
            return os;
        }
    } // class UDPC2SGameProtocols
} // namespace LANRAREL
