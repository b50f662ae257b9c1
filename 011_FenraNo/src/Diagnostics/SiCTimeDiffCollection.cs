/*
 * Collects elapsed-tick samples and periodically condenses them into minimum, maximum and average.
 * Samples are added under the base class's LockObject. CalcSnapShot builds a result from them,
 * keeps it only if it differs from the previous one, and clears the totals. OnSnapShot then raises
 * NewSnapShot and property-change notifications, depending on the flag CalcSnapShot left.
 */
using System;
using System.Diagnostics;

namespace FenraNo.Diagnostics
{
    public class SiCTimeDiffCollection : SiCSampleCollection
    {
        /// <summary>
        /// Result of the last sample.
        /// </summary>
        public SiCTimeDiffEventArgs Result { get; private set; }
        /// <summary>
        /// Starts at long.MaxValue so the first sample always becomes the minimum.
        /// </summary>
        private long _minTicks = long.MaxValue;
        private long _sumTicks;
        private int _sampleCount;
        private long _maxTicks;
        private bool _isChanged = false;

        public void AddStopwatch(Stopwatch stopwatch)
        {
            AddElapsedTicksSample(stopwatch.ElapsedTicks);
        }


        public void AddElapsedTicksSample(long ticks)
        {
            lock (LockObject)
            {
                _sumTicks += ticks;
                _sampleCount++;

                if (ticks > _maxTicks)
                    _maxTicks = ticks;
                if (ticks < _minTicks)
                    _minTicks = ticks;
            }
        }


        internal override void CalcSnapShot(double timeFactor)
        {
            SiCTimeDiffEventArgs event2;
            lock (LockObject)
            {
                // With samples 10 and 30 the result is max 30, min 10, avg 20. A period with no
                // samples reports zeros.
                event2 = new SiCTimeDiffEventArgs(_maxTicks, _minTicks == long.MaxValue ? 0 : _minTicks,
                        _sampleCount > 0 ? (decimal)_sumTicks / (decimal)_sampleCount : 0);

                // A missing previous result counts as a change.
                _isChanged = ! event2.Equals(this.Result);
                if (_isChanged)
                    Result = event2;

                Reset();
            }
        }

        public event EventHandler<SiCTimeDiffEventArgs> NewSnapShot;



        internal override void OnSnapShot(bool fireNewSnapshot)
        {
            if (fireNewSnapshot && NewSnapShot != null)
                NewSnapShot(this, Result);

            if (_isChanged)
                OnAllPropertyChanged();
        }

        /// <summary>
        /// Takes no lock itself; CalcSnapShot calls it while holding LockObject.
        /// </summary>
        internal override void Reset()
        {
            _sampleCount = 0;
            _sumTicks = 0;
            _maxTicks = 0;
            _minTicks = long.MaxValue;
        }


        public override string ToString()
        {
            return base.Name  + "=" + (this.Result != null ? this.Result.ToString() : "-");
        }
    }
}
