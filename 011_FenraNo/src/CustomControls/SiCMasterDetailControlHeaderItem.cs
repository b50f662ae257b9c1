/*
 * A ListBoxItem that serves as the container for header entries. Its typed DataContext is mirrored
 * into the inherited FrameworkElement.DataContext, and it carries a StylePattern value that
 * SiCMasterDetailControlHeader sets while preparing the container. StylePattern has no callback
 * here, so what it changes depends on the style keyed by this type.
 */
using FenraNo.CustomControls.Controls;
using System.Windows;
using System.Windows.Controls;

namespace FenraNo.CustomControls
{
    public class SiCMasterDetailControlHeaderItem : ListBoxItem
    {
        /// <summary>
        /// Registered with this class as owner, so it is distinct from
        /// FrameworkElement.DataContextProperty even though the name is the same.
        /// </summary>
        public static readonly DependencyProperty DataContextProperty;
        public static readonly DependencyProperty StylePatternProperty;

        [System.ComponentModel.Description("Gibt zurück oder setzt den DataContext, der vorzugsweise fürs Binding verwendet wird.")]
        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.Category("Evvovik")]
        public SiIMasterDetailControlHeaderItem DataContext
        {
            get
            {
                return (SiIMasterDetailControlHeaderItem)GetValue(DataContextProperty);
            }
            set
            {
                SetValue(DataContextProperty, value);
            }
        }

        static SiCMasterDetailControlHeaderItem()
        {
            DataContextProperty = DependencyProperty.Register("DataContext", typeof(SiIMasterDetailControlHeaderItem), typeof(SiCMasterDetailControlHeaderItem), new FrameworkPropertyMetadata(null, DataContextPropertyChanged));
            // StylePattern starts at Default until the header's container preparation picks a
            // pattern from the item's interfaces.
            StylePatternProperty = DependencyProperty.Register("StylePattern", typeof(SiEMasterDetailControlHeaderItemStylePattern), typeof(SiCMasterDetailControlHeaderItem), new FrameworkPropertyMetadata(SiEMasterDetailControlHeaderItemStylePattern.Default));

            DefaultStyleKeyProperty.OverrideMetadata(typeof(SiCMasterDetailControlHeaderItem), new FrameworkPropertyMetadata(typeof(SiCMasterDetailControlHeaderItem)));
        }

        /// <summary>
        /// The ListBoxItem-typed reference reaches the inherited DataContext rather than this
        /// class's hiding property. A null new value is copied as a local null as well.
        /// </summary>
        private static void DataContextPropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            var SiCMasterDetailControlHeaderItem = sender as SiCMasterDetailControlHeaderItem;
            var listboxItem = sender as ListBoxItem;

            if (SiCMasterDetailControlHeaderItem != null && listboxItem != null)
            {
                listboxItem.DataContext = SiCMasterDetailControlHeaderItem.DataContext;
            }
        }

        [System.ComponentModel.Description("Gibt zurück oder setzt das visuelle Pattern welches dieser ToggleButton annehmen soll.")]
        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.Category("Evvovik")]
        public SiEMasterDetailControlHeaderItemStylePattern StylePattern
        {
            get
            {
                return (SiEMasterDetailControlHeaderItemStylePattern)GetValue(StylePatternProperty);
            }
            set
            {
                SetValue(StylePatternProperty, value);
            }
        }

        public SiCMasterDetailControlHeaderItem() : this(null)
        {

        }

        /// <summary>
        /// Skipping a null argument keeps the typed DataContext at its default, so no callback runs
        /// and the inherited DataContext is not overwritten.
        /// </summary>
        public SiCMasterDetailControlHeaderItem(SiIMasterDetailControlHeaderItem dataContext)
        {
            if (dataContext != null)
            {
                DataContext = dataContext;
            }
        }

    }
}
