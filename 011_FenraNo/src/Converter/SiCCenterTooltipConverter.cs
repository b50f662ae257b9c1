/*
 * Returns half the first value minus half the second: the offset that centres an element of the
 * second size on one of the first size. For example, 200 and 80 give 60.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Data;
using System.Windows.Markup;

namespace FenraNo.Converter
{
    public class SiCCenterTooltipConverter : MarkupExtension, IMultiValueConverter
    {
        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            return this;
        }

        public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Any count other than two, or an unset value, gives NaN. Otherwise both values must
            // be boxed doubles, or the casts throw.
            if (values.Length != 2 || values.FirstOrDefault( v => v == DependencyProperty.UnsetValue) != null)
                return double.NaN;

            double x = (double)values[0];
            double y = (double)values[1];
            return ( x / 2.0 - y / 2.0 );
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
