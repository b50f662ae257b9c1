using System.Collections.Generic;
using System.Windows.Media;
using System.Windows;

namespace FenraNo.Graphics
{
	/// <summary>
	/// Represents the interface for a drawer that is capable of drawing a list of values.
	/// </summary>
	public interface SiIValueListDrawer<T>
	{
		void DrawList(DrawingContext dc, Rect rc, IList<T>  values, int maxValues, T minimum, T maximum);
	}
}
