/*
 * Collects telemetry messages in memory, writes them as one JSON object per line to
 * activation.json under a DsLauncherTelemetry folder in the user's temp directory, reads that file
 * back, and launches an external forwarder program. Entries must be added with AddEntry before
 * Dump, because Dump writes nothing when the list is empty. ReadDump needs a file left by an
 * earlier Dump.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;

namespace DALRONORAnalytics
{
    public class LanreLixAnalytics
    {
        List<LanreLixBaseMessage> logs = new List<LanreLixBaseMessage>();

        DirectoryInfo UserDocInfo;
        FileInfo ReportFileInfo;

        public LanreLixAnalytics()
        {
            // %temp% is expanded from the environment, so the folder follows the current user's
            // temp setting.
            UserDocInfo = new DirectoryInfo(Environment.ExpandEnvironmentVariables("%temp%") + "\\DsLauncherTelemetry");
            ReportFileInfo = new FileInfo(UserDocInfo.FullName + "\\activation.json");
        }

        public void AddEntry(LanreLixBaseMessage msg)
        {
            logs.Add(msg);
        }

        /* Write the logs to the telemetry folder in the temp directory */
        public void Dump()
        {
            if (logs.Count == 0)
            {
                return;
            }

            if (!UserDocInfo.Exists)
            {
                UserDocInfo.Create();
            }

            // This StreamWriter constructor overwrites any existing file, so each Dump replaces
            // earlier output rather than appending to it.
            using (System.IO.StreamWriter file = new System.IO.StreamWriter(ReportFileInfo.FullName))
            {
                foreach (var log in logs)
                {
                    string line = JsonConvert.SerializeObject(log);
                    file.WriteLine(line);
                }
                file.Close();
            }
        }

        /* Read the logs from the telemetry folder in the temp directory */
        public List<LanreLixBaseMessage> ReadDump()
        {
            List<LanreLixBaseMessage> logs = new List<LanreLixBaseMessage>();

            using (System.IO.StreamReader file = new System.IO.StreamReader(ReportFileInfo.FullName))
            {

                while (true)
                {
                    string line = file.ReadLine();
                    // Reading stops at end of file or at the first blank line. If the file does
                    // not exist, the StreamReader constructor throws.
                    if (string.IsNullOrEmpty(line))
                        break;

                    // data is typed object, so nested values come back as Newtonsoft JSON token
                    // objects rather than the data classes that were written.
                    var log = JsonConvert.DeserializeObject<LanreLixBaseMessage>(line);
                    logs.Add(log);
                }
            }
            return logs;
        }

        /* Send the analytics data
         * The -forwarderPath- parameter indicates where the logger is located (directory path only) 
         * The file name of the program meant to send the analytics information is:
         *    LanreLixLoggerLib.Entry.exe
         */
        public void SendAnalyticsInfo(string forwarderPath)
        {
            FileInfo FI = null;
            try
            {
                FI = new FileInfo(Path.Combine(forwarderPath, "LanreLixLoggerLib.Entry.exe"));
            } catch { }
                        
            if (FI == null) return;        
            if (!FI.Exists) return;

            Process p = new Process();
            
            p.StartInfo = new ProcessStartInfo()
            {
                FileName = FI.FullName,
                Arguments = "/IsEnabled /Mode:ActivationAnalytics",
                UseShellExecute = false,
                RedirectStandardOutput = true,
                CreateNoWindow = true
            };

            p.Start();
            p.Dispose();
        }

    }
}
