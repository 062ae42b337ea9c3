/*
 * Singleton Observable driven by a System.Threading.Timer that fires immediately and then every
 * 1000 ms, marking itself changed and notifying all observers on each tick.
 */
using System.Threading;

namespace LANRAREL.Common
{
	public class TimerObserver : Observable
    {
        public TimerObserver()
        {
            timer = new Timer(
                new TimerCallback(delegate(object state)
                {
                    instance.changed = true;
                    instance.notifyObservers();
                }),
                null, 0, 1000
            );
        }

        public static TimerObserver GetInstance()
        {
            return instance;
        }
        /// <summary>
        /// Disposing the timer ends the ticks for every observer, because all of them share this
        /// one instance.
        /// </summary>
        public void StopTimer()
        {
            timer.Dispose();
        }

        Timer timer;
        static readonly TimerObserver instance = new TimerObserver();
    }
}
