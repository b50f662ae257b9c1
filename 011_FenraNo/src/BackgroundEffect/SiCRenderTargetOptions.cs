using System.Windows;

namespace FenraNo.BackgroundEffect
{
	/// <summary>
	/// Specifies the mode how the rendertarget should be applied.
	/// Sometimes the effect should be disables, when the render target
	/// is the eternal root to prevent buggy rendering.
	/// </summary>
	public enum SiCRenderTargetOptions
	{
		/// <summary>
		/// The actual render brush will not be applied.
		/// </summary>
		RenderNone,
		/// <summary>
		/// The actual render brush will only be applied on clips
		/// </summary>
		RenderOnlyOnClip,
		/// <summary>
		/// The actual render brush will be applied
		/// </summary>
		RenderEver
	}
}
