/*
 * Status-server manager that keeps one current session. It passes each ServerStatus info from that
 * session to Connection.OnServerStatus. Like GateClient, it closes a new session if one is already
 * current or if its ID is at or below the DiscardPendingSession mark. It ignores protocols from
 * any other session.
 */
using System;
using LANRAREL.IO;

namespace LANRAREL
{
	/// <summary>
	/// Singleton manager for the status server, asked when the gate is silent. It keeps at most one current session.
	/// </summary>
	public class StatusClient : Manager
	{
		public static StatusClient GetInstance()
		{
			return instance;
		}

		protected internal override void OnAddSession(Session session)
		{
			// With a mark of 0 nothing is discarded. Otherwise every session whose ID is no higher
			// than STATIC_ID at the time of the mark is closed.
			if (this.session != null || (_discard_sid_le_than > 0 && session.ID <= _discard_sid_le_than))
				session.Close();
			else
				this.session = session;
		}

		protected internal override void OnDelSession(Session session)
		{
			if (this.session == session)
				this.session = null;
		}

		public override String Identification()
		{
			return "StatusClient";
		}

		public override void OnRecvProtocol(Session session, Protocol protocol)
		{
			if (this.session != session)
				return;
			if (protocol.getProtocolType() == ServerStatus.PROTOCOL_TYPE)
				Connection.GetInstance().OnServerStatus(session, ((ServerStatus)protocol).info);
		}

		public void DiscardPendingSession()
		{
			// Marks every session numbered so far as stale.
			_discard_sid_le_than = Session.STATIC_ID;
		}

		public void CloseCur()
		{
			if (session != null)
			{
				session.Close();
				session = null;
			}
		}

		private Session session;
		private int _discard_sid_le_than;
		private static readonly StatusClient instance = new StatusClient();
	}
}
