/*
 * Hosts a row of toggle buttons and keeps their arrow-shape flags and identifiers in step with the
 * item order. Items that already are SiCToggleButton are shown as they are, and any other item
 * gets a new SiCToggleButton as its container. After every change of the items, and again once the
 * generator reports that containers exist, InvalidateItemPosition runs. Its forward pass sets
 * start arrows and fills in missing ButtonId values; its backward pass drops the end arrow of the
 * last visible button. The other properties are only stored for bindings and the template; this
 * class does not read them.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Collections.Specialized;


namespace FenraNo.CustomControls
{
    public class SiCToggleButtonContainer : ItemsControl
    {
        static SiCToggleButtonContainer()
        {
            FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(SiCToggleButtonContainer), new FrameworkPropertyMetadata(typeof(SiCToggleButtonContainer)));
        }

        public SiCToggleButtonContainer()
        {
            // Subscribed in the constructor because containers for data items are created after
            // OnItemsChanged has run. At that point ContainerFromItem still returns null, so the
            // arrow and id pass has to be repeated once generation finishes.
            ItemContainerGenerator.StatusChanged += OnGeneratorStatusChanged;
        }

        private void OnGeneratorStatusChanged(object sender, EventArgs e)
        {
            // Only the ContainersGenerated status triggers the pass; the generator raises this
            // event for its other statuses too, and those are ignored.
            if (ItemContainerGenerator.Status == System.Windows.Controls.Primitives.GeneratorStatus.ContainersGenerated)
                InvalidateItemPosition();
        }

        public static readonly DependencyProperty IsThreeStateProperty =
            DependencyProperty.Register("IsThreeState",
            typeof(bool),
            typeof(SiCToggleButtonContainer),
            new FrameworkPropertyMetadata(false));

        [Browsable(true)]
        [Category("Evvovik")]
        [Bindable(true)]
        [Description("The IsThreeState property determines whether all ToggleButtons in this control support two or three states.")]
        public bool IsThreeState
        {
            get { return (bool)GetValue(IsThreeStateProperty); }
            set { SetValue(IsThreeStateProperty, value); }
        }

        #region AutoToggle
        public static readonly DependencyProperty AutoToggleProperty =
            DependencyProperty.Register("AutoToggle", typeof(bool), typeof(SiCToggleButtonContainer), new FrameworkPropertyMetadata(true));

        [Description("Gibt zurück oder setzt einen Wert, der die Toggle-Funktionalität aller Buttons sperrt (False) oder nicht (True)>.")]
        [Browsable(true)]
        [Category("Evvovik")]
        public bool AutoToggle
        {
            get { return (bool)GetValue(AutoToggleProperty); }
            set { SetValue(AutoToggleProperty, value); }
        }
        #endregion AutoToggle

        #region StylePattern
        public static readonly DependencyProperty StylePatternProperty =
            DependencyProperty.Register("StylePattern", typeof(SiEStylePatternToggleButtonContainer), typeof(SiCToggleButtonContainer), new FrameworkPropertyMetadata(SiEStylePatternToggleButtonContainer.Default));

        [Category("Evvovik")]
        [Description("Gibt zurück oder setzt das visuelle Pattern welches dieser ToggleButtonContainer annehmen soll.")]
        [Browsable(true)]
        public SiEStylePatternToggleButtonContainer StylePattern
        {
            get { return (SiEStylePatternToggleButtonContainer)GetValue(StylePatternProperty); }
            set { SetValue(StylePatternProperty, value); }
        }

        #endregion StylePattern

        #region GlassPaneThickness

        public static readonly DependencyProperty GlassPaneThicknessProperty =
            DependencyProperty.Register("GlassPaneThickness", typeof(Double), typeof(SiCToggleButtonContainer), new FrameworkPropertyMetadata(4.0));

        [Browsable(true)]
        [Description("Setzt oder gibt zurück die optische Dicke der Glasscheibe.")]
        [Category("Evvovik")]
        public Double GlassPaneThickness
        {
            get { return (Double)GetValue(GlassPaneThicknessProperty); }
            set { SetValue(GlassPaneThicknessProperty, value); }
        }
        #endregion GlassPaneThickness

        #region CurrentButtonId
        /// <summary>
        /// Both ids default to a boxed double NaN, which object.Equals never matches against the
        /// integer ids assigned automatically, so no button counts as current or requested until an
        /// id is set.
        /// </summary>
        public static readonly DependencyProperty CurrentButtonIdProperty =
            DependencyProperty.Register("CurrentButtonId", typeof(object), typeof(SiCToggleButtonContainer), new FrameworkPropertyMetadata(Double.NaN));


        [Description("Gibt den CurrentButtonId an, also den ausgewählten und aktiven Bearbeitungsschritt.")]
        [Browsable(true)]
        [Category("Evvovik")]
        public object CurrentButtonId
        {
            get { return (object)GetValue(CurrentButtonIdProperty); }
            set { SetValue(CurrentButtonIdProperty, value); }
        }
        #endregion CurrentButtonId

        #region RequestedButtonId
        public static readonly DependencyProperty RequestedButtonIdProperty =
            DependencyProperty.Register("RequestedButtonId", typeof(object), typeof(SiCToggleButtonContainer), new FrameworkPropertyMetadata(Double.NaN));


        [Description("Gibt den RequestedButtonId an, also den gerade gedrückten Button, bevor der ausgewählte Step aktiviert wird.")]
        [Browsable(true)]
        [Category("Evvovik")]
        public object RequestedButtonId
        {
            get { return (object)GetValue(RequestedButtonIdProperty); }
            set { SetValue(RequestedButtonIdProperty, value); }
        }
        #endregion RequestedButtonId

        #region ButtonId

        /// <summary>
        /// Attached id for each button; the default null marks a button that InvalidateItemPosition
        /// will number.
        /// </summary>
        public static readonly DependencyProperty ButtonIdProperty =
            DependencyProperty.RegisterAttached("ButtonId", typeof(object), typeof(SiCToggleButtonContainer), new FrameworkPropertyMetadata(null));

        public static object GetButtonId(DependencyObject dobject)
        {
            return dobject.GetValue(ButtonIdProperty);
        }

        public static void SetButtonId(DependencyObject dobject, object value)
        {
            dobject.SetValue(ButtonIdProperty, value);
        }

        #endregion ButtonId

        #region Functions

        /// <summary>
        /// Scans every item, using the item itself when it is a button and its generated container
        /// otherwise. Ids are compared with object.Equals, so the type counts: an int 1 and a
        /// string "1" are different ids.
        /// </summary>
        private bool IsButtonIdUsed(object id)
        {
            for (int j = 0; j < Items.Count; j++)
            {
                // Items whose container has not been generated yield null and are skipped, so
                // their ids are not seen.
                DependencyObject other = Items[j] as SiCToggleButton ?? ItemContainerGenerator.ContainerFromItem(Items[j]);
                if (other != null && Equals(other.GetValue(ButtonIdProperty), id))
                    return true;
            }
            return false;
        }

        private void InvalidateItemPosition()
        {
            // Records whether the first visible button has been met; only that button goes without
            // a start arrow.
            bool firstNotCollapsedFound = false;
            for (int i = 0; i < Items.Count; i++)
            {
                SiCToggleButton button = Items[i] as SiCToggleButton;
                if (button == null)
                    button = ItemContainerGenerator.ContainerFromItem(Items[i]) as SiCToggleButton;
                if (button != null)
                {
                    // A button that is not visible always gets a start arrow, and so does every
                    // visible button after the first. For example, with items hidden, visible,
                    // visible the start flags become true, false, true.
                    if (button.Visibility != Visibility.Visible || firstNotCollapsedFound == true)
                        button.SetValue(CustomControls.Shapes.SiCArrowButtonShape.HasStartArrowProperty, true);
                    else
                    {
                        button.SetValue(CustomControls.Shapes.SiCArrowButtonShape.HasStartArrowProperty, false);
                        firstNotCollapsedFound = true;
                    }
                    // Every button gets an end arrow here; the backward pass below takes it away
                    // from the last visible one.
                    button.SetValue(CustomControls.Shapes.SiCArrowButtonShape.HasEndArrowProperty, true);
                    if (button.GetValue(ButtonIdProperty) == null)
                    {
                        // Missing ids start at the item index and count up past ids already in
                        // use. If buttons 0 and 1 have no id and button 2 holds the int 1, button
                        // 0 gets 0, and button 1 finds 1 taken and gets 2.
                        int id = i;
                        while (IsButtonIdUsed(id))
                            id++;
                        button.SetValue(ButtonIdProperty, id);
                    }
                }
            }

            // Walks from the end and stops at the first visible button found, so only that one
            // loses its end arrow; if no button is visible, every button keeps its end arrow.
            for (int i = Items.Count - 1; i >= 0; i--)
            {
                var button = Items[i] as SiCToggleButton;
                if (button == null)
                    button = ItemContainerGenerator.ContainerFromItem(Items[i]) as SiCToggleButton;
                if (button != null && button.Visibility == Visibility.Visible)
                {
                    button.SetValue(CustomControls.Shapes.SiCArrowButtonShape.HasEndArrowProperty, false);
                    return;
                }
            }
        }
        #endregion Functions

        #region OnEvents
        protected override void OnItemsChanged(NotifyCollectionChangedEventArgs e)
        {
            base.OnItemsChanged(e);
            // Runs after the base handler so Items already reflects the change; for data items the
            // containers may not exist yet, and the generator status handler covers that case.
            InvalidateItemPosition();
        }
        #endregion OnEvents

        #region Overrides
        protected override DependencyObject GetContainerForItemOverride()
        {
            // Each non-button item is wrapped in a plain SiCToggleButton, which
            // InvalidateItemPosition then finds through ContainerFromItem.
            return new SiCToggleButton();
        }

        protected override bool IsItemItsOwnContainerOverride(object item)
        {
            return (item is SiCToggleButton);
        }
        #endregion Overrides
    }
}
