/*
 * A Separator subclass that uses a default style keyed by its own type instead of the Separator
 * style.
 */
namespace FenraNo
{
	public class SiCShadedSeparator : System.Windows.Controls.Separator
	{
		#region -=[ init ]=-
		static SiCShadedSeparator()
		{
			System.Windows.FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(SiCShadedSeparator),
				new System.Windows.FrameworkPropertyMetadata(typeof(SiCShadedSeparator)));
		}
		#endregion //-=[ init ]=-
	}
}
