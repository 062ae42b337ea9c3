/*
 * A growable byte buffer: count is the number of used bytes and buf.Length the capacity. Methods
 * that change it return the same instance for chaining, and OctetsStream builds its reading and
 * writing on these operations.
 */
using System;
using System.Text;

namespace LANRAREL.Common
{
    /// <summary>
    /// Byte buffer with a size below its capacity. Strings are UTF-8.
    /// </summary>
    public class Octets : ICloneable
    {
        private byte[] buf;
        private int count;

        public Octets() : this(16) { }

        public Octets(int capacity)
        {
            // A zero or negative capacity gives a one-byte buffer.
            buf = new byte[Math.Max(capacity, 1)];
        }

        public Octets(string s)
        {
            buf = Encoding.UTF8.GetBytes(s ?? string.Empty);
            count = buf.Length;
            // An empty or null string leaves size 0 with a 16-byte buffer, like the default
            // constructor.
            if (buf.Length == 0) buf = new byte[16];
        }

        public Octets(byte[] src, int len) : this(len)
        {
            // Copies the first len bytes of src; capacity is exactly len, or 1 when len is 0.
            Array.Copy(src, buf, len);
            count = len;
        }

        public int size() { return count; }
        public int capacity() { return buf.Length; }
        public byte[] buffer() { return buf; }

        private void reserve(int n)
        {
            if (n > buf.Length)
                Array.Resize(ref buf, Math.Max(n, buf.Length * 2));
        }

        /// <summary>
        /// Growth fills with zeros.
        /// </summary>
        public Octets resize(int n)
        {
            reserve(n);
            // Shrinking leaves old bytes past count in buf, so growing again must zero them rather
            // than expose stale data.
            if (n > count) Array.Clear(buf, count, n - count);
            count = n;
            return this;
        }

        public Octets insert(int pos, byte[] src, int off, int len)
        {
            reserve(count + len);
            // The tail moves right before src is copied in. With count 5, insert of 2 bytes at pos
            // 1 moves bytes 1..4 to 3..6, puts src at 1..2, and count becomes 7.
            Array.Copy(buf, pos, buf, pos + len, count - pos);
            Array.Copy(src, off, buf, pos, len);
            count += len;
            return this;
        }

        public Octets insert(int pos, Octets o)
        {
            return insert(pos, o.buf, 0, o.count);
        }

        /// <summary>
        /// Removes the bytes from 'from' up to (not including) 'to'.
        /// </summary>
        public Octets erase(int from, int to)
        {
            // With count 6, erase(1, 3) moves bytes 3..5 down to 1..3 and count becomes 4.
            Array.Copy(buf, to, buf, from, count - to);
            count -= to - from;
            return this;
        }

        public void clear() { count = 0; }

        /// <summary>
        /// Overwrites from the start with len bytes from unmanaged memory; earlier contents are
        /// dropped.
        /// </summary>
        public Octets replace(IntPtr src, int len)
        {
            reserve(len);
            System.Runtime.InteropServices.Marshal.Copy(src, buf, 0, len);
            count = len;
            return this;
        }

        public string getString()
        {
            return Encoding.UTF8.GetString(buf, 0, count);
        }

        public virtual object Clone()
        {
            // Only the used bytes are copied, so the clone's capacity is the size (at least 1),
            // not the source's capacity.
            return new Octets(buf, count);
        }
    }
}
