/*
 * Estimates current server time as the last server timestamp plus local seconds elapsed since it
 * was set, and gives the seconds left until a server time t. Call SetServerTime first, else the
 * base is zero and the start is the default DateTime.
 */
using UnityEngine;
using System;

namespace Framework.Time
{
    public class CTimeManager
    {
        private double _lserverTime;
        private DateTime _lstartTime;

        private static CTimeManager _instance;

        private CTimeManager()
        {

        }

        public static CTimeManager Instance
        {
            get
            {
                if (null == _instance)
                {
                    _instance = new CTimeManager();
                }
                return _instance;
            }
        }

        public void SetServerTime(double ltime)
        {
            _lserverTime = ltime;
            _lstartTime = DateTime.Now;
        }

        protected double GetServerTime()
        {
            TimeSpan span = (DateTime.Now - _lstartTime);
            return _lserverTime + span.TotalSeconds;
        }

        public double GetTotleSecondsFromTime(double t)
        {
            double lnow = Instance.GetServerTime();
            // For example, t=1000 with an estimate of 940 gives 60; the result goes negative once
            // t has passed.
            return t - lnow;
        }
    }
}
