using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media.Effects;
using System.Windows.Controls;
using System.Collections;

namespace FenraNo.Collections
{
    public interface SiIMultiSelectableItem
    {
		/// <summary>
		/// Gibt an, ob das Control von der Multiselektion ausgewählt werden kann.
		/// </summary>
		bool IsSelected
		{
			get;
		}

		/// <summary>
		/// Setzt das Control entsprechend des als Parameter gegegebenen Wertes
		/// im Zustand "Selektiert" oder nicht.
		/// </summary>
		void SetMultiSelected(bool isSelected);

		IEnumerable GetSubItems();

		void HandleMultiSelectionStarted();

		void HandleMultiSelectionFinished();

	        /// <summary>
	        /// Gets invoked if the SiCHeaderedItemsControl wants to toggle the IsSelected-Property
	        /// and determines whether the SiCMultiSelectionBehavior should continue setting the value or not.
	        /// </summary>
	        event EventHandler<SiCHandledEventArgs> SelectionRequested;
    }
}
