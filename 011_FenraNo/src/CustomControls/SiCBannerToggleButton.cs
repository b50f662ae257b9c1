/*
 * Adds a hover-driven expanded/collapsed banner state to a toggle button and maps it onto two
 * visual states of the template. Hovering expands the banner and leaving collapses it. A click on
 * a collapsed banner only expands it, while a click on an expanded banner is passed to the base
 * toggle. Every checked or unchecked transition collapses the banner again. Each change of
 * IsBannerExpanded calls UpdateStates, and OnApplyTemplate calls it once more so a freshly applied
 * template starts in the matching state. The flag properties hold content, geometry and sizes for
 * the unchecked and checked looks, and nothing in this class reads them.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace FenraNo.CustomControls
{
    /// <summary>
    /// The template must define visual states with these exact names inside a group of this name;
    /// otherwise VisualStateManager.GoToState finds nothing to switch to and the banner keeps its
    /// look.
    /// </summary>
    [TemplateVisualState(Name = TemplateStateNameExpanded, GroupName = TemplateStateGroup)]
    [TemplateVisualState(Name = TemplateStateNameCollapsed, GroupName = TemplateStateGroup)]
    public class SiCBannerToggleButton : SiCToggleButton
    {
        private const string TemplateStateNameExpanded = "STATE_Expanded";
        private const string TemplateStateNameCollapsed = "STATE_Collapsed";
        private const string TemplateStateGroup = "GROUP_BannerState";

        static SiCBannerToggleButton()
        {
            // Points the default style key at this type, so the control picks up a style keyed by
            // its own type instead of the one of its base class.
            FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(SiCBannerToggleButton), new FrameworkPropertyMetadata(typeof(SiCBannerToggleButton)));
        }

        public SiCBannerToggleButton()
        {
            
        }

        #region IsBannerExpanded
        /// <summary>
        /// Defaults to false, so a new button starts collapsed. The change callback fires only when
        /// the value really changes, which is why OnApplyTemplate also calls UpdateStates for the
        /// initial state.
        /// </summary>
        public static readonly DependencyProperty IsBannerExpandedProperty =
            DependencyProperty.Register("IsBannerExpanded",
            typeof(bool),
            typeof(SiCBannerToggleButton),
            new FrameworkPropertyMetadata(false, IsBannerExpandedChanged));

        [Browsable(true)]
        [Description("Gibt zurück oder setzt einen Wert der es ermöglicht den Button als Banner zu expandieren True oder zu collapsen False.")]
        [Category("Evvovik")]
        public bool IsBannerExpanded
        {
            get
            {
                return (bool)GetValue(IsBannerExpandedProperty);
            }
            // The setter is private, so through this property the expanded state is driven only
            // from inside the class: by mouse enter and leave, by OnToggle and by the
            // checked-state handlers.
            private set
            {
                SetValue(IsBannerExpandedProperty, value);
            }
        } 

        /// <summary>
        /// Static callback shared by every instance; the cast skips any sender of another type, and
        /// the instance then plays the matching visual state.
        /// </summary>
        private static void IsBannerExpandedChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            SiCBannerToggleButton button = sender as SiCBannerToggleButton;
            if (button != null)
            {
                button.UpdateStates();
            }
        }
        #endregion IsBannerExpanded

        #region FlagContent

        /// <summary>
        /// No default is given, so FlagContent stays null until set; like the other flag properties
        /// it is only stored here.
        /// </summary>
        public static readonly DependencyProperty FlagContentProperty =
            DependencyProperty.Register("FlagContent", typeof(object), typeof(SiCBannerToggleButton));

        [Description("Gibt zurück oder setzt den visuellen Inhalt des Fähnchens bei einem Banner. Wird nur verwendet, wenn StylePattern auf Banner steht.")]
        [Browsable(true)]
        [Category("Evvovik")]
        public object FlagContent
        {
            get { return GetValue(FlagContentProperty); }
            set { SetValue(FlagContentProperty, value); }
        }

        #endregion FlagContent

        #region FlagContentGeometry

        public static readonly DependencyProperty FlagContentGeometryProperty =
            DependencyProperty.Register("FlagContentGeometry", typeof(Geometry), typeof(SiCBannerToggleButton));

        [Category("Evvovik")]
        [Description("Gibt zurück oder setzt die Geometry, die als Flat-Optik dargestellt werden soll. Diese Geometry wird nur angezeigt wenn die Property FlagContent leer ist. Wird nur verwendet, wenn StylePattern auf Banner steht.")]
        [Browsable(true)]
        public Geometry FlagContentGeometry
        {
            get { return (Geometry)GetValue(FlagContentGeometryProperty); }
            set { SetValue(FlagContentGeometryProperty, value); }
        }

        #endregion FlagContentGeometry

        #region FlagContentGeometryWidth

        /// <summary>
        /// The width and height of the unchecked flag geometry both default to 15.0.
        /// </summary>
        public static readonly DependencyProperty FlagContentGeometryWidthProperty =
            DependencyProperty.Register("FlagContentGeometryWidth", typeof(Double), typeof(SiCBannerToggleButton), new FrameworkPropertyMetadata(15.0));

        [Category("Evvovik")]
        [Browsable(true)]
        [Description("Gibt zurück oder setzt die entsprechende Breite für die FlagContentGeometry. Wird nur verwendet, wenn StylePattern auf Banner steht.")]  
        public Double FlagContentGeometryWidth
        {
            get { return (Double)GetValue(FlagContentGeometryWidthProperty); }
            set { SetValue(FlagContentGeometryWidthProperty, value); }
        }

        #endregion FlagContentGeometryWidth

        #region FlagContentGeometryHeight

        public static readonly DependencyProperty FlagContentGeometryHeightProperty =
            DependencyProperty.Register("FlagContentGeometryHeight", typeof(Double), typeof(SiCBannerToggleButton), new FrameworkPropertyMetadata(15.0));

        [Browsable(true)]
        [Description("Gibt zurück oder setzt die entsprechende Höhe für die FlagContentGeometry. Wird nur verwendet, wenn StylePattern auf Banner steht.")]
        [Category("Evvovik")]
        public Double FlagContentGeometryHeight
        {
            get { return (Double)GetValue(FlagContentGeometryHeightProperty); }
            set { SetValue(FlagContentGeometryHeightProperty, value); }
        }

        #endregion FlagContentGeometryHeight

        #region CheckedFlagContent

        /// <summary>
        /// Checked counterparts of the flag properties above, with the same null and 15.0 defaults;
        /// nothing in this class chooses between the two sets.
        /// </summary>
        public static readonly DependencyProperty CheckedFlagContentProperty =
            DependencyProperty.Register("CheckedFlagContent", typeof(object), typeof(SiCBannerToggleButton));

        [Browsable(true)]
        [Category("Evvovik")]
        [Description("Gibt zurück oder setzt den visuellen Inhalt des Fähnchens bei einem Banner. Wird nur verwendet, wenn StylePattern auf Banner steht. Wird nur verwendet, wenn StylePattern auf Banner steht.")]
        public object CheckedFlagContent
        {
            get { return GetValue(CheckedFlagContentProperty); }
            set { SetValue(CheckedFlagContentProperty, value); }
        }

        #endregion CheckedFlagContent

        #region CheckedFlagContentGeometry

        public static readonly DependencyProperty CheckedFlagContentGeometryProperty =
            DependencyProperty.Register("CheckedFlagContentGeometry", typeof(Geometry), typeof(SiCBannerToggleButton));

        [Description("Gibt zurück oder setzt die Geometry, die als Flat-Optik dargestellt werden soll. Diese Geometry wird nur angezeigt wenn die Property CheckedFlagContent leer ist. Wird nur verwendet, wenn StylePattern auf Banner steht.")]
        [Category("Evvovik")]
        [Browsable(true)]
        public Geometry CheckedFlagContentGeometry
        {
            get { return (Geometry)GetValue(CheckedFlagContentGeometryProperty); }
            set { SetValue(CheckedFlagContentGeometryProperty, value); }
        }

        #endregion CheckedFlagContentGeometry

        #region CheckedFlagContentGeometryWidth

        public static readonly DependencyProperty CheckedFlagContentGeometryWidthProperty =
            DependencyProperty.Register("CheckedFlagContentGeometryWidth", typeof(Double), typeof(SiCBannerToggleButton), new FrameworkPropertyMetadata(15.0));

        [Browsable(true)]
        [Description("Gibt zurück oder setzt die entsprechende Breite für die CheckedFlagContentGeometry. Wird nur verwendet, wenn StylePattern auf Banner steht.")]
        [Category("Evvovik")]
        public Double CheckedFlagContentGeometryWidth
        {
            get { return (Double)GetValue(CheckedFlagContentGeometryWidthProperty); }
            set { SetValue(CheckedFlagContentGeometryWidthProperty, value); }
        }

        #endregion CheckedFlagContentGeometryWidth

        #region CheckedFlagContentGeometryHeight

        public static readonly DependencyProperty CheckedFlagContentGeometryHeightProperty =
            DependencyProperty.Register("CheckedFlagContentGeometryHeight", typeof(Double), typeof(SiCBannerToggleButton), new FrameworkPropertyMetadata(15.0));

        [Description("Gibt zurück oder setzt die entsprechende Höhe für die CheckedFlagContentGeometry. Wird nur verwendet, wenn StylePattern auf Banner steht.")]
        [Browsable(true)]
        [Category("Evvovik")]
        public Double CheckedFlagContentGeometryHeight
        {
            get { return (Double)GetValue(CheckedFlagContentGeometryHeightProperty); }
            set { SetValue(CheckedFlagContentGeometryHeightProperty, value); }
        }

        #endregion CheckedFlagContentGeometryHeight

        #region Functions

        /// <summary>
        /// Passes true for transitions, so switching between expanded and collapsed animates if the
        /// template defines transitions; before a template is applied the call has nothing to act
        /// on.
        /// </summary>
        private void UpdateStates()
        {
            if (this.IsBannerExpanded)
                VisualStateManager.GoToState(this, TemplateStateNameExpanded, true);
            else
                VisualStateManager.GoToState(this, TemplateStateNameCollapsed, true);
        }

        /// <summary>
        /// Collapses the banner after any checked or unchecked change; the guard skips the write
        /// when it is already collapsed, so no state change is triggered needlessly.
        /// </summary>
        private void CheckedStateChanged()
        {
            if (IsBannerExpanded)
                IsBannerExpanded = false;
        }

        #endregion Functions

        #region OnEvents

        /// <summary>
        /// A click runs in two stages: a collapsed banner is first expanded and the check state
        /// stays as it was, and only a click on an expanded banner reaches base.OnToggle. With the
        /// pointer over the button it is already expanded, so the first click toggles, the checked
        /// handler then collapses the banner, and the next click only expands it again. When
        /// AutoToggle is false neither happens and the click has no effect.
        /// </summary>
        protected override void OnToggle()
        {
            if (AutoToggle)
            {
                if (!IsBannerExpanded)
                    IsBannerExpanded = true;
                else
                    base.OnToggle();
            }
        }

        /// <summary>
        /// The base handler runs first so the Unchecked event is raised before the banner
        /// collapses; OnChecked below follows the same order.
        /// </summary>
        protected override void OnUnchecked(RoutedEventArgs e)
        {
            base.OnUnchecked(e);
            CheckedStateChanged();
        }

        protected override void OnChecked(RoutedEventArgs e)
        {
            base.OnChecked(e);
            CheckedStateChanged();
        }

        /// <summary>
        /// Hover is the main trigger for expansion; leaving always collapses, whatever the check
        /// state is.
        /// </summary>
        protected override void OnMouseEnter(MouseEventArgs e)
        {
            base.OnMouseEnter(e);
            IsBannerExpanded = true;
        }

        protected override void OnMouseLeave(MouseEventArgs e)
        {
            base.OnMouseLeave(e);
            IsBannerExpanded = false;
        }

        #endregion OnEvents

        #region OnApplyTemplate

        /// <summary>
        /// The template parts exist only after base.OnApplyTemplate, so the initial visual state is
        /// set here; otherwise a button still holding the default false would show no state until
        /// the value first changed.
        /// </summary>
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            UpdateStates();
        }

        #endregion OnApplyTemplate
    }
}
