/*
 * Base for the managers that own sessions to one server. AddSession, DelSession and AbortSession
 * are internal entry points that forward to protected virtual hooks. These hooks do nothing by
 * default, so subclasses decide what to keep. Protocol.Client creates prototype on first use and
 * clones it for every connect. It parses HostName with IPAddress.Parse, so HostName must be an IP
 * literal, not a DNS name. OnCheckAddress may replace the endpoint before connecting.
 */
using System;
using System.Net;

namespace LANRAREL.IO
{
    /// <summary>
    /// Owner of the sessions to one server; the subclasses route what they receive.
    /// </summary>
    public abstract class Manager
    {
        internal Session prototype;

        protected Manager() { }

        public string HostName { get; set; }
        public int Port { get; set; }

        public virtual string Identification()
        {
            return GetType().Name;
        }

        public virtual IPEndPoint OnCheckAddress(IPEndPoint sa)
        {
            // The default connects to the parsed address unchanged.
            return sa;
        }

        public virtual void OnRecvProtocol(Session session, Protocol protocol) { }
        protected internal virtual void OnAddSession(Session session) { }
        protected internal virtual void OnDelSession(Session session) { }
        protected internal virtual void OnAbortSession(Session session) { }

        internal void AddSession(Session session) { OnAddSession(session); }
        internal void DelSession(Session session) { OnDelSession(session); }
        internal void AbortSession(Session session) { OnAbortSession(session); }

        /// <summary>
        /// Forwards to the session; nothing here tracks which sessions are open.
        /// </summary>
        internal void Close(Session session)
        {
            session.Close();
        }

        public bool Send(Session session, Protocol protocol)
        {
            return session.Send(protocol);
        }
    }
}
