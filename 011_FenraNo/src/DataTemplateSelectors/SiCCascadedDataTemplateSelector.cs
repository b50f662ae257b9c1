/*
 * Picks a DataTemplate for an item by asking the entries of Items in list order and returning the
 * first non-null answer. An entry may be a SiIDataTemplateSelector, which also receives the
 * resource selector context. It may be a DataTemplate, which is returned as it is, or a standard
 * WPF DataTemplateSelector. The FilterItemType check runs before any entry is asked.
 */
using System;
using System.Collections;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;

namespace FenraNo.DataTemplateSelectors
{
	/// <summary>
	/// Lets child elements written inside this selector in XAML be added straight to Items.
	/// </summary>
	[ContentProperty("Items")]
	public class SiCCascadedDataTemplateSelector : DataTemplateSelector, SiIDataTemplateSelector
	{
		#region public Properties
		#region public IList Items
		// _items =====================================================================
		private ArrayList _items;

		/// <summary>
		/// IList der Items des Selectors
		/// </summary>
		public IList Items
		{
			// The list is created on first read, so XAML children and the ICollection constructor
			// both fill the same ArrayList.
			get { if(_items == null) _items = new ArrayList(); return _items; }
		}
		#endregion //public IList Items
		

		#endregion //public Properties
	

		#region public Methods

		#region public DataTemplate SelectTemplate
		/// <summary>
		/// den richtigen Eintrag auswählen
		/// </summary>
		public override DataTemplate SelectTemplate(object item, DependencyObject container)
		{
			// The WPF entry point forwards with no resource selector context.
			return SelectTemplate(item, container, null);
		}
		public DataTemplate SelectTemplate(object item, DependencyObject container,
			FenraNo.Markup.SiIResourceSelectorContext resourceSelectorContext)
		{
			// If Items was never read, no entries exist and the caller gets no template.
			if(_items == null) return null; 	// wenn ich kein Item habe, kann ich nicht konvertieren...

			// An item rejected by the FilterItemType check gets no template.
			if(SiCDataTemplateFilterSelector.CheckItemType(item, FilterItemType) == false) return null;

			foreach(object selector in _items)
			{
				SiIDataTemplateSelector siSel = selector as SiIDataTemplateSelector;
				DataTemplate ret;
				if(siSel != null)
				{
					// A null here does not end this entry's turn. The casts below are still tried,
					// so an entry that is also a DataTemplateSelector is asked again, this time
					// without the context.
					ret = siSel.SelectTemplate(item, container, resourceSelectorContext);
					if(ret != null)
						return ret;
				}
				// A plain DataTemplate entry matches every item that gets this far, so entries
				// after it are never reached.
				ret = selector as DataTemplate;
				if(ret != null)
						return ret;
				System.Windows.Controls.DataTemplateSelector wpfSel = selector as System.Windows.Controls.DataTemplateSelector;
				if(wpfSel != null)
				{
					ret = wpfSel.SelectTemplate(item, container);
					if(ret != null)
						return ret;
				}
			} 
			// No entry produced a template.
			return null;
		}
		#endregion //public object SelectTemplate

		#endregion //public Methods

		#region all CTors and Create methods


		#region public CTor
		/// <summary>
		/// public CTor (WPF)
		/// </summary>
		public SiCCascadedDataTemplateSelector() { }
		/// <summary>
		/// public CTor (WPF)
		/// </summary>
		public SiCCascadedDataTemplateSelector(ICollection items)
		{
			// A null collection leaves the list empty. The cast holds because Items always creates
			// an ArrayList.
			if(items != null)
				((ArrayList)Items).AddRange(items);
		}
		#endregion


		#endregion // all CTors and Create methods

		#region public FilterItemType
		// FilterItemType ====================================================
		
		///<summary>
		/// FilterItemType
		/// </summary>
		public Type FilterItemType
		{
			get; set;
		}
		#endregion //public FilterItemType
	}
}
