/*
 * Shows a SiCTextBlock in display mode and a SiCTextBox in edit mode. Both are bound to the
 * column's Binding and get the font settings synced from the column. Through SiIColumnComparer the
 * column exposes CurrentColumnComparer, ComparePropertyName and CompareBindingBase, so sorting
 * code can use a custom IComparer or a property name. The sort parameters are forwarded through
 * SiISortedCommandParameter as in the other columns.
 */
using System.Collections;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Documents;
namespace FenraNo.CustomControls
{
    public class SiCDataGridTextColumn : DataGridTextColumn, SiIColumnComparer, SiISortedCommandParameter
    {
        #region Properties
        /// <summary>
        /// Both properties are registered without metadata, so they default to null.
        /// </summary>
        public static readonly DependencyProperty CurrentColumnComparerProperty =
          DependencyProperty.Register(
            "CurrentColumnComparer",
            typeof(IComparer),
            typeof(SiCDataGridTextColumn));

        public static readonly DependencyProperty ComparePropertyNameProperty =
          DependencyProperty.Register(
            "ComparePropertyName",
            typeof(string),
            typeof(SiCDataGridTextColumn));

        #endregion
        public SiCDataGridTextColumn()
        {
        }

        static SiCDataGridTextColumn()
        {
        }

        /// <summary>
        /// Uses the TextElement font properties, which TextBlock and TextBox both share as owners,
        /// so one helper works for the display element and the editing element alike.
        /// </summary>
        private void SyncProperties(FrameworkElement element)
        {
            SiCDataGridHelper.SyncColumnProperty(this, element, TextElement.FontFamilyProperty, FontFamilyProperty);
            SiCDataGridHelper.SyncColumnProperty(this, element, TextElement.FontSizeProperty, FontSizeProperty);
            SiCDataGridHelper.SyncColumnProperty(this, element, TextElement.FontStyleProperty, FontStyleProperty);
            SiCDataGridHelper.SyncColumnProperty(this, element, TextElement.FontWeightProperty, FontWeightProperty);
            SiCDataGridHelper.SyncColumnProperty(this, element, TextElement.ForegroundProperty, ForegroundProperty);
        }

        protected override FrameworkElement GenerateElement(DataGridCell cell, object dataItem)
        {
            // The display block is always 15 units tall, whatever font size is synced from the
            // column.
            var element = new SiCTextBlock() { Height = 15 };
            SyncProperties(element);
            SiCDataGridHelper.ApplyStyle(false, false, element, EditingElementStyle, ElementStyle);
            SiCDataGridHelper.ApplyBinding(element, TextBlock.TextProperty, Binding);
            // The display text follows the enclosing cell's Foreground through a one-way binding.
            // The editing box gets no such binding.
            Binding binding = new Binding(TextElement.ForegroundProperty.Name);
            binding.Mode = BindingMode.OneWay;
            binding.RelativeSource = new RelativeSource(RelativeSourceMode.FindAncestor, typeof(DataGridCell), 1);
            SiCDataGridHelper.ApplyBinding(element, TextBlock.ForegroundProperty, binding);
            return element;
        }

        protected override FrameworkElement GenerateEditingElement(DataGridCell cell, object dataItem)
        {
            var element = new SiCTextBox();
            SyncProperties(element);
            SiCDataGridHelper.ApplyStyle(true, false, element, EditingElementStyle, ElementStyle);
            SiCDataGridHelper.ApplyBinding(element, TextBox.TextProperty, Binding);
            return element;
        }

        [Browsable(true), Category("Evvovik"), Description("Gibt zurück oder setzt einen entsprecheneden IComparer mit dem eine Spalte individuell sortiert werden kann.")]
        public IComparer CurrentColumnComparer
        {
            get { return (IComparer)GetValue(CurrentColumnComparerProperty); }
            set { SetValue(CurrentColumnComparerProperty, value); }
        }

        [Browsable(true), Category("Evvovik"), Description("Gibt zurück oder setzt den Namen der Property auf deren Basis sortiert werden soll.")]
        public string ComparePropertyName
        {
            get { return (string)GetValue(ComparePropertyNameProperty); }
            set { SetValue(ComparePropertyNameProperty, value); }
        }

        /// <summary>
        /// Returns the same Binding used for display and editing, so comparisons can follow the
        /// path the cell itself shows.
        /// </summary>
        public BindingBase CompareBindingBase
        {
            get { return Binding; }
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
            // Writes through to the column's SortDirection, so setting it through the interface
            // changes the column's sort state.
            set
            {
                SortDirection = value;
            }
        }
    }
}
