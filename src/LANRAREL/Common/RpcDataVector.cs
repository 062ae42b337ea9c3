/*
 * A list of MarshalData items of type T that clones each element and is serialized as a compact
 * element count followed by each element's own marshal output. Decoding builds every element with
 * T's parameterless constructor and reads it in place.
 */
using System;
using System.Collections;

namespace LANRAREL.Common {
    public class RpcDataVector<T> : ArrayList, Marshal where T : MarshalData, new() {
        public RpcDataVector() : base() { }

        /// <summary>
        /// An element that is not a T makes the cast throw, and the exception is caught so the
        /// result is null.
        /// </summary>
        public override Object Clone() {
            try {
                RpcDataVector<T> obj = new RpcDataVector<T>();
                foreach (T o in this)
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
                ((T)arr[i]).marshal(os);
            return os;
        }

        /// <summary>
        /// Items are appended after any current contents.
        /// </summary>
        public OctetsStream unmarshal(OctetsStream os) {
            int size = (int)os.uncompact_uint32();
            for (int i = 0; i < size; ++i) {
                T o = new T();
                o.unmarshal(os);
                Add(o);
            }
            return os;
        }
    }
}
