/*
 * Keeps a list of shorts in an ArrayList and writes it to an OctetsStream as a compact count
 * followed by each value. unmarshal reads the same layout back, appending to the list.
 */
using System.Collections;

namespace LANRAREL.Common
{
    public class ShortVector : ArrayList, System.ICloneable, Marshal
    {
        public ShortVector()
        {
        }
        /// <summary>
        /// Builds a new vector and adds each element again. If any element is not a short, the cast
        /// in the loop throws and null is returned instead.
        /// </summary>
        public override object Clone()
        {
            try
            {
                ShortVector cloneobj = new ShortVector();
                foreach (short o in this)
                {
                    cloneobj.Add(o);
                }
                return cloneobj;
            }
            catch (System.Exception)
            {
            }
            return null;
        }
        public OctetsStream marshal(OctetsStream os)
        {
            System.Object[] pNode = this.ToArray();
            // The count is written first so that unmarshal knows how many shorts follow.
            os.compact_uint32((uint)pNode.Length);
            for (int i = 0; i < pNode.Length; ++i)
                os.marshal((short)pNode[i]);
            return os;
        }
        public OctetsStream unmarshal(OctetsStream os)
        {
            // New items are appended after what the list already holds; it is not cleared first.
            int size = (int)os.uncompact_uint32();
            for (int i = 0; i < size; i++)
                Add(os.unmarshal_short());
            return os;
        }
    }
}
