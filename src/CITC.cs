using System;
using System.Collections;
using System.Collections.Generic;
using System.Threading;

/// <summary>
/// Inter-thread call queue: work posted from patch and download threads runs on the main thread,
/// as a coroutine of the entry behaviour, when GameEngine.EndTick calls Tick.
/// </summary>
public class CITC
{
    private readonly Queue<IEnumerator> m_Queue = new Queue<IEnumerator>();

    public void AsyncRun(IEnumerator work)
    {
        lock (m_Queue)
        {
            m_Queue.Enqueue(work);
        }
    }

    public void AsyncRun(Action work)
    {
        AsyncRun(RunAction(work));
    }

    /// <summary>Blocks the calling (non-main) thread until the work has run to its end.</summary>
    public void SyncRun(IEnumerator work)
    {
        using (ManualResetEvent done = new ManualResetEvent(false))
        {
            AsyncRun(RunAndSignal(work, done));
            done.WaitOne();
        }
    }

    public void Tick(float fDeltaTime)
    {
        while (true)
        {
            IEnumerator work;
            lock (m_Queue)
            {
                if (m_Queue.Count == 0)
                    return;
                work = m_Queue.Dequeue();
            }
            GameEngine.Instance.Ep.StartCoroutine(work);
        }
    }

    private static IEnumerator RunAction(Action work)
    {
        work();
        yield break;
    }

    private static IEnumerator RunAndSignal(IEnumerator work, ManualResetEvent done)
    {
        try
        {
            yield return work;
        }
        finally
        {
            done.Set();
        }
    }
}
