/*
 * Runs a select loop over non-blocking sockets on one pool thread. Subclasses wrap a socket,
 * report the events they want through UpdateEvent and handle readiness in PollIn, PollOut and
 * PollErr. register queues a handler in ionew, and each Poll moves that queue into iomap before
 * asking every handler for its events and calling Socket.Select. Init starts a pool thread and
 * queues the shared Task. The Task calls Poll and then Connection.Update, or only sleeps while the
 * connection is paused, and requeues itself each time. CloseIO stops the pool so that Init can
 * start it again.
 */
using LANRAREL.Common;
using System;
using System.Collections.Generic;
using System.Net.Sockets;
using System.Threading;

namespace LANRAREL.IO {
    public class PollIO {
        /// <summary>
        /// Interest flags that a handler returns for one poll round; all start false, so an unset
        /// flag keeps the socket out of that Select list.
        /// </summary>
        protected class EventType {
            public EventType() {
                POLLIN = false;
                POLLOUT = false;
                POLLCLOSE = false;
                POLLERR = false;
            }

            public bool POLLIN { get; set; }

            public bool POLLOUT { get; set; }

            public bool POLLCLOSE { get; set; }

            public bool POLLERR { get; set; }

            public bool EVENT {
                get {
                    return POLLIN || POLLOUT || POLLCLOSE || POLLERR;
                }
            }
        }

        private static int poll_count = 0;
        //Poll call
        private static List<Socket> rlist = new List<Socket>();

        private static List<Socket> wlist = new List<Socket>();
        private static List<Socket> elist = new List<Socket>();
        //IO Objects
        private static Dictionary<Socket, PollIO> iomap = new Dictionary<Socket, PollIO>();

        /// <summary>
        /// Sockets registered since the last Poll, kept under their own lock so register does not
        /// wait on poll_locker while a round is in Select or sleeping.
        /// </summary>
        private static Dictionary<Socket, PollIO> ionew = new Dictionary<Socket, PollIO>();

        /// <summary>
        /// One shared Task that requeues itself after every run, which is what keeps polling going.
        /// </summary>
        private static readonly Runnable task = new Task();
        private class Task : Runnable {
            internal Task() {
            }

            public override void run() {
                if (Connection.GetInstance().IsPaused())
                {
                    // While paused, neither Poll nor Update runs, but the task is still requeued
                    // below, so polling picks up again once IsPaused turns false.
                    Thread.Sleep(10);
                }
                else
                {
                    ++poll_count;
                    // Socket.Select takes microseconds, so 10000 waits at most 10 ms.
                    Poll(10000);
                    Connection.GetInstance().Update();
                }
                LANRAREL.Common.ThreadPool.AddTask(this);
            }
        }

        private static object ionew_locker = new object();
        private static object poll_locker = new object();
        /// <summary>
        /// Sockets that passed UpdateEvent this round without closing; TriggerEvent runs only for
        /// these.
        /// </summary>
        private static HashSet<Socket> channelset = new HashSet<Socket>();
        /// <summary>
        /// Stops Init from queuing a second thread and task; CloseIO resets it.
        /// </summary>
        private static bool threadAdded = false;

        public Socket channel;

        internal PollIO(Socket sc) {
            channel = sc;
            // Non-blocking, so reads and writes made by handlers on the poll thread return at once
            // instead of stalling every other socket.
            channel.Blocking = false;
        }

        /// <summary>
        /// The default reports no events, so a plain PollIO is never selected.
        /// </summary>
        protected virtual EventType UpdateEvent() {
            return new EventType();
        }
        internal virtual void PollIn() { }
        internal virtual void PollOut() { }
        internal virtual void PollErr() { }
        /// <summary>
        /// True lets the poller close the socket and drop it. False leaves it registered but
        /// skipped for this round, and it is asked again on the next Poll.
        /// </summary>
        internal virtual bool Close() {
            return true;
        }

        public static PollIO register(PollIO io) {
            lock (ionew_locker) {
                // A second registration for the same socket before the next Poll replaces the
                // first.
                ionew[io.channel] = io;
                return io;
            }
        }

        private static void UpdateEvent(PollIO io) {
            EventType et = io.UpdateEvent();
            // Close wins: a socket reporting POLLCLOSE gets no read, write or error callbacks this
            // round even if other flags are set.
            if (et.POLLCLOSE) {
                if (io.Close()) {
                    try {
                        io.channel.Close();
                    } catch (Exception) {
                        //IGNORE
                    }
                    // Removing from iomap here works because Poll loops over its own copy, ios,
                    // and not over iomap.
                    iomap.Remove(io.channel);
                }
                return;
            }
            if (et.POLLIN) rlist.Add(io.channel);
            if (et.POLLOUT) wlist.Add(io.channel);
            if (et.POLLERR) elist.Add(io.channel);
            channelset.Add(io.channel);
        }

        /// <summary>
        /// Socket.Select removes sockets that are not ready from the lists, so Contains here means
        /// ready. One socket can get several callbacks, in the order in, out, err.
        /// </summary>
        private static void TriggerEvent(Socket channel) {
            PollIO io = iomap[channel];
            if (rlist.Contains(channel)) io.PollIn();
            if (wlist.Contains(channel)) io.PollOut();
            if (elist.Contains(channel)) io.PollErr();
        }


        public static void Init() {
            // Clearing the lists makes the first round start with no leftover sockets.
            if (!threadAdded)
            {
                rlist.Clear();
                wlist.Clear();
                elist.Clear();
                threadAdded = true;
                LANRAREL.Common.ThreadPool.AddThread();
                LANRAREL.Common.ThreadPool.AddTask(GetTask());
            }
        }

        public static void ShutDown() {
            lock (poll_locker) {
                // Drops all active handlers without closing their sockets. Entries still waiting
                // in ionew are kept and join iomap on the next Poll.
                iomap.Clear();
            }            
        }

        public static void CloseIO() {
            if (threadAdded)
            {
                // Resetting the flag lets a later Init add a new thread and task.
                threadAdded = false;
                LANRAREL.Common.ThreadPool.ShutDown();
            }
        }
    
        internal static void Poll(int timeout) {
            // A negative timeout becomes 1000 microseconds.
            if (timeout < 0) timeout = 1000;
            lock (poll_locker) {
                // The lock order is poll_locker, then ionew_locker; register takes only
                // ionew_locker.
                lock (ionew_locker) {
                    foreach (KeyValuePair<Socket, PollIO> kvExisting in ionew)
                        iomap[kvExisting.Key] = kvExisting.Value;
                    ionew.Clear();
                }
                // iomap, channelset and the three lists are used under poll_locker, which ShutDown
                // also takes before clearing iomap.
                channelset.Clear();
                // Handlers are copied out first so UpdateEvent can remove closed sockets from
                // iomap without breaking an enumeration of it, and a handler stored under two
                // sockets is asked only once.
                HashSet<PollIO> ios = new HashSet<PollIO>();
                foreach (KeyValuePair<Socket, PollIO> kv in iomap) {
                    if (kv.Value != null) {
                        ios.Add(kv.Value);
                    }
                }
                foreach (PollIO io in ios) {
                    UpdateEvent(io);
                }
                // Socket.Select throws when all three lists are empty, so an idle round sleeps 20
                // ms instead, still holding poll_locker.
                if (rlist.Count > 0 || wlist.Count > 0 || elist.Count > 0) {
                    Socket.Select(rlist, wlist, elist, timeout);
                    foreach (Socket channel in channelset) {
                        TriggerEvent(channel);
                    }
                    // Cleared so the next round rebuilds them from fresh UpdateEvent results.
                    rlist.Clear();
                    wlist.Clear();
                    elist.Clear();
                } else {
                    Thread.Sleep(20);
                }
            }
        }

        public static Runnable GetTask() {
            return task;
        }
    }
}
