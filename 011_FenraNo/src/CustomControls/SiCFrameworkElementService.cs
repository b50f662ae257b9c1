using System.Windows;
using System.ComponentModel;
using SiCrossControls;

namespace FenraNo.CustomControls
{
	/// <summary>
	/// A global service class for fundamental <see cref="FrameworkElement">s</see>
	/// </summary>
	public static class SiCFrameworkElementService
	{
		#region Attached dependency properties

		#region PreventVisualEnabledStacking
		/// <summary>
		/// <para>Prevents a visual change of any enabled framework element overlaying a disables <see cref="UIElement.IsEnabled"/> state.</para>
		/// <para>For usage example have a look at SiCReciptController.View.xaml.cs</para>
		/// </summary>
		public static readonly DependencyProperty PreventVisualEnabledStackingProperty =
			DependencyProperty.RegisterAttached("PreventVisualEnabledStacking", typeof(bool), typeof(SiCFrameworkElementService), new FrameworkPropertyMetadata(false));
		#endregion

		#endregion
		#region Getter and Setter

		#region PreventVisualEnabledStacking

		[Category("Evvovik")]
		[Description("Gibt einen Wert zurück, der festlegt, ob der Enabled-State bei mehreren verschachtelten Controls einfach visuell sichtbar sein soll")]
		[AttachedPropertyBrowsableForType(typeof(FrameworkElement))]
		public static bool GetPreventVisualEnabledStacking(FrameworkElement obj)
		{
			return (bool)obj.GetValue(PreventVisualEnabledStackingProperty);
		}

		public static void SetPreventVisualEnabledStacking(FrameworkElement obj, bool value)
		{
			obj.SetValue(PreventVisualEnabledStackingProperty, value);
		}

		#endregion
		#endregion
	}
}
