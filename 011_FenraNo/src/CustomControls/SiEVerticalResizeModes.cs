using System;

namespace FenraNo.CustomControls
{
	/// <summary>
	/// Defines the different modes that are available for resizing a control in a vertical way.
	/// The mode None restrain the control to be resized verticaly at all.
	/// </summary>
	[Flags]
	public enum SiEVerticalResizeModes
	{
		None = 0,
		Top = 1,
		Bottom = 2,
		TopAndBottom = Top|Bottom
	}
}
