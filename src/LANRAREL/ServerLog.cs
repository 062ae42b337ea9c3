/*
 * A protocol message of type 107 whose body is an OctetsVector of log entries.
 */
using LANRAREL.Common;
using LANRAREL.IO;

namespace LANRAREL {
    public class ServerLog : Protocol {
        public const int PROTOCOL_TYPE = 107;
        public OctetsVector logs;
        public ServerLog()
            : base(PROTOCOL_TYPE, 1024000, 1) {
              logs = new OctetsVector();
        }

        public override object Clone() {
            ServerLog _bean = new ServerLog();
            // A deep copy through OctetsVector.Clone, which yields null if any entry fails to
            // copy.
            _bean.logs = (OctetsVector)logs.Clone();
            return _bean;
        }

        public override OctetsStream marshal(OctetsStream os)
        {
          os.marshal(logs);
          return os;
        }
        public override OctetsStream unmarshal(OctetsStream os)
        {
          // Decodes into the existing logs object instead of replacing it.
          os.unmarshal(logs);
          return os;
        }
    }
}
