/*
 * WPF markup extension and value converter that maps between bool and Visibility in one of four
 * modes fixed at construction, two of them inverted. Convert and ConvertBack swap roles per mode,
 * so ConvertBack of a BoolToVisibility binding reads a Visibility back as a bool. Input of the
 * wrong type yields DependencyProperty.UnsetValue.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using System.Windows.Markup;

namespace FenraNo.Converter;

public class SiCUniversalVisibilityConverterExtension : MarkupExtension, IValueConverter
{
	public VisibilityConverterMode CurrentVisibilityConverterMode { get; private set; }

	public SiCUniversalVisibilityConverterExtension(VisibilityConverterMode currentVisibilityConverterMode)
	{
		CurrentVisibilityConverterMode = currentVisibilityConverterMode;
	}

	private Visibility GetBoolToVisibility(bool value, object parameter)
	{
		// A true value gives Visible; for false the parameter picks Hidden or Collapsed by
		// case-insensitive name, and any other or missing parameter leaves Collapsed.
		Visibility result = Visibility.Collapsed;
		if (value)
		{
			result = Visibility.Visible;
		}
		else if (parameter != null)
		{
			if (Enum.GetName(typeof(Visibility), Visibility.Hidden).ToLower() == parameter.ToString().ToLower())
			{
				result = Visibility.Hidden;
			}
			else if (Enum.GetName(typeof(Visibility), Visibility.Collapsed).ToLower() == parameter.ToString().ToLower())
			{
				result = Visibility.Collapsed;
			}
		}
		return result;
	}

	private Visibility GetBoolToVisibilityInverter(bool value, object parameter)
	{
		// Same rules with the bool reversed: false gives Visible, and true falls back to the
		// parameter or Collapsed.
		Visibility result = Visibility.Collapsed;
		if (!value)
		{
			result = Visibility.Visible;
		}
		else if (parameter != null)
		{
			if (Enum.GetName(typeof(Visibility), Visibility.Hidden).ToLower() == parameter.ToString().ToLower())
			{
				result = Visibility.Hidden;
			}
			else if (Enum.GetName(typeof(Visibility), Visibility.Collapsed).ToLower() == parameter.ToString().ToLower())
			{
				result = Visibility.Collapsed;
			}
		}
		return result;
	}

	private bool GetVisibilityToBool(Visibility value)
	{
		bool result = false;
		// Only Visible counts as true; Hidden and Collapsed both give false.
		if (value == Visibility.Visible)
		{
			result = true;
		}
		return result;
	}

	public override object ProvideValue(IServiceProvider serviceProvider)
	{
		return this;
	}

	public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
	{
		object obj = DependencyProperty.UnsetValue;
		switch (CurrentVisibilityConverterMode)
		{
		case VisibilityConverterMode.BoolToVisibility:
			if (value is bool)
			{
				obj = GetBoolToVisibility((bool)value, parameter);
			}
			break;
		case VisibilityConverterMode.VisibilityToBool:
			if (value is Visibility)
			{
				obj = GetVisibilityToBool((Visibility)value);
			}
			break;
		case VisibilityConverterMode.BoolToVisibilityInverter:
			if (value is bool)
			{
				obj = GetBoolToVisibilityInverter((bool)value, parameter);
			}
			break;
		case VisibilityConverterMode.VisibilityToBoolInverter:
			if (value is Visibility)
			{
				// Negated result: Visible gives false, while Hidden or Collapsed give true.
				obj = !GetVisibilityToBool((Visibility)value);
			}
			break;
		}
		return obj;
	}

	public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
	{
		object obj = DependencyProperty.UnsetValue;
		switch (CurrentVisibilityConverterMode)
		{
		case VisibilityConverterMode.BoolToVisibility:
			if (value is Visibility)
			{
				obj = GetVisibilityToBool((Visibility)value);
			}
			break;
		case VisibilityConverterMode.VisibilityToBool:
			// The reverse direction of VisibilityToBool reuses the bool-to-visibility rules,
			// including the Hidden or Collapsed parameter for false.
			if (value is bool)
			{
				obj = GetBoolToVisibility((bool)value, parameter);
			}
			break;
		case VisibilityConverterMode.BoolToVisibilityInverter:
			if (value is Visibility)
			{
				// Mirrors the inverter: Visible reads back as false.
				obj = !GetVisibilityToBool((Visibility)value);
			}
			break;
		case VisibilityConverterMode.VisibilityToBoolInverter:
			if (value is bool)
			{
				obj = GetBoolToVisibilityInverter((bool)value, parameter);
			}
			break;
		}
		return obj;
	}
}
