/*
 * Conversion directions between bool and Visibility, each with an inverted variant.
 */
using System;
using System.Windows;

namespace FenraNo.Converter
{
	public enum VisibilityConverterMode
	{
		BoolToVisibility,
		VisibilityToBool,
		BoolToVisibilityInverter,
		VisibilityToBoolInverter
	}
}
