/*
 * Describes a named state: a set of allowed protocol type codes and a timeout. A static
 * name-to-State map is filled once by Import and read by Get.
 */
using System;
using System.Collections.Generic;

namespace LANRAREL.IO
{
	public sealed class State
	{
        public State(long t)
        {
            timeout = t;
        }
        /// <summary>
        /// Copies the type set and timeout. If copying fails, the error is printed and the process
        /// exits.
        /// </summary>
        internal State(State _s)
        {
            try
            {
                set = new HashSet<int>(_s.set);
            }
            catch (Exception e)
            {
                Console.WriteLine(e.StackTrace);
                Console.WriteLine(e.Message);
                Environment.Exit(0);
            }
            timeout = _s.timeout;
        }
        /// <summary>
        /// Stores the given dictionary itself, not a copy, and only when the current map is null or
        /// empty. Once a non-empty map is in place, later imports are ignored.
        /// </summary>
        public static void Import(Dictionary<String, State> m)
        {
            if (State.map == null || State.map.Count == 0)
                State.map = m;
        }
        public void AddProtocolType(int type)
        {
            this.set.Add(type);
        }
        internal bool TypePolicy(int type)
        {
            return set.Contains(type);
        }
        /// <summary>
        /// A negative timeout means no limit. Otherwise t must be strictly below the timeout. For
        /// example, with timeout 30, t 29 passes and t 30 fails.
        /// </summary>
        internal bool TimePolicy(long t)
        {
            return (timeout < 0) || (t < timeout);
        }
        public static State Get(String name)
        {
            State s;
            // The name is uppercased before lookup, so it only matches map keys that are stored in
            // uppercase.
            bool ok = State.map.TryGetValue(name.ToUpper(), out s);
            if (ok)
                return s;
            return null;
        }

        private long timeout;
        private HashSet<int> set = new HashSet<int>();
        private static Dictionary<String, State> map = new Dictionary<String, State>();
    }
}
