/*
 * Extends a data grid action with a checked state and a checked icon geometry.
 */
using System.Windows.Media;
using System.Windows;

namespace FenraNo.CustomControls
{
	public interface SiIDataGridActionToggleButton : SiIDataGridAction
	{
		Geometry CheckedContentGeometry { get; }
		bool IsChecked { get; set; }
	}
}
