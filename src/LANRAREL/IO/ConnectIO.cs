using System;
using System.Net;
using System.Net.Sockets;

namespace LANRAREL.IO
{
    /// <summary>
    /// A TCP connect in progress. When it completes, a StreamIO takes over the socket and the
    /// session opens; when it fails, or the session is closed first, the session is aborted.
    /// </summary>
    internal class ConnectIO : PollIO
    {
        private readonly NetSession session;
        private bool failed;

        internal ConnectIO(IPEndPoint ep, NetSession s)
            : base(new Socket(ep.AddressFamily, SocketType.Stream, ProtocolType.Tcp))
        {
            session = s;
            try
            {
                channel.Connect(ep);
            }
            catch (SocketException e)
            {
                failed = e.SocketErrorCode != SocketError.WouldBlock && e.SocketErrorCode != SocketError.InProgress;
            }
        }

        protected override EventType UpdateEvent()
        {
            EventType evt = new EventType();
            if (failed || session.closing)
                evt.POLLCLOSE = true;
            else
                evt.POLLOUT = evt.POLLERR = true;
            return evt;
        }

        internal override void PollOut()
        {
            if ((int)channel.GetSocketOption(SocketOptionLevel.Socket, SocketOptionName.Error) != 0)
            {
                failed = true;
                return;
            }
            register(new StreamIO(channel, session));
        }

        internal override void PollErr()
        {
            failed = true;
        }

        internal override bool Close()
        {
            session.OnAbort();
            return true;
        }
    }
}
