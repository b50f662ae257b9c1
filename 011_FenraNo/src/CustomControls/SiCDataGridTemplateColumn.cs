/*
 * Adds nothing to DataGridTemplateColumn except exposing header, sort member path and sort
 * direction through SiISortedCommandParameter. Each explicit interface member forwards to the base
 * column property, and setting SortDirection through the interface changes the column's own sort
 * state.
 */
using System.ComponentModel;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace FenraNo.CustomControls
{
    public class SiCDataGridTemplateColumn : DataGridTemplateColumn, SiISortedCommandParameter
    {
        public SiCDataGridTemplateColumn()
        {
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
