/*
 * Shows a splash window on its own STA thread with its own dispatcher loop, while the thread that
 * called ShowSplashScreen polls until the window handle exists. Static setters pass status text
 * and progress to that thread through Dispatcher.Invoke, and a window-procedure hook takes custom
 * notify and close messages and swallows user input. Closing runs the FormFadeOut storyboard; when
 * it completes, closeCompleted lets the real Close through, and the Closed event shuts down the
 * splash dispatcher so its thread can clear the shared static _SplashScreen reference. While that
 * reference is set, a new ShowSplashScreen call returns false.
 */
using System;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Input;
using System.Windows.Interop;
using System.Windows.Threading;
using SiConfiguration.Consts;

namespace PrepCheckGUI.Windows
{
    public partial class SiCSplashScreenWindow : Window
    {
        /// <summary>
        /// Set only when the fade-out storyboard completes; until then Window_Closing cancels every
        /// close and starts the fade instead, so the final Close() in FormFadeOut_Completed is the
        /// one that gets through.
        /// </summary>
        private bool closeCompleted = false;
        /// <summary>
        /// Set last in OnSourceInitialized, after the hook is attached; ShowSplashScreen polls it
        /// from the caller's thread to know the window is ready.
        /// </summary>
        private bool isInitialized = false;

        // from windows.h
        public const int WM_USER = 0x0400;

        // from winuser.h
        public const int WM_MOUSEFIRST = 0x0200;
        /// <summary>
        /// Together with WM_MOUSEFIRST this bounds the range of mouse messages that HwndSourceHook
        /// marks as handled, with WM_MOUSEMOVE left out.
        /// </summary>
        public const int WM_MOUSELAST = 0x020D;
        public const int WM_MOUSEMOVE = WM_MOUSEFIRST + 0;
        public const int WM_KEYDOWN = 0x0100;
        public const int WM_KEYUP = 0x0101;
        public const int WM_SYSKEYDOWN = 0x0104;
        public const int WM_SYSKEYUP = 0x0105;

        // user defined
        public const int WM_SPLASH_SCREEN_NOTIFY = 0x0857; // notify message from WindowManager to splash screen window
        public const int WM_SPLASH_SCREEN_CLOSE = 0x0858; // close message from WindowManager to splash screen window

        #region DependencyProperty public accessor methods (C#)

        /// <summary>
        /// Status text shown on the splash; the wrappers are private and touched only on the splash
        /// thread, since the static setters marshal there first.
        /// </summary>
        [System.ComponentModel.Category("Layout"), System.ComponentModel.Description("ModuleInfo")]
        private string ModuleInfo
        {
            get { return (string)GetValue(ModuleInfoProperty); }
            set { SetValue(ModuleInfoProperty, value); }
        }

        [System.ComponentModel.Category("Progress"), System.ComponentModel.Description("Completed")]
        private int ProgressInfo
        {
            get { return (int)GetValue(ProgressInfoProperty); }
            set
            {
                // Clamps to 0..100, e.g. 150 is stored as 100 and -5 as 0; SetProgressInfo passes
                // any int, while the hook already filters out-of-range values.
                if (value < 0) { value = 0; }
                if (value > 100) { value = 100; }
                SetValue(ProgressInfoProperty, value);
            }
        }

        [System.ComponentModel.Category("Layout"), System.ComponentModel.Description("StartScreenVersionInfo")]
        private string StartScreenVersionInfo
        {
            get { return (string)GetValue(StartScreenVersionInfoProperty); }
            set { SetValue(StartScreenVersionInfoProperty, value); }
        }

        [System.ComponentModel.Category("Layout"), System.ComponentModel.Description("StartScreenCopyrightText")]
        private string StartScreenCopyrightText
        {
            get { return (string)GetValue(StartScreenCopyrightTextProperty); }
            set { SetValue(StartScreenCopyrightTextProperty, value); }
        }

        #endregion

        /// <summary>
        /// A null or empty culture falls back to "en"; an unknown name makes GetCultureInfo throw,
        /// which is swallowed, leaving the thread's UI culture unchanged.
        /// </summary>
        protected SiCSplashScreenWindow(string cultureString)
        {
            try
            {
                if (String.IsNullOrEmpty(cultureString)) { cultureString = "en"; }
                CultureInfo culture = CultureInfo.GetCultureInfo(cultureString.Trim());
                System.Threading.Thread.CurrentThread.CurrentUICulture = culture;
            }
            catch (Exception) { }

            // call before any usage of resources (e.g. component SiCBitmaps)
            InitializeComponent();

            // indicate processing
            string res = GetResByKey("SplashInit");
            // GetResByKey yields null for a missing key, in which case ModuleInfo keeps its
            // default empty string.
            if (res != null) { ModuleInfo = res; }

            // version infos
            System.Threading.Thread thread = System.Threading.Thread.CurrentThread;
            try { StartScreenVersionInfo = GetVersionText(); }
            catch (Exception) { }
            try { StartScreenCopyrightText = GetCopyrightText(); }
            catch (Exception) { }

            // a creative hack: expose thread-id as context (DataContext) to control using binding syntax
            DataContext = new { THREAD_ID = thread.ManagedThreadId };
        }

        /// <summary>
        /// The HwndSource exists only from this point, so the hook can't be attached earlier;
        /// isInitialized is set after it so the waiting caller returns only once messages are being
        /// filtered.
        /// </summary>
        protected override void OnSourceInitialized(EventArgs args)
        {
            base.OnSourceInitialized(args);

            HwndSource source = PresentationSource.FromVisual(this) as HwndSource;
            if (source != null)
            {
                source.AddHook(HwndSourceHook);
            }

            this.Cursor = Cursors.Wait;
            this.isInitialized = true;
        }

        /// <summary>
        /// Blocks the caller, polling every 10 ms, until the splash window is initialized or its
        /// thread reports failure; returns false when a splash is already held or setup was
        /// aborted.
        /// </summary>
        public static bool ShowSplashScreen(string cultureString = "en")
        {
            if (_SplashScreen != null) { return false; }
            // Cleared before the thread starts so a failure left from an earlier run doesn't end
            // the wait loop at once.
            _SplashScreenInitAborted = false;

            // prepare thread and start splash-screen
            System.Threading.Thread thread = new System.Threading.Thread(delegate ()
            {
                _SplashScreenInitAborted = false;

                // allocate window
                _SplashScreen = new SiCSplashScreenWindow(cultureString);

                // start local message-loop
                _SplashScreen.Owner = null;
                // Set on the splash thread, and reset at the end of the thread after the message
                // loop ends or fails.
                Mouse.OverrideCursor = Cursors.Wait;
                try
                {
                    _SplashScreen.Topmost = false;
                    _SplashScreen.WindowStartupLocation = WindowStartupLocation.CenterScreen;
                    // hook up window close event so we can stop the dispatcher
                    _SplashScreen.Closed += delegate (object sender1, EventArgs e1)
                    {
                        // Ends the Dispatcher.Run loop below so the thread can go on to release
                        // the static reference.
                        _SplashScreen.Dispatcher.InvokeShutdown();
                    };

                    // start window
                    _SplashScreen.Show();

                    // Runs this thread's message loop and blocks until InvokeShutdown is called
                    // from the Closed handler.
                    Dispatcher.Run();

                    // delete window
                    Application.Current.Dispatcher.Invoke(new Action
                        (
                            delegate ()
                            {
                                // Runs on the application's dispatcher and blocks the splash
                                // thread until done, so a new ShowSplashScreen is possible only
                                // after this point.
                                _SplashScreen = null;
                                if (!Application.Current.MainWindow.IsActive)
                                {
                                    // window-switch is required (otherwise main-window is missing in front)
                                    Application.Current.MainWindow.Activate();
                                }
                            })
                        );
                }
                catch (Exception)
                {
                    // Any exception during show, message loop or cleanup sets the abort flag,
                    // which also ends the caller's wait loop with a false result.
                    _SplashScreenInitAborted = true;
                    _SplashScreen = null;
                }
                Mouse.OverrideCursor = null;
            });

            // WPF windows need an STA thread; as a background thread it does not keep the process
            // alive when the application exits.
            thread.SetApartmentState(System.Threading.ApartmentState.STA);
            thread.Priority = System.Threading.ThreadPriority.AboveNormal;
            thread.IsBackground = true;

            // start winow
            thread.Start();

            // wait while thread or window init
            while ((_SplashScreen == null) || !_SplashScreen.isInitialized)
            {
                // Without this check the loop would never end when the window fails to come up.
                if (_SplashScreenInitAborted) { break; }
                System.Threading.Thread.Sleep(10);
            }
            return !_SplashScreenInitAborted;
        }

        /// <summary>
        /// Runs on the splash thread for every window message; wParam of the notify message carries
        /// an EModuleInfoID and lParam the progress, e.g. wParam 1 and lParam 40 show the
        /// common-runtime text at 40 %.
        /// </summary>
        protected IntPtr HwndSourceHook(IntPtr hwnd, int msg, IntPtr wParam, IntPtr lParam, ref bool handled)
        {
            if (msg == WM_SPLASH_SCREEN_CLOSE)
            {
                // Only hides the window; the window, its thread and its dispatcher keep running,
                // and handled stays false so default processing continues.
                Hide();
            }
            if (msg == WM_SPLASH_SCREEN_NOTIFY)
            {
                SetModuleInfo((EModuleInfoID)wParam.ToInt32());

                int val = lParam.ToInt32();
                // Values outside 0..100, such as 101 or -1, leave the progress unchanged while the
                // module text is still applied.
                if ((val >= 0) && (val <= 100))
                {
                    SetProgressInfo(val);
                }
                handled = true;
            }
            // swallow mouse and keyboard input
            if ((msg >= WM_MOUSEFIRST && msg <= WM_MOUSELAST && msg != WM_MOUSEMOVE) ||
                 msg == WM_KEYDOWN || msg == WM_KEYUP || msg == WM_SYSKEYDOWN || msg == WM_SYSKEYUP)
            {
                // Marking clicks, wheel and key messages as handled keeps WPF from processing
                // them; mouse moves still reach the window.
                handled = true;
            }
            return IntPtr.Zero;
        }

        /// <summary>
        /// Two separate Invoke calls, so the text and progress are applied one after the other
        /// rather than together.
        /// </summary>
        public static void SetInfo(string moduleInfo, int progressInfo)
        {
            SetModuleInfo(moduleInfo);
            SetProgressInfo(progressInfo);
        }

        public static void SetInfoByResKey(string resKey, int progressInfo)
        {
            SetModuleInfoByResKey(resKey);
            SetProgressInfo(progressInfo);
        }

        /// <summary>
        /// Does nothing when no splash is held; otherwise the caller blocks until the value is set
        /// on the splash thread.
        /// </summary>
        public static void SetProgressInfo(int progressInfo)
        {
            if (_SplashScreen != null)
            {
                _SplashScreen.Dispatcher.Invoke(new Action(() =>
                {
                    _SplashScreen.ProgressInfo = progressInfo;
                }));
            }
        }

        public static void SetModuleInfo(string moduleInfo)
        {
            if (_SplashScreen != null)
            {
                _SplashScreen.Dispatcher.Invoke(new Action(() =>
                {
                    _SplashScreen.ModuleInfo = moduleInfo;
                }));
            }
        }

        /// <summary>
        /// The lookup runs on the splash thread because the resources belong to the window; a
        /// missing key leaves the current text as is.
        /// </summary>
        public static void SetModuleInfoByResKey(string resKey)
        {
            if (_SplashScreen != null)
            {
                _SplashScreen.Dispatcher.Invoke(new Action(() =>
                {
                    string res = _SplashScreen.GetResByKey(resKey);
                    if (res != null) { _SplashScreen.ModuleInfo = res; }
                }));
            }
        }

        /// <summary>
        /// Tries the window's own dictionary first, then FindResource, which searches further up;
        /// FindResource throws on a missing key and a non-string value makes the cast throw, and
        /// both cases end as null.
        /// </summary>
        private string GetResByKey(string resKey)
        {
            string res = null;
            try
            {
                res = (string)this.Resources[resKey];
            }
            catch (Exception) { }
            if (res == null)
            {
                try
                {
                    res = (string)this.FindResource(resKey);
                }
                catch (Exception) { }
            }
            return res;
        }

        /// <summary>
        /// Only the common-runtime id maps to a text; any other value, such as 0, leaves the text
        /// unchanged.
        /// </summary>
        public static void SetModuleInfo(EModuleInfoID eID)
        {
            switch (eID)
            {
                case EModuleInfoID.SPLASH_SCREEN_MODULE_ID_SICOMMONRT:
                    SetModuleInfoByResKey("SplashInitCommonRT");
                    break;
                default:
                    // no info
                    break;
            }
        }

        /// <summary>
        /// Returns once the fade has been started, not when the window is closed; _SplashScreen
        /// stays set until the splash thread finishes its cleanup.
        /// </summary>
        public static void CloseSplashScreen()
        {
            if (_SplashScreen != null)
            {
                _SplashScreen.Dispatcher.Invoke(new Action(() =>
                {
                    _SplashScreen.FadeOutAndClose();
                }));
            }
        }

        private void Window_Loaded(object sender, RoutedEventArgs args)
        {
        }

        /// <summary>
        /// Turns any close that happens before the fade has finished into a fade-out, and cancels
        /// the close for now.
        /// </summary>
        private void Window_Closing(object sender, System.ComponentModel.CancelEventArgs args)
        {
            if (!closeCompleted)
            {
                // gracefully close
                FadeOutAndClose();
                // and postpone close-event
                args.Cancel = true;
            }
        }

        private void FadeOutAndClose()
        {
            if (!closeCompleted)
            {
                FormFadeOut.Begin(this);
            }
        }

        private string GetVersionText()
        {
            Assembly asm = Assembly.GetExecutingAssembly();
            FileVersionInfo ver = FileVersionInfo.GetVersionInfo(asm.Location);
            string version = ver.ProductVersion;
            if (String.IsNullOrEmpty(version))
            {
                // Used when the file carries no product version; the assembly version always has
                // at least major and minor parts.
                version = asm.GetName().Version.ToString();
            }
            // Split into at most four parts; a version with fewer than three parts makes the index
            // access below throw, which the constructor catches, leaving the version text empty.
            string[] versionParts = version.Split(new char[] { '.' }, 4);
            string changeset = PlasticSCM.GetChangeset();
            return String.Format(": {0}.{1}.{2}.{3}", versionParts[0], versionParts[1], versionParts[2], changeset);
        }

        private string GetCopyrightText()
        {
            string res = string.Empty;
            if (Attribute.GetCustomAttributes(Assembly.GetExecutingAssembly(), typeof(AssemblyCopyrightAttribute), true).FirstOrDefault() is AssemblyCopyrightAttribute copyAttr)
            {
                if (copyAttr.Copyright != null)
                {
                    res = copyAttr.Copyright.ToString();
                }
            }
            return res;
        }

        /// <summary>
        /// The flag must be set before Close so Window_Closing lets the close through; the Closed
        /// event then shuts down the splash dispatcher.
        /// </summary>
        private void FormFadeOut_Completed(object sender, EventArgs e)
        {
            closeCompleted = true;
            // The main window is activated on the application's dispatcher, and this blocks until
            // that is done.
            Application.Current.Dispatcher.Invoke(new Action(() =>
            {
                Application.Current.MainWindow.Activate();
            }));
            Close();
        }

        #region binded properties

        /// <summary>
        /// The numeric value is what the notify message carries in wParam.
        /// </summary>
        public enum EModuleInfoID
        {
            SPLASH_SCREEN_MODULE_ID_SICOMMONRT = 1
        }

        // static access to window
        private static SiCSplashScreenWindow _SplashScreen = null;
        /// <summary>
        /// Written by the splash thread when setup fails and read by the thread waiting in
        /// ShowSplashScreen.
        /// </summary>
        private static bool _SplashScreenInitAborted = false;

        // dependency-property from above
        private static readonly DependencyProperty ModuleInfoProperty =
            DependencyProperty.Register("ModuleInfo", typeof(string),
                                         typeof(SiCSplashScreenWindow),
                                         new FrameworkPropertyMetadata("",
                                                 FrameworkPropertyMetadataOptions.AffectsParentArrange
                                                | FrameworkPropertyMetadataOptions.AffectsRender
                                                | FrameworkPropertyMetadataOptions.Inherits,
                                             null,
                                             null,
                                             false,
                                             System.Windows.Data.UpdateSourceTrigger.PropertyChanged));

        // dependency-property from above
        private static readonly DependencyProperty ProgressInfoProperty =
            DependencyProperty.Register("ProgressInfo", typeof(int),
                                         typeof(SiCSplashScreenWindow),
                                         new FrameworkPropertyMetadata(0,
                                                 FrameworkPropertyMetadataOptions.AffectsParentArrange
                                                | FrameworkPropertyMetadataOptions.AffectsRender
                                                | FrameworkPropertyMetadataOptions.Inherits,
                                             null,
                                             null,
                                             false,
                                             System.Windows.Data.UpdateSourceTrigger.PropertyChanged));

        // dependency-property from above
        private static readonly DependencyProperty StartScreenVersionInfoProperty =
            DependencyProperty.Register("StartScreenVersionInfo", typeof(string),
                                         typeof(SiCSplashScreenWindow),
                                         new FrameworkPropertyMetadata("",
                                                 FrameworkPropertyMetadataOptions.AffectsParentArrange
                                                | FrameworkPropertyMetadataOptions.AffectsRender,
                                             null,
                                             null,
                                             false,
                                             System.Windows.Data.UpdateSourceTrigger.PropertyChanged));

        // dependency-property from above
        private static readonly DependencyProperty StartScreenCopyrightTextProperty =
            DependencyProperty.Register("StartScreenCopyrightText", typeof(string),
                                         typeof(SiCSplashScreenWindow),
                                         new FrameworkPropertyMetadata("",
                                                 FrameworkPropertyMetadataOptions.AffectsParentArrange
                                                | FrameworkPropertyMetadataOptions.AffectsRender,
                                             null,
                                             null,
                                             false,
                                             System.Windows.Data.UpdateSourceTrigger.PropertyChanged));

        #endregion
    }
}
