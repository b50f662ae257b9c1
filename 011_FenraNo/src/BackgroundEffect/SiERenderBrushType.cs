using System.Windows;
using System.Windows.Media;

namespace FenraNo.BackgroundEffect
{
	/// <summary>
	/// An SiCBackgroundRenderBehavior can create
	/// an VisualBrush or an SiCBitmapCacheBrush bevore applying the default brush.
	/// </summary>
	public enum SiERenderBrushType
	{
		/// <summary>
		/// The render brush should be a VisualBrush
		/// </summary>
		VisualBrush,
		/// <summary>
		/// The render brush should be a SiCBitmapCacheBrush
		/// </summary>
		BitmapCacheBrush
	}
}
