/*
 * Manages one network connection. Received bytes are decoded into Protocol objects and dispatched
 * to the Manager, and outgoing protocols are encoded into the output buffer or a pending queue.
 * The public constructor makes a session bound to a Manager. Clone copies its buffer sizes and
 * security objects into a new session that has its own input stream, output queue and watchdog.
 * Receive, send and queue work share the lock ilock with StreamIO, which drives OnRecv, OnSend and
 * NoMoreData from socket polling. Each construction takes the next number from a static counter as
 * its ID.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.Collections.Generic;
using LANRAREL.Common;
using LANRAREL.Common.Security;

namespace LANRAREL.IO
{
	public sealed class Session : NetSession
	{
		public Session(Manager m)
		{
            manager = m;
            timer = new WatchDog();
            // IDs count up from 1 across every construction, clones included. For example, the
            // first session built gets 1 and its first clone gets 2.
            m_sessionID = ++session_id;
        }
		
		private Session(int isize, int osize, int ssize, Security ise, Security ose)
            : base(isize, osize, ssize, ise, ose)
        {
            m_sessionID = ++session_id;
        }

        /// <summary>
        /// Only Clone assigns ism and os. An instance built by the public constructor alone has
        /// both null. If construction throws, the message is printed and null is returned.
        /// </summary>
        public override object Clone()
        {
            try
            {
                Session s = new Session(ibuffer.capacity(), obuffer.capacity(), isecbuf.capacity(), isec, osec);
                s.ism = new Stream(s);
                s.os = new LinkedList<OctetsStream>();
                s.timer = new WatchDog();
                s.manager = manager;
                return s;
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
            }
            return null;
        }
        public override String Identification()
        {
            return manager.Identification();
        }
        public override IPEndPoint OnCheckAddress(IPEndPoint sa)
        {
            return manager.OnCheckAddress(sa);
        }
        internal override void OnOpen()
        {
            timer.Reset();
            manager.AddSession(this);
        }
        internal override void OnClose()
        {
            manager.DelSession(this);
        }
        public override void OnAbort()
        {
            manager.AbortSession(this);
        }

        public long getTimestamp()
        {
            return this.timestamp;
        }
        /// <summary>
        /// Work under the lock: note the receive time, reset the watchdog, move the newly read
        /// bytes onto the end of ism, and decode as many whole protocols as it holds. Decode
        /// returns null when nothing more can be taken, so any partial protocol stays in ism for
        /// the next read.
        /// </summary>
        internal override void OnRecv()
        {
            List<Protocol> protocols = new List<Protocol>();
            lock (ilock)
            {
                timestamp = WatchDog.GetTime();
                timer.Reset();
                Octets rawdata = Input();
                ism.insert(ism.size(), rawdata);
                rawdata.clear();
                Protocol p;
                while ((p = Protocol.Decode(ism)) != null)
                {
                    protocols.Add(p);
                }
            }
            // Dispatch runs after the lock is released, so handlers do not run while holding
            // ilock. A ProtocolException closes the session, and the protocols after the failing
            // one in the list are not dispatched.
            try
            {
                foreach (Protocol p in protocols)
                {
                    Task.Dispatch(manager, this, p);
                }
            }
            catch (ProtocolException)
            {
                this.Close();
            }
        }
        internal override void OnRecvFrom(IPEndPoint from)
        {
            List<Protocol> protocols = new List<Protocol>();
            lock (ilock)
            {
                timestamp = WatchDog.GetTime();
                timer.Reset();
                Octets rawdata = Input();
                ism.insert(ism.size(), rawdata);
                rawdata.clear();
                Protocol p;
                while ((p = Protocol.Decode(ism)) != null)
                {
                    // Same path as OnRecv, except that each decoded protocol is stamped with the
                    // sender's endpoint.
                    p.from = from;
                    protocols.Add(p);
                }
            }
            try
            {
                foreach (Protocol p in protocols)
                {
                    Task.Dispatch(manager, this, p);
                }
            }
            catch (ProtocolException)
            {
                this.Close();
            }
        }
        internal override void OnSend()
        {
            lock (ilock)
            {
                // Queued streams move into the output buffer in order until Output refuses one.
                // That stream and the ones after it stay queued for the next call. The watchdog is
                // reset only when the queue had something in it.
                if (os.Count != 0)
                {
                    do
                    {
                        OctetsStream o = os.First.Value;
                        if (!Output(o))
                            break;
                        os.RemoveFirst();
                    }
                    while (os.Count != 0);
                    timer.Reset();
                }
            }
        }
        internal override bool NoMoreData()
        {
            // True only when both the output buffer and the pending queue are empty.
            return obuffer.size() == 0 && os.Count == 0;
        }
		
		/// <summary>
		/// Returns false when SizePolicy rejects the encoded size. Otherwise a UDP session sends
		/// the datagram straight to the peer, and a TCP session either writes immediately or queues
		/// the data.
		/// </summary>
		internal bool Send(Protocol protocol)
        {
            bool wakeup = (os.Count == 0);
            lock (ilock)
            {
                OctetsStream pdata = new OctetsStream();
                protocol.Encode(pdata);
                if (protocol.SizePolicy(pdata.size()))
                {
                    if (assoc_io.channel.ProtocolType == ProtocolType.Udp)
                    {
                        try
                        {
                            assoc_io.channel.SendTo(pdata.buffer(), pdata.size(), SocketFlags.None, getPeerAddress());
                        }
                        catch (Exception)
                        {
                            return false;
                        }
                        return true;
                    }

                    // The immediate path is taken only when nothing is already buffered or queued,
                    // which keeps the byte order. On a partial send, only the sent bytes are
                    // erased and the rest stays in obuffer for PollOut.
                    if (obuffer.size() == 0 && os.Count == 0 && Output(pdata))
                    {
                        int sent = 0;
                        if (assoc_io != null && assoc_io.channel != null)
                        {
                            try
                            {
                                sent = assoc_io.channel.Send(obuffer.buffer(), obuffer.size(), SocketFlags.None);
                            }
                            catch (Exception)
                            {
                                return false;
                            }
                            // If nothing was sent, or assoc_io or its channel is null, control
                            // falls through and true is returned with the data left in obuffer.
                            if (sent > 0)
                            {
                                obuffer.erase(0, sent);
                                return true;
                            }

                        }
                    }
                    else
                    {
                        // Queued data waits for OnSend to move it into the output buffer.
                        // need_wakeup is static, so it is shared by all sessions.
                        os.AddLast(pdata);
                        if (wakeup)
                            wakeup = false;
                        need_wakeup = true;
                    }
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// Sends to an explicit endpoint, and only on a UDP channel. A TCP session or a rejected
        /// size returns false.
        /// </summary>
        internal bool SendTo(Protocol protocol, IPEndPoint to)
        {
            lock (ilock)
            {
                OctetsStream pdata = new OctetsStream();
                protocol.Encode(pdata);
                if (protocol.SizePolicy(pdata.size()) && assoc_io.channel.ProtocolType == ProtocolType.Udp)
                {
                    try
                    {
                        assoc_io.channel.SendTo(pdata.buffer(), pdata.size(), SocketFlags.None, to);
                    }
                    catch (Exception)
                    {
                        return false;
                    }
                    return true;
                }
            }
            return false;
        }
        internal bool StatePolicy(int type)
        {
            return true;
        }

        internal void ChangeState(String name)
        {
        }

		public String GetHostName()
        {
            return manager.HostName;
        }

        public int GetPort()
        {
            return manager.Port;
        }

        public int ID
        {
            get { return m_sessionID; }
        }

        /// <summary>
        /// The value most recently handed out by the shared counter, that is, the ID of the newest
        /// session built.
        /// </summary>
        public static int STATIC_ID
        {
            get { return session_id; }
        }

        static int session_id = 0;
        internal Manager manager;
        private Stream ism;
        private LinkedList<OctetsStream> os;
        private WatchDog timer;
        internal static bool need_wakeup = false;
        /// <summary>
        /// Time of the last receive, taken from WatchDog.GetTime and returned by getTimestamp.
        /// </summary>
        private long timestamp;
        private int m_sessionID;

    }
}
