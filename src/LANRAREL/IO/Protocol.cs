using System;
using System.Collections.Generic;
using System.Net;
using LANRAREL.Common;

namespace LANRAREL.IO
{
    /// <summary>
    /// A message. On the wire each one is a frame: compact_uint32(type), compact_uint32(payload
    /// size), then the payload that marshal writes (see OctetsStream for the field encoding).
    /// </summary>
    public abstract class Protocol : Marshal, ICloneable
    {
        private static readonly Dictionary<int, Protocol> map = new Dictionary<int, Protocol>();

        protected int type;
        private int max_size;
        private int priority;
        public IPEndPoint from;
        public long time_wait;

        protected Protocol(int type, int max_size, int priority)
        {
            this.type = type;
            this.max_size = max_size;
            this.priority = priority;
        }

        public abstract object Clone();
        public abstract OctetsStream marshal(OctetsStream os);
        public abstract OctetsStream unmarshal(OctetsStream os);

        public int getProtocolType()
        {
            return type;
        }

        public bool SizePolicy(int size)
        {
            return size <= max_size;
        }

        public virtual void Process(Manager manager, Session session)
        {
            manager.OnRecvProtocol(session, this);
        }

        public static void Register(int type, Protocol prototype)
        {
            lock (map)
                map[type] = prototype;
        }

        public void Encode(OctetsStream os)
        {
            OctetsStream body = new OctetsStream();
            marshal(body);
            os.compact_uint32((uint)type).marshal(body);
        }

        /// <summary>
        /// Takes one whole frame off the front of the stream, or returns null while the frame is
        /// incomplete. An unknown type or a payload over the type's size limit throws
        /// ProtocolException.
        /// </summary>
        public static Protocol Decode(OctetsStream s)
        {
            int start = s.position;
            int type, size;
            try
            {
                type = (int)s.uncompact_uint32();
                size = (int)s.uncompact_uint32();
            }
            catch (ProtocolException)
            {
                s.position = start;
                return null;
            }
            Protocol prototype;
            lock (map)
                map.TryGetValue(type, out prototype);
            if (prototype == null || !prototype.SizePolicy(size))
                throw new ProtocolException();
            if (s.size() - s.position < size)
            {
                s.position = start;
                return null;
            }
            OctetsStream body = new OctetsStream(size);
            body.insert(0, s.buffer(), s.position, size);
            s.erase(0, s.position + size);
            s.position = 0;
            Protocol p = (Protocol)prototype.Clone();
            p.unmarshal(body);
            return p;
        }

        /// <summary>
        /// Starts a TCP connect to manager.HostName:Port. The session is made now, so its ID is
        /// older than any DiscardPendingSession that follows.
        /// </summary>
        public static void Client(Manager manager)
        {
            if (manager.prototype == null)
                manager.prototype = new Session(manager);
            Session session = (Session)manager.prototype.Clone();
            IPEndPoint ep = session.OnCheckAddress(new IPEndPoint(IPAddress.Parse(manager.HostName), manager.Port));
            PollIO.register(new ConnectIO(ep, session));
        }
    }
}
