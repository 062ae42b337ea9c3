/*
 * A protocol message of type 10 that carries one Octets blob of status info.
 */
using LANRAREL.Common;
using LANRAREL.IO;

namespace LANRAREL {
    public class ServerStatus : Protocol {
        public const int PROTOCOL_TYPE = 10;
        public Octets info;
        public ServerStatus()
            : base(PROTOCOL_TYPE, 1024, 1) {
            info = new Octets();
        }

        public override object Clone() {
            ServerStatus _bean = new ServerStatus();
            // The clone gets the result of info.Clone, not the same reference.
            _bean.info = (Octets) info.Clone();
            return _bean;
        }

        public override OctetsStream marshal(OctetsStream os)
        {
            os.marshal(info);
            return os;
        }
        public override OctetsStream unmarshal(OctetsStream os)
        {
            // Assigns a newly decoded Octets instead of filling the existing one, unlike
            // ServerLog's unmarshal.
            info = os.unmarshal_Octets();
            return os;
        }
    }
}
