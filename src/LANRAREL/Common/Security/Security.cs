/*
 * Picks a byte transform by name and applies it to Octets buffers. A caller gets an instance from
 * Create, keys it with SetParameter, then passes buffers through Update. Create throws
 * ArgumentException for any name other than its two. The base SetParameter and Update leave the
 * data untouched. ARCFourSecurity keeps its permutation and two indices between calls, and Clone
 * copies all three, so the copy carries on the same keystream without sharing state with the
 * original.
 */
using System;

namespace LANRAREL.Common.Security
{
    public enum SecurityType
    {
        Random,
        ArcFour,
    }

    /// <summary>
    /// A transform applied to an Octets in place. Create takes the names "RANDOM" and
    /// "ARCFOURSECURITY".
    /// </summary>
    public abstract class Security : ICloneable
    {
        /// <summary>
        /// Records which kind of transform this is; ARCFourSecurity sets it in its constructor.
        /// </summary>
        public SecurityType type;

        public static Security Create(string name)
        {
            switch (name)
            {
                case "RANDOM": return new Random();
                case "ARCFOURSECURITY": return new ARCFourSecurity();
            }
            throw new ArgumentException(name);
        }

        public virtual void SetParameter(Octets key) { }

        /// <summary>
        /// The default returns the very object it was given, unchanged.
        /// </summary>
        public virtual Octets Update(Octets o) { return o; }

        public abstract object Clone();
    }

    /// <summary>
    /// RC4 keyed with the bytes given to SetParameter. The keystream continues across Update calls.
    /// </summary>
    public sealed class ARCFourSecurity : Security
    {
        /// <summary>
        /// The 256-entry permutation; i and j are the two keystream indices.
        /// </summary>
        private byte[] s = new byte[256];
        private int i, j;

        internal ARCFourSecurity()
        {
            type = SecurityType.ArcFour;
        }

        public override void SetParameter(Octets key)
        {
            for (int n = 0; n < 256; n++)
                s[n] = (byte)n;
            // Key schedule: m adds s[n] and the key byte at n mod key length, wrapped to 0..255.
            // With a 5-byte key, n = 7 uses key byte 2.
            for (int n = 0, m = 0; n < 256; n++)
            {
                m = (m + s[n] + key.buffer()[n % key.size()]) & 0xff;
                byte t = s[n]; s[n] = s[m]; s[m] = t;
            }
            // Resetting the indices makes each new key start its keystream from the first byte.
            i = j = 0;
        }

        public override Octets Update(Octets o)
        {
            byte[] b = o.buffer();
            for (int n = 0; n < o.size(); n++)
            {
                i = (i + 1) & 0xff;
                j = (j + s[i]) & 0xff;
                byte t = s[i]; s[i] = s[j]; s[j] = t;
                // Each byte is XORed with the next keystream byte. A second Update on the same
                // buffer uses later bytes, so it does not undo the first.
                b[n] ^= s[(s[i] + s[j]) & 0xff];
            }
            return o;
        }

        public override object Clone()
        {
            ARCFourSecurity c = new ARCFourSecurity();
            // Copying the array gives the clone its own permutation to advance.
            c.s = (byte[])s.Clone();
            c.i = i;
            c.j = j;
            return c;
        }
    }
}
