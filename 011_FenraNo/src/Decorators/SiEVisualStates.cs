using System.Windows;
using System.Windows.Controls;

namespace FenraNo.Decorators
{
	/// <summary>
	/// Classifies the CommonState (CommonStateGroup) of a associated element.
	/// </summary>
	public enum EVisualCommonStates
	{
		/// <summary>
		/// Defines the commonstate as released or focused.
		/// </summary>
		Normal = 1,
		/// <summary>
		/// Defines the commonstate as hovered or pointedat.
		/// </summary>
		MouseOver = 2,
		/// <summary>
		/// Defines the commonstate as pressed.
		/// </summary>
		Pressed = 3,
		/// <summary>
		/// Defines the commonstate as deactivated.
		/// </summary>
		Disabled = 4,
		/// <summary>
		/// Allows the automated quering of the commonstate depending on the actual state of the parent object.
		/// </summary>
		Automatic = 0
	}

	/// <summary>
	/// Classifies the focusstate of a element.
	/// </summary>
	public enum EVisualFocusStates
	{
		/// <summary>
		/// Defines the element as unfocused.
		/// </summary>
		Unfocused = 1,
		/// <summary>
		/// Defines the element as focused.
		/// </summary>
		Focused = 2,
		/// <summary>
		/// Allows the automated quering of the focusstate depending on the actual state of the parent object.
		/// </summary>
		Automatic = 0
	}

	/// <summary>
	/// Classifies the checkstate of an element.
	/// This enumeration is used for ToggleButton, RadioButton and CheckBoxes.
	/// </summary>
	public enum EVisualCheckStates
	{
		/// <summary>
		/// Defines the element as unchecked.
		/// </summary>
		Unchecked = 1,
		/// <summary>
		/// Defines the element as checked.
		/// </summary>
		Checked = 2,
		/// <summary>
		/// Defines the element as indeterminated.
		/// </summary>
		Indeterminate = 3,
		/// <summary>
		/// Allows the automated quering of the checkstate depending on the actual state of the parent object.
		/// </summary>
		Automatic = 0
	}

	/// <summary>
	/// Classifies the selectionstate of an element.
	/// This enumeration is mainly used in ItemsControls (TreeView, ListView, MenuList and ItemsControls).
	/// </summary>
	public enum EVisualSelectionStates
	{
		/// <summary>
		/// Defines the element as unselected.
		/// </summary>
		Unselected = 1,
		/// <summary>
		/// Defines the element as selected.
		/// </summary>
		Selected = 2,
		/// <summary>
		/// Allows the automated quering of the selectionstate depending on the actual state of the parent object.
		/// </summary>
		Automatic = 0
	}
}
