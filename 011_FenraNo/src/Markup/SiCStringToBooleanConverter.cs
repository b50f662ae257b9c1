/*
 * Turns a bound string into true when non-empty, for boolean properties.
 */
using System;
using System.Windows;
using System.Windows.Data;
using System.Windows.Markup;

namespace FenraNo.Markup {

/// <summary>
/// Returns true if value is a non-empty string.
/// </summary>
public class SiCStringToBooleanConverter : MarkupExtension, IValueConverter
{
    public override object ProvideValue(IServiceProvider serviceProvider){
        return (this);
    }

    public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture) {
        // The "as" cast makes non-string values, such as a number, count as empty and yield false.
        return (!string.IsNullOrEmpty(value as string));
    }

    public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture){
        throw new NotImplementedException();
    }
}
}
