/*
 * An OctetsStream tied to its owning Session, with a checked_size counter and a check_policy flag
 * that starts true.
 */
using LANRAREL.Common;

namespace LANRAREL.IO
{
	public sealed class Stream : OctetsStream
    {
        internal Stream(Session s) { session = s; }
        internal Stream(Session s, int size) : base(size) { session = s; }
        internal Session session;
        internal int checked_size;
        internal bool check_policy = true;
    }
}
