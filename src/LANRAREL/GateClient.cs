/*
 * Gate login manager that keeps one current session. It passes Challenge and AuthResult from that
 * session to Connection's OnChallenge and OnAuthResult. A newly added session is closed if one is
 * already current, or if its ID is at or below the mark set by DiscardPendingSession. Connects
 * started before that call are therefore dropped when they open. Protocols from any other session
 * are ignored.
 */
using System;
using LANRAREL.IO;

namespace LANRAREL
{
	/// <summary>
	/// Singleton manager for the gate connection (login). It keeps at most one current session.
	/// </summary>
	public class GateClient : Manager
	{
		public static GateClient GetInstance()
		{
			return instance;
		}

		protected internal override void OnAddSession(Session session)
		{
			// Example: DiscardPendingSession while STATIC_ID is 12 sets the mark to 12. A later
			// session with ID 12 is closed, while one with ID 13 is kept if none is current. A
			// mark of 0 discards nothing.
			if (this.session != null || (_discard_sid_le_than > 0 && session.ID <= _discard_sid_le_than))
				session.Close();
			else
				this.session = session;
		}

		protected internal override void OnDelSession(Session session)
		{
			// Removing some other session leaves the current one in place.
			if (this.session == session)
				this.session = null;
		}

		public override String Identification()
		{
			return "GateClient";
		}

		public override void OnRecvProtocol(Session session, Protocol protocol)
		{
			if (this.session != session)
				return;
			if (protocol.getProtocolType() == Challenge.PROTOCOL_TYPE)
			{
				Challenge p = (Challenge)protocol;
				Connection.GetInstance().OnChallenge(session, p.server_rand1);
			}
			else if (protocol.getProtocolType() == AuthResult.PROTOCOL_TYPE)
			{
				AuthResult p = (AuthResult)protocol;
				Connection.GetInstance().OnAuthResult(session, p.retcode, p.trans_ip, p.trans_port, p.udp_trans_ip, p.udp_trans_port, p.trans_token);
			}
		}

		public void DiscardPendingSession()
		{
			_discard_sid_le_than = Session.STATIC_ID;
		}

		/// <summary>
		/// Also forgets the session at once, so the next added session can become current.
		/// </summary>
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
		private static readonly GateClient instance = new GateClient();
	}
}
