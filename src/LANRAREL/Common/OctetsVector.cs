/*
 * A list of Octets that copies itself entry by entry and is written to an OctetsStream as a
 * compact count followed by each entry.
 */
using System;
using System.Collections;

namespace LANRAREL.Common {
    public class OctetsVector : ArrayList, ICloneable, Marshal {
        public OctetsVector() {
        }

        /// <summary>
        /// Any exception while copying makes this return null instead of throwing, for example an
        /// element that is not Octets failing the foreach cast.
        /// </summary>
        public override Object Clone() {
            try {
                OctetsVector obj = new OctetsVector();
                foreach (Octets o in this)
                    obj.Add(o.Clone());
                return obj;
            } catch (Exception) {
            }
            return null;
        }

        public OctetsStream marshal(OctetsStream os) {
            Object[] arr = ToArray();
            os.compact_uint32((uint)arr.Length);
            for (int i = 0; i < arr.Length; ++i)
                os.marshal((Octets)arr[i]);
            return os;
        }

        /// <summary>
        /// Decoded entries are appended, so a vector that already holds items keeps them ahead of
        /// the new ones.
        /// </summary>
        public OctetsStream unmarshal(OctetsStream os) {
            int size = (int)os.uncompact_uint32();
            for (int i = 0; i < size; ++i)
                Add(os.unmarshal_Octets());
            return os;
        }
    }
}
