/*
 * Runs Runnable tasks after a delay in whole ticks of the shared TimerObserver. AddTask files each
 * task under an absolute tick number (current tick plus the delay) in a sorted dictionary. On
 * every tick, update advances the count and hands every due slot to ThreadPool.AddTask. One lock
 * guards the counter and the dictionary.
 */
using System.Collections.Generic;
using System.Threading;

namespace LANRAREL.Common
{
	public class TimerTask : Observer
    {
        /// <summary>
        /// The private constructor registers the single static instance with TimerObserver, so
        /// ticks start reaching it as soon as the class is first used.
        /// </summary>
        TimerTask()
        {
            TimerObserver.GetInstance().addObserver(this);
        }

        public void update(Observable o, System.Object arg)
        {
            lock (ilock)
            {
                ++elapse;
                int count = tasks.Count;
                long[] L = new long[count];
                // The keys are copied to an array because slots are removed inside the loop.
                // Removing them while enumerating the dictionary itself would throw.
                tasks.Keys.CopyTo(L, 0);
                foreach (long index in L)
                {
                    // Keys are in ascending order, so the first key past the current tick means no
                    // later slot is due either.
                    if (index > elapse)
                        break;
                    LinkedList<Runnable> slot = tasks[index];
                    foreach (Runnable task in slot)
                    {
                        ThreadPool.AddTask(task);
                    }
                    slot.Clear();
                    tasks.Remove(index);
                }
            }
        }
        public void AddTask(Runnable task, long waitsecds)
        {
            lock (ilock)
            {
                // Example: elapse is 5 and waitsecds is 3, giving slot 8, which runs on the tick
                // that raises elapse to 8. With waitsecds 0 the slot is 5, which runs on the next
                // tick.
                long slot = waitsecds + elapse;
                LinkedList<Runnable> tasklist;
                bool exist = tasks.TryGetValue(slot, out tasklist);
                if (exist)
                {
                    tasklist.AddLast(task);
                }
                else
                {
                    tasklist = new LinkedList<Runnable>();
                    tasklist.AddLast(task);
                    tasks.Add(slot, tasklist);
                }
            }
        }
        public static void AddTimerTask(Runnable task, long waitsecds)
        {
            instance.AddTask(task, waitsecds);
        }

        long elapse;
        SortedDictionary<long, LinkedList<Runnable>> tasks = new SortedDictionary<long, LinkedList<Runnable>>();
        object ilock = new object();
        static TimerTask instance = new TimerTask();
    }
}
