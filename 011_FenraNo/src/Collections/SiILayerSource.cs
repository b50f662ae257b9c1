using System.Collections.Generic;
using System.Windows;
using System.Windows.Media.Effects;
using System.Windows.Controls;
using SiCommon;
using FenraNo.Diagnostics;
using System.Collections;

namespace FenraNo.Collections
{
	/// <summary>
	/// ILayerSource exposes the inner syncronized collection-items.
	/// </summary>
	public interface SiILayerSource
	{
		/// <summary>
		/// Returns all layers.
		/// </summary>
		IList<IList> Layers
		{
			get;
		}

		/// <summary>
		/// Gets the collection where the given item belongs to.
		/// </summary>
		IList GetLayerOf(UIElement item);

		/// <summary>
		/// This method should add a logical child to the inner logical child collection
		/// but it can't, because the protected member LogicalChildren of the DependencyObject (FrameworkElement, FrameworkContentElement ...)
		/// is not accessible in any layer source implementation.
		/// </summary>
		void AddLogicalChild(object child);

		/// <summary>
		/// This method should remove a logical child to the inner logical child collection
		/// but it can't, because the protected member LogicalChildren of the DependencyObject (FrameworkElement, FrameworkContentElement ...)
		/// is not accessible in any layer source implementation.
		/// </summary>
		void RemoveLogicalChild(object child);
	}
}
