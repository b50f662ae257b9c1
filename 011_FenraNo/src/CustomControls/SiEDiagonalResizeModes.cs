using System;

namespace FenraNo.CustomControls
{
	/// <summary>
	/// Enum that represents the different distinct possiblities, in which direction
	/// an element can be resized in a diagonal way.
	/// </summary>
	public enum SiEDiagonalResizeModes
	{
		None = 0,

		TopLeft = 1,
		TopRight = 2,
		BottomLeft = 4,
		BottomRight = 8,

		TopCorners = TopLeft|TopRight,
		BottomCorners = BottomLeft|BottomRight,
		LeftCorners = TopLeft|BottomLeft,
		RightCorners = TopRight|BottomRight,

		All = TopLeft | TopRight | BottomLeft | BottomRight
	}
}
