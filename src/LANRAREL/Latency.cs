/*
 * Estimates latency in milliseconds from a 50-slot ring buffer of non-negative samples. Get
 * returns the larger of the fifth-largest sample and the time past the allowed interval since the
 * last sample, and uses that time alone when the sample is zero.
 */
using System;
using LANRAREL.Common;

namespace LANRAREL
{
    internal class Latency
    {
        enum CONST
        {
            N = 50,
            M = 5
        }
        int[] _samples = new int[(int)CONST.N];

        int _sample_interval_max;
        int _index;
        long _prev_add_sample_time = 0;
        int[] maxL = new int[(int)CONST.N];

        public Latency(int max_interval_ms)
        {
            // Converts to microseconds to match the game client's local clock read in AddSample
            // and Get.
            _sample_interval_max = max_interval_ms * 1000;
        }

        public void Reset()
        {
            for (int i = 0; i < _samples.Length; ++i)
                _samples[i] = 0;

            _index = 0;
            _prev_add_sample_time = 0;
        }

        public void AddSample(int latency_ms)
        {
            // 防止早期bug导致往时间戳中添加出错的样本值。
            if (latency_ms < 0)
            {
                return;
            }
            _samples[_index % (int)CONST.N] = latency_ms;
            _index ++;
            IGameClient game = Connection.GetInstance().GetGameClient();
            _prev_add_sample_time = game.GetLocalTimeInMicroSec();
        }

        private void SortMaxL()
        {
            Array.Copy(_samples, maxL, maxL.Length);
            Array.Sort(maxL);
        }

        public int Get()
        {
            SortMaxL();
            // After the ascending sort, index 45 holds the fifth-largest sample, which stays 0
            // until five positive samples exist.
            int latency = maxL[(int)CONST.N - (int)CONST.M];
            IGameClient game = Connection.GetInstance().GetGameClient();
            long now = game.GetLocalTimeInMicroSec();
            // With a 100 ms limit and 350000 µs since the last sample, this gives (350000 -
            // 100000) / 1000 = 250 ms.
            long sinceLast = (now - _prev_add_sample_time - _sample_interval_max) / 1000;
            if (latency > 0 && sinceLast < latency)
            {
                sinceLast = latency;
            }
            return (int)sinceLast;
        }
    } // class Latency
} // namespace LANRAREL
