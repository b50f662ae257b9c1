/*
 * Renders both the display and the editing cell as a SiCCheckBox with fixed square bevel styling,
 * and binds its IsChecked to the column's Binding. Header, sort member path and sort direction are
 * exposed through SiISortedCommandParameter by forwarding to the base column's properties.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;

namespace FenraNo.CustomControls
{
    public class SiCDataGridCheckBoxColumn : DataGridCheckBoxColumn, SiISortedCommandParameter
    {
        public SiCDataGridCheckBoxColumn()
        {
        }

        static SiCDataGridCheckBoxColumn()
        {
        }

        /// <summary>
        /// Reuses the SiCCheckBox already in the cell when there is one, so switching between
        /// display and edit keeps the same control. A null cell, or a cell with other content, gets
        /// a new box. All settings are reapplied on every call, so later changes to IsThreeState or
        /// the styles take effect the next time the element is generated. isEditing tells
        /// ApplyStyle which of the two styles applies.
        /// </summary>
        private SiCCheckBox GenerateCheckBox(bool isEditing, DataGridCell cell)
        {
            var checkBox = cell?.Content as SiCCheckBox;
            if (checkBox == null)
            {
                checkBox = new SiCCheckBox();
            }
            checkBox.IsThreeState = IsThreeState;
            checkBox.IsContentQuadratic = true;
            checkBox.StylePattern = SiEStylePatternCheckBox.BevelSmall;
            checkBox.SetValue(SiCFrameworkElementService.PreventVisualEnabledStackingProperty, true);
            SiCDataGridHelper.ApplyStyle(isEditing, true, checkBox, EditingElementStyle, ElementStyle);
            SiCDataGridHelper.ApplyBinding(checkBox, ToggleButton.IsCheckedProperty, Binding);
            return checkBox;
        }

        protected override FrameworkElement GenerateElement(DataGridCell cell, object dataItem)
        {
            return GenerateCheckBox(false, cell);
        }

        protected override FrameworkElement GenerateEditingElement(DataGridCell cell, object dataItem)
        {
            return GenerateCheckBox(true, cell);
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
            // Writes through to the column's own SortDirection, so a caller holding only the
            // interface can change the column's sort state.
            set
            {
                SortDirection = value;
            }
        }
    }
}
