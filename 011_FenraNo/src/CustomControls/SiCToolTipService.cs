using System;
using System.ComponentModel;
using System.Windows;
using SiCrossControls;

namespace FenraNo.CustomControls
{
	/// <summary>
	/// A Service class, that provides additional features for the SiCToolTip
	/// </summary>
	public static class SiCToolTipService
	{

		#region Attached dependencyProperties

		#region DimAnimationDuration
		/// <summary>
		/// Attached dependency property that manages the animation duration of a <see cref="SiCToolTip"/>.
		/// </summary>
		public static readonly DependencyProperty DimAnimationDurationProperty =
			DependencyProperty.RegisterAttached("DimAnimationDuration", typeof(Double), typeof(SiCToolTipService), new FrameworkPropertyMetadata(250.00));
		#endregion

		#region IsDimAnimated
		/// <summary>
		/// Attached dependency property that manages the animation behaviour of a <see cref="SiCToolTip"/>.
		/// </summary>
		public static readonly DependencyProperty IsDimAnimatedProperty =
			DependencyProperty.RegisterAttached("IsDimAnimated", typeof(Boolean), typeof(SiCToolTipService), new FrameworkPropertyMetadata(false));
		#endregion

		#region DimOnToolTip
		/// <summary>
		/// Attached dependency property that manages the dimming behaviour of a <see cref="SiCTextBlock"/> when a <see cref="SiCToolTip"/> is opened.
		/// </summary>
		public static readonly DependencyProperty DimOnToolTipProperty =
			DependencyProperty.RegisterAttached("DimOnToolTip", typeof(Boolean), typeof(SiCToolTipService), new FrameworkPropertyMetadata(false));
		#endregion

		#region DimOpacity
		/// <summary>
		/// Attached dependency property that manages the opacity of the dimming behaviour of a <see cref="SiCTextBlock"/> when a <see cref="SiCToolTip"/> is opened.
		/// </summary>
		public static readonly DependencyProperty DimOpacityProperty =
			DependencyProperty.RegisterAttached("DimOpacity", typeof(Double), typeof(SiCToolTipService), new FrameworkPropertyMetadata(0.0));
		#endregion

		#endregion
		#region Getter & Setter

		#region DimAnimationDuration
		[AttachedPropertyBrowsableForType(typeof(FrameworkElement))]
		[Category("Evvovik")]
		[Description("Gibt die Zeit in Millisekunden zurück, die für die Fade-Out Animation vorgesehen ist.")]
		public static Double GetDimAnimationDuration(FrameworkElement obj)
		{
			return (Double)obj.GetValue(DimAnimationDurationProperty);
		}

		public static void SetDimAnimationDuration(FrameworkElement obj, Double value)
		{
			obj.SetValue(DimAnimationDurationProperty, value);
		}
		#endregion

		#region IsDimAnimated
		[AttachedPropertyBrowsableForType(typeof(FrameworkElement))]
		[Category("Evvovik")]
		[Description("Gibt einen Wert zurück, der festlegt, ob das Dimmen animiert werden soll.")]
		public static Boolean GetIsDimAnimated(FrameworkElement obj)
		{
			return (Boolean)obj.GetValue(IsDimAnimatedProperty);
		}

		public static void SetIsDimAnimated(FrameworkElement obj, Boolean value)
		{
			obj.SetValue(IsDimAnimatedProperty, value);
		}

		#endregion

		#region DimOnToolTip
		[AttachedPropertyBrowsableForType(typeof(FrameworkElement))]
		[Category("Evvovik")]
		[Description("Gibt einen Wert zurück, der festlegt, ob das entsprechende Control ausgeblendet werden soll falls es von einem SiCToolTip überlagert wird.")]
		public static Boolean GetDimOnToolTip(FrameworkElement obj)
		{
			return (Boolean)obj.GetValue(DimOnToolTipProperty);
		}

		public static void SetDimOnToolTip(FrameworkElement obj, Boolean value)
		{
			obj.SetValue(DimOnToolTipProperty, value);
		}
		#endregion

		#region DimOpacity
		[AttachedPropertyBrowsableForType(typeof(FrameworkElement))]
		[Category("Evvovik")]
		[Description("Gibt die Opazität zurück, die gesetzt werden soll, wenn das entsprechende Control durch ein SiCToolTip überlagert wird.")]
		public static Double GetDimOpacity(FrameworkElement obj)
		{
			return (Double)obj.GetValue(DimOpacityProperty);
		}

		public static void SetDimOpacity(FrameworkElement obj, Double value)
		{
			obj.SetValue(DimOpacityProperty, value);
		}
		#endregion

		#endregion
	}
}
