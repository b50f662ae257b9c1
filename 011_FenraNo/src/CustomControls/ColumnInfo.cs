/*
 * Records a DataGrid column's name and display position, and restores that position later, capped
 * at the grid's last valid index.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;

namespace FenraNo.CustomControls
{
    public struct ColumnInfo
    {
        public string Name;
        public int Index;

        public ColumnInfo(DataGridColumn column)
        {
            this.Name = column.GetValue(SiCDataGrid.ColumnNameProperty) as string;
            this.Index = column.DisplayIndex;
        }

        public void Apply(DataGridColumn column, int gridColumnCount)
        {
            if (column.DisplayIndex != Index)
            {
                var maxindex = (gridColumnCount == 0) ? 0 : (gridColumnCount - 1);
                // Index 7 on a five-column grid gives maxindex 4, so the column moves to position
                // 4.
                column.DisplayIndex = (Index <= maxindex) ? Index : maxindex;
            }
        }
    }
}
