/*
 * Tracks how many whole seconds have passed since construction or the last Reset by comparing UTC
 * Unix-epoch second counts.
 */
using System;

namespace LANRAREL.Common
{
    public class WatchDog
    {
        static readonly DateTime epoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);

        private long t;

        public WatchDog()
        {
            t = GetTime();
        }

        // 获取秒数
        public static long GetTime()
        {
            // The cast drops fractional seconds, so elapsed counts can lag by under a second.
            return (long)(DateTime.UtcNow - epoch).TotalSeconds;
        }

        // 获取流逝掉的秒数
        public long Elapse()
        {
            return GetTime() - t;
        }

        // 复位
        public void Reset()
        {
            t = GetTime();
        }
    }
} // namespace LANRAREL.Common
