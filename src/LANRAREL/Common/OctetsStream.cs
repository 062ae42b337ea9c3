/*
 * A byte stream where writes append at the end and reads advance a separate cursor, position, from
 * the start. Message types pair a marshal that writes their fields with an unmarshal that reads
 * them back in the same order, and Marshal objects are dispatched to their own methods.
 */
using System;
using LANRAREL.IO;

namespace LANRAREL.Common
{
    /// <summary>
    /// Marshal stream: writes append, reads advance a cursor. Wire format: short, int and long are
    /// big-endian; compact_uint32 is base-128 with 7 bits per byte, low group first, high bit set
    /// on every byte but the last; Octets is compact_uint32(size) then the bytes. Reading past the
    /// end throws ProtocolException.
    /// </summary>
    public class OctetsStream : Octets
    {
        /// <summary>
        /// Writes never move this cursor; it only advances on reads, so one stream can be filled
        /// and then read from the start.
        /// </summary>
        internal int position;

        public OctetsStream() { }

        public OctetsStream(int size) : base(size) { }

        private OctetsStream put(long v, int n)
        {
            int at = size();
            resize(at + n);
            // The low byte goes last: int 258 is written 00 01 02 preceded by 00, that is 00 00 01
            // 02. Negative values keep their bit pattern, so short -1 is FF FF.
            for (int i = n - 1; i >= 0; --i, v >>= 8)
                buffer()[at + i] = (byte)v;
            return this;
        }

        private long get(int n)
        {
            need(n);
            long v = 0;
            for (int i = 0; i < n; ++i)
                v = (v << 8) | buffer()[position++];
            return v;
        }

        private void need(int n)
        {
            // The check runs before any byte is read, so a short buffer throws without moving
            // position.
            if (position + n > size())
                throw new ProtocolException();
        }

        public OctetsStream compact_uint32(uint v)
        {
            for (; v >= 0x80; v >>= 7)
                put((v & 0x7f) | 0x80, 1);
            return put(v, 1);
        }

        public uint uncompact_uint32()
        {
            uint v = 0;
            // At most five bytes are read; a fifth byte with its high bit set throws, and bits
            // past 32 fall off the uint shift.
            for (int shift = 0; shift < 35; shift += 7)
            {
                long b = get(1);
                v |= (uint)(b & 0x7f) << shift;
                if ((b & 0x80) == 0)
                    return v;
            }
            throw new ProtocolException();
        }

        public OctetsStream marshal(sbyte v) { return put(v, 1); }
        public OctetsStream marshal(short v) { return put(v, 2); }
        public OctetsStream marshal(int v) { return put(v, 4); }
        public OctetsStream marshal(long v) { return put(v, 8); }

        public OctetsStream marshal(Octets o)
        {
            compact_uint32((uint)o.size());
            // The bytes are appended at the end, after the size prefix.
            insert(size(), o);
            return this;
        }

        public OctetsStream marshal(Marshal m) { return m.marshal(this); }

        public sbyte unmarshal_sbyte() { return (sbyte)get(1); }
        public short unmarshal_short() { return (short)get(2); }
        public int unmarshal_int() { return (int)get(4); }
        public long unmarshal_long() { return get(8); }

        public Octets unmarshal_Octets()
        {
            int n = (int)uncompact_uint32();
            // All n bytes must be present before copying, so a truncated buffer throws instead of
            // returning a short result.
            need(n);
            // The result gets its own copy, so it stays valid when the stream's buffer changes
            // later.
            Octets o = new Octets(n);
            o.insert(0, buffer(), position, n);
            position += n;
            return o;
        }

        public OctetsStream unmarshal(Marshal m) { return m.unmarshal(this); }
    }
}
