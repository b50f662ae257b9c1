using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Threading;
using FenraNo.Markup;

namespace FenraNo.Manager
{
    /// <summary>
    /// SiC keyboard manager class.
    /// </summary>
    public class SiCKeyboardManager : DependencyObject
    {
        /// <summary>
        /// Default key pressed timeout time in milliseconds.
        /// </summary>
        public const int DefaultKeyPressedTimeoutTime = 500;

        /// <summary>
        /// Dependency property for SiCKeyPressedTimeoutTime.
        /// </summary>
        public static readonly DependencyProperty KeyPressedTimeoutTimeProperty =
            DependencyProperty.Register("KeyPressedTimeoutTime",
            typeof(int), typeof(SiCKeyboardManager),
            new UIPropertyMetadata(DefaultKeyPressedTimeoutTime));

        /// <summary>
        /// Dependency property for IsEventForwarding.
        /// </summary>
        public static readonly DependencyProperty IsEventForwardingProperty =
           DependencyProperty.Register("IsEventForwarding",
           typeof(bool), typeof(SiCKeyboardManager),
            new UIPropertyMetadata(true));

        /// <summary>
        /// Backing timer for SiCKeyPressedTimeout.
        /// </summary>
        private DispatcherTimer _keyPressedTimeoutTimer;

        /// <summary>
        /// Backing list for saved pressed keys.
        /// </summary>
        private List<Key> _pressedKeys;

        /// <summary>
        /// Backing list for preview keys.
        /// </summary>
        private List<Key> _preventForwardingKeys;

        /// <summary>
        /// Backing field is KeyPressedTimeout capapble.
        /// </summary>
        private bool _isKeyPressedTimeoutRaised;

        /// <summary>
        /// Backing flag for backing events.
        /// </summary>
        private bool _eventsRegistered;

        /// <summary>
        /// Occurs when KeyPressedTimoutTimer is elapsed.
        /// </summary>
        public event SiCKeyPressedTimoutEventHandler KeyPressedTimeout;

        public event KeyEventHandler KeyReleasedTimeout;

        public event KeyEventHandler RealKeyUp;

        /// <summary>
        /// Occurs when a key is preview pressed down.
        /// </summary>
        public event KeyEventHandler PreviewKeyDown;

        /// <summary>
        /// Occurs when a key is preview pressed up.
        /// </summary>
        public event KeyEventHandler PreviewKeyUp;

        /// <summary>
        /// Occurs when a key is pressed down.
        /// </summary>
        public event KeyEventHandler KeyDown;

        /// <summary>
        /// Occurs when a key is pressed up.
        /// </summary>
        public event KeyEventHandler KeyUp;       

        /// <summary>
        /// Backing instance for singleton pattern.
        /// </summary>
        private static SiCKeyboardManager _instance;

        #region Properties

        /// <summary>
        /// Gets or sets SiCKeyPressedTimout sensible timeout time in millisecounds.
        /// </summary>
        [Browsable(false)]
        public int KeyPressedTimeoutTime
        {
            get 
            { 
                return (int)GetValue(KeyPressedTimeoutTimeProperty); 
            }
            set 
            { 
                SetValue(SiCKeyboardManager.KeyPressedTimeoutTimeProperty, value); 
            }
        }

        /// <summary>
        /// Gets or sets the flag that defines wether the keybord events should be forwared to the application or not.
        /// </summary>
        [Browsable(false)]
        public bool IsEventForwarding
        {
            get
            {
                return (bool)GetValue(IsEventForwardingProperty);
            }
            set
            {
                SetValue(SiCKeyboardManager.IsEventForwardingProperty, value);
            }
        }
        #endregion

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the SiCKeyboardMnaager class.
        /// </summary>
        private SiCKeyboardManager(FrameworkElement assignedElement = null)
        {
            if (assignedElement == null
                && Application.Current != null
                && Application.Current.MainWindow != null)
            {
                assignedElement = Application.Current.MainWindow;
            }

            if (assignedElement == null)
            {
                throw new ArgumentNullException("Application.Current.MainWindow");
            }

            _pressedKeys = new List<Key>();
            _preventForwardingKeys = new List<Key>();

            assignedElement.Loaded += new RoutedEventHandler(AssignedElement_Loaded);
            assignedElement.Unloaded += new RoutedEventHandler(AssignedElement_Unloaded);
        }
        #endregion

        #region Public Methods

        /// <summary>
        /// Adds the given key to the SiCKeyGesture list.
        /// </summary>
        /// <param name="currentKey"></param>
        public void AddPreventKey(Key currentKey)
        {
            if (!_preventForwardingKeys.Contains(currentKey))
            {
                _preventForwardingKeys.Add(currentKey);
            }
        }

        /// <summary>
        /// Removes the given key from the SiCKeyGestures list.
        /// </summary>
        /// <param name="currentKey"></param>
        public void RemovePreventKey(Key currentKey)
        {
            _preventForwardingKeys.Remove(currentKey);
        }

        /// <summary>
        /// Clears the list of prevent keys.
        /// </summary>
        public void ClearPreventSiCKeyGestures()
        {
            _preventForwardingKeys.Clear();
        }

        /// <summary>
        /// Sets the lock for the keyboard to register or unregister the events used by the Sic.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="isLocked"></param>
        public void SetKeyboardLock(FrameworkElement sender, bool isLocked)
        {
            if (isLocked)
            {
                RemoveEvents(sender);
            }
            else
            {
                RegisterEvents(sender);
            }
        }
        
        /// <summary>
        /// Registers the events used by the Sic.
        /// </summary>
        /// <param name="owner"></param>
        private void RegisterEvents(FrameworkElement owner)
        {
            if (_eventsRegistered)
            {
                return;
            }
            owner.AddHandler(UIElement.PreviewKeyDownEvent, new KeyEventHandler(AssignedElement_PreviewKeyDown), true);
            owner.AddHandler(UIElement.PreviewKeyUpEvent, new KeyEventHandler(AssignedElement_PreviewKeyUp), true);
            owner.AddHandler(UIElement.KeyDownEvent, new KeyEventHandler(RaiseKeyDown), true);
            owner.AddHandler(UIElement.KeyUpEvent, new KeyEventHandler(RaiseKeyUp), true);
            owner.AddHandler(UIElement.LostKeyboardFocusEvent, new KeyboardFocusChangedEventHandler(AssignedElement_LostKeyboardFocus), true);
            _eventsRegistered = true;
        }

        /// <summary>
        /// Unregisters the events used by the Sic.
        /// </summary>
        /// <param name="owner"></param>
        private void RemoveEvents(FrameworkElement owner)
        {
            if (!_eventsRegistered)
            {
                return;
            }
            owner.RemoveHandler(UIElement.PreviewKeyDownEvent, new KeyEventHandler(AssignedElement_PreviewKeyDown));
            owner.RemoveHandler(UIElement.PreviewKeyUpEvent, new KeyEventHandler(AssignedElement_PreviewKeyUp));
            owner.RemoveHandler(UIElement.KeyDownEvent, new KeyEventHandler(RaiseKeyDown));
            owner.RemoveHandler(UIElement.KeyUpEvent, new KeyEventHandler(RaiseKeyUp));
            owner.RemoveHandler(UIElement.LostKeyboardFocusEvent, new KeyboardFocusChangedEventHandler(AssignedElement_LostKeyboardFocus));
            _eventsRegistered = false;
        }

        /// <summary>
        /// Checks if the given key has a SiCKeyGesture assignd or not.
        /// </summary>
        /// <param name="currentKey"></param>
        /// <returns></returns>
        private bool HasSiCKeyGesture(Key currentKey)
        {
            bool returnvalue = false;
            foreach (var item in _preventForwardingKeys)
            {
                if (item == currentKey)
                {
                 returnvalue = true;
                 break;
                }
            }
            return returnvalue;
        }

        /// <summary>
        /// Restarts the KeyPressedTimeOutTimer.
        /// </summary>
        private void RestartKeyPressedTimeoutTimer()
        {
            if (_keyPressedTimeoutTimer == null)
            {
                _keyPressedTimeoutTimer = new DispatcherTimer(
                    new TimeSpan(0, 0, 0, 0, this.KeyPressedTimeoutTime),
                    DispatcherPriority.Send, KeyPressedTimeoutTimer_Tick,
                    this.Dispatcher);
            }
            else
            {
                _keyPressedTimeoutTimer.Stop();
            }
            _keyPressedTimeoutTimer.Start();
        }
        /// <summary>
        /// Stops the KeyPressedTimeOutTimer.
        /// </summary>
        private void StopKeyPressedTimeoutTimer()
        {
            if (_keyPressedTimeoutTimer != null)
            {
                _keyPressedTimeoutTimer.Stop();
                _keyPressedTimeoutTimer.Tick -= KeyPressedTimeoutTimer_Tick;
                _keyPressedTimeoutTimer = null;
            }
        }

        /// <summary>
        /// Checks if the SiCKeyPressedTimeoutTimeTimer is enabled.
        /// </summary>
        /// <returns></returns>
        private bool IsKeyPressedTimeoutTimerEnabled()
        {
            bool returnValue = false;
            if (_keyPressedTimeoutTimer != null)
            {
                returnValue = _keyPressedTimeoutTimer.IsEnabled;
            }
            return returnValue;
        }

        /// <summary>
        /// Checks if the input focus is on a textbox or not.
        /// </summary>
        /// <returns></returns>
        private bool IsInputFocus()
        {
            bool returnValue = false;
            var textbox = Keyboard.FocusedElement as TextBoxBase;
            if (textbox != null)
            {
                returnValue = true;
            }
            return returnValue;
        }
        #endregion

        #region Protected Methods

        /// <summary>
        /// Raises the KeyPressedTimeout event.
        /// </summary>
        /// <param name="args"></param>
        protected void RaiseKeyPressedTimeout(SiCKeyPressedTimoutEventArgs args)
        {
            var action = KeyPressedTimeout;
            if (action != null && !IsInputFocus())
            {
                OnKeyPressedTimeout(args);
                action(this, args);
                _isKeyPressedTimeoutRaised = true;
            }
        }

        protected void RaiseKeyReleasedTimeout(KeyEventArgs args)
        {
            var action = KeyReleasedTimeout;
            if (action != null && (!IsInputFocus()
                || _isKeyPressedTimeoutRaised))
            {
                OnKeyReleasedTimeout(args);
                action(this, args);
            }
            _isKeyPressedTimeoutRaised = false;
        }

        protected void RaiseRealKeyUp(KeyEventArgs args)
        {
            var action = RealKeyUp;
            if (action != null && !IsInputFocus())
            {
                OnRealKeyUp(args);
                action(this, args);
            }
        }

        /// <summary>
        /// Raises the PreviewKeyUp event.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="args"></param>
        protected void RaisePreviewKeyUp(object sender, KeyEventArgs args)
        {
            var action = PreviewKeyUp;
            if (action != null && !IsInputFocus())
            {
                if (IsEventForwarding
                   || (!IsEventForwarding && !HasSiCKeyGesture(args.Key)))
                {
                    action(sender, args);
                }
            }
        }

        /// <summary>
        /// Raises the PreviewKeyDown event.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="args"></param>
        protected void RaisePreviewKeyDown(object sender, KeyEventArgs args)
        {
            var action = PreviewKeyDown;
            if (action != null && !IsInputFocus())
            {
                if (IsEventForwarding
                    || (!IsEventForwarding && !HasSiCKeyGesture(args.Key)))
                {
                    action(sender, args);
                }
            }
        }

        /// <summary>
        /// Raises the KeyUp event.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="args"></param>
        protected void RaiseKeyUp(object sender, KeyEventArgs args)
        {
            var action = KeyUp;
            if (action != null && !IsInputFocus())
            {
                if (IsEventForwarding
                    || (!IsEventForwarding && !HasSiCKeyGesture(args.Key)))
                {
                    action(sender, args);
                }
            }
        }

        /// <summary>
        /// Raises the KeyDown event.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="args"></param>
        protected void RaiseKeyDown(object sender, KeyEventArgs args)
        {
            var action = KeyDown;
            if (action != null && !IsInputFocus())
            {
                if (IsEventForwarding
                    || (!IsEventForwarding && !HasSiCKeyGesture(args.Key)))
                {
                    action(sender, args);
                }
            }
        }
        protected virtual void OnKeyPressedTimeout(SiCKeyPressedTimoutEventArgs args)
        {

        }
        protected virtual void OnKeyReleasedTimeout(KeyEventArgs args)
        {

        }
        protected virtual void OnRealKeyUp(KeyEventArgs args)
        {

        }
        #endregion
        #region Handler
        /// <summary>
        /// Internal handler for assigned element loaded event.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void AssignedElement_Loaded(object sender, RoutedEventArgs e)
        {
            RegisterEvents(sender as FrameworkElement);
        }

        /// <summary>
        /// Internal handler for assigned element unloaded event.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void AssignedElement_Unloaded(object sender, RoutedEventArgs e)
        {
            RemoveEvents(sender as FrameworkElement);
            _pressedKeys.Clear();
            StopKeyPressedTimeoutTimer();
        }

        /// <summary>
        /// Internal handler for Assigned Element PreviewKeyDown event.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void AssignedElement_PreviewKeyDown(object sender, KeyEventArgs args)
        {
            Key currentKey = args.Key;
            if (currentKey == Key.System)
            {
                currentKey = args.SystemKey;
            }
            
            if (_pressedKeys.Count == 0 && !currentKey.IsModifierKey())
            {
                _pressedKeys.Add(currentKey);
                RestartKeyPressedTimeoutTimer();
            }
            RaisePreviewKeyDown(sender, args);
        }

        /// <summary>
        /// Internal handler for assigned element LostKeyboardFocus event.
        /// Clears the pressedList of SiCKeyGestures.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="args"></param>
        private void AssignedElement_LostKeyboardFocus(object sender, KeyboardFocusChangedEventArgs args)
        {
            if (_pressedKeys != null)
            {
                _pressedKeys.Clear();
            }
            StopKeyPressedTimeoutTimer();
        }

        /// <summary>
        /// Internal handler for Assigned Element PreviewKeyUp event.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void AssignedElement_PreviewKeyUp(object sender, KeyEventArgs args)
        {
            Key currentKey = args.Key;
            if (currentKey == Key.System)
            {
                currentKey = args.SystemKey;
            }

            if (!currentKey.IsModifierKey())
            {
                if (IsKeyPressedTimeoutTimerEnabled())
                {
                     RaiseRealKeyUp(args);
                     StopKeyPressedTimeoutTimer();
                     _pressedKeys.Clear();
                }
                else
                {
                    if (_pressedKeys.Contains(currentKey))
                    {
                        RaiseKeyReleasedTimeout(args);
                        _pressedKeys.Clear();
                    }
                }
            }
            RaisePreviewKeyUp(sender, args);
        }

        /// <summary>
        /// Internal handler for KeyPressedTimeoutTimer elapsed.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void KeyPressedTimeoutTimer_Tick(object sender, EventArgs args)
        {
            StopKeyPressedTimeoutTimer();

            RaiseKeyPressedTimeout(new SiCKeyPressedTimoutEventArgs(Keyboard.PrimaryDevice,
                Convert.ToInt32(DateTime.Now.TimeOfDay.TotalMilliseconds),
                _pressedKeys.ToArray()));
        }
        #endregion
        #region Singleton
        /// <summary>
        /// Gets the single instance of the SiCKeyboardManager.
        /// </summary>
        public static SiCKeyboardManager Instance
        {
            get
            {
                InitInstance();
                return _instance;
            }
        }
        internal static void InitInstance()
        {
            if (_instance == null)
            {
                // create new instance
                _instance = new SiCKeyboardManager();
            }
        }
        #endregion
    }
}
