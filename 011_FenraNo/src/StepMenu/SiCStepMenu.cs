using System.Windows;
using System.Windows.Controls;

namespace FenraNo.StepMenu
{
    /// <summary>
    /// Menu of steps shown as a row of arrows: an items control whose containers are <see cref="SiCStepMenuItem"/>s.
    /// Each item works out its own arrow shape from its place among the visible items and from
    /// <see cref="HasArrowEnd"/>; optional items are expanded or shrunk together through
    /// <see cref="AreOptionalsExpanded"/>, and <see cref="HasOptionalItems"/> tells whether there are any.
    /// </summary>
    public class SiCStepMenu : ItemsControl
    {
        #region AreOptionalsExpanded

        public static readonly DependencyProperty AreOptionalsExpandedProperty =
            DependencyProperty.Register("AreOptionalsExpanded", typeof(bool), typeof(SiCStepMenu),
                                        new FrameworkPropertyMetadata(true, AreOptionalsExpandedPropertyChanged));

        /// <summary>
        /// Liefert bzw. setzt ob die optionalen StepMenuItems expandiert sind.
        /// </summary>
        public bool AreOptionalsExpanded
        {
            get { return (bool)GetValue(AreOptionalsExpandedProperty); }
            set { SetValue(AreOptionalsExpandedProperty, value); }
        }

        private static void AreOptionalsExpandedPropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            var menu = (SiCStepMenu)sender;
            foreach (var item in menu.Items)
            {
                var container = menu.ItemContainerGenerator.ContainerFromItem(item) as SiCStepMenuItem;
                if (container != null)
                    container.SetOptionalExpanded((bool)args.NewValue);
            }
        }

        #endregion AreOptionalsExpanded

        #region HasArrowEnd

        public static readonly DependencyProperty HasArrowEndProperty =
            DependencyProperty.Register("HasArrowEnd", typeof(bool), typeof(SiCStepMenu),
                                        new FrameworkPropertyMetadata(false, HasArrowEndPropertyChanged));

        /// <summary>
        /// Liefert bzw. setzt ob das letzte sichtbare StepMenuItem in einem Pfeil endet statt abzuschliessen.
        /// </summary>
        public bool HasArrowEnd
        {
            get { return (bool)GetValue(HasArrowEndProperty); }
            set { SetValue(HasArrowEndProperty, value); }
        }

        private static void HasArrowEndPropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            // The items work out their arrow shape when they are placed; placing them again applies the new end.
            var menu = (SiCStepMenu)sender;
            if (menu.HasItems)
                menu.Items.Refresh();
        }

        #endregion HasArrowEnd

        #region HasOptionalItems

        private static readonly DependencyPropertyKey HasOptionalItemsPropertyKey =
            DependencyProperty.RegisterReadOnly("HasOptionalItems", typeof(bool), typeof(SiCStepMenu),
                                                new FrameworkPropertyMetadata(false));

        public static readonly DependencyProperty HasOptionalItemsProperty = HasOptionalItemsPropertyKey.DependencyProperty;

        /// <summary>
        /// Liefert ob mindestens ein StepMenuItem optional ist.
        /// </summary>
        public bool HasOptionalItems
        {
            get { return (bool)GetValue(HasOptionalItemsProperty); }
            private set { SetValue(HasOptionalItemsPropertyKey, value); }
        }

        /// <summary>
        /// Works out <see cref="HasOptionalItems"/> again from the items' containers.
        /// </summary>
        public void UpdateHasOptionalItems()
        {
            bool hasOptionalItems = false;
            foreach (var item in Items)
            {
                var container = ItemContainerGenerator.ContainerFromItem(item) as SiCStepMenuItem;
                if (container != null && container.IsOptional)
                {
                    hasOptionalItems = true;
                    break;
                }
            }
            HasOptionalItems = hasOptionalItems;
        }

        #endregion HasOptionalItems

        /// <summary>
        /// Called by the items when their shape or state changed: the properties the menu takes from its items are
        /// worked out again.
        /// </summary>
        public void InvalidateItemProperties()
        {
            UpdateHasOptionalItems();
        }

        protected override bool IsItemItsOwnContainerOverride(object item)
        {
            return item is SiCStepMenuItem;
        }

        protected override DependencyObject GetContainerForItemOverride()
        {
            return new SiCStepMenuItem();
        }

        protected override void PrepareContainerForItemOverride(DependencyObject element, object item)
        {
            base.PrepareContainerForItemOverride(element, item);

            var container = element as SiCStepMenuItem;
            if (container != null)
            {
                container.SetOptionalExpanded(AreOptionalsExpanded);
                container.PrepareForItem(item as DependencyObject);
            }
            UpdateHasOptionalItems();
        }

        protected override void ClearContainerForItemOverride(DependencyObject element, object item)
        {
            base.ClearContainerForItemOverride(element, item);
            UpdateHasOptionalItems();
        }
    }
}
