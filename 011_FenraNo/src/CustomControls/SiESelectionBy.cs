using System.Windows;

namespace FenraNo.CustomControls
{
	/// <summary>
	/// Defines the different distinct selection types available when navigating through the associated function.
	/// </summary>
	public enum SiESelectionBy
	{
		/// <summary>
		/// Selects an entry above or below another.
		/// </summary>
		VerticalDirection,
		/// <summary>
		/// Selects an entry before or after another.
		/// </summary>
		HorizontalDirection
	}
}
