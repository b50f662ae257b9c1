/*
 * Maps a bound string to Visible when it has characters and to Collapsed otherwise, so empty text
 * takes no layout space.
 */
using System;
using System.Windows;
using System.Windows.Data;
using System.Windows.Markup;

namespace FenraNo.Markup {

/// <summary>
/// Returns Visibility.Visible if value is a non-empty string, 
/// otherwise Visibility.Collapsed.
/// </summary>
public class SiCStringToVisibilityConverter : MarkupExtension, IValueConverter
{
    public override object ProvideValue(IServiceProvider serviceProvider)
    {
        return (this);
    }


    public object Convert(object value, Type targetType, object parameter,
                                System.Globalization.CultureInfo culture)
    {
        // Non-string values become null through the cast and therefore collapse the element.
        var tmp = value as string;

        return (string.IsNullOrEmpty(tmp) ? Visibility.Collapsed : Visibility.Visible);
    }

    public object ConvertBack(object value, Type targetType, object parameter,
                                System.Globalization.CultureInfo culture){
        throw new NotImplementedException();
    }
}

}
