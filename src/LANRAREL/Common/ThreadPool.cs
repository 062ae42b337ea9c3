/*
 * Runs queued Runnable tasks on background worker threads that take from one FIFO queue. The queue
 * object is both the lock and the monitor used for waiting and pulsing. Each worker keeps the
 * generation that was current when it was added. ShutDown bumps the generation, wakes every
 * worker, joins them, then empties the queue. A worker whose generation is stale exits. Threads
 * added after ShutDown serve the new generation. An exception from a task is written to the
 * console and the worker carries on.
 */
using System;
using System.Collections.Generic;
using System.Threading;

namespace LANRAREL.Common
{
    /// <summary>
    /// Worker threads that run queued Runnables in order. ShutDown stops them and drops the queue.
    /// </summary>
    public static class ThreadPool
    {
        private static readonly Queue<Runnable> tasks = new Queue<Runnable>();
        private static readonly List<Thread> threads = new List<Thread>();
        private static int generation;

        public static void AddThread()
        {
            lock (tasks)
            {
                // Captured under the lock, so a concurrent ShutDown cannot slip in between reading
                // and starting.
                int g = generation;
                Thread t = new Thread(() => Work(g)) { IsBackground = true, Name = "LANRAREL" };
                threads.Add(t);
                t.Start();
            }
        }

        public static void AddTask(Runnable task)
        {
            lock (tasks)
            {
                tasks.Enqueue(task);
                // One pulse is enough, since one task needs only one worker.
                Monitor.Pulse(tasks);
            }
        }

        public static void ShutDown()
        {
            Thread[] old;
            lock (tasks)
            {
                generation++;
                old = threads.ToArray();
                threads.Clear();
                // Wakes all waiters so each can see the new generation and return.
                Monitor.PulseAll(tasks);
            }
            foreach (Thread t in old)
                if (t != Thread.CurrentThread)
                    t.Join();
            lock (tasks)
                tasks.Clear();
            UnityEngine.Debug.Log("network threads stopped");
        }

        private static void Work(int g)
        {
            while (true)
            {
                Runnable r;
                lock (tasks)
                {
                    // Wait runs in a loop because a worker can wake to an empty queue after
                    // another worker took the task.
                    while (tasks.Count == 0 && g == generation)
                        Monitor.Wait(tasks);
                    // A stale worker exits even when tasks remain, leaving them for threads of the
                    // current generation.
                    if (g != generation)
                        return;
                    r = tasks.Dequeue();
                }
                try
                {
                    r.run();
                }
                catch (Exception e)
                {
                    Console.WriteLine(e);
                }
            }
        }
    }
}
