/*
 * A Runnable that runs one received protocol against its manager and session, recording how long
 * it waited between construction and run. A ProtocolException during processing closes the session
 * through the manager.
 */
using LANRAREL.Common;

namespace LANRAREL.IO
{
	public sealed class Task : Runnable
    {
		private Task(Manager _manager,Session _session,Protocol _protocol)
		{
			manager=_manager;
			session=_session;
			protocol=_protocol;
			time_start = WatchDog.GetTime();
		}
		
		public override void run()
		{
			try
            {
                // The wait is the time from construction to the start of run, stored on the
                // protocol before Process sees it.
                protocol.time_wait = WatchDog.GetTime() - time_start;
                protocol.Process(manager, session);
                if (Session.need_wakeup == true)
                {
                    Session.need_wakeup = false;
                }
			}
			catch (ProtocolException e)
			{
                System.Console.WriteLine(e.StackTrace);
                System.Console.WriteLine(e.Message);
                manager.Close(session);
			}
        }
        /// <summary>
        /// Forwards the protocol directly to manager.OnRecvProtocol on the caller's thread, without
        /// building a Task.
        /// </summary>
        internal static void Dispatch(Manager manager, Session session, Protocol protocol)
        {
            manager.OnRecvProtocol(session, protocol);
        }
		
		private Manager manager;
        private Session session;
        private Protocol protocol;
        private long time_start;
    }
}
