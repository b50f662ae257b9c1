/*
 * Builds a new SiCComboBox for both display and editing cells. An extra ItemsSourceBinding lets
 * the per-row items source come from a binding instead of the column's fixed ItemsSource.
 * Selection and text are bound through the base column's bindings, and SelectedValuePath and
 * DisplayMemberPath are synced from the column. The column is forced read-only when
 * SelectedValueBinding is one-way, and the sort parameters are forwarded through
 * SiISortedCommandParameter.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
namespace FenraNo.CustomControls
{
    public class SiCDataGridComboBoxColumn : DataGridComboBoxColumn, SiISortedCommandParameter
    {
        #region Static Fields

        /// <summary>
        /// Property name passed to NotifyPropertyChanged when ItemsSourceBinding is replaced.
        /// </summary>
        public const string PropItemsSourceBinding = "ItemsSourceBinding";

        #endregion

        #region Fields

        private BindingBase _itemsSourceBinding;

        #endregion

        #region Properties

        /// <summary>
        /// A plain CLR property rather than a dependency property, so it cannot itself be the
        /// target of a binding. The change hook runs only when a different reference is assigned;
        /// assigning the same instance does nothing.
        /// </summary>
        public virtual BindingBase ItemsSourceBinding
        {
            get
            {
                return this._itemsSourceBinding;
            }

            set
            {
                if (this._itemsSourceBinding != value)
                {
                    BindingBase oldBinding = this._itemsSourceBinding;

                    this._itemsSourceBinding = value;

                    this.OnItemsSourceBindingChanged(oldBinding, this._itemsSourceBinding);
                }
            }
        }

        #endregion

        public SiCDataGridComboBoxColumn()
        {
        }

        static SiCDataGridComboBoxColumn()
        {
        }

        private void ApplyColumnProperties(SiCComboBox comboBox)
        {
            SiCDataGridHelper.ApplyBinding(comboBox, Selector.SelectedItemProperty, SelectedItemBinding);
            SiCDataGridHelper.ApplyBinding(comboBox, Selector.SelectedValueProperty, SelectedValueBinding);
            SiCDataGridHelper.ApplyBinding(comboBox, ComboBox.TextProperty, TextBinding);

            // A non-null ItemsSource wins and ItemsSourceBinding is then ignored. Only the bound
            // source turns on IsSynchronizedWithCurrentItem, which ties the selection to the
            // current item of that collection's view.
            if (this.ItemsSource == null)
            {
                SiCDataGridHelper.ApplyBinding(comboBox, ItemsControl.ItemsSourceProperty, ItemsSourceBinding);

                comboBox.IsSynchronizedWithCurrentItem = true;
            }
            else
            {
                SiCDataGridHelper.SyncColumnProperty(this, comboBox, ItemsControl.ItemsSourceProperty, ItemsSourceProperty);
            }

            SiCDataGridHelper.SyncColumnProperty(this, comboBox, Selector.SelectedValuePathProperty, SelectedValuePathProperty);
            SiCDataGridHelper.SyncColumnProperty(this, comboBox, ItemsControl.DisplayMemberPathProperty, DisplayMemberPathProperty);
        }

        protected override FrameworkElement GenerateElement(DataGridCell cell, object dataItem)
        {
            var checkBox = new SiCComboBox();
            SiCDataGridHelper.ApplyStyle(false, false, checkBox, EditingElementStyle, ElementStyle);
            ApplyColumnProperties(checkBox);
            return checkBox;
        }

        protected override FrameworkElement GenerateEditingElement(DataGridCell cell, object dataItem)
        {
            var checkBox = new SiCComboBox();
            SiCDataGridHelper.ApplyStyle(true, false, checkBox, EditingElementStyle, ElementStyle);
            ApplyColumnProperties(checkBox);
            return checkBox;
        }

        /// <summary>
        /// When the helper reports SelectedValueBinding as one-way, the column is read-only
        /// whatever IsReadOnly says, because an edited selection could not be written back.
        /// Otherwise the base rules apply.
        /// </summary>
        protected override bool OnCoerceIsReadOnly(bool baseValue)
        {
            if (SiCDataGridHelper.IsOneWay(this.SelectedValueBinding))
            {
                return true;
            }

            return base.OnCoerceIsReadOnly(baseValue);
        }

        protected virtual void OnItemsSourceBindingChanged(BindingBase oldBinding, BindingBase newBinding)
        {
            NotifyPropertyChanged(PropItemsSourceBinding);
        }

        object SiISortedCommandParameter.Header
        {
            get
            {
                return Header;
            }
        }

        string SiISortedCommandParameter.SortMemberPath
        {
            get
            {
                return SortMemberPath;
            }
        }

        ListSortDirection? SiISortedCommandParameter.SortDirection
        {
            get
            {
                return SortDirection;
            }
            set
            {
                SortDirection = value;
            }
        }
    }
}
