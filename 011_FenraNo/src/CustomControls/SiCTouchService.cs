using System;
using System.Windows;
using System.ComponentModel;
using SiCrossControls;

namespace FenraNo.CustomControls
{
	/// <summary>
	/// Service class that provides additional features to customize framework elements for touchable surfaces.
	/// </summary>
	public static class SiCTouchService
	{

		#region Attached dependency properties

		#region IsTouchable

		/// <summary>
		/// <para>Gets or sets a value determining that a <see cref="FrameworkElement"/> is touchable.</para>
		/// <para>That means it will enlarge it's original size with a given deltaZoom independent of the element size.</para>
		/// </summary>
		public static readonly DependencyProperty IsTouchableProperty =
			DependencyProperty.RegisterAttached("IsTouchable", typeof(Boolean), typeof(SiCTouchService), new FrameworkPropertyMetadata(false));

		#endregion

		#endregion
		#region Getter - Setter

		#region IsTouchable

		[Description("Gibt einen Wert zurück, der festlegt, ob das jeweilige Element einen größeren Interaktionsbereich für Touch-Displays haben soll.")]
		[AttachedPropertyBrowsableForType(typeof(FrameworkElement))]
		[Category("Evvovik")]
		public static Boolean GetIsTouchable(FrameworkElement obj)
		{
			return (Boolean)obj.GetValue(IsTouchableProperty);
		}

		public static void SetIsTouchable(FrameworkElement obj, Boolean value)
		{
			obj.SetValue(IsTouchableProperty, value);
		}

		#endregion

		#endregion
	}
}
