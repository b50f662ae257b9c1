/*
 * Extends the WPF combo box with a popup effect hook, mouse-leave auto-close and its own item
 * containers. When the drop-down opens it finds the owning Window, caches that window's
 * EffectLayerSourceIDProperty value and its first visual child's ClipToBounds, then sets the
 * window's source id to BlurId and forces clipping on; closing restores both cached values and
 * forgets the window. BlurId is one static string shared by every instance, and OnApplyTemplate
 * writes that same id into the popup child's EffectSourcesProperty, so window and popup refer to
 * one id. The mouse-leave handlers and the placement callback are wired in OnApplyTemplate, so
 * they act only once a template with the named parts has been applied.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;
using SiEffects.Behavior;

namespace FenraNo.CustomControls
{
    /// <summary>
    /// Description for SiCComboBox.
    /// </summary>
    [TemplatePart(Name = TemplatePartNamePopup, Type = typeof(System.Windows.Controls.Primitives.Popup))]
    [TemplatePart(Name = TemplatePartNameToggleButton, Type = typeof(System.Windows.Controls.Primitives.ToggleButton))]
    public class SiCComboBox : ComboBox
    {
        #region Member

        /// <summary>
        /// TemplatePart constant.
        /// </summary>
        private const string TemplatePartNamePopup = "PART_Popup";

        /// <summary>
        /// TemplatePart constant.
        /// </summary>
        private const string TemplatePartNameToggleButton = "PART_ToggleButton";

        /// <summary>
        /// Identifies the blurring effect source of this control.
        /// </summary>
        private static string BlurId;

        /// <summary>
        /// Instanz der aktuellen Popup.
        /// </summary>
        private Popup _currentPopup;

        /// <summary>
        /// Instanz des aktuellen ToggleButton.
        /// </summary>
        private ToggleButton _currentToggleButton;

        /// <summary>
        /// Cached previous desired blurring effect source-ID.
        /// </summary>
        private object _oldBlurIdCache;

        /// <summary>
        /// Cached whether this control should clip its content region to its boundaries before changing blurring-stuff.
        /// </summary>
        private bool _oldClipToBoundsCache;

        /// <summary>
        /// Cached parent Window for this control.
        /// </summary>
        private Window _ownerCache;

        #region Dependency-Properties

        /// <summary>
        /// Identifier is needed to resolve the attached-properties faster.
        /// Dadurch das es sich um ein MVVM Projekt handelt, werden die Properties höchstwahrscheinlich über
        /// Reflection aufgerufen => daher ist es gut einen Identifier zu haben, womit zur Compiletime der
        /// Zugriff auf die Getter/Setter möglich ist.
        /// </summary>
        public static readonly DependencyProperty StylePatternProperty =
            DependencyProperty.RegisterAttached(
            "StylePattern",
            typeof(SiEStylePatternComboBox),
            typeof(SiCComboBox),
            new FrameworkPropertyMetadata(SiEStylePatternComboBox.Default, FrameworkPropertyMetadataOptions.Inherits));

        public static readonly DependencyProperty IsFadedProperty =
         DependencyProperty.Register(
             "IsFaded", typeof(bool), typeof(SiCComboBox), new FrameworkPropertyMetadata(false));

        public static readonly DependencyProperty IsBlurringEnabledProperty =
            DependencyProperty.Register(
                "IsBlurringEnabled", typeof(bool), typeof(SiCComboBox), new FrameworkPropertyMetadata(true));

        /// <summary>
        /// Read only in PrepareContainerForItemOverride, so a change affects containers prepared
        /// afterwards; containers that already exist keep the DataContext they were given.
        /// </summary>
        public static readonly DependencyProperty ForwardItemAsDataContextProperty =
             DependencyProperty.Register(
                 "ForwardItemAsDataContext", typeof(bool), typeof(SiCComboBox), new FrameworkPropertyMetadata(false));

        /// <summary>
        /// Default false; only the two MouseLeave handlers read it, and when true, leaving the
        /// popup or the toggle button closes the drop-down unless the pointer is over the other
        /// part.
        /// </summary>
        public static readonly DependencyProperty AutoClosePopupProperty =
            DependencyProperty.Register(
                "AutoClosePopup", typeof(bool), typeof(SiCComboBox), new FrameworkPropertyMetadata(false));

        #endregion Dependency-Properties

        #region Getter/Setter

        /// <summary>
        /// Gets the <see cref="StylePatternProperty"/>-Property.
        /// </summary>
        [Category("Evvovik")]
        [AttachedPropertyBrowsableForType(typeof(SiCComboBox))]
        [AttachedPropertyBrowsableForType(typeof(SiCComboBoxItem))]
        [Description("Gibt das visuelle Pattern, welches diese SiCComboBox annehmen soll, zurück.")]
        public static SiEStylePatternComboBox GetStylePattern(DependencyObject obj)
        {
            // StylePattern is registered with Inherits, so a value set on the combo box is also
            // seen by descendant elements such as the SiCComboBoxItem containers unless they set
            // their own.
            return (SiEStylePatternComboBox)obj.GetValue(StylePatternProperty);
        }

        /// <summary>
        /// Sets the desired <see cref="StylePatternProperty"/>-Property.
        /// </summary>
        public static void SetStylePattern(DependencyObject obj, SiEStylePatternComboBox value)
        {
            obj.SetValue(StylePatternProperty, value);
        }

        /// <summary>
        /// Gets or Sets the SiCComboBox IsFaded Value.
        /// </summary>
        [Category("Evvovik")]
        [Browsable(true)]
        [Description("Gibt zurück oder setzt einen Wert, der festlegt ob die Ränder des Separator ausgefaded werden. Der Default ist false.")]
        public bool IsFaded
        {
            get { return (bool)GetValue(IsFadedProperty); }
            set { SetValue(IsFadedProperty, value); }
        }

        /// <summary>
        /// Gets or sets whether blurring is enabled for the pop-up window.
        /// </summary>
        [Category("Evvovik")]
        [Browsable(true)]
        [Description("Gibt zurück oder setzt einen Wert, der festlegt ob das Blurring für das Popup-Fenster aktiviert ist. Der Default ist true.")]
        public bool IsBlurringEnabled
        {
            get { return (bool)GetValue(IsBlurringEnabledProperty); }
            set { SetValue(IsBlurringEnabledProperty, value); }
        }

        /// <summary>
        /// Gets or Sets whether the underlying item of a generated <see cref="SiCComboBoxItem"/>-Instance is set as its DataContext.
        /// </summary>
        [Category("Evvovik")]
        [Browsable(true)]
        [Description("Gibt zurück oder setzt einen Wert, der festlegt, ob generierte SiCComboBoxItem-Instanzen das zugrunde liegende Item als DataContext bekommen. Der Default ist false.")]
        public bool ForwardItemAsDataContext
        {
            get { return (bool)GetValue(ForwardItemAsDataContextProperty); }
            set { SetValue(ForwardItemAsDataContextProperty, value); }
        }

        /// <summary>
        /// Boolean der angibt, ob das Popup beim MouseLeave automatisch geschlossen wird.
        /// </summary>
        [Category("Evvovik")]
        [Browsable(true)]
        [Description("Boolean der angibt, ob das Popup beim MouseLeave automatisch geschlossen wird.")]
        public bool AutoClosePopup
        {
            get
            {
                return (bool)GetValue(AutoClosePopupProperty);
            }
            set
            {
                SetValue(AutoClosePopupProperty, value);
            }
        }

        #endregion Getter/Setter

        #endregion Member

        #region Ctor

        /// <summary>
        /// Runs once per type: points the default style key at this type so the theme style for
        /// SiCComboBox applies, and creates the single BlurId that every instance uses as its
        /// effect source id.
        /// </summary>
        static SiCComboBox()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(SiCComboBox), new FrameworkPropertyMetadata(typeof(SiCComboBox)));
            SiCComboBox.BlurId = Guid.NewGuid().ToString();
        }

        #endregion Ctor

        #region Methoden

        /// <summary>
        /// Wenn das DropDown geöffnet wird kreiert er eine neue Optik mit dem aktuell gerenderten Inhalt, als Quelle fürs Blurring-Effekt! Die Optik vom Popup wird damit vermischt.
        /// </summary>
        protected override void OnDropDownOpened(EventArgs e)
        {
            // The base call raises DropDownOpened first, so its handlers run before the window's
            // effect state is changed.
            base.OnDropDownOpened(e);
            // Looked up on each open rather than once at load, so the current owner window is
            // used; if no Window is found nothing is changed here and the close handler skips
            // restoring as well.
            this._ownerCache = SiCVisualTreeTools.FindParent<Window>(this);

            if (this._ownerCache != null)
            {
                // Remembered so closing can put back whatever source id the window had before this
                // drop-down opened.
                this._oldBlurIdCache = this._ownerCache.GetValue(SiCEffectLayerManager.EffectLayerSourceIDProperty);

                if (VisualTreeHelper.GetChild(this._ownerCache, 0) is FrameworkElement tmpOwnerVisual)
                {
                    // Saved before being forced to true so the close path can restore the window's
                    // own setting.
                    this._oldClipToBoundsCache = tmpOwnerVisual.ClipToBounds;
                    // Important - else the PopupBlurring effect scales above the window-OuterBounds and leaks outside the application, so see this:
                    tmpOwnerVisual.ClipToBounds = true;
                }

                // Same BlurId that OnApplyTemplate gave the popup child as its
                // EffectSourcesProperty, so window and popup share one id while the drop-down is
                // open.
                this._ownerCache.SetValue(SiCEffectLayerManager.EffectLayerSourceIDProperty, BlurId);
            }
        }

        protected override void OnDropDownClosed(EventArgs e)
        {
            base.OnDropDownClosed(e);

            if (this._ownerCache != null)
            {
                // A null cache means the window returned null on open; clearing the local value
                // instead of setting null lets the property fall back to its style, inherited or
                // default value.
                if (this._oldBlurIdCache != null)
                {
                    this._ownerCache.SetValue(SiCEffectLayerManager.EffectLayerSourceIDProperty, this._oldBlurIdCache);
                }
                else
                {
                    this._ownerCache.ClearValue(SiCEffectLayerManager.EffectLayerSourceIDProperty);
                }

                // Looks up the first child again instead of caching it and restores the saved
                // ClipToBounds only when it is a FrameworkElement, the same condition used on
                // open.
                if (VisualTreeHelper.GetChild(this._ownerCache, 0) is FrameworkElement tmpOwnerVisual)
                {
                    tmpOwnerVisual.ClipToBounds = this._oldClipToBoundsCache;
                }
            }

            // Dropping the reference makes a repeated close without a new open do nothing, and
            // this control no longer holds on to the window.
            this._ownerCache = null;
        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            // A template without PART_Popup yields null here, which skips the mouse-leave hook,
            // the placement callback and the effect source setup.
            this._currentPopup = GetTemplateChild(TemplatePartNamePopup) as Popup;

            if (this._currentPopup != null)
            {
                this._currentPopup.MouseLeave += this.CurrentPopup_MouseLeave;

                // The popup consults this callback only while its Placement is
                // PlacementMode.Custom; this class does not set Placement itself.
                this._currentPopup.CustomPopupPlacementCallback = this.Popup_CustomPlacement;

                if (this._currentPopup.Child != null)
                {
                    // Only the Child present when the template is applied receives BlurId; a Child
                    // assigned to the popup later would not carry the effect source id.
                    this._currentPopup.Child.SetValue(SiCManagedEffectLayerPresenter.EffectSourcesProperty, BlurId);
                }
            }

            this._currentToggleButton = GetTemplateChild(TemplatePartNameToggleButton) as ToggleButton;

            if (this._currentToggleButton != null)
            {
                // Both parts get a MouseLeave hook because the pointer can leave the drop-down
                // area from the popup or from the button, and each handler checks the other part
                // before closing.
                this._currentToggleButton.MouseLeave += this.CurrentToggleButton_MouseLeave;
            }
        }

        protected override DependencyObject GetContainerForItemOverride()
        {
            return new SiCComboBoxItem();
        }

        protected override bool IsItemItsOwnContainerOverride(object item)
        {
            // Items that already are SiCComboBoxItem serve as their own containers; every other
            // item is wrapped in a new SiCComboBoxItem from GetContainerForItemOverride.
            return item is SiCComboBoxItem;
        }

        protected override void PrepareContainerForItemOverride(DependencyObject element, object item)
        {
            base.PrepareContainerForItemOverride(element, item);

            // Set after the base preparation so the item is the DataContext once preparation ends;
            // when the property is false the container's DataContext is left as base preparation
            // or inheritance made it.
            if (element is SiCComboBoxItem && this.ForwardItemAsDataContext)
            {
                ((SiCComboBoxItem)element).DataContext = item;
            }
        }

        protected override AutomationPeer OnCreateAutomationPeer()
        {
            return base.OnCreateAutomationPeer();
        }

        private void CurrentPopup_MouseLeave(object sender, MouseEventArgs e)
        {
            if (this.AutoClosePopup)
            {
                // Compares the exact runtime type, so only a plain Popup sender passes; it then
                // closes only if the pointer is not over the toggle button, so moving from the
                // list back onto the button keeps the drop-down open.
                if (sender.GetType() == typeof(System.Windows.Controls.Primitives.Popup))
                {
                    if (this._currentToggleButton != null)
                    {
                        if (!this._currentToggleButton.IsMouseOver)
                        {
                            this.IsDropDownOpen = false;
                        }
                    }
                }
            }
        }

        private void CurrentToggleButton_MouseLeave(object sender, MouseEventArgs e)
        {
            if (this.AutoClosePopup)
            {
                // Mirror of the popup handler: leaving the button closes the drop-down only when
                // the pointer did not move into the popup, and does nothing if no popup part was
                // found.
                if (sender.GetType() == typeof(System.Windows.Controls.Primitives.ToggleButton))
                {
                    if (this._currentPopup != null)
                    {
                        if (!this._currentPopup.IsMouseOver)
                        {
                            this.IsDropDownOpen = false;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Offsets are relative to the target's top-left corner and the array order is the order of
        /// preference. Example with a 200x300 popup and a 120x24 target: top-left corners aligned
        /// at (0,0), bottom edges aligned at (0,-276), right edges aligned at (-80,0), and both at
        /// (-80,-276).
        /// </summary>
        private CustomPopupPlacement[] Popup_CustomPlacement(Size popupSize, Size targetSize, Point target)
        {
            CustomPopupPlacement placement1 = new CustomPopupPlacement(new Point(0, 0), PopupPrimaryAxis.Vertical);
            CustomPopupPlacement placement2 = new CustomPopupPlacement(new Point(0, -popupSize.Height + targetSize.Height), PopupPrimaryAxis.Vertical);
            CustomPopupPlacement placement3 = new CustomPopupPlacement(new Point(-popupSize.Width + targetSize.Width, 0), PopupPrimaryAxis.Horizontal);
            CustomPopupPlacement placement4 = new CustomPopupPlacement(new Point(-popupSize.Width + targetSize.Width, -popupSize.Height + targetSize.Height), PopupPrimaryAxis.Horizontal);
            CustomPopupPlacement[] ttplaces = new[] { placement1, placement2, placement3, placement4 };

            return ttplaces;
        }

        #endregion Methoden
    }
}
