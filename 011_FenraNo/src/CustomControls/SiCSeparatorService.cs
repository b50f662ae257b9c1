/*
 * Declares three attached properties for any FrameworkElement: IsFaded (default false), FadeFactor
 * (default 0.5) and IsVisible (default true). Their static getters and setters only read and write
 * the stored values, and no change callbacks are registered, so whatever fades or hides the
 * element must read these values itself.
 */
using System.Windows;
using System.ComponentModel;
using SiCrossControls;

namespace FenraNo.CustomControls
{
	/// <summary>
	/// Defines a service that provides fading opacity out of a <see cref="FrameworkElement"/> given by <see cref="SiCSeparator"/>.
	/// </summary>
	public static class SiCSeparatorService
	{
		#region Attached dependency properties

		#region IsFaded
		/// <summary>
		/// Setting this only stores the flag, since no callback is attached to react to a change.
		/// </summary>
		public static readonly DependencyProperty IsFadedProperty =
			DependencyProperty.RegisterAttached("IsFaded", typeof(bool), typeof(SiCSeparatorService), new FrameworkPropertyMetadata(false));
		#endregion

		#region FadeFactor
		/// <summary>
		/// There is no coerce or validate callback, so values outside 0 to 1 are kept as given; the
		/// default 0.5 means 50% per the description.
		/// </summary>
		public static readonly DependencyProperty FadeFactorProperty =
			DependencyProperty.RegisterAttached("FadeFactor", typeof(double), typeof(SiCSeparatorService), new FrameworkPropertyMetadata(0.5));
		#endregion

		#region Visibility
		/// <summary>
		/// Determines if the line is visible   
		/// </summary>
		public static readonly DependencyProperty IsVisibleProperty =
			DependencyProperty.RegisterAttached("IsVisible", typeof(bool), typeof(SiCSeparatorService), new FrameworkPropertyMetadata(true));
		#endregion

		#endregion
		#region Getter & Setter

		#region IsFaded

		[Description("Gibt einen Wert zurück, der festlegt ob die Ränder des Separator ausgefaded werden.")]
		[Category("Evvovik")]
		[AttachedPropertyBrowsableForType(typeof(FrameworkElement))]
		public static bool GetIsFaded(FrameworkElement obj)
		{
			// The cast cannot fail because the property is registered as bool with a bool default.
			return (bool)obj.GetValue(IsFadedProperty);
		}

		public static void SetIsFaded(FrameworkElement obj, bool value)
		{
			obj.SetValue(IsFadedProperty, value);
		}

		#endregion

		#region FadeFactor

		[Description("Gibt einen Faktor von 0 - 1 in % zurück, der angibt zu wieviel Prozent an den Seiten gefadet werden soll. Default ist 0,5 --> 50%.")]
		[Category("Evvovik")]
		[AttachedPropertyBrowsableForType(typeof(FrameworkElement))]
		public static double GetFadeFactor(FrameworkElement obj)
		{
			// An element that never set this reads back 0.5.
			return (double)obj.GetValue(FadeFactorProperty);
		}

		public static void SetFadeFactor(FrameworkElement obj, double value)
		{
			obj.SetValue(FadeFactorProperty, value);
		}

		#endregion

		#region Visibility

		[Category("Evvovik")]
		[Description("Gibt einen Wert zurück, der festlegt ob der Separator sichtbar ist.")]
		[AttachedPropertyBrowsableForType(typeof(FrameworkElement))]
		public static bool GetIsVisible(FrameworkElement obj)
		{
			// An element with no value set reads as visible, because the default is true.
			return (bool)obj.GetValue(IsVisibleProperty);
		}

		/// <summary>
		/// This is separate from UIElement.Visibility; setting false changes only this attached
		/// value.
		/// </summary>
		public static void SetIsVisible(FrameworkElement obj, bool value)
		{
			obj.SetValue(IsVisibleProperty, value);
		}

		#endregion

		#endregion
	}
}
