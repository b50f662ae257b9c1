/*
 * Header item that adds a command and an icon geometry to the inherited description.
 */
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;

namespace FenraNo.CustomControls
{
	public interface SiIMasterDetailControlHeaderItemButton : SiIMasterDetailControlHeaderItem
	{
		ICommand Command { get; }
		Geometry ContentGeometry { get; }
	}
}
