using System;
using System.IO;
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
    }
}
