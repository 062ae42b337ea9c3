using System.Net.Sockets;

namespace LANRAREL.IO
{
    /// <summary>
    /// A polled socket bound to a session. When the poll loop drops it, the session is closed.
    /// </summary>
    public abstract class NetIO : PollIO
    {
        internal NetSession session;

        internal NetIO(Socket sc, NetSession s) : base(sc)
        {
            session = s;
        }

        internal override bool Close()
        {
            session.OnClose();
            return true;
        }
    }
}
