/*
 * Finds the processes that hold a file open: on Windows through the Restart Manager, elsewhere (Mono on Linux)
 * through the open-file links under /proc/<pid>/fd. The calling process counts too when it holds the file.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;

namespace FenraNo.Diagnostics
{
    /// <summary>
    /// The Process objects in the returned lists are created here and handed to the caller.
    /// </summary>
    public static class SiCFileUtil
    {
        /// <summary>
        /// The processes holding path open; an empty list for a file that nobody holds or that does not exist.
        /// </summary>
        public static List<Process> GetLockingProcessList(string path)
        {
            // A path that names a directory also fails File.Exists, so it gets an empty list too.
            // No session is started and no /proc scan is made in that case.
            if (!File.Exists(path))
            {
                return new List<Process>();
            }

            // Only the Windows NT platform uses the Restart Manager; every other platform value
            // takes the /proc scan, which finds something only where procfs is mounted.
            return Environment.OSVersion.Platform == PlatformID.Win32NT ? GetLockingProcessesWindows(path) : GetLockingProcessesProc(path);
        }

        private static List<Process> GetLockingProcessesWindows(string path)
        {
            var processes = new List<Process>();
            // The session key is CCH_RM_SESSION_KEY characters plus one for the terminating null.
            var sessionKey = new StringBuilder(CCH_RM_SESSION_KEY + 1);
            // On failure this throws before the try block, because no session exists that would
            // need ending.
            int result = RmStartSession(out uint session, 0, sessionKey);
            if (result != 0)
            {
                throw new Win32Exception(result);
            }

            // The finally ends the session even when registering or listing throws.
            try
            {
                // Registers just this one file, with no applications or services.
                result = RmRegisterResources(session, 1, new[] { path }, 0, null, 0, null);
                if (result != 0)
                {
                    throw new Win32Exception(result);
                }

                uint needed = 0;
                uint count = 0;
                uint rebootReasons = 0;
                RM_PROCESS_INFO[] infos = null;
                // The first call asks for the count; the list may grow between the calls, so ask again while it
                // does not fit.
                while ((result = RmGetList(session, out needed, ref count, infos, ref rebootReasons)) == ERROR_MORE_DATA)
                {
                    // A worked case: with count 0 and infos null, the first call returns
                    // ERROR_MORE_DATA and needed 3. A 3-entry array is made, and the second call
                    // fills it and sets count. When nobody holds the file, the first call returns
                    // 0 with count 0, and the loop below never touches the null array.
                    infos = new RM_PROCESS_INFO[needed];
                    count = needed;
                }

                if (result != 0)
                {
                    throw new Win32Exception(result);
                }

                // Uses count, which RmGetList sets to the number of entries it filled, rather than
                // the array's length.
                for (int i = 0; i < count; i++)
                {
                    AddProcess(processes, infos[i].Process.dwProcessId);
                }
            }
            finally
            {
                RmEndSession(session);
            }

            return processes;
        }

        private static List<Process> GetLockingProcessesProc(string path)
        {
            var processes = new List<Process>();
            // The links under fd resolve to absolute paths, so a relative path has to be made
            // absolute before it can ever match.
            string fullPath = Path.GetFullPath(path);
            // One buffer is reused for every link. readlink writes no terminating zero, so only
            // the returned length is decoded.
            var buffer = new byte[4096];

            foreach (string processDirectory in Directory.GetDirectories("/proc"))
            {
                // Only numerically named directories are processes; entries such as self or sys
                // are skipped.
                if (!int.TryParse(Path.GetFileName(processDirectory), out int processId))
                {
                    continue;
                }

                try
                {
                    foreach (string link in Directory.GetFiles(Path.Combine(processDirectory, "fd")))
                    {
                        // readlink returns -1 on failure, for example when the descriptor closed
                        // meanwhile, and the length test skips that case.
                        int length = readlink(link, buffer, buffer.Length);
                        if (length > 0 && Encoding.UTF8.GetString(buffer, 0, length) == fullPath)
                        {
                            AddProcess(processes, processId);
                            // One matching descriptor is enough, so a process holding the file
                            // several times is listed once.
                            break;
                        }
                    }
                }
                catch (UnauthorizedAccessException)
                {
                    // Another user's process: its open files can't be seen.
                }
                catch (IOException)
                {
                    // The process ended while its files were listed.
                }
            }

            return processes;
        }

        private static void AddProcess(List<Process> processes, int processId)
        {
            try
            {
                // GetProcessById throws ArgumentException when no process with that id is running.
                processes.Add(Process.GetProcessById(processId));
            }
            catch (ArgumentException)
            {
                // The process has ended since.
            }
        }

        #region Native

        /// <summary>
        /// These sizes count characters without the terminator, hence the +1 in the buffer and in
        /// the SizeConst values.
        /// </summary>
        private const int CCH_RM_SESSION_KEY = 32;
        private const int CCH_RM_MAX_APP_NAME = 255;
        private const int CCH_RM_MAX_SVC_NAME = 63;
        /// <summary>
        /// The Win32 code that RmGetList returns when the array passed in is too small.
        /// </summary>
        private const int ERROR_MORE_DATA = 234;

        [StructLayout(LayoutKind.Sequential)]
        private struct RM_UNIQUE_PROCESS
        {
            public int dwProcessId;
            public System.Runtime.InteropServices.ComTypes.FILETIME ProcessStartTime;
        }

        /// <summary>
        /// With CharSet.Unicode, the ByValTStr fields marshal as fixed arrays of UTF-16 characters,
        /// as the native layout expects.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        private struct RM_PROCESS_INFO
        {
            public RM_UNIQUE_PROCESS Process;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = CCH_RM_MAX_APP_NAME + 1)]
            public string strAppName;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = CCH_RM_MAX_SVC_NAME + 1)]
            public string strServiceShortName;
            public int ApplicationType;
            public uint AppStatus;
            public uint TSSessionId;
            /// <summary>
            /// Marshalled as a four-byte Win32 BOOL.
            /// </summary>
            [MarshalAs(UnmanagedType.Bool)]
            public bool bRestartable;
        }

        [DllImport("rstrtmgr.dll", CharSet = CharSet.Unicode)]
        private static extern int RmStartSession(out uint pSessionHandle, int dwSessionFlags, StringBuilder strSessionKey);

        [DllImport("rstrtmgr.dll")]
        private static extern int RmEndSession(uint pSessionHandle);

        [DllImport("rstrtmgr.dll", CharSet = CharSet.Unicode)]
        private static extern int RmRegisterResources(uint pSessionHandle, uint nFiles, string[] rgsFilenames, uint nApplications, RM_UNIQUE_PROCESS[] rgApplications, uint nServices, string[] rgsServiceNames);

        [DllImport("rstrtmgr.dll")]
        private static extern int RmGetList(uint dwSessionHandle, out uint pnProcInfoNeeded, ref uint pnProcInfo, [In, Out] RM_PROCESS_INFO[] rgAffectedApps, ref uint lpdwRebootReasons);

        /// <summary>
        /// P/Invoke resolves an entry point on its first call, so Windows, which only takes the
        /// Restart Manager path, never loads libc.
        /// </summary>
        [DllImport("libc", SetLastError = true)]
        private static extern int readlink(string path, byte[] buffer, int size);

        #endregion
    }
}
