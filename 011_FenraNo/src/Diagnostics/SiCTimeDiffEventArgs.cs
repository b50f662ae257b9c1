/*
 * Carries the minimum, maximum and average of a set of Stopwatch tick counts and exposes them as
 * TimeSpans. Equality compares all three values.
 */
using System;
using System.Diagnostics;

namespace FenraNo.Diagnostics
{
    public class SiCTimeDiffEventArgs : EventArgs
    {
        /// <summary>
        /// Max time difference
        /// </summary>
        public long MaxTicks { get; private set; }
        /// <summary>
        /// Min time difference
        /// </summary>
        public long MinTicks { get; private set; }
        /// <summary>
        /// Avarage time difference
        /// </summary>
        public decimal AvgTicks { get; private set; }

        public TimeSpan MaxTime { get { return ToTimeSpan(MaxTicks); } }
        public TimeSpan MinTime { get { return ToTimeSpan(MinTicks); } }
        public TimeSpan AvgTime { get { return ToTimeSpan(AvgTicks); } }

        public SiCTimeDiffEventArgs(long maxTicks, long minTicks, decimal avgTicks)
        {
            MaxTicks = maxTicks; MinTicks = minTicks; AvgTicks = avgTicks;
        }

        /// <summary>
        /// Stopwatch ticks divided by Stopwatch.Frequency give seconds, and multiplying by 1e7
        /// gives 100 ns TimeSpan ticks. With a frequency of 3,000,000, 3000 ticks become 0.001 s,
        /// which is 10000 TimeSpan ticks or 1 ms. Any fraction is truncated.
        /// </summary>
        private static TimeSpan ToTimeSpan(decimal ticks)
        {
            decimal dt = ticks / Stopwatch.Frequency * 1e7m;
            return new TimeSpan((long)dt);
        }



        public override bool Equals(object obj)
        {
            SiCTimeDiffEventArgs x = obj as SiCTimeDiffEventArgs;
            if (x == null)
                return false;

            if (this.MaxTicks != x.MaxTicks)
                return false;
            if (this.MinTicks != x.MinTicks)
                return false;
            if (this.AvgTicks != x.AvgTicks)
                return false;
            return true;
        }

        /// <summary>
        /// Uses only the average, which stays consistent with Equals because equal instances share
        /// it.
        /// </summary>
        public override int GetHashCode()
        {
            return this.AvgTicks.GetHashCode();
        }

        public override string ToString()
        {
            // Gives milliseconds in the order min/avg/max.
            return string.Format("{0}/{1}/{2}", MinTime.TotalMilliseconds, AvgTime.TotalMilliseconds, MaxTime.TotalMilliseconds);
        }
    }
}
