using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Threading;

/// <summary>
/// MMCSS Hilfskasse um Thread-Statische Mmcss-Exklusivitätsregeln einzuhalten.
/// </summary>
namespace FenraNo.ThreadingUI
{
    public class SiCMmcss
    {
        public const string AudioTask = "Audio";

        public const string CaptureTask = "Capture";

        public const string DistributionTask = "Distribution";

        public const string GamesTask = "Games";

        public const string PlaybackTask = "Playback";

        public const string ProAudioTask = "Pro Audio";

        public const string WindowManagerTask = "Window Manager";

        #region imports

        /// <summary>
        /// Sets the priority for a thread that has registered with MMCSS.
        /// <para>http://msdn.microsoft.com/en-us/library/ms684124(v=vs.85).aspx</para>
        /// </summary>
        /// <param name="handle">The task handle that was returned by an earlier call to the AvSetMmThreadCharacteristics function.</param>
        /// <param name="priority">The priority relationship of this thread relative to other threads in the same task.</param>
        /// <returns>Returns true on success, otherwise false.</returns>
        [DllImport("Avrt.dll", SetLastError = true)]
        private static extern bool AvSetMmThreadPriority(IntPtr handle, SiEMmcssPriority priority);

        /// <summary>
        /// Registers the calling thread with MMCSS, giving it the characteristics of the specified task.
        /// <para>http://msdn.microsoft.com/en-us/library/ms684205(v=VS.85).aspx</para>
        /// </summary>
        /// <param name="task">Name of the task for which the calling thread should be given priority.</param>
        /// <param name="taskIndex">On input, the index of the task for which priority will be boosted. Currently unused outside the system</param>
        /// <returns>If the function succeeds, the return value is nonzero. If the function fails, the return value is <code>IntPtr.Zero</code>.</returns>
        [DllImport("Avrt.dll", EntryPoint = "AvSetMmThreadCharacteristicsW", CharSet = CharSet.Unicode, SetLastError = true)]
        private static extern IntPtr AvSetMmThreadCharacteristicsW(string task, ref uint taskIndex);

        /// <summary>
        /// Ends an association between a thread and a task.
        /// <para>http://msdn.microsoft.com/en-us/library/ms684109(v=VS.85).aspx</para>
        /// </summary>
        /// <param name="handle">The information should reverted.</param>
        /// <returns>If the function succeeds, the return value is nonzero. If the function fails, the return value is <code>IntPtr.Zero</code>.</returns>
        [DllImport("Avrt.dll", SetLastError = true)]
        private static extern bool AvRevertMmThreadCharacteristics(IntPtr handle);

        /// <summary>
        /// Returns the current relative priority of MMCSS tasks.
        /// <para>http://msdn.microsoft.com/en-us/library/dd323069(v=vs.85).aspx</para>
        /// </summary>
        /// <param name="handle">The task handle that was returned by an earlier call to the AvSetMmThreadCharacteristics function.</param>
        /// <param name="systemResponsivenessValue">Pointer to a value that receives the current MMCSS response level in milliseconds. A value of 20 or less indicates that the system is being very responsive to high-priority tasks.</param>
        /// <returns>If the function succeeds, the return value is nonzero. If the function fails, the return value is <code>IntPtr.Zero</code>.</returns>
        [DllImport("Avrt.dll", SetLastError = true)]
        private static extern bool AvQuerySystemResponsiveness(IntPtr handle, out int systemResponsivenessValue);

        #endregion imports

        #region fields

        private IntPtr _handle;
        private string _task;
        private SiEMmcssPriority _priority;
        private int _responsiveness;

        private static readonly object _globalLock = new object();
        private static readonly WeakReference _possibleMmcss = new WeakReference(null);
        private static readonly List<SiCMmcss> _mmcssList = new List<SiCMmcss>();

        #endregion fields

        #region properties

        /// <summary>
        /// Returns whether this <see cref="SiCMmcss"/> instance is registered at MMCSS or not.
        /// </summary>
        public bool IsActive
        {
            get { return _handle != IntPtr.Zero; }
        }

        /// <summary>
        /// Gets a registered Thread parameter.
        /// </summary>
        public Thread Thread { get; private set; }

        /// <summary>
        /// Gets or sets the priority for a thread that has registered with MMCSS.
        /// <para>http://msdn.microsoft.com/en-us/library/ms684124(v=vs.85).aspx</para>
        /// </summary>
        public SiEMmcssPriority Priority
        {
            get { return _priority; }
            set
            {
                CheckAccess();
                if (_priority != value)
                {
                    _priority = value;
                    UpdatePriority();
                }
            }
        }

        /// <summary>
        /// Gets or sets the Characteristics Name.
        /// <para>Setting a new effective Name will call <see cref="Revert()"/> and <see cref="Activate()"/>.</para>
        /// </summary>
        public string Task
        {
            get { return _task; }
            set
            {
                CheckAccess();

                if (_task == value)
                    return;

                _task = value;

                Revert();
                Activate();
            }
        }

        /// <summary>
        /// Gets the time in milliseconds, that should be left over for low priority tasks.
        /// </summary>
        public int Responsiveness
        {
            get { return _responsiveness; }
        }

        #endregion properties

        #region helper methods

        private void CheckAccess()
        {
            if (Thread != Thread.CurrentThread)
                throw new InvalidOperationException("Cannot change from another Thread");
        }
        
        // ctor
        private SiCMmcss(Thread thread)
        {
            this.Thread = thread;
        }

        private void Revert()
        {
            if (_handle != IntPtr.Zero)
            {
                // revert
                if (!AvRevertMmThreadCharacteristics(_handle))
                    throw new Win32Exception();
                _handle = IntPtr.Zero;
                _responsiveness = 0;
            }
        }

        private void Activate()
        {
            string task = this.Task;

            if (!IsSupported || string.IsNullOrEmpty(task))
                return;

            if (_handle != IntPtr.Zero)
                throw new Win32Exception();

            uint unusedIndex = 0;
            _handle = AvSetMmThreadCharacteristicsW(task, ref unusedIndex);

            if (_handle == IntPtr.Zero)
                throw new Win32Exception();

            UpdatePriority();
        }

        private void UpdatePriority()
        {
            if (_handle == IntPtr.Zero)
                return;

            if (!AvSetMmThreadPriority(_handle, this.Priority))
                throw new Win32Exception();
            if (!AvQuerySystemResponsiveness(_handle, out _responsiveness))
                throw new Win32Exception();
        }

        /// <summary>
        /// Gibt an, ob die OS Plattform, MMCSS unterstützt.
        /// </summary>
        protected static bool IsSupported
        {
            get
            {
                if (!_isSupported.HasValue)
                    _isSupported = Environment.OSVersion.Platform == PlatformID.Win32NT && Environment.OSVersion.Version >= new Version(6, 0, 6000);

                return _isSupported.Value;
            }
        }
        static bool? _isSupported;

        #endregion helper methods

        #region public API

        /// <summary>
        /// Gets an instance for the current Thread.
        /// <para>Will create a new one if needed automatically.</para>
        /// </summary>
        public static SiCMmcss CurrentMmcss
        {
            get
            {
                return FromThread(Thread.CurrentThread);
            }
        }

        /// <summary>
        /// Tries to get the SiCMmcss instance for a <paramref name="thread"/>, if one exists.
        /// <para>By default we create if none exists.</para>
        /// </summary>
        /// <param name="thread">the thread, item of interest</param>
        /// <param name="create">flag, whether we create one if none existed</param>
        /// <returns></returns>
        public static SiCMmcss FromThread(Thread thread, bool create = true)
        {
            lock (_globalLock)
            { // ########### LOCK ###########
                SiCMmcss mmcss = null;
                if (thread != null)
                {
                    mmcss = _possibleMmcss.Target as SiCMmcss;
                    if (mmcss == null || mmcss.Thread != thread || !thread.IsAlive)
                    { // Try to find the Thread in the List
                        mmcss = null;
                        for (int i = 0; i < _mmcssList.Count; i++)
                        {
                            var currentMmcss = _mmcssList[i];
                            if (currentMmcss.Thread.IsAlive)
                            {
                                if (currentMmcss.Thread == thread)
                                    mmcss = currentMmcss;
                            }
                            else
                            {
                                _mmcssList.RemoveAt(i);
                                i--; // adjust loop
                            }
                        }
                    }
                    if (mmcss == null && create && thread.IsAlive)
                    { // Still not found
                        mmcss = new SiCMmcss(thread);
                        _mmcssList.Add(mmcss);
                    }
                    if (mmcss != null)
                    {
                        _possibleMmcss.Target = mmcss;
                    }
                }
                return mmcss;
            } // ########### END LOCK ###########
        }

        #endregion public API
    }
}
