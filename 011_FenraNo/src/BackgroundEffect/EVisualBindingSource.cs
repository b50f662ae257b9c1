using System.Windows;
using System.Windows.Media;

namespace FenraNo.BackgroundEffect
{
	/// <summary>
	/// This enum contains possible Sources for Visuals to seek an binding.
	/// </summary>
	public enum EVisualBindingSource
	{
		/// <summary>
		/// Default search routine
		/// </summary>
		Default,
		/// <summary>
		/// Bind to the given RenderTarget Brush
		/// </summary>
		Template,
		/// <summary>
		/// Bind to the LogicalTree
		/// </summary>
		LogicalTree,
		/// <summary>
		/// Bind to the VisualTree
		/// </summary>
		VisualTree,
		/// <summary>
		/// Bind to the Brush directly 
		/// </summary>
		RenderTarget
	}
}
