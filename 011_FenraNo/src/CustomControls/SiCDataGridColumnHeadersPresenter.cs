/*
 * Marks which visible header comes first and which comes last by display order, and registers
 * itself with the enclosing SiCDataGrid. ParentDataGrid is looked up lazily and cached, and
 * OnApplyTemplate hands the presenter to that grid. Each time a header container is prepared,
 * InvalidateLastItem rescans all items, clears both flags on every header, and then sets them on
 * the visible headers with the smallest and largest Column.DisplayIndex.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace FenraNo.CustomControls
{
    public class SiCDataGridColumnHeadersPresenter : DataGridColumnHeadersPresenter
    {
        #region Fields
        /// <summary>
        /// Cached parent grid. A failed lookup leaves it null, so the search is repeated on the
        /// next access until a grid is found.
        /// </summary>
        private SiCDataGrid _parentDataGrid;
        #endregion

        #region Properties
        internal SiCDataGrid ParentDataGrid
        {
            get
            {
                if (_parentDataGrid == null)
                {
                    _parentDataGrid = SiCVisualTreeTools.FindParent<SiCDataGrid>(this, false);
                }
                return _parentDataGrid;
            }
        }
        #endregion

        public SiCDataGridColumnHeadersPresenter()
        {
        }

        static SiCDataGridColumnHeadersPresenter()
        {
            FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(SiCDataGridColumnHeadersPresenter), new FrameworkPropertyMetadata(typeof(SiCDataGridColumnHeadersPresenter)));
        }

        /// <summary>
        /// Example: visible headers with DisplayIndex 2, 0 and 1 plus a collapsed one at 3 give
        /// first = 0 and last = 2, and the collapsed header ends with both flags false. Only
        /// Visibility.Visible counts, so Hidden headers are excluded too. If no header is visible,
        /// all flags stay false.
        /// </summary>
        internal void InvalidateLastItem()
        {
            if (Items != null && Items.Count > 0)
            {
                SiCDataGridColumnHeader lastHeader = null;
                SiCDataGridColumnHeader firstHeader = null;
                for (int i = 0; i < Items.Count; i++)
                {
                    var item = Items[i] as SiCDataGridColumnHeader;
                    if (item == null)
                    {
                        // Items that are column objects map to their generated header. Headers not
                        // yet generated give null and are skipped.
                        item = ItemContainerGenerator.ContainerFromItem(Items[i]) as SiCDataGridColumnHeader;
                    }
                    if (item != null)
                    {
                        item.IsFirstItem = false;
                        item.IsLastItem = false;

                        if (item.Visibility == Visibility.Visible)
                        {
                            // The comparison is strict, so when two headers share a DisplayIndex
                            // the earlier one in Items order keeps the flag.
                            if (lastHeader == null || (lastHeader != null && lastHeader.Column.DisplayIndex < item.Column.DisplayIndex))
                            {
                                lastHeader = item;
                            }
                        }

                        if (item.Visibility == Visibility.Visible)
                        {
                            if (firstHeader == null || (firstHeader != null && firstHeader.Column.DisplayIndex > item.Column.DisplayIndex))
                            {
                                firstHeader = item;
                            }
                        }
                    }
                }
                if (firstHeader != null)
                {
                    firstHeader.IsFirstItem = true;
                }
                if (lastHeader != null)
                {
                    lastHeader.IsLastItem = true;
                }
            }
        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            if (ParentDataGrid != null)
            {
                ParentDataGrid.ColumnHeadersPresenter = this;
            }
        }

        protected override bool IsItemItsOwnContainerOverride(object item)
        {
            return item is SiCDataGridColumnHeader;
        }

        protected override DependencyObject GetContainerForItemOverride()
        {
            return new SiCDataGridColumnHeader();
        }

        protected override void PrepareContainerForItemOverride(DependencyObject element, object item)
        {
            base.PrepareContainerForItemOverride(element, item);
            var header = element as SiCDataGridColumnHeader;
            if (header != null)
            {
                header.SetValue(SiCFrameworkElementService.PreventVisualEnabledStackingProperty, true);
            }
            // Each call rescans every item, so the flags settle correctly as headers are generated
            // one by one.
            InvalidateLastItem();
        }
    }
}
