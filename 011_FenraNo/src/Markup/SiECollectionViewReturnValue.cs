using System.Collections.Generic;
using System.Diagnostics.Contracts;
using System.Windows;
using System.Windows.Controls;
using FenraNo.Base;
using FenraNo.Data;
using System.Windows.Markup;

namespace FenraNo.Markup
{
	/// <summary>
	/// Defines the different types of returnresource-paths 
	/// that can be retrieved by a selectionquery.
	/// 
	/// Enumeration			= Returns the whole collection of the found queried items
	/// List					= A List of all items supporting indexed access 
	/// CurrentItem	= On this option GetResource returns only 1 item
	/// FirstItem		= On this option GetResource returns only 1 item	
	/// </summary>
	public enum SiECollectionViewReturnValue
	{
		/// <summary>
		/// Returns always an enumerable interface
		/// </summary>
		Enumeration,
		List,
		/// <summary>
		/// The resource returned should be the current item of a SiTypedCollectionViewSource
		/// </summary>
		CurrentItem,
		/// <summary>
		/// The resource returned should be the first item of a SiTypedCollectionViewSource
		/// </summary>
		FirstItem,
		/// <summary>
		/// The resource returned should be the count of the collection.
		/// </summary>
		Count
	}
}
