using System;
using System.Net;
using LANRAREL.Common;
using LANRAREL.Common.Security;

namespace LANRAREL.IO
{
    /// <summary>
    /// Buffers of one connection: ibuffer takes received bytes, obuffer holds bytes to send.
    /// isec and osec, when set, transform the bytes in and out.
    /// </summary>
    public abstract class NetSession : ICloneable
    {
        internal Octets ibuffer;
        internal Octets obuffer;
        internal Octets isecbuf;
        internal Security isec;
        internal Security osec;
        internal readonly object ilock = new object();
        internal NetIO assoc_io;
        internal volatile bool closing;

        protected NetSession() : this(16384, 16384, 16384, null, null) { }

        protected NetSession(int isize, int osize, int ssize, Security ise, Security ose)
        {
            ibuffer = new Octets(isize);
            obuffer = new Octets(osize);
            isecbuf = new Octets(ssize);
            isec = ise;
            osec = ose;
        }

        public abstract object Clone();
        public abstract string Identification();
        public abstract IPEndPoint OnCheckAddress(IPEndPoint sa);
        public abstract void OnAbort();
        internal abstract void OnOpen();
        internal abstract void OnClose();
        internal abstract void OnRecv();
        internal abstract void OnRecvFrom(IPEndPoint from);
        internal abstract void OnSend();
        internal abstract bool NoMoreData();

        /// <summary>
        /// The bytes received since the caller last cleared them.
        /// </summary>
        protected Octets Input()
        {
            if (isec != null)
                isec.Update(ibuffer);
            return ibuffer;
        }

        /// <summary>
        /// Appends to obuffer; false when it would overflow a non-empty obuffer.
        /// </summary>
        protected bool Output(Octets data)
        {
            if (obuffer.size() > 0 && obuffer.size() + data.size() > obuffer.capacity())
                return false;
            if (osec != null)
                osec.Update(data);
            obuffer.insert(obuffer.size(), data);
            return true;
        }

        public void Close()
        {
            closing = true;
        }

        public EndPoint getPeerAddress()
        {
            return assoc_io.channel.RemoteEndPoint;
        }
    }
}
