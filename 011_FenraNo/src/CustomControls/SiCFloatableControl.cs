using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Threading;

namespace FenraNo.CustomControls
{
    /// <summary>
    ///     Dieses Control stellt ein Control dar, dessen Inhalt entweder normal an der
    ///     eingestellten Stelle oder in einem zugehörigen floatenden Fenster dargestellt
    ///     werden kann.
    /// </summary>
    [TemplatePart(Name = PART_Header, Type = typeof(FrameworkElement))]
    public class SiCFloatableControl : HeaderedContentControl
    {
        /// <summary>
        ///     Name des Template-Parts für das Header einen HeaderedContentControl
        /// </summary>
        private const string PART_Header = "PART_Header";

        /// <summary>
        /// Drag threshold in the units returned by MouseEventArgs.GetPosition: with the button
        /// held, the pointer must move this far on either axis from _lastPosition before the
        /// control detaches, e.g. from (20,8) a move to (24,8) does nothing but (25,8) floats.
        /// </summary>
        private const int MinDragDistance = 5;
        /// <summary>
        /// Template part PART_Header, looked up in OnApplyTemplate; null when the template has
        /// none, and then no header mouse handling is attached and dragging cannot detach the
        /// control.
        /// </summary>
        private UIElement _headerElement;
        /// <summary>
        /// Backing field of FloatingWindow; assigned only in Float and cleared only in Unfloat.
        /// </summary>
        private SiCFloatingWindow _floatingWindow;
        /// <summary>
        /// True from a left press on the header until the next mouse-up seen in OnPreviewMouseUp or
        /// until a drag starts floating; HeaderElement_MouseMove treats moves as drags only while
        /// it is set.
        /// </summary>
        private bool _isPressed;
        /// <summary>
        /// Reference point for the drag threshold in this control's coordinates; updated only by
        /// header moves outside a tracked drag, so while a drag is tracked the distance is measured
        /// from a fixed point, not from the previous move.
        /// </summary>
        private Point _lastPosition;


        /// <summary>
        /// Set by FloatingWindow_Closed just before it clears IsFloating, so the resulting Unfloat
        /// knows the window is already closing, does not call Close on it again, and resets this
        /// flag.
        /// </summary>
        private bool _isWindowClosing;
        /// <summary>
        /// Set while OnFloatingLocationChanged writes Left and Top, so
        /// FloatingWindow_LocationChanged does not copy that same position back into
        /// FloatingLocation.
        /// </summary>
        private bool _ignoreLocationChanged;
        /// <summary>
        /// Set while ApplyFloatingSize or ApplyFloatingSizeToContent change a window, so
        /// FloatingWindow_SizeChanged skips copying the window's size and SizeToContent back while
        /// it is set.
        /// </summary>
        private bool _ignoreFloatingSizeChanged;

        #region dependency properties

        /// <summary>
        ///     Gibt an, ob dieses Control als Fenster abgekoppelt werden kann.
        /// </summary>
        public static readonly DependencyProperty CanFloatProperty = DependencyProperty.Register("CanFloat",
            typeof(bool), typeof(SiCFloatableControl), new FrameworkPropertyMetadata(true));

        /// <summary>
        ///     schlüssel für readonly-Property HasFloatingWindow
        /// </summary>
        private static readonly DependencyPropertyKey HasFloatingWindowPropertyKey =
            DependencyProperty.RegisterReadOnly("HasFloatingWindow", typeof(bool), typeof(SiCFloatableControl),
                new FrameworkPropertyMetadata(false));

        /// <summary>
        ///     DependencyProperty für HasFloatingWindow
        /// </summary>
        public static readonly DependencyProperty HasFloatingWindowProperty = HasFloatingWindowPropertyKey.DependencyProperty;

        /// <summary>
        ///     Schlüssel für readonly-Property IsWithinFloatingWindow
        /// </summary>
        private static readonly DependencyPropertyKey IsWithinFloatingWindowPropertyKey =
            DependencyProperty.RegisterReadOnly("IsWithinFloatingWindow", typeof(bool), typeof(SiCFloatableControl),
                new FrameworkPropertyMetadata(false));

        /// <summary>
        ///     DependencyProperty für IsWithinFloatingWindow
        /// </summary>
        public static readonly DependencyProperty IsWithinFloatingWindowProperty =
            IsWithinFloatingWindowPropertyKey.DependencyProperty;

        /// <summary>
        ///     DependencyProperty für isOpen
        /// </summary>
        public static readonly DependencyProperty IsOpenProperty = DependencyProperty.Register("IsOpen",
            typeof(bool), typeof(SiCFloatableControl), new FrameworkPropertyMetadata(false, IsOpenPropertyChanged));

        /// <summary>
        ///     DependencyProperty für isFloating
        /// </summary>
        public static readonly DependencyProperty IsFloatingProperty = DependencyProperty.Register("IsFloating",
            typeof(bool), typeof(SiCFloatableControl),
            new FrameworkPropertyMetadata(false, IsFloatingPropertyChanged));

        /// <summary>
        ///     DependencyProperty für floatingLocation
        /// </summary>
        public static readonly DependencyProperty FloatingLocationProperty = DependencyProperty.Register(
            "FloatingLocation", typeof(Point?), typeof(SiCFloatableControl),
            new FrameworkPropertyMetadata(null, OnFloatingLocationPropertyChanged));

        /// <summary>
        ///     DependencyProperty für floatingSize
        /// </summary>
        public static readonly DependencyProperty FloatingSizeProperty = DependencyProperty.Register("FloatingSize",
            typeof(Size?), typeof(SiCFloatableControl), new FrameworkPropertyMetadata(null, OnFloatingSizePropertyChanged));

        /// <summary>
        ///     DependencyProperty für floatingSizeToContent
        /// </summary>
        public static readonly DependencyProperty FloatingSizeToContentProperty = DependencyProperty.Register(
            "FloatingSizeToContent", typeof(SizeToContent?), typeof(SiCFloatableControl),
            new FrameworkPropertyMetadata(null, OnFloatingSizeToContentPropertyChanged));

        /// <summary>
        ///     DependencyProperty für PossibleDockAreas
        /// </summary>
        public static readonly DependencyProperty PossibleDockAreasProperty = DependencyProperty.Register(
            "PossibleDockAreas", typeof(string), typeof(SiCFloatableControl),
            new FrameworkPropertyMetadata((PropertyChangedCallback)null));

        /// <summary>
        ///     DependencyProperty für FloatingBubbleBackground
        /// </summary>
        public static readonly DependencyProperty FloatingBubbleBackgroundProperty = DependencyProperty.Register(
            "FloatingBubbleBackground", typeof(SolidColorBrush), typeof(SiCFloatableControl),
            new FrameworkPropertyMetadata(Application.Current.TryFindResource("IDSCB_B10") as SolidColorBrush));

        /// <summary>
        ///     DependencyProperty für CanBeMovedWhenFloating
        /// </summary>
        public static readonly DependencyProperty CanBeMovedWhenFloatingProperty =
            DependencyProperty.Register("CanBeMovedWhenFloating", typeof(bool),
                typeof(SiCFloatableControl), new FrameworkPropertyMetadata(true));

        /// <summary>
        ///     DependencyProperty für CanBeMovedOutsideOwnerWindowWhenFloating
        /// </summary>
        public static readonly DependencyProperty CanBeMovedOutsideOwnerWindowWhenFloatingProperty =
            DependencyProperty.Register("CanBeMovedOutsideOwnerWindowWhenFloating", typeof(bool),
                typeof(SiCFloatableControl), new FrameworkPropertyMetadata(true));

        /// <summary>
        ///     DependencyProperty für HasBlurredBackground
        /// </summary>
        public static readonly DependencyProperty HasBlurredBackgroundProperty =
            DependencyProperty.Register("HasBlurredBackground", typeof(bool),
                typeof(SiCFloatableControl), new FrameworkPropertyMetadata(true, null, HasBlurredBackgroundCoerceValue));

        /// <summary>
        /// A null base value coerces to true; otherwise the result is true only when the requested
        /// value and the static IsCrystalBlurEffectEnabled flag are both true, e.g. a requested
        /// true with the flag false yields false. A later change of that flag is not reflected
        /// until the property is set or coerced again.
        /// </summary>
        private static object HasBlurredBackgroundCoerceValue(DependencyObject sender, object baseValue)
        {
            var value = true;
            if (baseValue != null)
            {
                value = ((bool)baseValue && PritaTia.Behavior.SiCManagedEffectLayerPresenterCrystalBlurEffect.IsCrystalBlurEffectEnabled == true);
            }
            return value;
        }

        /// <summary>
        ///     DependencyProperty für IsAutoHidingEnabledWhenFloating
        /// </summary>
        public static readonly DependencyProperty IsAutoHidingEnabledWhenFloatingProperty =
            DependencyProperty.Register("IsAutoHidingEnabledWhenFloating", typeof(bool),
                typeof(SiCFloatableControl), new FrameworkPropertyMetadata(false));



        #endregion

        #region static constructor

        /// <summary>
        ///     StaticCtor
        /// </summary>
        static SiCFloatableControl()
        {
            // A control without an explicit Style gets the default style keyed by
            // SiCFloatableControl rather than the one for HeaderedContentControl.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(SiCFloatableControl),
                new FrameworkPropertyMetadata(typeof(SiCFloatableControl)));
        }

        #endregion

        #region ctor

        /// <summary>
        ///     Ctor
        /// </summary>
        public SiCFloatableControl()
        {
            // Lets tooltips on this control appear even while it is disabled.
            ToolTipService.SetShowOnDisabled(this, true);
            // Loaded and Unloaded can each fire more than once as the control enters and leaves
            // the tree, so both handlers are written to be repeatable.
            Loaded += OnLoaded;
            Unloaded += OnUnloaded;
        }

        /// <summary>
        /// Closing any floating window here normally reaches Unfloat through FloatingWindow_Closed;
        /// UnregisterFromWindowEvents afterwards only has an effect if FloatingWindow is still set
        /// at that point.
        /// </summary>
        private void OnUnloaded(object sender, RoutedEventArgs e)
        {
            CloseFloatingWindow();
            UnregisterFromHeaderEvents();
            UnregisterFromWindowEvents();
        }

        /// <summary>
        /// Unsubscribes before subscribing because OnApplyTemplate also subscribes and Loaded can
        /// repeat; since each -= removes one subscription, this keeps at most one handler of each
        /// kind on the header.
        /// </summary>
        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            UnregisterFromHeaderEvents();
            RegisterForHeaderEvents();
        }

        private void RegisterForHeaderEvents()
        {
            if (_headerElement != null)
            {
                _headerElement.MouseLeftButtonDown += HeaderElement_MouseLeftButtonDown;
                _headerElement.MouseMove += HeaderElement_MouseMove;
            }
        }

        private void UnregisterFromHeaderEvents()
        {
            if (_headerElement != null)
            {
                _headerElement.MouseLeftButtonDown -= HeaderElement_MouseLeftButtonDown;
                _headerElement.MouseMove -= HeaderElement_MouseMove;
            }
        }

        /// <summary>
        /// These three events are how the window reports back: Closed clears IsFloating,
        /// LocationChanged updates FloatingLocation, SizeChanged updates FloatingSize and
        /// FloatingSizeToContent.
        /// </summary>
        private void RegisterForWindowEvents()
        {
            if (FloatingWindow != null)
            {
                FloatingWindow.Closed += FloatingWindow_Closed;
                FloatingWindow.LocationChanged += FloatingWindow_LocationChanged;
                FloatingWindow.SizeChanged += FloatingWindow_SizeChanged;
            }
        }

        /// <summary>
        /// Called by Unfloat before the window is closed or dropped, so the window's later events
        /// no longer reach this control.
        /// </summary>
        private void UnregisterFromWindowEvents()
        {
            if (FloatingWindow != null)
            {
                FloatingWindow.Closed -= FloatingWindow_Closed;
                FloatingWindow.LocationChanged -= FloatingWindow_LocationChanged;
                FloatingWindow.SizeChanged -= FloatingWindow_SizeChanged;
            }
        }

        /// <summary>
        /// Builds and configures the window synchronously but defers position, size and Show to a
        /// dispatcher callback; HasFloatingWindow becomes true only in that callback, not when this
        /// method returns.
        /// </summary>
        private void Float()
        {
            FloatingWindow = new SiCFloatingWindow();
            FloatingWindow.SetValue(SiCWindowService.SuppressesLockProperty, true);
            /* damit behalten wir explizit den DataContext */
            FloatingWindow.DataContext = DataContext;
            // The same context menu object is used by the window; Owner ties the window to the
            // window hosting this control, or to none when the control is in no window.
            FloatingWindow.ContextMenu = ContextMenu;
            FloatingWindow.Owner = ParentWindow;

            // Copying the owner's command and input bindings lets the same commands and key
            // gestures work while focus is in the floating window; bindings added to the owner
            // later are not copied.
            if (ParentWindow != null)
            {
                FloatingWindow.CommandBindings.AddRange(ParentWindow.CommandBindings);
                FloatingWindow.InputBindings.AddRange(ParentWindow.InputBindings);
            }

            // Captured now because the button may be released before the deferred callback runs;
            // DragMove there needs both this and a still-pressed button.
            var isMouseDragging = (Mouse.LeftButton == MouseButtonState.Pressed);
            // With no stored FloatingLocation and a drag in progress, the window is placed over
            // the control's own spot: relative mouse position (40,10) and screen position
            // (540,310) give Left 500 and Top 300, so the pointer keeps its offset from the
            // top-left corner. With neither, Left and Top stay unset here.
            if (!FloatingLocation.HasValue)
            {
                if (isMouseDragging)
                {
                    // we have no location, but the mouse is dragging, so we have to position the floating window
                    // at the mouse position:
                    var relativeMousePosition = Mouse.GetPosition(this);
                    var screenMousePosition = PointToScreen(relativeMousePosition);
                    FloatingWindow.Left = screenMousePosition.X - relativeMousePosition.X;
                    FloatingWindow.Top = screenMousePosition.Y - relativeMousePosition.Y;
                }
            }

            // Four one-way bindings with this control as source follow, so later changes of
            // CanBeMovedWhenFloating, CanBeMovedOutsideOwnerWindowWhenFloating,
            // HasBlurredBackground and IsAutoHidingEnabledWhenFloating reach the open window,
            // while nothing the window does flows back into them.
            var canBeMovedBinding = new Binding("CanBeMovedWhenFloating");
            canBeMovedBinding.Source = this;
            canBeMovedBinding.Mode = BindingMode.OneWay;
            BindingOperations.SetBinding(FloatingWindow, SiCFloatingWindow.CanBeMovedProperty, canBeMovedBinding);

            var canBeMovedOutsideOwnerWindowBinding = new Binding("CanBeMovedOutsideOwnerWindowWhenFloating");
            canBeMovedOutsideOwnerWindowBinding.Source = this;
            canBeMovedOutsideOwnerWindowBinding.Mode = BindingMode.OneWay;
            BindingOperations.SetBinding(FloatingWindow, SiCFloatingWindow.CanBeMovedOutsideOwnerWindowProperty, canBeMovedOutsideOwnerWindowBinding);

            var hasBlurredBackgroundBinding = new Binding("HasBlurredBackground");
            hasBlurredBackgroundBinding.Source = this;
            hasBlurredBackgroundBinding.Mode = BindingMode.OneWay;
            BindingOperations.SetBinding(FloatingWindow, SiCFloatingWindow.HasBlurredBackgroundProperty, hasBlurredBackgroundBinding);

            var isAutoHidingEnabledBinding = new Binding("IsAutoHidingEnabledWhenFloating");
            isAutoHidingEnabledBinding.Source = this;
            isAutoHidingEnabledBinding.Mode = BindingMode.OneWay;
            BindingOperations.SetBinding(FloatingWindow, SiCFloatingWindow.IsAutoHidingEnabledProperty, isAutoHidingEnabledBinding);

            // Hidden rather than Collapsed, so the control keeps its layout space in the owner
            // while its content is shown elsewhere.
            Visibility = Visibility.Hidden;

            // A Binding with no path and no source binds the window's Content to its own
            // DataContext, which was set to this control's DataContext above, so the window shows
            // that data object, not this control's Content.
            var contentBinding = new Binding();
            BindingOperations.SetBinding(FloatingWindow, ContentProperty, contentBinding);

            // A borderless, transparent, resizable window kept out of the taskbar; with
            // WindowStartupLocation Manual, Left and Top decide where it appears.
            // AllowsTransparency needs WindowStyle None and must be set before the window is
            // shown, which holds because Show runs later in the callback.
            FloatingWindow.WindowState = WindowState.Normal;
            FloatingWindow.WindowStyle = WindowStyle.None;

            FloatingWindow.WindowStartupLocation = WindowStartupLocation.Manual;
            FloatingWindow.AllowsTransparency = true;
            FloatingWindow.Background = Brushes.Transparent;
            FloatingWindow.ShowInTaskbar = false;
            FloatingWindow.ResizeMode = ResizeMode.CanResize;
            FloatingWindow.SnapsToDevicePixels = true;

            // Subscribed before Show, so position and size changes caused by showing the window
            // already reach the LocationChanged and SizeChanged handlers.
            RegisterForWindowEvents();

            // Runs at Render priority after the current work; by then Unfloat may already have
            // cleared FloatingWindow, which the null check covers, and a stored FloatingLocation
            // replaces the mouse-based position chosen above.
            Dispatcher.BeginInvoke(
                new Action(() =>
                {
                    if (FloatingWindow != null)
                    {
                        // set values and show window now, as it is nearly ready
                        if (FloatingLocation.HasValue)
                        {
                            FloatingWindow.Left = FloatingLocation.Value.X;
                            FloatingWindow.Top = FloatingLocation.Value.Y;
                        }
                        // FloatingSize is applied first and SizeToContent after it; a null
                        // FloatingSizeToContent is applied as WidthAndHeight.
                        if (FloatingSize.HasValue)
                        {
                            FloatingWindow.Width = FloatingSize.Value.Width;
                            FloatingWindow.Height = FloatingSize.Value.Height;
                        }
                        if (FloatingSizeToContent.HasValue)
                        {
                            FloatingWindow.SizeToContent = FloatingSizeToContent.Value;
                        }
                        else
                        {
                            FloatingWindow.SizeToContent = SizeToContent.WidthAndHeight;
                        }
                        HasFloatingWindow = true;
                        FloatingWindow.Show();
                        // DragMove requires the left button to be down, hence the second check;
                        // when the user is still holding it from the header drag, the new window
                        // continues that same drag.
                        if (isMouseDragging && Mouse.LeftButton == MouseButtonState.Pressed)
                        {
                            // start moving this window immediately, the user will still
                            // drag the floating window...
                            FloatingWindow.DragMove();
                        }
                    }
                }),
                DispatcherPriority.Render);
        }

        /// <summary>
        /// Window events are detached before Close so closing from here does not re-enter through
        /// FloatingWindow_Closed. When the user closes the window instead: FloatingWindow_Closed
        /// sets _isWindowClosing and clears IsFloating, OnIsFloatingChanged calls this method,
        /// which skips Close and resets the flag.
        /// </summary>
        private void Unfloat()
        {
            if (FloatingWindow == null)
                return;
            /* unregister events */
            UnregisterFromWindowEvents();
            /* show up this element */
            Visibility = Visibility.Visible;
            /* if window is not closing, close that window */
            if (!_isWindowClosing)
            {
                FloatingWindow.Close();
            }
            else
            {
                // if window is closing itself, we need to reset _isWindowClosing again here  
                _isWindowClosing = false;
            }

            FloatingWindow = null;
            HasFloatingWindow = false;
            // Moves keyboard focus back to this control, which is visible again.
            Focus();
        }

        /// <summary>
        /// Only closes the window; the state is cleaned up through FloatingWindow_Closed,
        /// IsFloating and Unfloat, and only while the Closed handler is attached.
        /// </summary>
        private void CloseFloatingWindow()
        {
            if (FloatingWindow != null)
            {
                FloatingWindow.Close();
            }
        }

        /// <summary>
        /// Targets the hosting floating window when this control sits inside one, otherwise the
        /// window it created, and acts only when that target is an SiCFloatingWindow. A
        /// FloatingSize with a NaN side is skipped, e.g. (NaN, 300) leaves the size alone, but
        /// ApplyMinAndMaxSizes still runs, which changes something only inside a floating window.
        /// </summary>
        private void ApplyFloatingSize()
        {
            Window target;

            if (IsWithinFloatingWindow)
            {
                target = ParentWindow;
            }
            else
            {
                target = FloatingWindow;
            }

            if (target != null && target is SiCFloatingWindow)
            {
                _ignoreFloatingSizeChanged = true;

                if (FloatingSize.HasValue
                    && !double.IsNaN(FloatingSize.Value.Width)
                    && !double.IsNaN(FloatingSize.Value.Height))
                {
                    target.Width = FloatingSize.Value.Width;
                    target.Height = FloatingSize.Value.Height;
                }

                ApplyMinAndMaxSizes();

                _ignoreFloatingSizeChanged = false;
            }
        }

        /// <summary>
        /// Same target choice as ApplyFloatingSize; a null FloatingSizeToContent is applied as
        /// WidthAndHeight, the same default Float uses.
        /// </summary>
        private void ApplyFloatingSizeToContent()
        {
            Window target;

            if (IsWithinFloatingWindow)
            {
                target = ParentWindow;
            }
            else
            {
                target = FloatingWindow;
            }

            if (target != null && target is SiCFloatingWindow)
            {
                _ignoreFloatingSizeChanged = true;
                if (FloatingSizeToContent.HasValue)
                {
                    target.SizeToContent = FloatingSizeToContent.Value;
                }
                else
                {
                    target.SizeToContent = SizeToContent.WidthAndHeight;
                }

                _ignoreFloatingSizeChanged = false;
            }
        }

        /// <summary>
        /// Only for a control hosted inside an SiCFloatingWindow: the window takes this control's
        /// MinWidth, MaxWidth, MinHeight and MaxHeight, so these bound how far it can be resized.
        /// Called from OnApplyTemplate, ApplyFloatingSize and OnPropertyChanged.
        /// </summary>
        private void ApplyMinAndMaxSizes()
        {
            if (IsWithinFloatingWindow)
            {
                var target = ParentWindow;

                if (target != null && target is SiCFloatingWindow)
                {
                    target.MinWidth = MinWidth;
                    target.MaxWidth = MaxWidth;
                    target.MinHeight = MinHeight;
                    target.MaxHeight = MaxHeight;
                }
            }
        }

        /// <summary>
        /// Passes PossibleDockAreas to the hosting floating window; it is called only from
        /// OnApplyTemplate, so a later change of the property is not passed on by this method.
        /// </summary>
        private void AssignPossibleDockAreas()
        {
            if (IsWithinFloatingWindow)
            {
                var floatingWindow = ParentWindow as SiCFloatingWindow;

                if (floatingWindow != null)
                {
                    floatingWindow.PossibleDockAreas = PossibleDockAreas;
                }
            }
        }

        #endregion

        #region properties

        /// <summary>
        ///     enthält das verwendete FloatingWindow, oder null, wenn nicht floating
        /// </summary>
        public SiCFloatingWindow FloatingWindow
        {
            get => _floatingWindow;
            private set => _floatingWindow = value;
        }

        /// <summary>
        ///     gibt das Fenster zurück, in dem sich dieses Control befindet.
        /// </summary>
        public Window ParentWindow
        {
            // Looked up on each access, so it follows the control into whatever window currently
            // hosts it; null while the control is in no window.
            get => Window.GetWindow(this);
        }

        /// <summary>
        ///     gibt zurück oder setzt, ob dieses Control als Fenster abgekoppelt werden kann.
        /// </summary>
        [System.ComponentModel.Category("Seltalin")]
        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.Description("Gibt zurück oder setzt, ob dieses SiCFloatableControl als Fenster abgekoppelt werden kann.")]
        public bool CanFloat
        {
            get => (bool)GetValue(CanFloatProperty);
            set => SetValue(CanFloatProperty, value);
        }

        /// <summary>
        ///     gibt zurück, ob der Inhalt dieses SiCFloatableControl momentan in einem abgekoppelten Fenster angezeigt wird.
        /// </summary>
        [System.ComponentModel.Category("Seltalin")]
        [System.ComponentModel.Description(
            "Gibt zurück, ob der Inhalt dieses SiCFloatableControl momentan in einem abgekoppelten Fenster angezeigt wird.")]
        [System.ComponentModel.Browsable(true)]
        public bool HasFloatingWindow
        {
            get => (bool)GetValue(HasFloatingWindowProperty);
            private set => SetValue(HasFloatingWindowPropertyKey, value);
        }

        /// <summary>
        ///     gibt zurück, ob sich dieses SiCFloatableControl innerhalb eines FloatingWindow befindet.
        /// </summary>
        public bool IsWithinFloatingWindow
        {
            get => (bool)GetValue(IsWithinFloatingWindowProperty);
            private set => SetValue(IsWithinFloatingWindowPropertyKey, value);
        }

        /// <summary>
        ///     gibt zurück oder setzt, ob dieses Control aktuell geöffnet ist.
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        [System.ComponentModel.Category("Evvovik")]
        [System.ComponentModel.Description("Gibt zurück oder setzt, ob dieses Control aktuell geöffnet ist.")]
        public bool IsOpen
        {
            get => (bool)GetValue(IsOpenProperty);
            set => SetValue(IsOpenProperty, value);
        }

        /// <summary>
        /// Only a change to false acts: it closes any floating window, which then clears IsFloating
        /// through FloatingWindow_Closed. A change to true opens nothing.
        /// </summary>
        private static void IsOpenPropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            var control = sender as SiCFloatableControl;

            if (control != null && args.NewValue is bool)
            {
                var value = (bool)args.NewValue;
                if (!value)
                {
                    control.CloseFloatingWindow();
                }
            }
        }

        /// <summary>
        ///     gibt zurück oder setzt, ob dieses Control floated, also ob es ein zugehöriges FloatingWindow gibt,
        ///     das zur Zeit den Inhalt dieses Controls darstellt.
        /// </summary>
        [System.ComponentModel.Category("Evvovik")]
        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.Description("Gibt zurück oder setzt, ob dieses SiCFloatableControl momentan im Floating-Zustand ist, also ob es ein zugehöriges FloatingWindow gibt, das zur Zeit den Inhalt dieses Controls darstellt.")]
        public bool IsFloating
        {
            get => (bool)GetValue(IsFloatingProperty);
            set => SetValue(IsFloatingProperty, value);
        }

        private static void IsFloatingPropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            (sender as SiCFloatableControl)?.OnIsFloatingChanged();
        }

        /// <summary>
        ///     wird aufgerufen, nachdem sich die Eigenschaft IsFloating geändert hat
        /// </summary>
        protected virtual void OnIsFloatingChanged()
        {
            // Nothing happens unless CanFloat is true and the control is not itself inside a
            // floating window. IsFloating true without a window calls Float; every other
            // combination, including IsFloating false, calls Unfloat, which returns at once when
            // there is no window.
            if (CanFloat && !IsWithinFloatingWindow)
            {
                if (IsFloating && !HasFloatingWindow)
                {
                    Float();
                }
                else
                {
                    Unfloat();
                }
            }
        }

        /// <summary>
        ///     gibt zurück oder setzt die Position des FloatingWindow, wenn dieses Control floated.
        /// </summary>
        [System.ComponentModel.Category("Evvovik")]
        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.Description("Gibt zurück oder setzt die Position des FloatingWindow, wenn dieses Control im Floating-Zustand ist.")]
        public Point? FloatingLocation
        {
            get => (Point?)GetValue(FloatingLocationProperty);
            set => SetValue(FloatingLocationProperty, value);
        }

        private static void OnFloatingLocationPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            (d as SiCFloatableControl)?.OnFloatingLocationChanged();
        }

        /// <summary>
        ///     wird aufgerufen, nachdem sich die Eigenschaft FloatingLocation geändert hat
        /// </summary>
        protected virtual void OnFloatingLocationChanged()
        {
            // Pushes a new FloatingLocation to an open window; a null location is ignored. The
            // flag keeps FloatingWindow_LocationChanged, if these assignments raise it, from
            // writing the position back and running this method again.
            if (FloatingWindow != null && FloatingLocation != null)
            {
                _ignoreLocationChanged = true;
                FloatingWindow.Left = FloatingLocation.Value.X;
                FloatingWindow.Top = FloatingLocation.Value.Y;
                _ignoreLocationChanged = false;
            }
        }

        /// <summary>
        ///     gibt zurück oder setzt die Größe des FloatingWindow, wenn dieses Control floated.
        /// </summary>
        [System.ComponentModel.Description("Gibt zurück oder setzt die Größe des FloatingWindow, wenn dieses Control im Floating-Zustand ist.")]
        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.Category("Evvovik")]
        public Size? FloatingSize
        {
            get => (Size?)GetValue(FloatingSizeProperty);
            set => SetValue(FloatingSizeProperty, value);
        }

        private static void OnFloatingSizePropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            (d as SiCFloatableControl)?.OnFloatingSizePropertyChanged(
                e.OldValue as Size?,
                e.NewValue as Size?);
        }

        /// <summary>
        ///     wird aufgerufen, nachdem sich die Eigenschaft FloatingSize geändert hat
        /// </summary>
        protected virtual void OnFloatingSizePropertyChanged(Size? oldValue, Size? newValue)
        {
            // Only a window this control created is resized here; inside a floating window a
            // FloatingSize change is ignored by this handler, though OnApplyTemplate still applies
            // the value.
            if (!IsWithinFloatingWindow)
            {
                ApplyFloatingSize();
            }
        }

        /// <summary>
        ///     gibt zurück oder setzt, ob und wie die Größe des FloatingWindow an den Inhalt angepasst
        ///     werden soll, wenn dieses Control floated.
        /// </summary>
        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.Category("Evvovik")]
        [System.ComponentModel.Description("Gibt zurück oder setzt, ob und wie die Größe des FloatingWindow an den Inhalt angepasst werden soll, wenn dieses Control im Floating-Zustand ist.")]
        public SizeToContent? FloatingSizeToContent
        {
            get => (SizeToContent?)GetValue(FloatingSizeToContentProperty);
            set => SetValue(FloatingSizeToContentProperty, value);
        }

        private static void OnFloatingSizeToContentPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            (d as SiCFloatableControl)?.OnFloatingSizeToContentPropertyChanged(
                e.OldValue as SizeToContent?,
                e.NewValue as SizeToContent?);
        }

        /// <summary>
        ///     wird aufgerufen, nachdem sich die Eigenschaft FloatingSizeToContent geändert hat
        /// </summary>
        protected virtual void OnFloatingSizeToContentPropertyChanged(SizeToContent? oldValue, SizeToContent? newValue)
        {
            // Same rule as for FloatingSize: only applied when this control is not itself hosted
            // in a floating window.
            if (!IsWithinFloatingWindow)
            {
                ApplyFloatingSizeToContent();
            }
        }

        /// <summary>
        ///     Gibt zurück oder setzt die PossibleDockAreas als String.
        /// </summary>
        public string PossibleDockAreas
        {
            get => (string)GetValue(PossibleDockAreasProperty);
            set => SetValue(PossibleDockAreasProperty, value);
        }

        /// <summary>
        ///     Gibt zurück oder setzt einen Wert, mit dem festgelegt werden kann, wie der FloatingBubbleBackground
        ///     gesetzt wird. Default ist IDSCB_B10.
        /// </summary>
        [System.ComponentModel.Description("Gibt zurück oder setzt einen Wert, mit dem festgelegt werden kann, wie der FloatingBubbleBackground gesetzt wird. Default ist IDSCB_B10.")]
        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.Category("Evvovik")]
        public SolidColorBrush FloatingBubbleBackground
        {
            get => (SolidColorBrush)GetValue(FloatingBubbleBackgroundProperty);
            set => SetValue(FloatingBubbleBackgroundProperty, value);
        }

        /// <summary>
        ///     gibt zurück oder setzt, ob das Fenster bewegt werden kann, wenn es "floating/abgekoppelt" ist.
        /// </summary>
        [System.ComponentModel.Category("Evvovik")]
        [System.ComponentModel.Description("Gibt zurück oder setzt, ob das Fenster bewegt werden kann, wenn es 'floating' ist.")]
        [System.ComponentModel.Browsable(true)]
        public bool CanBeMovedWhenFloating
        {
            get => (bool)GetValue(CanBeMovedWhenFloatingProperty);
            set => SetValue(CanBeMovedWhenFloatingProperty, value);
        }

        /// <summary>
        ///     gibt zurück oder setzt, ob das Fenster auch außerhalb des Hauptfensters bewegt werden kann, wenn es "floating/abgekoppelt" ist.
        /// </summary>
        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.Category("Evvovik")]
        [System.ComponentModel.Description("Gibt zurück oder setzt, ob das Fenster auch außerhalb des Hauptfensters bewegt werden kann, wenn es 'floating' ist.")]
        public bool CanBeMovedOutsideOwnerWindowWhenFloating
        {
            get => (bool)GetValue(CanBeMovedOutsideOwnerWindowWhenFloatingProperty);
            set => SetValue(CanBeMovedOutsideOwnerWindowWhenFloatingProperty, value);
        }

        /// <summary>
        ///     Bestimmt, ob in diesem Control der Hintergrund weichgezeichnet werden soll, oder ob der Hintergrund per Brush gezeichnet wird.
        /// </summary>
        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.Category("Evvovik")]
        [System.ComponentModel.Description("Bestimmt, ob in diesem Control der Hintergrund weichgezeichnet werden soll, oder ob der Hintergrund per Brush gezeichnet wird.")]
        public bool HasBlurredBackground
        {
            get => (bool)GetValue(HasBlurredBackgroundProperty);
            set => SetValue(HasBlurredBackgroundProperty, value);
        }


        /// <summary>
        ///     gibt zurück oder setzt, ob für das FloatingWindow das automatische Ausblenden aktiviert ist.
        /// </summary>
        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.Category("Evvovik")]
        [System.ComponentModel.Description("Gibt zurück oder setzt, ob für das FloatingWindow das automatische Ausblenden aktiviert ist.")]
        public bool IsAutoHidingEnabledWhenFloating
        {
            get => (bool)GetValue(IsAutoHidingEnabledWhenFloatingProperty);
            set => SetValue(IsAutoHidingEnabledWhenFloatingProperty, value);
        }

        #endregion

        #region methods

        /// <inheritdoc />
        protected override void OnInitialized(EventArgs e)
        {
            base.OnInitialized(e);

            // Checked once at initialization: inside an SiCFloatingWindow the control is marked as
            // hosted and CanFloat is set to false as a local value, so its header drags the window
            // instead of detaching the control again.
            if(ParentWindow is SiCFloatingWindow)
            {
                /* dann werden die Werte von der verwendeten Window verwaltet */
                IsWithinFloatingWindow = true;
                CanFloat = false;
            }
        }


        /// <inheritdoc />
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            // When the template is reapplied, the previous header is detached before the new part
            // is looked up, so no handlers stay on an element that is no longer used.
            UnregisterFromHeaderEvents();
            _headerElement = GetTemplateChild(PART_Header) as UIElement;
            RegisterForHeaderEvents();
            // Pushes the current floating properties to the relevant window once the template
            // exists; each call does nothing when there is no SiCFloatingWindow to act on.
            ApplyFloatingSizeToContent();
            ApplyFloatingSize();
            ApplyMinAndMaxSizes();
            AssignPossibleDockAreas();
        }

        /// <summary>
        /// Wird aufgerufen, wenn ein Objekt eine Maustaste nicht mehr drückt, z. B. wenn ein Drag abgeschlossen wurde.
        /// </summary>
        protected override void OnPreviewMouseUp(MouseButtonEventArgs e)
        {
            // Any mouse-up that tunnels through this control ends drag tracking, even one that did
            // not start on the header.
            base.OnPreviewMouseUp(e);
            _isPressed = false;
        }

        /// <summary>
        ///  Wird beim Ändern der Eigenschaft VisualParent aufgerufen.
        /// </summary>
        protected override void OnVisualParentChanged(DependencyObject oldParent)
        {
            base.OnVisualParentChanged(oldParent);
            // Recomputed each time the control is reparented; CanFloat is not changed here.
            IsWithinFloatingWindow = (ParentWindow as SiCFloatingWindow) != null;
        }

        /// <summary>
        ///     wird aufgerufen, wenn sich ein Property dieses Controls geändert hat
        /// </summary>
        /// <param name="e"></param>
        protected override void OnPropertyChanged(DependencyPropertyChangedEventArgs e)
        {
            base.OnPropertyChanged(e);
            if (IsWithinFloatingWindow)
            {
                // While hosted in a floating window, a change of any of this control's four size
                // limits is copied onto that window at once.
                if (e.Property == MinWidthProperty
                    || e.Property == MaxWidthProperty
                    || e.Property == MinHeightProperty
                    || e.Property == MaxHeightProperty)
                {
                    ApplyMinAndMaxSizes();
                }
            }
        }

        #endregion

        #region event-handling

        /// <summary>
        /// Three cases in order: a press-and-drag on a docked control that may float, a
        /// press-and-drag inside a floating window, which moves that window, and anything else,
        /// which only records the pointer as the next drag reference.
        /// </summary>
        private void HeaderElement_MouseMove(object sender, MouseEventArgs e)
        {
            var newLocation = e.GetPosition(this);

            if (!HasFloatingWindow && CanFloat && e.LeftButton == MouseButtonState.Pressed && _isPressed)
            {
                // Either axis reaching MinDragDistance is enough, e.g. from (20,8) to (20,13)
                // detaches. SetCurrentValue reaches Float through the IsFloating callback while
                // keeping any binding on IsFloating, and clearing _isPressed prevents a second
                // trigger within the same press.
                if (Math.Abs(newLocation.X - _lastPosition.X) >= MinDragDistance || Math.Abs(newLocation.Y - _lastPosition.Y) >= MinDragDistance)
                {
                    SetCurrentValue(IsFloatingProperty, true);
                    _isPressed = false;
                }
            }
            else if (IsWithinFloatingWindow && ParentWindow != null && e.LeftButton == MouseButtonState.Pressed && _isPressed)
            {
                if (CanBeMovedWhenFloating)
                {
                    // A maximized window is restored to normal before DragMove moves it with the
                    // pointer; the return below skips updating _lastPosition.
                    if (ParentWindow.WindowState == WindowState.Maximized)
                    {
                        ParentWindow.WindowState = WindowState.Normal;
                    }
                    ParentWindow.DragMove();
                }
                return;
            }
            else
            { 
                _lastPosition = newLocation;
            }
        }

        private void HeaderElement_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Only marks the press; the position is not recorded here, so the drag distance is
            // measured from the last move seen before the press.
            _isPressed = true;
        }

        private void FloatingWindow_LocationChanged(object sender, EventArgs e)
        {
            /* floatingwindow kann bereits auf null zurückgesetzt sein, wenn IsFloating=false wurde */
            if (FloatingWindow == null)
                return;

            // Moves made by the user or by Float are stored with SetCurrentValue, keeping bindings
            // on FloatingLocation, so the next Float reopens at that spot; moves made by
            // OnFloatingLocationChanged are skipped by the flag.
            if (!_ignoreLocationChanged)
            {
                var newLocation = new Point(FloatingWindow.Left, FloatingWindow.Top);
                SetCurrentValue(FloatingLocationProperty, newLocation);
            }
        }

        private void FloatingWindow_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            // Copied to a local so the null check and the reads below all use the same window.
            var window = FloatingWindow;

            if (window == null)
            {
                return;
            }

            if (!_ignoreFloatingSizeChanged)
            {
                // A NaN Width or Height means the window has no explicit size, and then only
                // SizeToContent is recorded; otherwise the actual size is stored, e.g. a window
                // resized to 400 by 300 sets FloatingSize to (400,300). SizeToContent is recorded
                // in both cases so a reopened window uses the same mode.
                if (!double.IsNaN(window.Width) && !double.IsNaN(window.Height))
                {
                    var newSize = new Size(window.ActualWidth, window.ActualHeight);
                    SetCurrentValue(FloatingSizeProperty, newSize);
                }

                SetCurrentValue(FloatingSizeToContentProperty, window.SizeToContent);
            }
        }

        private void FloatingWindow_Closed(object sender, EventArgs e)
        {
            /* das bedeutet, dass das FloatingWindow seine Verbindung beendet hat mit IsFloating=false */
            _isWindowClosing = true;
            // SetCurrentValue keeps any binding on IsFloating, and the change runs
            // OnIsFloatingChanged, which reaches Unfloat while CanFloat is true and the control is
            // not inside a floating window.
            SetCurrentValue(IsFloatingProperty, false);
        }

        #endregion
    }
}
