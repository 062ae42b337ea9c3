/*
 * A Security variant that overwrites an Octets buffer with cryptographically strong random bytes
 * from one generator shared by all instances.
 */
using LANRAREL.Common;

namespace LANRAREL.Common.Security {
    public sealed class Random : Security {
        static readonly System.Security.Cryptography.RandomNumberGenerator r = System.Security.Cryptography.RandomNumberGenerator.Create();
        internal Random() {
            type = SecurityType.Random;
        }

        public override Octets Update(Octets o) {
            r.GetBytes(o.buffer());
            return o;
        }

        /// <summary>
        /// Returns the same instance, not a copy.
        /// </summary>
        public override object Clone() {
            return this;
        }
    }
}
