using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.ComponentModel;
using SiCrossControls;

namespace FenraNo.CustomControls
{
	/// <summary>
	/// Defines a service that provides possibilities to enhance the main DataGrid with respect to DataGridColumns.
	/// </summary>
	public static class SiCDataGridColumnService
	{

		#region Attached dependency properties

		#region PreventVisualSelection

		/// <summary>
		/// <para>Gets or sets a value indicating whether a <see cref="DataGridColumn" /> delivers it's
		/// data with a visual selection.</para>
		/// <para>The visual selection only occurs in the <see cref="DataGridCell"/>, but not in the corresponding <see cref="FrameworkElement"/>.</para>
		/// </summary>
		public static readonly DependencyProperty PreventVisualSelectionProperty =
			DependencyProperty.RegisterAttached("PreventVisualSelection", typeof(bool), typeof(SiCDataGridColumnService), new FrameworkPropertyMetadata(false));

		#endregion

		#region IsSortedByViewModel

		/// <summary>
		/// <para>Gets or sets a value indicating whether a <see cref="DataGridColumn" /> should be sorted by the ViewModel,
		/// which means node internal sorting algorithm should occur.</para>
		/// </summary>
		public static readonly DependencyProperty IsSortedByViewModelProperty =
			DependencyProperty.RegisterAttached("IsSortedByViewModel", typeof(bool), typeof(SiCDataGridColumnService), new FrameworkPropertyMetadata(false));

		#endregion

		#region SortCommand

		/// <summary>
		/// An ICommand property called when the Column invokes a sorting of it's items.
		/// This Property schould be used to let the ViewModel handle the sorting algorithm.
		/// </summary>
		public static readonly DependencyProperty SortCommandProperty =
			DependencyProperty.RegisterAttached("SortCommand", typeof(ICommand), typeof(SiCDataGridColumnService));

		#endregion
		#endregion

		#region Getter// Setter

		#region PreventVisualSelection

		[AttachedPropertyBrowsableForType(typeof(DataGridColumn))]
		[Category("Evvovik")]
		[Description("Gibt einen Wert zurück, der festlegt, ob die Selektion einer Zelle innerhalb der Column visuell untermalt werden soll.")]
		public static bool GetPreventVisualSelection(DataGridColumn obj)
		{
			return (bool)obj.GetValue(PreventVisualSelectionProperty);
		}

		public static void SetPreventVisualSelection(DataGridColumn obj, bool value)
		{
			obj.SetValue(PreventVisualSelectionProperty, value);
		}

		#endregion

		#region IsSortedByViewModel

		[AttachedPropertyBrowsableForType(typeof(DataGridColumn))]
		[Category("Evvovik")]
		[Description("Gibt einen Wert zurück, der festlegt, ob die Sortierung vom ViewModel selbst übernommen werden soll.")]
		public static bool GetIsSortedByViewModel(DataGridColumn obj)
		{
			return (bool)obj.GetValue(IsSortedByViewModelProperty);
		}

		public static void SetIsSortedByViewModel(DataGridColumn obj, bool value)
		{
			obj.SetValue(IsSortedByViewModelProperty, value);
		}

		#endregion

		#region SortCommand

		[AttachedPropertyBrowsableForType(typeof(DataGridColumn))]
		[Category("Evvovik")]
		[Description("Gibt ein Command zurück, welches ausgelöst wird, wenn die Sortierung gänzlich im ViewModel geschehen soll also, wenn IsSortedByViewModel True ist.")]
		public static ICommand GetSortCommand(DataGridColumn obj)
		{
			return (ICommand)obj.GetValue(SortCommandProperty);
		}

		public static void SetSortCommand(DataGridColumn obj, ICommand value)
		{
			obj.SetValue(SortCommandProperty, value);
		}
		#endregion

		#endregion
	}
}
