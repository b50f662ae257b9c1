/*
 * Tests the analytics collector from the outside: entries that are added and then dumped must come
 * back from ReadDump in the same order. SendAnalyticsInfo must start the forwarder program only
 * when it is given a folder that holds it. The launch test uses a shell script as the forwarder
 * and reads the arguments it was started with, so it needs a Unix shell and chmod.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using DALRONORAnalytics;
using Xunit;

namespace Tests.Analytics
{
    public class LanreLixAnalyticsTests
    {
        [Fact]
        public void DumpWritesEntriesThatReadDumpReturns()
        {
            var temp = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(temp);
            // The variable is set for the whole process and is not restored afterwards, so later
            // tests in the same run also see this folder.
            Environment.SetEnvironmentVariable("temp", temp);
            var analytics = new LanreLixAnalytics();
            analytics.AddEntry(new LanreLixBaseMessage { logtype = "activation", actiontype = "start", subtype = "dongle" });
            analytics.AddEntry(new LanreLixBaseMessage { logtype = "activation", actiontype = "end" });

            analytics.Dump();
            var read = analytics.ReadDump();

            Assert.Equal(2, read.Count);
            Assert.Equal("dongle", read[0].subtype);
            Assert.Equal("end", read[1].actiontype);
        }

        [Fact]
        public void SendAnalyticsInfoStartsNothingWithoutForwarder()
        {
            var empty = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(empty);
            var analytics = new LanreLixAnalytics();

            // Neither an empty folder nor null may throw or leave anything in the folder.
            analytics.SendAnalyticsInfo(empty);
            analytics.SendAnalyticsInfo(null);

            Assert.Empty(Directory.GetFileSystemEntries(empty));
        }

        [Fact]
        public void SendAnalyticsInfoStartsTheForwarderInTheFolder()
        {
            var folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            var forwarder = Path.Combine(folder, "LanreLixLoggerLib.Entry.exe");
            var args = Path.Combine(folder, "args.txt");
            File.WriteAllText(forwarder, "#!/bin/sh\necho \"$@\" > \"" + args + "\"\n");
            Process.Start("chmod", "+x \"" + forwarder + "\"").WaitForExit();

            new LanreLixAnalytics().SendAnalyticsInfo(folder);

            // Polls for up to 50 × 100 ms = 5 s. The shell's redirect creates args.txt before echo
            // writes to it, so the extra 100 ms sleep gives the write time to finish.
            for (int i = 0; i < 50 && !File.Exists(args); i++)
                Thread.Sleep(100);
            Thread.Sleep(100);
            Assert.Equal("/IsEnabled /Mode:ActivationAnalytics", File.ReadAllText(args).Trim());
        }
    }
}
