/*
 * Lists items in SiCSelectionListItem containers, which pick their own visual state (Disabled,
 * Selected, MouseOver, Normal). The static constructor sets the default style key and a StackPanel
 * items panel named "PART_SelectionListItemsPanel". Item containers are created, or reused when an
 * item already is one, and then prepared through the overrides below.
 */
using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Controls;

namespace FenraNo.SelectionList
{
    public class SiCSelectionList : ItemsControl
    {
        #region Dependency properties
        /// <summary>
        /// Registered read-only: only code holding this private key can set the value, and
        /// HasOptionalItemsProperty exposes it for reading and binding.
        /// </summary>
        private static readonly DependencyPropertyKey HasOptionalItemsPropertyKey = DependencyProperty.RegisterReadOnly("HasOptionalItems", typeof(bool), typeof(SiCSelectionList), new PropertyMetadata(false));
        public static readonly DependencyProperty HasOptionalItemsProperty = HasOptionalItemsPropertyKey.DependencyProperty;
        #endregion

        #region Constructors and inherited
        /// <summary>
        /// Static constructor to define default Style
        /// </summary>
        static SiCSelectionList()
        {
            FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(SiCSelectionList), new FrameworkPropertyMetadata(typeof(SiCSelectionList)));
            var panelFactory = new FrameworkElementFactory(typeof(StackPanel));
            panelFactory.SetValue(FrameworkElement.NameProperty, "PART_SelectionListItemsPanel");
            defaultItemsPanelTemplate = new ItemsPanelTemplate(panelFactory);
            // Overriding the metadata default makes the StackPanel apply when no ItemsPanel is
            // set, and the shared template is built once for every list.
            ItemsControl.ItemsPanelProperty.OverrideMetadata(typeof(SiCSelectionList), new FrameworkPropertyMetadata(defaultItemsPanelTemplate));
        }
        private static readonly ItemsPanelTemplate defaultItemsPanelTemplate;


        protected override AutomationPeer OnCreateAutomationPeer()
        {
            return new SiCItemsControlAutomationPeer(this);
        }
        #endregion
        #region UI Events

        protected override DependencyObject GetContainerForItemOverride()
        {
            return new SiCSelectionListItem();
        }

        protected override bool IsItemItsOwnContainerOverride(object item)
        {
            // An item that is already a SiCSelectionListItem serves as its own container instead
            // of being wrapped.
            return (item is SiCSelectionListItem);
        }

        protected override void PrepareContainerForItemOverride(DependencyObject element, object item)
        {
            var listItem = element as SiCSelectionListItem;
            if (listItem != null)
            {
                // Only DependencyObject items get PrepareForItem, which sets the container's
                // visual state without transitions; plain data items such as strings skip it.
                var dependencyItem = item as DependencyObject;
                if (dependencyItem != null)
                    listItem.PrepareForItem(dependencyItem);
            }
            base.PrepareContainerForItemOverride(element, item);
        }
        #endregion

        #region Properties
        /// <summary>
        /// Get whether the source has optional items for display.
        /// </summary>
        public bool HasOptionalItems
        {
            get { return (bool)GetValue(HasOptionalItemsPropertyKey.DependencyProperty); }
            private set { SetValue(HasOptionalItemsPropertyKey, value); }
        }
        #endregion
    }
}
