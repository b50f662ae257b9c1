/*
 * The main window that a product's window derives from. It builds the window's layers, from back to front: the
 * background layer, the tab bar, the lock layer (which takes the input while the interface
 * is locked) and the lock content layer (for what is shown over a locked interface). Once the product's XAML is
 * loaded it runs the product's Init hooks and binds the registered shortcuts; the level-1 tab commands that the
 * product binds become the tab bar. After the product's Loaded handlers it checks the application requirements and
 * the startup conditions and starts the GUI through the product's calls to its core; closing the window stops it.
 * Executing a tab command posts its workflow message to the core and makes it the active tab; any other workflow
 * command that reaches the window unhandled posts its message too. A lock record set through UiLock locks or
 * unlocks the interface.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Threading;
using FenraNo;
using FenraNo.Diagnostics;
using FenraNo.Manager;
using SiCommonGUI.Commands.WorkflowMessage;
using SiCommonGUI.Managers;
using VelleVan;
using VelleVan.Consts;

namespace SiCommonGUI
{
    public class SiCCommonMainWindow : Window
    {
        private const string AppRequirementsNotMetText = "This computer does not meet the requirements of the application (code {0}).";

        /// <summary>
        /// Loaded images by pack URI, shared by every window.
        /// </summary>
        private static readonly Dictionary<string, ImageSource> _cachedImages = new Dictionary<string, ImageSource>();

        /// <summary>
        /// The interface is locked while any lock is held; each is held under the ID of the one that asked for it.
        /// </summary>
        private readonly HashSet<ELockInterfaceID> _locks = new HashSet<ELockInterfaceID>();

        private readonly StackPanel _tabBar;
        private readonly Grid _lockLayer;
        private SiSLockInterfaceData _uiLock;

        /// <summary>
        /// The last state other than minimized; the window starts in it.
        /// </summary>
        protected WindowState _lastWindowState = WindowState.Maximized;

        public SiCCommonMainWindow()
        {
            Title = GetType().Assembly.GetName().Name;

            BackgroundLayerInstance = new Grid();
            _tabBar = new StackPanel { Orientation = Orientation.Horizontal };
            DockPanel.SetDock(_tabBar, Dock.Top);
            var contentPanel = new DockPanel();
            contentPanel.Children.Add(_tabBar);
            _lockLayer = new Grid { Background = Brushes.Transparent, Visibility = Visibility.Collapsed };
            LockContentLayerInstance = new Grid { Visibility = Visibility.Hidden };

            var root = new Grid();
            root.Children.Add(BackgroundLayerInstance);
            root.Children.Add(contentPanel);
            root.Children.Add(_lockLayer);
            root.Children.Add(LockContentLayerInstance);
            Content = root;

            // Also for commands that a binding has handled already, so that an override can tell them apart.
            AddHandler(CommandManager.ExecutedEvent, new ExecutedRoutedEventHandler(OnActionExecuted), true);
            AddHandler(CommandManager.CanExecuteEvent, new CanExecuteRoutedEventHandler(OnActionCanExecute), true);

            Loaded += OnCommonMainWindowLoaded;

            // The core's message box requests open the message box window over this window, on its thread.
            SiCAPIMessageBoxRegistryManager.Instance.RegisterProxyCallback(data => { Dispatcher.Invoke(() => TorsaZo.LanreLixMessageBoxWindow.Show(this, data, IntPtr.Zero)); return (int)data.eResult; });
        }

        #region Layers

        public Grid BackgroundLayerInstance { get; private set; }

        public Grid LockContentLayerInstance { get; private set; }

        #endregion

        #region Application core

        // A product's window reaches its application core through these; a window without a core has nothing to
        // check, start or stop.

        public virtual SiICommonAPIHandler ApiHandler
        {
            get
            {
                return null;
            }
        }

        public virtual int GetAppRequirementsDetailCode()
        {
            return 0;
        }

        public virtual bool IsAppRequirements()
        {
            return true;
        }

        public virtual bool IsGuiStarted()
        {
            return false;
        }

        public virtual bool StartGui()
        {
            return true;
        }

        public virtual bool CheckStartupConditions()
        {
            return true;
        }

        public virtual bool StopGui()
        {
            return true;
        }

        #endregion

        #region Product hooks

        /// <summary>
        /// Registers the common language dictionaries with the language manager.
        /// </summary>
        public virtual void LoadLanguageResources()
        {
            SiCLanguageManager.AddResourceDictionary("SiCommonResources", "SiCommonResources");
            SiCLanguageManager.AddResourceDictionary("SiCommonResources", "SiCommonCoreResources");
        }

        protected virtual void InitProductManagers()
        {
        }

        protected virtual void InitProductCommandBindings()
        {
        }

        /// <summary>
        /// Where a product registers its shortcuts with SiCShortcutManager.
        /// </summary>
        protected virtual void InitProductInputBindings()
        {
        }

        #endregion

        #region Start and stop

        /// <summary>
        /// Raised at the end of the product's InitializeComponent, when its XAML has been applied.
        /// </summary>
        protected override void OnInitialized(EventArgs e)
        {
            LoadLanguageResources();
            InitProductManagers();
            InitProductCommandBindings();
            InitProductInputBindings();

            foreach (SiCShortcut shortcut in SiCShortcutManager.Instance.Shortcuts)
            {
                InputBindings.Add(new InputBinding(shortcut.Command, new SiCKeyGesture(shortcut.Key, shortcut.Modifiers)));
            }

            foreach (CommandBinding binding in CommandBindings)
            {
                if (binding.Command is SiCWFMCommand<SiCAPIMessageWorkflowActionLevel1> tabCommand)
                {
                    _tabBar.Children.Add(new ToggleButton { Content = tabCommand.Text, Command = tabCommand, CommandTarget = this });
                }
            }

            base.OnInitialized(e);
        }

        private void OnCommonMainWindowLoaded(object sender, RoutedEventArgs e)
        {
            Loaded -= OnCommonMainWindowLoaded;

            // After every Loaded handler, the product's included.
            Dispatcher.BeginInvoke(DispatcherPriority.Loaded, new Action(StartApplication));
        }

        /// <summary>
        /// Where the requirements or the startup conditions are not met, or the GUI does not start, the window
        /// closes and the application ends.
        /// </summary>
        private void StartApplication()
        {
            if (!IsAppRequirements())
            {
                MessageBox.Show(this, string.Format(AppRequirementsNotMetText, GetAppRequirementsDetailCode()), Title, MessageBoxButton.OK, MessageBoxImage.Error);
                Close();
                return;
            }

            if (!CheckStartupConditions() || !StartGui())
            {
                SiCLogger.Error("The GUI was not started.");
                Close();
            }
        }

        protected override void OnClosed(EventArgs e)
        {
            if (IsGuiStarted())
            {
                StopGui();
            }

            base.OnClosed(e);
        }

        #endregion

        #region Window

        /// <summary>
        /// The window covers the primary screen's work area and starts in the last state other than minimized.
        /// </summary>
        protected void SetInitialWindowPosition()
        {
            Rect workArea = SystemParameters.WorkArea;
            WindowStartupLocation = WindowStartupLocation.Manual;
            Left = workArea.Left;
            Top = workArea.Top;
            Width = workArea.Width;
            Height = workArea.Height;
            WindowState = _lastWindowState;
        }

        protected override void OnStateChanged(EventArgs e)
        {
            if (WindowState != WindowState.Minimized)
            {
                _lastWindowState = WindowState;
            }

            base.OnStateChanged(e);
        }

        /// <summary>
        /// Fills the layer with the image of that name from the product's resources; the image is loaded once.
        /// A missing image leaves the layer as it is.
        /// </summary>
        protected void SetCachedBackgroundImage(Panel layer, string imageName)
        {
            string uri = "pack://application:,,,/" + GetType().Assembly.GetName().Name + ";component/" + imageName;

            ImageSource image;
            if (!_cachedImages.TryGetValue(uri, out image))
            {
                try
                {
                    var bitmap = new BitmapImage();
                    bitmap.BeginInit();
                    bitmap.UriSource = new Uri(uri, UriKind.Absolute);
                    bitmap.CacheOption = BitmapCacheOption.OnLoad;
                    bitmap.EndInit();
                    bitmap.Freeze();
                    image = bitmap;
                }
                catch (IOException exception)
                {
                    SiCLogger.Error("Background image " + imageName + " not loaded: " + exception.Message);
                    return;
                }

                _cachedImages[uri] = image;
            }

            layer.Background = new ImageBrush(image) { Stretch = Stretch.UniformToFill };
        }

        #endregion

        #region Commands

        /// <summary>
        /// Activates the tab of a level-1 tab command: posts its workflow message to the core and makes it the
        /// active tab.
        /// </summary>
        protected void OnActivateTabExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            var command = e.Command as ISiCWFMCommand;
            if (command == null)
            {
                return;
            }

            command.PostMessage();
            SiCSubsystemManager.Instance.SetActiveTabCommand(e.Command);

            foreach (ToggleButton tab in _tabBar.Children)
            {
                tab.IsChecked = tab.Command == e.Command;
            }

            e.Handled = true;
        }

        /// <summary>
        /// A workflow command that no binding has handled posts its message.
        /// </summary>
        protected virtual void OnActionExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            var command = e.Command as ISiCWFMCommand;
            if (!e.Handled && command != null && !IsBound(e.Command))
            {
                command.PostMessage();
                e.Handled = true;
            }
        }

        /// <summary>
        /// A workflow command that this window has no binding for may run while the interface is unlocked and the
        /// command is enabled; a bound command keeps the answer of its binding.
        /// </summary>
        protected virtual void OnActionCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            var command = e.Command as ISiCWFMCommand;
            if (!e.Handled && command != null && !IsBound(e.Command))
            {
                e.CanExecute = !IsLocked && command.Enabled;
                e.Handled = true;
            }
        }

        private bool IsBound(ICommand command)
        {
            return CommandBindings.Cast<CommandBinding>().Any(binding => binding.Command == command);
        }

        #endregion

        #region Lock

        public bool IsLocked
        {
            get
            {
                return _locks.Count > 0;
            }
        }

        /// <summary>
        /// The lock record set last. A record locks the interface for its ID, and with eLIFF_Unlock releases that
        /// ID's lock; a forced record (as the about screen sets when it is dismissed) ends every lock, whoever set it.
        /// </summary>
        public SiSLockInterfaceData UiLock
        {
            get
            {
                return _uiLock;
            }
            set
            {
                _uiLock = value;
                if (value == null)
                {
                    return;
                }

                if ((value.eFlags & ELockInterfaceFlags.eLIFF_Force) != 0)
                {
                    _locks.Clear();
                }
                else if ((value.eFlags & ELockInterfaceFlags.eLIFF_Unlock) != 0)
                {
                    _locks.Remove(value.eID);
                }
                else
                {
                    _locks.Add(value.eID);
                }

                _lockLayer.Visibility = IsLocked ? Visibility.Visible : Visibility.Collapsed;
                CommandManager.InvalidateRequerySuggested();
            }
        }

        #endregion
    }
}
