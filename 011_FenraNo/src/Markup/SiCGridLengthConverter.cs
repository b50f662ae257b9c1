/*
 * Converts a double into a GridLength for Grid row and column sizes: NaN becomes one star and any
 * other number that many pixels. ConvertBack returns the pixel value for absolute lengths and NaN
 * for star or Auto.
 */
using System;
using System.Windows;
using System.Windows.Data;
using System.Windows.Markup;

namespace FenraNo.Markup{

/// <summary>
/// Converts double.Nan to GridLength
/// </summary>
public class SiCGridLengthConverter : MarkupExtension, IValueConverter
{
    public override object ProvideValue(IServiceProvider serviceProvider)
    {
        return (this);
    }


    #region IValueConverter Members

    public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
    {
        if (value is double) {
            return (double.IsNaN((double)value)
                        ? new GridLength(1d, GridUnitType.Star)
                        : new GridLength((double)value, GridUnitType.Pixel));
        }

        // Non-double input, including null, throws rather than passing through.
        throw new InvalidCastException("Cannot cast value to double");
    }


    public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
    {
        // The unboxing cast throws if the value is not a GridLength.
        var gridLength = (GridLength)value;

        if (gridLength.IsAbsolute)
            return (gridLength.Value);

        return (double.NaN);
    }

    #endregion
}
}
