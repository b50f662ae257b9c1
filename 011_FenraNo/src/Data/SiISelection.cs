using System.Collections.ObjectModel;

namespace FenraNo.Data
{
	/// <summary>
	/// Represents the SiselectableItemObject1tons with support for using 
	/// multi-selecte. As multiple selection is only relevant for 
	/// certain ItsemObjects and some classes don't support multi-
	/// selection at all the multiselection is placed inside this interface.
	/// </summary>
	/// <typeparam name="TItem"></typeparam>
	public interface SiISelection<TItem>
	{
		/// <summary>
		/// Gets a set of selected items.
		/// </summary>
		ObservableCollection<TItem> SelectedItems
		{
			get;
		}
	}
}
