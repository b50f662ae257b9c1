/*
 * Times a stretch of code from construction to Dispose, so it fits a using block. The constructor
 * records the UTC start time and, if the Stopwatch flag is set, starts a Stopwatch; passing the
 * PerformanceCounter flag throws. Dispose and WriteCurrentTimeText both go through one helper,
 * which composes the elapsed times the options select.
 */
using System;
using System.Diagnostics;

namespace FenraNo.Diagnostics
{
    public class SiCPerformanceCounter : IDisposable
    {
        private PerformanceCounter _counter;
        private DateTime _startTime;
        private Stopwatch _stopWatch;
        private string _sourceName;
        private string _methodName;

        private EPerformanceOptions _options;

        /// <summary>
        /// Options are flags; the default measures wall-clock time only.
        /// </summary>
        public SiCPerformanceCounter(object sourceObject, string methodName, EPerformanceOptions options = EPerformanceOptions.Time)
        {
            _sourceName = SiCDebugHelper.IndentifyObject(sourceObject).ToString();
            _methodName = methodName;
            _options = options;

            if ((options & EPerformanceOptions.PerformanceCounter) != 0)
                throw new ArgumentException("PerformanceCounter is not Supportet yet.");

            // The Stopwatch exists only when this flag is set, and later reads check the same flag
            // before touching it.
            if ((options & EPerformanceOptions.Stopwatch) != 0)
                _stopWatch = new Stopwatch();

            WriteStartText();
            // The start time is taken after the start text, so writing that text is not part of
            // the measured span.
            _startTime = DateTime.UtcNow;

            if (_stopWatch != null)
                _stopWatch.Start();

        }

        public void Dispose()
        {
            // Reports before the Stopwatch is stopped and released, so the end report still sees
            // its elapsed time.
            WriteEndText();
            if (_counter != null)
            {
                _counter.Dispose();
                _counter = null;
            }
            if (_stopWatch != null)
            {
                _stopWatch.Stop();
                _stopWatch = null;
            }
        }

        private void WriteStartText()
        {
        }

        private void WriteEndText()
        {
            WriteCurrentTimeTextInternal("End of");
        }

        /// <summary>
        /// Appends " in" to the caller's text, so "Load" becomes "Load in", while Dispose uses "End
        /// of".
        /// </summary>
        public void WriteCurrentTimeText(string text)
        {
            WriteCurrentTimeTextInternal(text + " in");
        }

        /// <summary>
        /// Adds one segment per selected flag, in the order counter, stopwatch, time, e.g. ",
        /// StopwatchTime = 00:00:00.0120000, Time = 00:00:00.0121000".
        /// </summary>
        private void WriteCurrentTimeTextInternal(string markText)
        {
            string times = string.Empty;
            if ((_options & EPerformanceOptions.PerformanceCounter) != 0)
                times += ", TimeCount = " + _counter.NextValue();
            if ((_options & EPerformanceOptions.Stopwatch) != 0)
                times += ", StopwatchTime = " + _stopWatch.Elapsed;
            if ((_options & EPerformanceOptions.Time) != 0)
                times += ", Time = " + (DateTime.UtcNow - _startTime);
        }





    }
}
