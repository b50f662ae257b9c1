/*
 * Combines the first two values of a multi-binding into a Point, and splits a Point back into X
 * and Y for two-way use. Each input goes through ConvertToDouble, so a value that cannot be
 * converted becomes 0 rather than failing the binding.
 */
using System;
using System.Windows.Data;
using System.Windows.Markup;
using System.Windows;
using System.Globalization;

namespace FenraNo.Converter
{
    public class SiCNumbersToPointConverterExtension : MarkupExtension, IMultiValueConverter
    {
        public SiCNumbersToPointConverterExtension()
        {
        }

        /// <summary>
        /// Override MarkupExtension.ProvideValue
        /// </summary>
        /// <param name="serviceProvider">Service provider</param>
        /// <returns>Static instance of converter</returns>
        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            return this;
        }

        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            object returnValue = DependencyProperty.UnsetValue;

            // Fewer than two values give UnsetValue; values after the second are ignored.
            if (values.Length >= 2)
            {
                object x = values[0];
                object y = values[1];

                var castedX = ConvertToDouble(x);
                var castedY = ConvertToDouble(y);
                returnValue = new Point(castedX, castedY);
            }
            return returnValue;
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            object valueX = DependencyProperty.UnsetValue;
            object valueY = DependencyProperty.UnsetValue;

            // A value that is not a Point sends UnsetValue to both sources, which leaves them
            // unchanged.
            if(value is Point)
            {
                var castedValue = (Point)value;
                valueX = castedValue.X;
                valueY = castedValue.Y;
            }

            return new object[] { valueX, valueY };
        }


        private static double ConvertToDouble(object obj)
        {
            double retVal = 0;
            try { retVal = System.Convert.ToDouble(obj); }
            catch { }
            return retVal;
        }
    }
}
