/*
 * Data grid action: its command, visibility, icon geometry, description, and whether another
 * action follows on its right.
 */
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;

namespace FenraNo.CustomControls
{
	public interface SiIDataGridAction
	{
		ICommand Command { get; }
		bool IsVisible { get; }
		Geometry ContentGeometry { get; }
		string Description { get; }

		bool HasAdditionalActionOnTheRight { get; }
	}
}
