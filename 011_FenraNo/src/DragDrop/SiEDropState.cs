using System.Windows;
using System.Windows.Media.Effects;
using System.Windows.Controls;

namespace FenraNo.DragDrop
{
	public enum SiEDropState
	{
		/// <summary>
		/// The status is set to CanDrop if the dragged data can be dropped.
		/// </summary>
		CanDrop = 1,
		/// <summary>
		/// The status is set to CannotDrop if the dragged data cannot be dropped.
		/// </summary>
		CannotDrop = 2
	}
}
