/*
 * Observers are kept in a lock-guarded list, and a notify calls them on a snapshot taken under
 * that lock.
 */
using System.Collections.Generic;

namespace LANRAREL.Common
{
    /// <summary>
    /// notifyObservers calls update on every observer once changed is set, then clears it.
    /// </summary>
    public class Observable
    {
        private readonly List<Observer> observers = new List<Observer>();
        protected internal bool changed;

        /// <summary>
        /// Duplicates are not checked, so an observer added twice gets two update calls per notify.
        /// </summary>
        public void addObserver(Observer o)
        {
            lock (observers)
                observers.Add(o);
        }

        public void notifyObservers(object arg = null)
        {
            Observer[] list;
            lock (observers)
            {
                if (!changed)
                    return;
                changed = false;
                list = observers.ToArray();
            }
            foreach (Observer o in list)
                o.update(this, arg);
        }
    }
}
