/*
 * Keeps ColumnGapWidth equal to the presenter's width minus the summed width of its visible cells,
 * and never lets it go below zero. The value lives in a dependency property whose coerce callback
 * ignores the base value and recomputes the gap each time CoerceValue runs. A recompute is
 * triggered when the presenter resizes, when its items change, and when any generated cell changes
 * size or visibility. Cell handlers are attached when a container is prepared and removed when it
 * is cleared, so recycled cells stop raising recomputes for this presenter.
 */
using System.Collections.Specialized;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace FenraNo.CustomControls
{
    public class SiCDataGridCellsPresenter : DataGridCellsPresenter
    {
        #region Static Fields

        /// <summary>
        /// Default is 0.0 and there is no change callback. The stored value is always whatever the
        /// coerce callback returns.
        /// </summary>
        public static readonly DependencyProperty ColumnGapWidthProperty = DependencyProperty.Register(
            "ColumnGapWidth",
            typeof (double),
            typeof (SiCDataGridCellsPresenter),
            new FrameworkPropertyMetadata(0.0, null, ColumnGapWidthPropertyCoerceValue));

        #endregion

        #region Properties

        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.Description("Gibt zurück oder setzt eine Breite, die zwischen letzter DataGrid-Zelle und DataGrid Außenbereich definiert ist. Der Default ist 0.")]
        [System.ComponentModel.Category("Evvovik")]
        public double ColumnGapWidth
        {
            get { return (double) GetValue(ColumnGapWidthProperty); }
            // The setter is private, so from outside the value can only be read; it changes only
            // through coercion.
            private set { SetValue(ColumnGapWidthProperty, value); }
        }

        #endregion

        #region Methods

        /// <summary>
        /// The base value survives only when the sender is not a SiCDataGridCellsPresenter;
        /// otherwise it is discarded and replaced by the computed gap. Example: a presenter 500
        /// wide with visible cells of 120, 200 and 100 coerces to 80.
        /// </summary>
        private static object ColumnGapWidthPropertyCoerceValue(DependencyObject sender, object baseValue)
        {
            var width = (double) baseValue;
            var presenter = sender as SiCDataGridCellsPresenter;
            if (presenter != null)
            {
                width = presenter.ComputeColumnGapWidth();
            }
            return width;
        }

        #endregion

        public SiCDataGridCellsPresenter()
        {
            SizeChanged += SiCDataGridCellsPresenter_SizeChanged;
        }

        static SiCDataGridCellsPresenter()
        {
            FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof (SiCDataGridCellsPresenter), new FrameworkPropertyMetadata(typeof (SiCDataGridCellsPresenter)));
        }

        /// <summary>
        /// Items may be the cells themselves or data items. For data items the generated container
        /// is looked up instead. Containers that are not realized come back null and are skipped,
        /// and hidden cells add nothing to the sum.
        /// </summary>
        private double ComputeColumnGapWidth()
        {
            double width = 0;
            double sum = 0;

            for (int i = 0; i < Items.Count; i++)
            {
                var cell = Items[i] as SiCDataGridCell;
                if (cell == null)
                {
                    cell = ItemContainerGenerator.ContainerFromIndex(i) as SiCDataGridCell;
                }
                if (cell != null && cell.IsVisible)
                {
                    sum += cell.ActualWidth;
                }
            }

            // Clamped so overflowing cells give 0 rather than a negative gap: a presenter 300 wide
            // holding 350 of cells yields 0.
            width = this.ActualWidth - sum;
            if (width < 0)
            {
                width = 0;
            }
            return width;
        }

        /// <summary>
        /// Together with the next override this makes every container a SiCDataGridCell, which
        /// ComputeColumnGapWidth needs in order to count it.
        /// </summary>
        protected override bool IsItemItsOwnContainerOverride(object item)
        {
            return item is SiCDataGridCell;
        }

        protected override DependencyObject GetContainerForItemOverride()
        {
            return new SiCDataGridCell();
        }

        protected override void PrepareContainerForItemOverride(DependencyObject element, object item)
        {
            base.PrepareContainerForItemOverride(element, item);
            var cell = element as SiCDataGridCell;
            if (cell != null)
            {
                cell.SetValue(SiCFrameworkElementService.PreventVisualEnabledStackingProperty, true);
                // Resizing or hiding any single cell changes the free space, so each of these
                // events forces a new coercion.
                cell.SizeChanged += SiCDataGridCell_SizeChanged;
                cell.IsVisibleChanged += SiCDataGridCell_IsVisibleChanged;
            }
        }

        protected override void OnItemsChanged(NotifyCollectionChangedEventArgs e)
        {
            base.OnItemsChanged(e);
            // Runs after the base so the recomputation sees the updated item list.
            CoerceValue(ColumnGapWidthProperty);
        }


        protected override void ClearContainerForItemOverride(DependencyObject element, object item)
        {
            base.ClearContainerForItemOverride(element, item);
            var cell = element as SiCDataGridCell;
            if (cell != null)
            {
                // Mirrors the subscriptions made in PrepareContainerForItemOverride, so a cleared
                // or recycled cell no longer triggers recomputes here.
                cell.SizeChanged -= SiCDataGridCell_SizeChanged;
                cell.IsVisibleChanged -= SiCDataGridCell_IsVisibleChanged;
            }
        }

        private void SiCDataGridCellsPresenter_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            CoerceValue(ColumnGapWidthProperty);
        }

        private void SiCDataGridCell_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            CoerceValue(ColumnGapWidthProperty);
        }

        private void SiCDataGridCell_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            CoerceValue(ColumnGapWidthProperty);
        }
    }
}
