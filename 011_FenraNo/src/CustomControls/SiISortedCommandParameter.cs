/*
 * Sort command parameter: column header, sort member path, and a nullable, settable direction.
 */
using System.ComponentModel;

namespace FenraNo.CustomControls
{
	public interface SiISortedCommandParameter
	{
		object Header { get; }
		string SortMemberPath { get; }
		ListSortDirection? SortDirection { get; set; }
	}
}
