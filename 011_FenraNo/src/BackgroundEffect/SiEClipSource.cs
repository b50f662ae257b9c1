using System.Linq;
using System.Windows;
using System.Windows.Media;

namespace FenraNo.BackgroundEffect
{
	/// <summary>
	/// An SiCBackgroundRenderBehavior gets
	/// its clip from a dependency property using default value 
	/// Auto to search all sources as defined
	/// in this SiEClipSource
	/// </summary>
	public enum SiEClipSource
	{
		/// <summary>
		/// Auto will first search for a Attached-Clip then looking for ClipProperty, RenderSize and at least at the visual-tree.
		/// </summary>
		Auto,
		/// <summary>
		/// Use this value to get the clip from DependencyProperty 
		/// SiBackgroundRenderBehavior.EffectClipProperty
		/// </summary>
		EffectClip,
		/// <summary>
		/// Use this value to get the clip from DependencyProperty 
		/// Geometry.ClipProperty
		/// </summary>
		ClipProperty,
		/// <summary>
		/// Use this value to build the clip from property 
		/// Visual.RenderSize
		/// </summary>
		RenderSize,
		/// <summary>
		/// Use this value to get the clip from VisualTreeHelper.GetClip
		/// </summary>
		VisualClip
	}
}
