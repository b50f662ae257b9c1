/*
 * Shows a borderless, transparent window laid over the client area of an owner window, and keeps
 * it in place as the owner moves, resizes or changes its WindowStyle. The constructor saves owner
 * state (its EffectLayerSourceID and its root element's ClipToBounds) and then overwrites it. It
 * sets the owner's EffectLayerSourceID and this window's EffectSources to the same process-wide
 * GUID string. The Unloaded handler restores the saved state and detaches the owner handlers.
 * RefreshOwnerToMargin computes the inset that RefreshBounds reads, so the two always run in that
 * order. The static constructor registers the dependency properties and a class-wide CloseWindow
 * command binding.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.ComponentModel;

namespace FenraNo.CustomControls
{
    public class SiCModalWindow: SiCWindow
    {
        #region Fields
        /// <summary>
        /// Created once in the static constructor, so every instance and every owner it touches
        /// share the same GUID string.
        /// </summary>
        private static string BlurId = null;
        /// <summary>
        /// The owner's EffectLayerSourceID before this window overwrote it; null makes Unloaded
        /// clear the property instead of setting it back.
        /// </summary>
        private Object _oldBlurIdCache = null;
        /// <summary>
        /// ClipToBounds of the owner's first visual child before it was forced to true, restored in
        /// Unloaded.
        /// </summary>
        private Boolean _oldClipToBoundsCache = false;
        /// <summary>
        /// Inset from the owner's outer bounds, set by RefreshOwnerToMargin and read by
        /// RefreshBounds; all zero until the first refresh.
        /// </summary>
        private Thickness _marginToOwner;
        #endregion
        #region DependencyProperties

        public static readonly DependencyProperty HasCloseButtonProperty;
        public static readonly DependencyProperty HasHeaderProperty;
        public static readonly DependencyProperty ShowOnlyContentProperty;
        public static readonly DependencyProperty DimOpacityProperty;
        public static readonly DependencyProperty ContentWidthProperty;
        public static readonly DependencyProperty ContentHeightProperty;
        public static readonly DependencyProperty ContentMinWidthProperty;
        public static readonly DependencyProperty ContentMinHeightProperty;
        public static readonly DependencyProperty ContentMarginProperty;
        public static readonly DependencyProperty HeaderBackgroundProperty;

        #endregion
        #region Routed Events and Commands

        /// <summary>
        /// Executed and CanExecute for this command are bound for the whole class in the static
        /// constructor, so any SiCModalWindow handles it without instance bindings.
        /// </summary>
        public static RoutedCommand CloseWindow { get; private set; }
        #endregion
        #region Public Properties
        /// <summary>
        /// Gibt zurück oder setzt einen Wert, der festlegt, ob in der Bubble der Close-Button angezeigt werden soll. Der Default ist true
        /// </summary>
        [Description("Gibt zurück oder setzt einen Wert, der festlegt, ob in der Bubble der Close-Button angezeigt werden soll. Der Default ist true")]
        [Browsable(true)]
        [Category("Evvovik")]
        public Boolean HasCloseButton
        {
            get { return (Boolean)GetValue(HasCloseButtonProperty); }
            set { SetValue(HasCloseButtonProperty, value); }
        }

        /// <summary>
        /// Gibt zurück oder setzt einen Wert, der festlegt, ob das Fenster bzw. die Bubble einen Header hat. Der Default ist true
        /// </summary>
        [Description("Gibt zurück oder setzt einen Wert, der festlegt, ob das Fenster bzw. die Bubble einen Header hat. Der Default ist true")]
        [Browsable(true)]
        [Category("Evvovik")]
        public Boolean HasHeader
        {
            get { return (Boolean)GetValue(HasHeaderProperty); }
            set { SetValue(HasHeaderProperty, value); }
        }

        /// <summary>
        /// Gibt zurück oder setzt einen Wert, der festlegt, ob nur der Content ohne Bubble angezeigt werden soll. Der Default ist false
        /// </summary>
        [Description("Gibt zurück oder setzt einen Wert, der festlegt, ob die Bubble angezeigt werden soll. Der Default ist true")]
        [Browsable(true)]
        [Category("Evvovik")]
        public Boolean ShowOnlyContent
        {
            get { return (Boolean)GetValue(ShowOnlyContentProperty); }
            set { SetValue(ShowOnlyContentProperty, value); }
        }

        /// <summary>
        /// Gibt zurück oder setzt die Opacity zum Dimmen Hintergrundes. Der Default ist 0
        /// </summary>
        [Description("Gibt zurück oder setzt die Opacity zum Dimmen Hintergrundes. Der Default ist 0")]
        [Browsable(true)]
        [Category("Evvovik")]
        public Double DimOpacity
        {
            get { return (Double)GetValue(DimOpacityProperty); }
            set { SetValue(DimOpacityProperty, value); }
        }

        /// <summary>
        /// Gibt zurück oder setzt die Breite des Contents, der angezeigt werden soll.
        /// </summary>
        [Description("Gibt zurück oder setzt die Breite des Contents, der angezeigt werden soll.")]
        [Browsable(true)]
        [Category("Evvovik")]
        public Double ContentWidth
        {
            get { return (Double)GetValue(ContentWidthProperty); }
            set { SetValue(ContentWidthProperty, value); }
        }

        /// <summary>
        /// Gibt zurück oder setzt die Höhe des Contents, der angezeigt werden soll.
        /// </summary>
        [Description("Gibt zurück oder setzt die Höhe des Contents, der angezeigt werden soll.")]
        [Browsable(true)]
        [Category("Evvovik")]
        public Double ContentHeight
        {
            get { return (Double)GetValue(ContentHeightProperty); }
            set { SetValue(ContentHeightProperty, value); }
        }

        /// <summary>
        /// Gibt zurück oder setzt die minimale Breite des Contents, der angezeigt werden soll.
        /// </summary>
        [Description("Gibt zurück oder setzt die minimale Breite des Contents, der angezeigt werden soll.")]
        [Browsable(true)]
        [Category("Evvovik")]
        public Double ContentMinWidth
        {
            get { return (Double)GetValue(ContentMinWidthProperty); }
            set { SetValue(ContentMinWidthProperty, value); }
        }

        /// <summary>
        /// Gibt zurück oder setzt die minimale Höhe des Contents, der angezeigt werden soll.
        /// </summary>
        [Description("Gibt zurück oder setzt die minimale Höhe des Contents, der angezeigt werden soll.")]
        [Browsable(true)]
        [Category("Evvovik")]
        public Double ContentMinHeight
        {
            get { return (Double)GetValue(ContentMinHeightProperty); }
            set { SetValue(ContentMinHeightProperty, value); }
        }

        /// <summary>
        /// Gibt zurück oder setzt die Margin des Contents, der angezeigt werden soll.
        /// </summary>
        [Description("Gibt zurück oder setzt die Margin des Contents, der angezeigt werden soll.")]
        [Browsable(true)]
        [Category("Evvovik")]
        public Thickness ContentMargin
        {
            get { return (Thickness)GetValue(ContentMarginProperty); }
            set { SetValue(ContentMarginProperty, value); }
        }

        /// <summary>
        /// Gibt zurück oder setzt den Background des Headers.
        /// </summary>
        [Description("Gibt zurück oder setzt den Background des Headers.")]
        [Browsable(true)]
        [Category("Evvovik")]
        public Brush HeaderBackground
        {
            get { return (Brush)GetValue(HeaderBackgroundProperty); }
            set { SetValue(HeaderBackgroundProperty, value); }
        }

        #endregion
        #region Constructor
        public SiCModalWindow()
            :this(null)
        {
            // Only this constructor path, where the owner falls back to the main window, attaches
            // the visibility handler: becoming visible calls SiCWindowService.HideAllChildWindows
            // with this window, and becoming hidden calls UnhideAllChildWindows.
            this.IsVisibleChanged += delegate(object s, DependencyPropertyChangedEventArgs e) { if (this.IsVisible) { SiCWindowService.HideAllChildWindows(this); } else { SiCWindowService.UnhideAllChildWindows(this); } };
        }

        /// <summary>
        /// A null owner is replaced by Application.Current.MainWindow; if that is also null,
        /// ArgumentNullException is thrown and no window state is changed.
        /// </summary>
        public SiCModalWindow(Window owner)
        {
            if (owner == null)
            {
                owner = Application.Current.MainWindow;
            }
            if (owner != null)
            {
                // Set to true while the window exists and set back to false in the Unloaded
                // handler.
                this.SetValue(SiCWindowService.SuppressesLockProperty, true);
                // Must be read before the owner's EffectLayerSourceID is overwritten further down,
                // or the original value would be lost.
                _oldBlurIdCache = owner.GetValue(PritaTia.Behavior.SiCEffectLayerManager.EffectLayerSourceIDProperty);
                this.SetValue(PritaTia.Behavior.SiCManagedEffectLayerPresenter.EffectSourcesProperty, SiCModalWindow.BlurId);
                // Only the owner's first visual child is changed; if it is not a FrameworkElement,
                // clipping is left alone and the cache keeps false.
                FrameworkElement rootselement = VisualTreeHelper.GetChild(owner, 0) as FrameworkElement;
                if (rootselement != null)
                {
                    _oldClipToBoundsCache = rootselement.ClipToBounds;
                    rootselement.ClipToBounds = true;
                }
                this.Owner = owner;
                // Each handler added here is removed in Unloaded; removal with a fresh delegate
                // works because delegates compare equal by target and method.
                this.Owner.LocationChanged += new EventHandler(Owner_LocationChanged);
                this.Owner.SizeChanged += new SizeChangedEventHandler(Owner_SizeChanged);
                // WindowStyle has no CLR change event, so a DependencyPropertyDescriptor
                // value-changed callback is used to notice when the owner changes it.
                DependencyPropertyDescriptor dpd = DependencyPropertyDescriptor.FromProperty(Window.WindowStyleProperty, typeof(Window));
                dpd.AddValueChanged(this.Owner, new EventHandler(Owner_WindowStyleChanged));

                owner.SetValue(PritaTia.Behavior.SiCEffectLayerManager.EffectLayerSourceIDProperty, SiCModalWindow.BlurId);
                // WPF requires WindowStyle None whenever AllowsTransparency is true, so both are
                // set together; manual startup location lets RefreshBounds decide the position.
                this.WindowStyle = System.Windows.WindowStyle.None;
                this.AllowsTransparency = true;
                this.WindowStartupLocation = System.Windows.WindowStartupLocation.Manual;
                this.ResizeMode = System.Windows.ResizeMode.NoResize;
                this.WindowState = System.Windows.WindowState.Normal;
                this.ShowInTaskbar = false;
                this.Unloaded += new RoutedEventHandler(SiCModalWindow_Unloaded);



                // The margin must exist before the bounds are computed, because RefreshBounds
                // subtracts it from the owner's size.
                this.RefreshOwnerToMargin();
                this.RefreshBounds();
            }
            else
            {
                throw new ArgumentNullException("owner");
            }
        }
        #endregion
        #region overriden
        static SiCModalWindow()
        {
            // Content sizes default to NaN, so they are unset until given a value; changing any of
            // them or ContentMargin (default 10 on all sides) triggers a new measure pass.
            HasCloseButtonProperty = DependencyProperty.Register("HasCloseButton", typeof(Boolean), typeof(SiCModalWindow), new FrameworkPropertyMetadata(true));
            HasHeaderProperty = DependencyProperty.Register("HasHeader", typeof(Boolean), typeof(SiCModalWindow), new FrameworkPropertyMetadata(true));
            ShowOnlyContentProperty = DependencyProperty.Register("ShowOnlyContent", typeof(Boolean), typeof(SiCModalWindow), new FrameworkPropertyMetadata(false));
            DimOpacityProperty = DependencyProperty.Register("DimOpacity", typeof(Double), typeof(SiCModalWindow), new FrameworkPropertyMetadata((double)0));
            ContentWidthProperty = DependencyProperty.Register("ContentWidth", typeof(Double), typeof(SiCModalWindow), new FrameworkPropertyMetadata(double.NaN, FrameworkPropertyMetadataOptions.AffectsMeasure));
            ContentHeightProperty = DependencyProperty.Register("ContentHeight", typeof(Double), typeof(SiCModalWindow), new FrameworkPropertyMetadata(double.NaN, FrameworkPropertyMetadataOptions.AffectsMeasure));
            ContentMinWidthProperty = DependencyProperty.Register("ContentMinWidth", typeof(Double), typeof(SiCModalWindow), new FrameworkPropertyMetadata(double.NaN, FrameworkPropertyMetadataOptions.AffectsMeasure));
            ContentMinHeightProperty = DependencyProperty.Register("ContentMinHeight", typeof(Double), typeof(SiCModalWindow), new FrameworkPropertyMetadata(double.NaN, FrameworkPropertyMetadataOptions.AffectsMeasure));
            ContentMarginProperty = DependencyProperty.Register("ContentMargin", typeof(Thickness), typeof(SiCModalWindow), new FrameworkPropertyMetadata(new Thickness(10), FrameworkPropertyMetadataOptions.AffectsMeasure));
            HeaderBackgroundProperty = DependencyProperty.Register("HeaderBackground", typeof(Brush), typeof(SiCModalWindow), new FrameworkPropertyMetadata(Brushes.Transparent));

            // One GUID per application domain, made before any instance exists, so every instance
            // sees the same value.
            SiCModalWindow.BlurId = System.Guid.NewGuid().ToString();
            // Makes WPF look up the default style keyed by SiCModalWindow rather than by the base
            // window type.
            FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(SiCModalWindow), new FrameworkPropertyMetadata(typeof(SiCModalWindow)));
            // Alt+F4 closing is off by default for this type; an instance can still set it to
            // true.
            SiCWindow.AllowClosingWithAltF4Property.OverrideMetadata(typeof(SiCModalWindow), new FrameworkPropertyMetadata(false));

            CloseWindow = new RoutedCommand("CloseWindow", typeof(SiCModalWindow));
            // A class command binding applies to every SiCModalWindow instance, so a CloseWindow
            // raised inside the window's content routes up to it.
            CommandManager.RegisterClassCommandBinding(typeof(SiCModalWindow), new CommandBinding(CloseWindow, new ExecutedRoutedEventHandler(OnCloseWindowCommand), new CanExecuteRoutedEventHandler(OnCanCloseWindowCommand)));
        }

        private static void OnCloseWindowCommand(Object sender, ExecutedRoutedEventArgs e)
        {
            // The sender is the window whose class binding caught the command; anything else is
            // ignored.
            SiCModalWindow wnd = (sender as SiCModalWindow);
            if (wnd != null)
            {
                wnd.Close();
            }
        }

        private static void OnCanCloseWindowCommand(Object sender, CanExecuteRoutedEventArgs e)
        {
            Boolean canExecute = false;
            SiCModalWindow wnd = (sender as SiCModalWindow);
            if (wnd != null)
            {
                // Closing is allowed only once the window is loaded, so the command stays disabled
                // while the window is being built.
                canExecute = wnd.IsLoaded == true;
            }
            e.CanExecute = canExecute;
        }

        /// <summary>
        /// Fits the window inside the owner's bounds minus the margin. Example: owner at X=100,
        /// Y=50, 800x600 with a 7,30,7,7 margin gives Width 786, Height 563, Left 107, Top 80. A
        /// negative width or height, when the owner is smaller than the margin, is clamped to 0.
        /// </summary>
        private void RefreshBounds()
        {
            Rect ownerBounds = SiCFloatingWindow.GetBounds(this.Owner);

            double w = ownerBounds.Width - _marginToOwner.Left - _marginToOwner.Right;
            if (w < 0) { w = 0; }
            double h = ownerBounds.Height - _marginToOwner.Top - _marginToOwner.Bottom;
            if (h < 0) { h = 0; }

            Width = w;
            Height = h;
            Left = ownerBounds.X + _marginToOwner.Left;
            Top = ownerBounds.Y + _marginToOwner.Top;
        }

        private void RefreshOwnerToMargin()
        {
            if (Owner != null)
            {
                // The three bordered styles use 7 on the left, right and bottom and 30 on top;
                // None and any other value use no inset. The value stays unchanged when Owner is
                // null.
                switch (Owner.WindowStyle)
                {
                    case WindowStyle.None:
                        _marginToOwner = new Thickness(0);
                        break;
                    case WindowStyle.SingleBorderWindow:
                        _marginToOwner = new Thickness(7, 30, 7, 7);
                        break;
                    case WindowStyle.ThreeDBorderWindow:
                        _marginToOwner = new Thickness(7, 30, 7, 7);
                        break;
                    case WindowStyle.ToolWindow:
                        _marginToOwner = new Thickness(7, 30, 7, 7);
                        break;
                    default:
                        _marginToOwner = new Thickness(0);
                        break;
                }
            }
        }
        #endregion
        #region Handler

        private void SiCModalWindow_Unloaded(object sender, RoutedEventArgs e)
        {
            // Undoes the constructor's changes in reverse: releases the lock suppression, detaches
            // the owner handlers, then restores the effect layer ID and clipping.
            this.SetValue(SiCWindowService.SuppressesLockProperty, false);
            if (Owner != null)
            {
                this.Owner.LocationChanged -= new EventHandler(Owner_LocationChanged);
                this.Owner.SizeChanged -= new SizeChangedEventHandler(Owner_SizeChanged);
                DependencyPropertyDescriptor dpd = DependencyPropertyDescriptor.FromProperty(Window.WindowStyleProperty, typeof(Window));
                dpd.RemoveValueChanged(this.Owner, new EventHandler(Owner_WindowStyleChanged));
                // If no previous value was cached, the property is cleared instead of set to null,
                // so the owner falls back to its default or inherited value.
                if (_oldBlurIdCache != null)
                {
                    Owner.SetValue(PritaTia.Behavior.SiCEffectLayerManager.EffectLayerSourceIDProperty, _oldBlurIdCache);
                }
                else
                {
                    Owner.ClearValue(PritaTia.Behavior.SiCEffectLayerManager.EffectLayerSourceIDProperty);
                }

                // Reads the owner's first visual child again, so the element found here may differ
                // from the one changed in the constructor.
                FrameworkElement rootselement = VisualTreeHelper.GetChild(Owner, 0) as FrameworkElement;
                if (rootselement != null)
                {
                    rootselement.ClipToBounds = _oldClipToBoundsCache;
                }
            }
        }

        /// <summary>
        /// A style change alters the inset, so the margin is recomputed before the bounds that
        /// depend on it.
        /// </summary>
        private void Owner_WindowStyleChanged(object sender, EventArgs args)
        {
            RefreshOwnerToMargin();
            RefreshBounds();
        }

        private void Owner_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            // The close branch runs only when the sender is this very window; for any other
            // sender, including the owner, only the bounds are refreshed.
            SiCModalWindow wnd = sender as SiCModalWindow;
            if (wnd != null && ReferenceEquals(wnd, this))
            {
                wnd.Close();
                if (wnd.Owner != null)
                {
                    wnd.Owner.BringIntoView();
                }
            }
            RefreshBounds();
        }

        private void Owner_LocationChanged(object sender, EventArgs e)
        {
            // Moving the owner changes only the position part of the result, but all four values
            // are recomputed.
            RefreshBounds();
        }
        #endregion
    }
}
