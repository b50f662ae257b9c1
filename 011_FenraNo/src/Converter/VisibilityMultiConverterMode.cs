/*
 * Twelve modes that pair a direction, bool to Visibility or Visibility to bool, with one of six
 * logical combinations.
 */
using System;
using System.Windows;

namespace FenraNo.Converter
{
	public enum VisibilityMultiConverterMode
	{
		BoolToVisibilityOR,
		BoolToVisibilityNOR,
		BoolToVisibilityAND,
		BoolToVisibilityNAND,
		BoolToVisibilityXOR,
		BoolToVisibilityXNOR,
		VisibilityToBoolOR,
		VisibilityToBoolNOR,
		VisibilityToBoolAND,
		VisibilityToBoolNAND,
		VisibilityToBoolXOR,
		VisibilityToBoolXNOR
	}
}
