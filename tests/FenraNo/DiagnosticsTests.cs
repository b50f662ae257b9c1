/*
 * Tests the logging and diagnostics helpers. Each logging test installs an NLog configuration
 * whose one target records every event, calls the logger and inspects what was recorded. It then
 * clears the global configuration in a finally block, so no later test writes into this target.
 * The event counter test uses a group with a fresh name, because groups live in a static registry
 * shared across the run, and removes the group at the end. The color scheme test reads the static
 * current scheme after each selection call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using FenraNo;
using FenraNo.Diagnostics;
using NLog;
using NLog.Config;
using NLog.Targets;
using Xunit;

namespace Tests.FenraNo
{
    public class DiagnosticsTests
    {
        /// <summary>
        /// An NLog target that keeps every event it receives in memory, in the order they were
        /// written, so a test can read back the logger name, level, message and caller data.
        /// </summary>
        private sealed class CaptureTarget : Target
        {
            public readonly List<LogEventInfo> Events = new List<LogEventInfo>();

            protected override void Write(LogEventInfo logEvent)
            {
                Events.Add(logEvent);
            }
        }

        private static CaptureTarget CaptureAllLogs()
        {
            var target = new CaptureTarget();
            var config = new LoggingConfiguration();
            // One rule for all levels sends Trace through Fatal to the target. Assigning
            // LogManager.Configuration replaces the active configuration for the whole process.
            config.AddRuleForAllLevels(target);
            LogManager.Configuration = config;
            return target;
        }

        [Fact]
        public void LoggerWritesThroughNLogWithTheCallSite()
        {
            var target = CaptureAllLogs();
            try
            {
                SiCLogger.Log(SiELogLevel.Warning, "disk {0} full", "Load", @"C:\src\Acquire\SiCScanner.cs", 42);
                SiCLogger.LogWithLoggerName(SiELogLevel.Error, "Portal", "no answer", "Send", @"C:\src\SiCPortal.cs", 7);

                Assert.Equal(2, target.Events.Count);
                var first = target.Events[0];
                // The logger name is "ManagedLogs." plus the source file name, without folder or
                // extension, taken from the caller path.
                Assert.Equal("ManagedLogs.SiCScanner", first.LoggerName);
                Assert.Equal(LogLevel.Warn, first.Level);
                // No format arguments are passed, so the placeholder stays in the message as
                // written.
                Assert.Equal("disk {0} full", first.FormattedMessage);
                Assert.Equal("Load", first.CallerMemberName);
                Assert.Equal(@"C:\src\Acquire\SiCScanner.cs", first.CallerFilePath);
                Assert.Equal(42, first.CallerLineNumber);
                // When a logger name is given explicitly, it is used as is, without the prefix.
                Assert.Equal("Portal", target.Events[1].LoggerName);
                Assert.Equal(LogLevel.Error, target.Events[1].Level);
            }
            finally
            {
                LogManager.Configuration = null;
            }
        }

        [Fact]
        public void LoggerSplitsLongMessagesAtLineBreaks()
        {
            var target = CaptureAllLogs();
            try
            {
                string line = new string('x', 999) + Environment.NewLine;
                // 70 lines of 999 characters plus a line break make at least 70,000 characters,
                // and the test expects exactly two entries from that.
                string message = string.Concat(Enumerable.Repeat(line, 70));

                SiCLogger.LogWithLoggerName(SiELogLevel.Info, "Long", message);

                Assert.Equal(2, target.Events.Count);
                string first = target.Events[0].FormattedMessage;
                Assert.EndsWith("Log entry was split because of its length. See next entry for remainder.", first);
                // The first entry, including the notice appended to it, stays below 60,100
                // characters.
                Assert.True(first.Length < 60000 + 100);
                Assert.StartsWith("Continuation of last entry: \n" + Environment.NewLine, target.Events[1].FormattedMessage);
                string firstPart = first.Substring(0, first.IndexOf("\nLog entry was split", StringComparison.Ordinal));
                int xs = firstPart.Count(c => c == 'x') + target.Events[1].FormattedMessage.Count(c => c == 'x');
                // Counting the x characters in both entries gives 70 × 999 = 69,930, which shows
                // that no character is lost or repeated at the split.
                Assert.Equal(70 * 999, xs);
            }
            finally
            {
                LogManager.Configuration = null;
            }
        }

        [Fact]
        public void EventCounterReportsEventsPerCalcInterval()
        {
            // A fresh name for each run keeps this group apart from any other group in the static
            // registry.
            string groupName = "tests-" + Guid.NewGuid().ToString("N");
            var counter = SiCEventCounterGroup.GetCounter<SiCEventCounter>(groupName, "clicks");
            Assert.Same(counter, SiCEventCounterGroup.GetCounter<SiCEventCounter>(groupName, "clicks"));
            // Asking for an existing counter name with a different counter type throws instead of
            // replacing the counter.
            Assert.Throws<InvalidCastException>(() => SiCEventCounterGroup.GetCounter<SiCTimeDiffCollection>(groupName, "clicks"));
            try
            {
                var group = SiCEventCounterGroup.GetGroup(groupName);
                group.MeasureInterval = TimeSpan.FromMilliseconds(250);
                group.CalcInterval = TimeSpan.FromSeconds(1);
                var snapshots = new List<double>();
                var snapped = new ManualResetEventSlim();
                // The snapshot list is locked both here and where it is read, and the event lets
                // the test thread wait for the first snapshot.
                counter.NewSnapShot += (s, e) => { lock (snapshots) snapshots.Add(e.Data); snapped.Set(); };

                group.Enabled = true;
                for (int i = 0; i < 3; i++)
                    counter++;
                // Waits at most 10 s for a snapshot; the counter is disabled right after, so no
                // further snapshots are expected.
                Assert.True(snapped.Wait(TimeSpan.FromSeconds(10)));
                group.Enabled = false;

                // 3 events in a 250 ms measure interval are 12 a second.
                lock (snapshots)
                    Assert.Equal(12.0, snapshots[0]);
                Assert.Equal("clicks=" + counter.SnapShot, counter.ToString());
                // A zero measure interval is rejected with an exception.
                Assert.Throws<ArgumentException>(() => group.MeasureInterval = TimeSpan.Zero);
            }
            finally
            {
                // RemoveGroup gives true for a group that exists; after that, GetGroup returns
                // null for the name.
                Assert.True(SiCEventCounterGroup.RemoveGroup(groupName));
            }
            Assert.Null(SiCEventCounterGroup.GetGroup(groupName));
        }

        [Fact]
        public void ColorSchemeSelectorReadsTheCommandLine()
        {
            SiCControlsColorSchemeSelector.SelectColorScheme(new[] { "-colorscheme:dark" }, SiCControlsColorSchemeSelector.EColorSchemes.Default);
            Assert.Equal(SiCControlsColorSchemeSelector.EColorSchemes.Dark, SiCControlsColorSchemeSelector.CurrentColorScheme);

            // A slash prefix, an equals sign and an upper-case value are also accepted. The
            // unrelated -lang argument is skipped, and the result overrides the Dark default that
            // was passed in.
            SiCControlsColorSchemeSelector.SelectColorScheme(new[] { "/ColorScheme=DEFAULT", "-lang:de" }, SiCControlsColorSchemeSelector.EColorSchemes.Dark);
            Assert.Equal(SiCControlsColorSchemeSelector.EColorSchemes.Default, SiCControlsColorSchemeSelector.CurrentColorScheme);

            // Unknown values and other arguments leave the default; the last valid one wins.
            SiCControlsColorSchemeSelector.SelectColorScheme(new[] { "-colorscheme:blue", "colorscheme:dark", "-scheme:dark" }, SiCControlsColorSchemeSelector.EColorSchemes.None);
            Assert.Equal(SiCControlsColorSchemeSelector.EColorSchemes.None, SiCControlsColorSchemeSelector.CurrentColorScheme);
            // When two valid arguments are given, the later one decides.
            SiCControlsColorSchemeSelector.SelectColorScheme(new[] { "-colorscheme:dark", "-colorscheme:default" }, SiCControlsColorSchemeSelector.EColorSchemes.None);
            Assert.Equal(SiCControlsColorSchemeSelector.EColorSchemes.Default, SiCControlsColorSchemeSelector.CurrentColorScheme);
        }
    }
}
