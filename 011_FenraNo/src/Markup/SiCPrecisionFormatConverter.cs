/*
 * Multi-value converter formatting a number with a bound count of decimals. values[0] is a show
 * flag, values[1] the decimal count, values[2] the number and an optional values[3] a suffix. It
 * expects at least three values.
 */
using System;
using System.Windows.Markup;
using System.Windows.Data;
using System.Windows;

namespace FenraNo.Markup {
public class SiCPrecisionFormatConverter : MarkupExtension, IMultiValueConverter{
    #region IMultiValueConverter Members

    public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
    {
        // Drops the flag, so format index {1} reads the number and {2} the suffix.
        var mask = new object[values.Length - 1];

        for (var i = 0; i < values.Length - 1; i++)
            mask[i] = values[i + 1];


        // Example: values true, 2, 3.14159, "mm" give mask 2, 3.14159, "mm" and format "{1:F2}
        // {2}", which produces "3.14 mm"; a null or unset decimal count gives the plain "{1}".
        var format = ((mask[0] == null) || (mask[0] == DependencyProperty.UnsetValue))
                        ? "{1}" + (mask.Length == 3 ? " {2}" : string.Empty)
                        : "{1:F" + mask[0] + "}" + (mask.Length == 3 ? " {2}" : string.Empty);


        // Only a bool false hides the text; a non-bool flag value is ignored and the text is
        // always formatted.
        if (values[0] is bool) {
            if ((bool)values[0])
                return (string.Format(format, mask));

            return (string.Empty);
        }

        return (string.Format(format, mask));
    }

    public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture){
        throw new NotImplementedException();
    }
    public override object ProvideValue(IServiceProvider serviceProvider) {
        return (this);
    }

    #endregion
}
}
