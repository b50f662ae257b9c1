/*
 * A ListBox for the header area whose items are shown in SiCMasterDetailControlHeaderItem
 * containers. Like the main control, it keeps a typed DataContext that a change callback copies
 * into the inherited FrameworkElement.DataContext. While a container is prepared, an item
 * implementing SiIMasterDetailControlHeaderItem becomes its Content, and the button, toggle button
 * or text box interface it implements selects the container's StylePattern.
 */
using FenraNo.CustomControls.Controls;
using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Controls;

namespace FenraNo.CustomControls
{
    public class SiCMasterDetailControlHeader : ListBox
    {
        /// <summary>
        /// Separate from FrameworkElement.DataContextProperty because it is registered with this
        /// class as owner.
        /// </summary>
        public static readonly DependencyProperty DataContextProperty;

        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.Category("Evvovik")]
        [System.ComponentModel.Description("Gibt zurück oder setzt den DataContext, der vorzugsweise fürs Binding verwendet wird.")]
        public SiIMasterDetailControlHeader DataContext
        {
            get
            {
                return (SiIMasterDetailControlHeader)GetValue(DataContextProperty);
            }
            set
            {
                SetValue(DataContextProperty, value);
            }
        }

        static SiCMasterDetailControlHeader()
        {
            // DataContext defaults to null and has a change callback. DefaultStyleKey points WPF
            // at a style keyed by this type.
            DataContextProperty = DependencyProperty.Register("DataContext", typeof(SiIMasterDetailControlHeader), typeof(SiCMasterDetailControlHeader), new FrameworkPropertyMetadata(null, DataContextPropertyChanged));
            DefaultStyleKeyProperty.OverrideMetadata(typeof(SiCMasterDetailControlHeader), new FrameworkPropertyMetadata(typeof(SiCMasterDetailControlHeader)));
        }

        /// <summary>
        /// Assigns through the ListBox-typed reference, so the inherited DataContext is set and not
        /// this class's typed property again.
        /// </summary>
        private static void DataContextPropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            var SiCMasterDetailControlHeader = sender as SiCMasterDetailControlHeader;
            var listbox = sender as ListBox;

            if (SiCMasterDetailControlHeader != null && listbox != null)
            {
                listbox.DataContext = SiCMasterDetailControlHeader.DataContext;
            }
        }

        public SiCMasterDetailControlHeader() : this(null)
        {
        }

        /// <summary>
        /// A null argument leaves both DataContext properties untouched.
        /// </summary>
        public SiCMasterDetailControlHeader(SiIMasterDetailControlHeader masterDetailControlHeaderContext)
        {
            if (masterDetailControlHeaderContext != null)
                DataContext = masterDetailControlHeaderContext;
        }

        protected override DependencyObject GetContainerForItemOverride()
        {
            return new SiCMasterDetailControlHeaderItem();
        }

        /// <summary>
        /// Header entries that are already SiCMasterDetailControlHeaderItem instances serve as
        /// their own containers.
        /// </summary>
        protected override bool IsItemItsOwnContainerOverride(object item)
        {
            return item is SiCMasterDetailControlHeaderItem;
        }

        /// <summary>
        /// For items implementing SiIMasterDetailControlHeaderItem, sets the container's typed
        /// DataContext to null; its callback then sets the inherited one to null as well.
        /// </summary>
        protected override void ClearContainerForItemOverride(DependencyObject element, object item)
        {
            base.ClearContainerForItemOverride(element, item);

            var dependencyObject = element as SiCMasterDetailControlHeaderItem;
            var SiCHeaderItem = item as SiIMasterDetailControlHeaderItem;
            if (dependencyObject != null && SiCHeaderItem != null)
            {
                dependencyObject.DataContext = null;
            }
        }

        /// <summary>
        /// The item is placed in Content, not in DataContext. The interface checks run in the order
        /// Button, ToggleButton, TextBox, and the first match returns, so an item implementing both
        /// the button and the text box interface gets Button. If none matches, StylePattern is not
        /// touched, so a newly created container keeps Default.
        /// </summary>
        protected override void PrepareContainerForItemOverride(DependencyObject element, object item)
        {
            base.PrepareContainerForItemOverride(element, item);

            var SiCHeaderItem = element as SiCMasterDetailControlHeaderItem;
            var item2 = item as SiIMasterDetailControlHeaderItem;
            if (SiCHeaderItem != null && item2 != null)
            {
                SiCHeaderItem.Content = item2;
                if (item is SiIMasterDetailControlHeaderItemButton)
                {
                    SiCHeaderItem.StylePattern = SiEMasterDetailControlHeaderItemStylePattern.Button;
                    return;
                }
                if (item is SiIMasterDetailControlHeaderItemToggleButton)
                {
                    SiCHeaderItem.StylePattern = SiEMasterDetailControlHeaderItemStylePattern.ToggleButton;
                    return;
                }
                if (item is SiIMasterDetailControlHeaderItemTextBox)
                {
                    SiCHeaderItem.StylePattern = SiEMasterDetailControlHeaderItemStylePattern.TextBox;
                }
            }
        }

        protected override AutomationPeer OnCreateAutomationPeer()
        {
            return base.OnCreateAutomationPeer();
        }

    }
}
