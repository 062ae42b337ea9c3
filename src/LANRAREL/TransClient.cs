/*
 * Singleton Manager that keeps at most one session for the transport link. Received protocols on
 * that session are routed by type code to the Connection singleton, and session loss is reported
 * there. DiscardPendingSession sets an ID threshold so that sessions created up to that point are
 * closed when they open. A SyncNetime message is answered at once with a SyncNetimeRe built from
 * local clock readings.
 */
using System;
using UnityEngine;
using LANRAREL.IO;

namespace LANRAREL
{
	public class TransClient : Manager
	{
		public TransClient() :
			base()
		{
		}

		public static TransClient GetInstance()
		{
			return instance;
		}

		public Session GetSession()
		{
			return session;
		}

		/// <summary>
		/// Three outcomes. If a session is already held, the new one is closed. If a discard
		/// threshold is set and the new ID is at or below it, the new one is closed. Otherwise it
		/// is adopted and its local socket address is recorded.
		/// </summary>
		protected internal override void OnAddSession(Session session)
		{
			Console.WriteLine("TransClient::OnAddSession");
			if (this.session != null)
			{
				session.Close();
			}
			// discard session created before DiscardPendingSession()
			else if (_discard_sid_le_than > 0 && session.ID <= _discard_sid_le_than)
			{
				session.Close();
			}
			else
			{
				this.session = session;

				_local_ip = (((System.Net.IPEndPoint)session.assoc_io.channel.LocalEndPoint).Address).ToString();
				Console.WriteLine("TransClient::OnAddSession, _local_ip: " + _local_ip);
			}
		}

		protected internal override void OnDelSession(Session session)
		{
			Console.WriteLine("TransClient::OnDelSession");
			// Only the current session counts as a lost connection; other sessions closing here
			// are ignored.
			if (this.session == session)
			{
				this.session = null;
				Connection.GetInstance().OnTransLostConnection(session);
			}
		}

		protected internal override void OnAbortSession(Session session)
		{
			Console.WriteLine("TransClient::OnAbortSession");
		}

		public override String Identification()
		{
			return "TransClient";
		}

		public bool SendProtocol(Protocol protocol)
		{
			// Returns false without sending when no session is held.
			return (session != null) && Send(session, protocol);
		}

		public override void OnRecvProtocol(Session session, Protocol protocol)
		{
			// Protocols from any session other than the current one are dropped. Each type code is
			// cast to its matching class, and the reset flags are read as true when nonzero.
			if (this.session == session)
			{
				if (protocol.getProtocolType() == 4)
				{
					TransChallenge p = (TransChallenge)protocol;
					Connection.GetInstance().OnTransChallenge(session, p.server_rand2);
				}
				else if( protocol.getProtocolType() == 6 )
				{
					TransAuthResult p = (TransAuthResult)protocol;
					Connection.GetInstance().OnTransAuthResult(session, p.retcode, p.server_received_count, (p.do_reset) == 0? false : true);
				}
				else if( protocol.getProtocolType() == 7 )
				{
					Continue p = (Continue)protocol;
					Connection.GetInstance().OnContinue(session, (p.reset)==0 ? false : true);
				}
				else if( protocol.getProtocolType() == 8 )
				{
					GameProtocol p = (GameProtocol)protocol;
					Connection.GetInstance().UpdateLatency(p.client_send_time, p.server_send_time);
					Connection.GetInstance().OnReceivedGameProtocol(p.data);
				}
				else if( protocol.getProtocolType() == 12 )
				{
					KeepAlive p = (KeepAlive)protocol;
					Connection.GetInstance().UpdateLatency(p.client_send_time, p.server_send_time);
					Connection.GetInstance().UpdateServerReceivedCount(p.server_received_count);
				}
				else if( protocol.getProtocolType() == 9 )
				{
					Kickout p = (Kickout)protocol;
					Connection.GetInstance().OnKickout(session, p.reason);
				}
				else if( protocol.getProtocolType() == 14 )
				{
					SyncNetime p = (SyncNetime)protocol;
					Connection.GetInstance().UpdateLatency(p.client_send_time, p.server_send_time);

					IGameClient gc = Connection.GetInstance().GetGameClient();
					// The local clock is in microseconds. The receive and transmit times get this
					// raw value, and client_send_time gets it divided by 1000.
					long local_time = gc.GetLocalTimeInMicroSec();

					SyncNetimeRe re = new SyncNetimeRe();
					re.id = p.id;
					re.orignate_time = p.orignate_time;
					re.receive_time = local_time;
					re.transmit_time = local_time;
					re.client_send_time = local_time/1000;
					long lastest_server_send_time = Connection.GetInstance().GetPrevServerSendTime4TCP();
					// Zero means no server send time has been recorded over TCP yet, so 0 is sent.
					// Otherwise the estimate adds the local time passed since that record, divided
					// by 1000. Example: a last server time of 5000 recorded at local 2,000,000,
					// with now at 2,300,000, gives 5000 + 300 = 5300.
					if (lastest_server_send_time == 0)
					{
						re.server_send_time = 0;
					}
					else
					{
						re.server_send_time = lastest_server_send_time + (local_time - Connection.GetInstance().GetPrevServerSendTime4TCPLocalTime())/1000;
					}
					if (p.offset != 0)
					{
						Connection.GetInstance().SetServerTimeOffset(p.offset);
					}
					SendProtocol(re);
				}
			}
		}

		/// <summary>
		/// Every session whose ID is at or below the current counter value will be closed in
		/// OnAddSession, so only sessions created after this call can be adopted.
		/// </summary>
		public void DiscardPendingSession()
		{
			_discard_sid_le_than = Session.STATIC_ID;
		}

		/// <summary>
		/// Because session is cleared here, a later OnDelSession for this session no longer
		/// matches, and OnTransLostConnection is not called for it.
		/// </summary>
		public void CloseCur()
		{
			if (session != null)
			{
				session.Close();
				session = null;
			}
		}

		public string GetLocalIP()
		{
			return _local_ip;
		}

		private Session session;
		private int _discard_sid_le_than;
		private string _local_ip;
		private static readonly TransClient instance = new TransClient();
	}
}
