using System.Windows.Controls;

namespace FenraNo.CustomControls
{
	/// <summary>
	/// An enumeration of the possible locations of a resizethumb.
	/// </summary>
	public enum SiEResizeThumbLocation
	{
		Top,
		Bottom,
		Left, 
		Right,
		TopLeft,
		TopRight,
		BottomLeft,
		BottomRight
	}
}
