/*
 * Implements one step of a step menu as a templated content control whose template state and
 * container style follow from its place among its visible siblings. Changes to visibility, visual
 * parent or IsExpanded run UpdateStepMenuItemTypes. That method walks up to the nearest items-host
 * panel, gives every visible sibling StartArrow, ContinuousArrow, StopArrow or Single, and then
 * asks the owning SiCStepMenu to invalidate item properties. Each new type runs UpdateStyle, which
 * reapplies the owner's container style or style selector so that a style can be chosen per type.
 * Expansion changes only through SetOptionalExpanded, which IsOptional changes call with the
 * menu's AreOptionalsExpanded. UpdateVisualStates maps the three-valued IsExpanded to the
 * Expanded, Shrinked or Collapsed template states.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.ComponentModel;

namespace FenraNo.StepMenu
{
    /// <summary>
    /// Repraesentiert ein einzelnes Menu-Item des SiCStepMenu-Controls 
    /// </summary>
    public class SiCStepMenuItem : ContentControl
    {
        #region ctor

        static SiCStepMenuItem()
        {
            // Points the theme lookup at this type, so the default template comes from a style
            // keyed by SiCStepMenuItem rather than by ContentControl.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(SiCStepMenuItem), new FrameworkPropertyMetadata(typeof(SiCStepMenuItem)));
            // Hooks Visibility on every item, so hiding or showing any item recomputes the step
            // types of all its siblings; the visible list decides which item counts as first and
            // which as last.
            VisibilityProperty.OverrideMetadata(typeof(SiCStepMenuItem), new FrameworkPropertyMetadata(new PropertyChangedCallback(VisibilityPropertyChanged)));
        }

        public SiCStepMenuItem()
        {
            // Loaded and Unloaded go to virtual methods, so subclasses can extend the attach and
            // detach steps without adding more event handlers.
            Loaded   += (sender, e) => OnLoaded(e);
            Unloaded += (sender, e) => OnUnloaded(e);
        }

        protected virtual void OnLoaded(RoutedEventArgs e)
        {
            // Handlers are attached on load and removed in OnUnloaded, so an item taken out of the
            // tree stops reacting to enable changes, and a later reload attaches them again.
            IsEnabledChanged += SiCStepMenuItem_IsEnabledChanged;
            LayoutUpdated    += SiCStepMenuItem_LayoutUpdated;

            // The template is applied before the first state update, so its visual state groups
            // exist when GoToState runs; transitions are off, so the initial state appears without
            // animation.
            ApplyTemplate();
            UpdateVisualStates(false);
        }

        protected virtual void OnUnloaded(RoutedEventArgs e)
        {
            // Removes the same two handlers that OnLoaded adds, keeping subscriptions balanced
            // over each load and unload cycle.
            IsEnabledChanged -= SiCStepMenuItem_IsEnabledChanged;
            LayoutUpdated    -= SiCStepMenuItem_LayoutUpdated;
        }

        void SiCStepMenuItem_LayoutUpdated(object sender, EventArgs e)
        {
        }
        #endregion ctor


        #region IsExpanded

        /// <summary>
        /// Three-valued flag: true shows the item expanded, false shrunk and null collapsed, as
        /// UpdateVisualStates maps it. It starts as true. Outside code can read it but not set it,
        /// and the private setter is called only from SetOptionalExpanded.
        /// </summary>
        private static readonly DependencyPropertyKey IsExpandedPropertyKey =
                                           DependencyProperty.RegisterReadOnly ( "IsExpanded"
                                                                               , typeof(bool?)
                                                                               , typeof(SiCStepMenuItem)
                                                                               , new PropertyMetadata((bool?)true,  IsExpandedPropertyChanged)
                                                                               );
        public static readonly DependencyProperty IsExpandedProperty = IsExpandedPropertyKey.DependencyProperty;

        /// <summary>
        /// Liefert bzw. setzt ob das StepMenuItem expandiert ist
        /// </summary>
        public bool? IsExpanded
        {
            get { return (bool?)GetValue(IsExpandedPropertyKey.DependencyProperty); }
            private set { SetValue(IsExpandedPropertyKey, value); } 
        }
        
        private static void IsExpandedPropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            var smItem = sender as SiCStepMenuItem;
            if (smItem != null)
                smItem.OnIsExpandedChanged((bool?)args.OldValue, (bool?)args.NewValue);
        }
 
        private void OnIsExpandedChanged(bool? oldValue, bool? newValue)
        {
            // The old and new values are not used. Expansion can change which siblings count as
            // visible neighbours, so the types of all siblings are recomputed first, and then the
            // template moves to the matching state with transitions.
            UpdateStepMenuItemTypes();
            UpdateVisualStates(true);
        }


        #endregion IsExpanded



        #region IsConfirmVisible

        public static readonly DependencyProperty IsConfirmVisibleProperty = DependencyProperty.Register("IsConfirmVisible", typeof (bool), typeof (SiCStepMenuItem), new PropertyMetadata(false, IsConfirmVisiblePropertyChanged));

        /// <summary>
        /// While this is true, SetOptionalExpanded ignores requests to expand, so the item keeps
        /// its current expansion.
        /// </summary>
        public bool IsConfirmVisible
        {
            get { return (bool)GetValue(IsConfirmVisibleProperty); }
            set { SetValue(IsConfirmVisibleProperty, value); }
        }

        private static void IsConfirmVisiblePropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            var smItem = sender as SiCStepMenuItem;
        }

        #endregion IsConfirmVisible


        #region IsOptional

        public static readonly DependencyProperty IsOptionalProperty = DependencyProperty.Register("IsOptional", typeof (bool), typeof (SiCStepMenuItem), new PropertyMetadata(false, IsOptionalPropertyChanged));

        /// <summary>
        /// Liefert bzw. setzt ob das StepMenuItem optional ist.
        /// Ein nicht optionales StepMenuItem ist immer expandiert.
        /// </summary>
        public bool IsOptional
        {
            get { return (bool)GetValue(IsOptionalProperty); }
            set { SetValue(IsOptionalProperty, value); }
        }

        private static void IsOptionalPropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            // Changing IsOptional first lets the owning SiCStepMenu recount its optional items,
            // then reapplies the menu's current AreOptionalsExpanded to this item. An item made
            // non-optional is therefore forced back to expanded. An item not yet hosted by a
            // SiCStepMenu gets neither update here.
            var si = sender as SiCStepMenuItem;
            if (si != null)
            {
                var menu = ItemsControl.ItemsControlFromItemContainer(si) as SiCStepMenu;
                if (menu != null)
                {
                    menu.UpdateHasOptionalItems();
                    
                    si.SetOptionalExpanded(menu.AreOptionalsExpanded);
                }
            }
        }

        #endregion IsOptional


        #region IsTextCollapsed

        public static readonly DependencyProperty IsTextCollapsedProperty =
            DependencyProperty.Register("IsTextCollapsed", typeof(Boolean), typeof(SiCStepMenuItem),
            new FrameworkPropertyMetadata(false));

        /// <summary>
        /// Liefert bzw. setzt ob der Text innerhalb des StepMenuItems collapsed ist
        /// </summary>
        [Category("Evvovik")]
        [BrowsableAttribute(true)]
        [Description("Property die angibt, ob der text innerhalb des StepMenuItems collapsed ist")]
        public bool IsTextCollapsed
        {
            get { return (bool)GetValue(IsTextCollapsedProperty); }
            set { SetValue(IsTextCollapsedProperty, value); }
        }

        #endregion IsTextCollapsed


        #region IsMouseOverEffectEnabled

        public static readonly DependencyProperty IsMouseOverEffectEnabledProperty =
            DependencyProperty.Register("IsMouseOverEffectEnabled", typeof(Boolean), typeof(SiCStepMenuItem),
            new FrameworkPropertyMetadata(false));

        /// <summary>
        /// Bestimmt ob der MouseOver-Effekt angezeigt werden soll oder nicht.
        /// </summary>
        [Category("Evvovik")]
        [BrowsableAttribute(true)]
        [Description("Bestimmt ob der MouseOver-Effekt angezeigt werden soll oder nicht.")]
        public bool IsMouseOverEffectEnabled
        {
            get { return (bool)GetValue(IsMouseOverEffectEnabledProperty); }
            set { SetValue(IsMouseOverEffectEnabledProperty, value); }
        }
        #endregion IsMouseOverEffectEnabled



        #region IsSelected

        public static readonly DependencyProperty IsSelectedProperty =
               DependencyProperty.Register("IsSelected", typeof(bool), typeof(SiCStepMenuItem),
               new FrameworkPropertyMetadata(false, IsSelectedPropertyChanged));

        /// <summary>
        /// Liefert bzw. setzt ob das Item als Selected markiert ist.
        /// </summary>
        public bool IsSelected
        {
            get { return (bool)GetValue(IsSelectedProperty); }
            set { SetValue(IsSelectedProperty, value); }
        }

        private static void IsSelectedPropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            // A change of selection only refreshes the template state, and the state chosen in
            // UpdateVisualStates depends on IsExpanded alone.
            var item = sender as SiCStepMenuItem;
            if (item != null)
            {
                item.UpdateVisualStates(true);
            }
        }

        #endregion IsSelected


        #region IsPressed

        [Browsable(true)]
        [Category("Evvovik")]
        [Description("Liefert true wenn die maus auf das control drückt.")]
        public static readonly DependencyProperty IsPressedProperty =
            DependencyProperty.Register("IsPressed", typeof(Boolean), typeof(SiCStepMenuItem),
            new FrameworkPropertyMetadata(false, IsPressedPropertyChanged));


        /// <summary>
        /// A settable property that nothing in this class drives from mouse input; like selection,
        /// a change only refreshes the expansion state.
        /// </summary>
        public bool IsPressed
        {
            get { return (bool)GetValue(IsPressedProperty); }
            set { SetValue(IsPressedProperty, value); }
        }

        private static void IsPressedPropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            var item = sender as SiCStepMenuItem;
            if (item != null)
            {
                item.UpdateVisualStates(true);
            }
        }
        #endregion IsPressed


        #region IsSelectionRequested

        /// <summary>
        /// Registered without a change callback, so setting it causes no reaction inside this
        /// class.
        /// </summary>
        public static readonly DependencyProperty IsSelectionRequestedProperty =
              DependencyProperty.Register("IsSelectionRequested", typeof(bool), typeof(SiCStepMenuItem),
              new FrameworkPropertyMetadata(false, null));

        /// <summary>
        /// Liefert true wenn das StepMenuItem vom user selektiert ist, so dass es gleich seine Funktion ausführt.
        /// </summary>
        public bool IsSelectionRequested
        {
            get { return (bool)GetValue(IsSelectionRequestedProperty); }
            set { SetValue(IsSelectionRequestedProperty, value); }
        }

        #endregion IsSelectionRequested 


        #region StepMenuItemType

        /// <summary>
        /// The item's position among its visible siblings. It starts as Single and is written only
        /// by UpdateStepMenuItemTypes through SetStepMenuItemType.
        /// </summary>
        public static readonly DependencyProperty StepMenuItemTypeProperty = 
            DependencyProperty.Register( "StepMenuItemType", typeof(SiEStepMenuItemType)
                                       , typeof(SiCStepMenuItem)
                                       , new PropertyMetadata(SiEStepMenuItemType.Single, StepMenuItemTypePropertyChanged)
                                       );

        public SiEStepMenuItemType StepMenuItemType
        {
            get { return (SiEStepMenuItemType)GetValue(StepMenuItemTypeProperty); } 
            private set { SetValue(StepMenuItemTypeProperty, value); }
        }

        private static void StepMenuItemTypePropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            var item = sender as SiCStepMenuItem;
            if (item != null)
            {
                // Each new type reapplies the container style, which lets a selector such as
                // SiCStepMenuItemStyleSelector return a different style for the new type.
                item.UpdateStyle();
            }
        }

        #endregion StepMenuItemType

        #region Margins

        /// <summary>
        /// An attached property, so the margin can be set on any element, including parts inside
        /// the template. It defaults to a zero Thickness and runs no callback on change.
        /// </summary>
        public static readonly DependencyProperty InnerMarginProperty =
            DependencyProperty.RegisterAttached("InnerMargin", typeof(Thickness), typeof(SiCStepMenuItem), 
                 new FrameworkPropertyMetadata(new Thickness(), null));

        public static Thickness GetInnerMargin(DependencyObject obj)
        {
            return (Thickness)obj.GetValue(InnerMarginProperty);
        }

        public static void SetInnerMargin(DependencyObject obj, Thickness value)
        {
            obj.SetValue(InnerMarginProperty, value);
        }

        public static readonly DependencyProperty ContentMarginProperty =
            DependencyProperty.Register("ContentMargin", typeof(Thickness), typeof(SiCStepMenuItem),
            new FrameworkPropertyMetadata(new Thickness(0)));

        /// <summary>
        /// Enthaelt eine Margin um Contentelement je nach SiEStepMenuItemType einzuruecken 
        /// </summary>
        [Description("Enthaelt eine Margin um Contentelement je nach SiEStepMenuItemType einzuruecken")]
        [Browsable(true)]
        [Category("Evvovik")]
        public Thickness ContentMargin
        {
            get { return (Thickness)GetValue(ContentMarginProperty); }
            set { SetValue(ContentMarginProperty, value); }
        }

        public static readonly DependencyProperty ContentPresenterMarginProperty =
            DependencyProperty.Register("ContentPresenterMargin", typeof(Thickness), typeof(SiCStepMenuItem),
            new FrameworkPropertyMetadata(new Thickness(0)));

        /// <summary>
        /// Enthaelt eine Margin um den ContentPresenter je nach SiEStepMenuItemType einzuruecken 
        /// </summary>
        [Browsable(true)]
        [Description("Enthaelt eine Margin um den ContentPresenter je nach SiEStepMenuItemType einzuruecken")]
        [Category("Evvovik")]
        public Thickness ContentPresenterMargin
        {
            get { return (Thickness)GetValue(ContentPresenterMarginProperty); }
            set { SetValue(ContentPresenterMarginProperty, value); }
        }

        public static readonly DependencyProperty StateBarMarginProperty =
            DependencyProperty.Register("StateBarMargin", typeof(Thickness), typeof(SiCStepMenuItem),
            new FrameworkPropertyMetadata(new Thickness(0)));

        /// <summary>
        /// Enthaelt eine Margin um die StateBar je nach SiEStepMenuItemType einzuruecken 
        /// </summary>
        [Description("Enthaelt eine Margin um die StateBar je nach SiEStepMenuItemType einzuruecken")]
        [Browsable(true)]
        [Category("Evvovik")]
        public Thickness StateBarMargin
        {
            get { return (Thickness)GetValue(StateBarMarginProperty); }
            set { SetValue(StateBarMarginProperty, value); }
        }

        public static readonly DependencyProperty ConfirmMarginProperty =
            DependencyProperty.Register("ConfirmMargin", typeof(Thickness), typeof(SiCStepMenuItem),
            new FrameworkPropertyMetadata(new Thickness(0)));

        /// <summary>
        /// Enthaelt eine Margin um den ConfirmButton / Frame je nach SiEStepMenuItemType einzuruecken 
        /// </summary>
        [Category("Evvovik")]
        [Browsable(true)]
        [Description("Enthaelt eine Margin um den ConfirmButton / Frame je nach SiEStepMenuItemType einzuruecken")]
        public Thickness ConfirmMargin
        {
            get { return (Thickness)GetValue(ConfirmMarginProperty); }
            set { SetValue(ConfirmMarginProperty, value); }
        }

        #endregion Margins


        #region Utility Methods

        private static void VisibilityPropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            var item = sender as SiCStepMenuItem;
            // A visibility change recomputes the types of the whole items host the item sits in,
            // not only this item's own type.
            if (item != null)
                item.UpdateStepMenuItemTypes();
        }

        internal bool IsLastVisualItem
        {
            get
            {
                // Returns false at once when the item has no owning items control.
                var parent = ItemsControl.ItemsControlFromItemContainer(this);
                if (parent == null)
                    return false;

                // Climbs visual parents from this item towards the owner. At every Panel on the
                // way, the branch holding this item must be that panel's last child. If the walk
                // reaches the root without meeting the owner, the result is still true.
                for (DependencyObject reference = this, currentParent = null; reference != null && reference != parent; reference = currentParent)
                {
                    currentParent = VisualTreeHelper.GetParent(reference);

                    var panel = currentParent as Panel;
                    if (panel != null)
                    {
                        var panelChildren = panel.Children;
                        // All children count, collapsed ones included, so an item followed only by
                        // hidden siblings is not last here. UpdateStepMenuItemTypes, by contrast,
                        // types only the visible list.
                        if (!ReferenceEquals(panelChildren[panelChildren.Count - 1], reference))
                            return false;
                    }
                }
                return true;
            }
        }

        private void UpdateStyle()
        {
            // Nothing happens when the item has no owning items control.
            var owner = ItemsControl.ItemsControlFromItemContainer(this);
            if (owner != null)
            {
                // The owner's ItemContainerStyle wins. The style selector is asked only when that
                // is null, and it receives the data item behind this container.
                var newStyle = owner.ItemContainerStyle;
                if (newStyle == null)
                {
                    var styleSelector = owner.ItemContainerStyleSelector;
                    if (styleSelector != null)
                        newStyle = styleSelector.SelectStyle(owner.ItemContainerGenerator.ItemFromContainer(this), this);
                }
                // A null result leaves the current Style in place.
                if (newStyle != null)
                    Style = newStyle;
            }
        }

        internal void SetOptionalExpanded(bool? value)
        {
            // A request to expand is dropped while IsConfirmVisible is true. This check comes
            // before the optional rule, so value true on a non-optional item with IsConfirmVisible
            // returns here and keeps the current value.
            if (value == true && IsConfirmVisible)
                return;

            // A non-optional item is always set to true. For example, value false on a
            // non-optional item still gives true. An optional item takes the value as given, null
            // included, and null shows as Collapsed.
            if (!IsOptional)
                value = true;

            IsExpanded = value;
        }

        protected override void OnPropertyChanged(DependencyPropertyChangedEventArgs e)
        {
            // Selection changes are handled before every property change is passed on to the base
            // class.
            if (e.Property == IsSelectedProperty)
            {
                UpdateVisualStates(true);
            }

            base.OnPropertyChanged(e);
        }

        private void UpdateVisualStates(bool useTransitions)
        {
            // An item without a logical parent gets its state set at once, even when transitions
            // are requested.
            if (useTransitions && (LogicalTreeHelper.GetParent(this) == null))
                    useTransitions = false;

            var isExpanded = IsExpanded;
            // The state is chosen from IsExpanded only: true gives Expanded and false gives
            // Shrinked.
            if (isExpanded == true)
                VisualStateManager.GoToState(this, "Expanded", useTransitions);
            else if (isExpanded == false)
                VisualStateManager.GoToState(this, "Shrinked", useTransitions);
            else
                if (!VisualStateManager.GoToState(this, "Collapsed", useTransitions))
                    VisualStateManager.GoToState(this, "Shrinked", useTransitions);
        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            // A newly applied template starts in the state that matches the current IsExpanded.
            UpdateVisualStates(true);
        }

        protected override void OnVisualParentChanged(DependencyObject oldParent)
        {
            // Moving into or out of a panel changes the set of siblings, so types are recomputed
            // before base handling. The walk uses VisualTreeHelper, which already sees the new
            // parent.
            UpdateStepMenuItemTypes();
            base.OnVisualParentChanged(oldParent);
        }

        private void UpdateStepMenuItemTypes()
        {
            // Recomputes the type of every visible item in the nearest items-host panel above this
            // item. The walk climbs visual parents until it reaches the owning SiCStepMenu, or the
            // visual root when there is no such owner.
            var sm = ItemsControl.ItemsControlFromItemContainer(this) as SiCStepMenu;
            // Without a SiCStepMenu owner the arrow end is false, so the walk stops at the first
            // items host.
            var hasArrowEnd = sm != null && sm.HasArrowEnd;
            IList<DependencyObject> visibleItems = null;

            // Find out where we are in the item host.
            for (DependencyObject reference = this, parent = null; reference != null && reference != sm; reference = parent)
            {
                parent = VisualTreeHelper.GetParent(reference);

                var panel = parent as Panel;
                if (panel != null && panel.IsItemsHost)
                {
                    UIElementCollection visibleElements = panel.Children;

                    // Only the first, innermost items host supplies the visible list. Outer hosts
                    // are examined only while an arrow end is still possible.
                    if (visibleItems == null)
                    {
                        // Step 1 : find out which items are Visible
                        visibleItems = SiCWpfTools.ListNotCollapsed(visibleElements);
                        if (hasArrowEnd)
                            continue;
                        break;
                    }

                    // An arrow end is only kept if all enclosing item hosts end with this branch
                    if (!ReferenceEquals(visibleElements[visibleElements.Count - 1], reference))
                    {
                        // An outer host with a later child means this branch does not end the
                        // menu, so the last visible item will get StopArrow after all.
                        hasArrowEnd = false;
                        break;
                    }
                }
            }

            // visibleItems stays null when no items-host panel lies on the walk, and then no type
            // changes.
            if (visibleItems != null)
            {
                // Step 2 : Update the state of all items
                int count = visibleItems.Count;
                // A single visible item is both first and last. It gets Single, or StartArrow when
                // the arrow end survived the walk.
                if (count == 1)
                {
                    // We have one visible item
                    SetStepMenuItemType((UIElement)visibleItems[0], hasArrowEnd ? SiEStepMenuItemType.StartArrow : SiEStepMenuItemType.Single);
                }
                else
                {
                    // For three visible items without an arrow end the types are StartArrow,
                    // ContinuousArrow and StopArrow; with an arrow end the last one is
                    // ContinuousArrow too. An empty list assigns nothing.
                    for (var k = 0; k < count; k++)
                    {
                        SiEStepMenuItemType itemType;

                        if (k == 0)
                            itemType = SiEStepMenuItemType.StartArrow;
                        else
                            if ((!hasArrowEnd && k + 1 == count))
                                itemType = SiEStepMenuItemType.StopArrow;
                            else
                                itemType = SiEStepMenuItemType.ContinuousArrow;

                        // Handle each visible item
                        SetStepMenuItemType((UIElement)visibleItems[k], itemType);
                    }
                }
            }

            // The menu is told to invalidate item properties after every recomputation, even when
            // no type was assigned.
            if (sm != null)
                sm.InvalidateItemProperties();
        }

        private static void SetStepMenuItemType(UIElement uiElement, SiEStepMenuItemType itemType)
        {
            // Children that are not SiCStepMenuItem instances are skipped. Setting the type runs
            // StepMenuItemTypePropertyChanged and so UpdateStyle.
            var stepMenuItem = uiElement as SiCStepMenuItem;
            if (stepMenuItem != null)
                stepMenuItem.StepMenuItemType = itemType;
        }

        /// <summary>
        /// Kann ggf. aufgerufen werden, um das control selbst zu initialisieren
        /// </summary>
        /// <param name="item"></param>
        internal void PrepareForItem(DependencyObject item)
        {
            // The item argument is not used. Preparing only sets the visual state to match
            // IsExpanded, without transitions.
            UpdateVisualStates(false);
        }
        #endregion Utility Methods

        private void SiCStepMenuItem_IsEnabledChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // Enabling or disabling refreshes the state with transitions. This handler is attached
            // only while the item is loaded.
            UpdateVisualStates(true);
        }
    }
}
