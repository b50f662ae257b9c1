using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace FenraNo.CustomControls
{
    /// <summary>
    /// Description for SiCDataGridCell.
    /// </summary>
    public class SiCDataGridCell : DataGridCell
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="SiCDataGridCell"/> class.
        /// </summary>
        public SiCDataGridCell()
            : base()
        {
        }

        /// <summary>
        /// Statischer Constructor, wird nur bei der ersten Instanzierung einer Instanz aufgerufen.
        /// </summary>
        static SiCDataGridCell()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(SiCDataGridCell), new FrameworkPropertyMetadata(typeof(SiCDataGridCell)));
        }
    }
}
