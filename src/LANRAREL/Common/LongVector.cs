/*
 * An ArrayList of longs that copies itself element by element and marshals as a count then
 * big-endian 8-byte values.
 */
using System.Collections;

namespace LANRAREL.Common
{
    /// <summary>
    /// Wire format is a compact uint32 count followed by that many longs.
    /// </summary>
    public class LongVector : ArrayList, System.ICloneable, Marshal
    {
        public override object Clone()
        {
            LongVector v = new LongVector();
            // Each element must be a boxed long; any other type makes this foreach cast throw
            // InvalidCastException.
            foreach (long o in this)
                v.Add(o);
            return v;
        }

        public OctetsStream marshal(OctetsStream os)
        {
            os.compact_uint32((uint)Count);
            foreach (long o in this)
                os.marshal(o);
            return os;
        }

        public OctetsStream unmarshal(OctetsStream os)
        {
            // Read values are appended after any existing elements; the list is not cleared first.
            int n = (int)os.uncompact_uint32();
            for (int i = 0; i < n; i++)
                Add(os.unmarshal_long());
            return os;
        }
    }
}
