using System.Windows;
using System.Windows.Controls;

namespace FenraNo.Diagnostics
{
	/// <summary>EventCounter-Listen-Ansicht</summary>
	public class SiCEventCounters : ItemsControl
	{
		static SiCEventCounters()
		{
			DefaultStyleKeyProperty.OverrideMetadata(typeof(SiCEventCounters),
				new FrameworkPropertyMetadata(typeof(SiCEventCounters)));
		}

		/// <summary>Bestimmt ob es sich um ein benutztbares Element für die ItemsControl handelt</summary>
		/// <param name="item">Element</param>
		protected override bool IsItemItsOwnContainerOverride(object item)
		{
			return item is SiCEventCountersItem;
		}

		/// <summary>Liefert ein neues benutzbares Element</summary>
		protected override DependencyObject GetContainerForItemOverride()
		{
			return new SiCEventCountersItem();
		}
	}
}
