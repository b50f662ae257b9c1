/*
 * Hosts the product's main window on top of SiCCommonMainWindow. Construction, loading and
 * StartGui push splash progress to 30, 80, 90 and 100 percent. Queries to the application, and
 * starting and stopping the GUI, are passed to the SiCCommonAPI<CPrepCheckAPI> singleton. The
 * administration, margin and acquisition tab commands get shortcuts and command bindings, and the
 * local can-execute check decides whether they are enabled.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Animation;
using System.Windows.Threading;
using PrepCheckAPI;
using PrepCheckGUI.Windows;
using VelleVan;
using VelleVan.Consts;
using SiCommonGUI;
using SiCommonGUI.Commands.WorkflowMessage;
using SiCommonGUI.Commands.WorkflowMessage.Level1;
using SiCommonGUI.Managers;
using FenraNo;

namespace PrepCheckGUI
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    [SiCLuaAutoRegister("prepCheck")]
    public partial class SiCMainWindow : SiCCommonMainWindow
    {
        public SiCMainWindow()
        {
            // Opacity must start at 0 because the Loaded storyboard in the XAML only animates To 1
            // over half a second. Starting at 0 makes the window fade in rather than appear at
            // once.
            Opacity = 0.00;
            SiCSplashScreenWindow.SetInfoByResKey("SplashInitApplication", 30);

            InitializeComponent();
            SetInitialWindowPosition();
        }

        private void MainWindow_Loaded(object sender, RoutedEventArgs e)
        {
            SiCSplashScreenWindow.SetInfoByResKey("SplashInitWorkflows", 80);
            _lastWindowState = WindowState.Normal;
            SiCSplashScreenWindow.SetInfoByResKey("SplashStartingGUI", 90);
            SetCachedBackgroundImage(BackgroundLayerInstance, "background.png");
            
            // The auto-update start notification is sent only after the license agreement has been
            // accepted.
            if (SiCConfigurationManager.Instance.GetLicenseAgreementAccepted())
            {
                var centerNotificationController = new SiConnectCenterNotificationController();
                centerNotificationController.SendStartNotificationForAutoUpdate();
            }
        }

        /// <summary>
        /// WPF raises SourceInitialized when the window handle is created, which is before Loaded,
        /// so the splash screen is closed at that point.
        /// </summary>
        protected override void OnSourceInitialized(EventArgs e)
        {
            base.OnSourceInitialized(e);
            SiCSplashScreenWindow.CloseSplashScreen();
        }

        public override SiICommonAPIHandler ApiHandler
        {
            get
            {
                return SiCCommonAPI<CPrepCheckAPI>.Instance.GetHandler();
            }
        }

        public override int GetAppRequirementsDetailCode()
        {
            return SiCCommonAPI<CPrepCheckAPI>.Instance.GetAppRequirementsDetailCode();
        }

        public override bool IsAppRequirements()
        {
            return SiCCommonAPI<CPrepCheckAPI>.Instance.IsAppRequirements();
        }

        public override bool IsGuiStarted()
        {
            return SiCCommonAPI<CPrepCheckAPI>.Instance.IsGUIStarted();
        }

        /// <summary>
        /// Progress is set to 100 after the API call whatever its result, and that result is
        /// returned unchanged.
        /// </summary>
        public override bool StartGui()
        {
            var result = SiCCommonAPI<CPrepCheckAPI>.Instance.StartGUI();

            SiCSplashScreenWindow.SetProgressInfo(100);

            return result;
        }

        public override bool CheckStartupConditions()
        {
            return SiCCommonAPI<CPrepCheckAPI>.Instance.CheckStartupConditions();
        }

        public override bool StopGui()
        {
            return SiCCommonAPI<CPrepCheckAPI>.Instance.StopGUI();
        }

        /// <summary>
        /// This override has an empty body, so the base implementation never runs.
        /// </summary>
        public override void LoadLanguageResources()
        {
        }

        private void OnFadeInAnimationCompleted(object sender, EventArgs e)
        {
        }


        /// <summary>
        /// Base handling runs only for events that no earlier handler marked as handled, and
        /// OnActionCanExecute below keeps the same rule.
        /// </summary>
        protected override void OnActionExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            if (!e.Handled)
            {
                base.OnActionExecuted(sender, e);
            }
        }

        protected override void OnActionCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            if (!e.Handled)
            {
                base.OnActionCanExecute(sender, e);
            }
        }

        /// <summary>
        /// The command is disabled by default and whenever the window is locked. Only a command
        /// whose runtime type is exactly SiCWFMCommand&lt;SiCAPIMessageWorkflowActionLevel1&gt; can
        /// be enabled, so subclasses stay disabled. The active tab command is always executable,
        /// and any other follows its Enabled flag. For example, with the margin tab active, the
        /// administration command runs only if its Enabled flag is true.
        /// </summary>
        protected void OnActivateTabCanExecuteLocal(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = false;

            if (!IsLocked)
            {
                if (e.Command.GetType() == typeof(SiCWFMCommand<SiCAPIMessageWorkflowActionLevel1>))
                {
                    // Check the subsystem-specific commands
                    if (SiCSubsystemManager.Instance.GetActiveTabCommand() == e.Command)
                    {
                        e.CanExecute = true;
                    }
                    else
                    {
                        var tmpCommand = e.Command as SiCWFMCommand<SiCAPIMessageWorkflowActionLevel1>;

                        if (tmpCommand != null)
                        {
                            e.CanExecute = tmpCommand.Enabled;
                        }
                    }
                }
            }
        }


        /// <summary>
        /// The three tab shortcuts are registered with the shared shortcut manager.
        /// InitProductCommandBindings below then binds the tab commands to this window.
        /// </summary>
        protected override void InitProductInputBindings()
        {
            SiCShortcutManager.Instance.RegisterShortcut(SiCWFM1Tabs.AdministrationActivate);
            SiCShortcutManager.Instance.RegisterShortcut(SiCWFM1Tabs.MarginActivate);
            SiCShortcutManager.Instance.RegisterShortcut(SiCWFM1Tabs.AcquisitionActivate);
        }

        protected override void InitProductCommandBindings()
        {
            // Execution is handled by the base OnActivateTabExecuted, and only the can-execute
            // check is local.
            CommandBindings.Add(new CommandBinding(SiCWFM1.TabAdministrationActivate, OnActivateTabExecuted, OnActivateTabCanExecuteLocal));
            CommandBindings.Add(new CommandBinding(SiCWFM1.TabMarginActivate, OnActivateTabExecuted, OnActivateTabCanExecuteLocal));
            CommandBindings.Add(new CommandBinding(SiCWFM1.TabAcquisitionActivate, OnActivateTabExecuted, OnActivateTabCanExecuteLocal));
        }

        protected override void InitProductManagers()
        {
        }
    }
}
