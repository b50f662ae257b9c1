using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media.Effects;
using System.Windows.Media;
using System.Windows;

namespace FenraNo.ContextFx
{
	/// <summary>
	/// Provides methodes to find contextnodes by a specific anchor.
	/// </summary>
	public interface SiIContextAnchor
	{
		/// <summary>
		/// Returns a point relative to an anchors baseclass. The ContextPresenter uses plus/minus-operations to
		/// transform the virtual anchorpoint to absolut positions. If you want to animate an anchor simply
		/// implement this method and create an accurate path relative to the anchor base class (render transform
		/// should be irelevant because its manually rendered as SiCAnchor-derived Visual.
		/// </summary>
		/// <returns>An absolute relative position to the base class</returns>
		Point GetAnchorPositionToRoot();

		/// <summary>
		/// Represents a virtual back reference to a physical context. If replaced with NULL, the context must reapply to
		/// be visible, which implies a SiIContextAnchor derived object is defined as singleton.
		/// </summary>
		SiCContextNode ContextNode
		{
			get;
			set;
		}

		/// <summary>
		/// Checks whether the anchors key matches occasionally requested anchor keys. You can eigher find an
		/// exact match or an inexact match by providing a true- or falseflag.
		/// </summary>
		bool IsKeyMatches(object key, bool compareExact);
	}
}
