/*
 * Drives a TCP socket for one session. Poll callbacks read bytes into the session's input buffer
 * and call OnRecv. They flush queued output into the socket and compute the next poll interest. A
 * read of zero bytes or any socket error sets the session's closing flag, and UpdateEvent then
 * closes the channel.
 */
using System;
using System.Net.Sockets;
using LANRAREL.Common;

namespace LANRAREL.IO
{
	internal class StreamIO : NetIO
    {
        /// <summary>
        /// Links the session to this I/O object before OnOpen, because OnOpen and later sends reach
        /// the socket through assoc_io.
        /// </summary>
        public StreamIO(Socket sc, NetSession s) : base(sc, s)
        {
            s.assoc_io = this;
            s.OnOpen();
        }
		
		internal override void PollIn()
        {
            try
            {
                int capacity = session.ibuffer.capacity() - session.ibuffer.size();
                // Reads at most 10240 bytes into the static buffer, which every StreamIO instance
                // shares.
                int read = channel.Receive(buffer, 10240, SocketFlags.None);
                if (read > 0)
                {
                    session.ibuffer.insert(session.ibuffer.size(), buffer, 0, read);
                    session.OnRecv();
                    return;
                }
            }
            catch (Exception e)
            {
                Console.WriteLine(e.StackTrace);
                Console.WriteLine(e.Message);
            }

            // Reached when the read returned zero bytes or threw. Pending output is dropped and
            // the session is marked closing for UpdateEvent to handle.
            lock (session.ilock) session.obuffer.clear();
            session.closing = true;
        }
        internal override void PollOut()
        {
            try
            {
                lock (session.ilock)
                {
                    // OnSend first moves queued streams into obuffer so they go out in this same
                    // write. Only the bytes actually sent are erased.
                    session.OnSend();
                    int sent = channel.Send(session.obuffer.buffer(), session.obuffer.size(), SocketFlags.None);
                    if (sent > 0)
                    {
                        session.obuffer.erase(0, sent);
                        return;
                    }
                }
            }
            catch (Exception e)
            {
                Console.WriteLine(e.StackTrace);
                Console.WriteLine(e.Message);
            }

            // A zero-byte send or an exception leads here and marks the session closing.
            session.closing = true;
        }
		
		/// <summary>
		/// Computes poll interest under the session lock. It flushes the queue unless the session
		/// is closing, and asks for POLLOUT while bytes remain. When closing, it closes the socket,
		/// ignoring errors, and reports POLLCLOSE. It asks for POLLIN only while ibuffer has free
		/// room, so reading pauses when the buffer is full.
		/// </summary>
		protected override PollIO.EventType UpdateEvent()
        {
            PollIO.EventType evt = new PollIO.EventType();
            lock (session.ilock)
            {
                if (!session.closing)
                {
                    session.OnSend();
                }
                if (session.obuffer.size() > 0)
                {
                    evt.POLLOUT = true;
                }

                if (session.closing)
                {
                    try
                    {
                        channel.Close();
                    }
                    catch (Exception)
                    {
                    }
                    evt.POLLCLOSE = true;
                }
                if (session.ibuffer.size() < session.ibuffer.capacity())
                {
                    evt.POLLIN = true;
                }
            }
            return evt;
        }
        public static byte[] buffer = new byte[10240];
    }
}
