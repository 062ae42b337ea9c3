/*
 * An exception with no message or data, built only through its parameterless constructor.
 */
using System;

namespace LANRAREL.IO {
    public class ProtocolException : Exception {
        public ProtocolException() : base() {}
    }
}
