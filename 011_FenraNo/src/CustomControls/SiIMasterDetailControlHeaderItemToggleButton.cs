/*
 * Toggle header item with command, geometry and checked state; it does not extend
 * SiIMasterDetailControlHeaderItem.
 */
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;

namespace FenraNo.CustomControls
{
	public interface SiIMasterDetailControlHeaderItemToggleButton
	{
		ICommand Command { get; }
		Geometry ContentGeometry { get; }
		bool IsChecked { get; set; }
	}
}
