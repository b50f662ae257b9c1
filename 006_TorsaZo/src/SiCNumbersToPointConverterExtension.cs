/*
 * Joins the first two bound values into a Point for a multi-binding and splits a Point back into
 * its X and Y. Each value is turned into a double on its own, with unset or unconvertible input
 * becoming 0. ProvideValue hands back the instance so markup can use it in place.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using System.Windows.Markup;

namespace TorsaZo
{
    public class SiCNumbersToPointConverterExtension : MarkupExtension, IMultiValueConverter
    {
        #region Constructors
        public SiCNumbersToPointConverterExtension()
        {
        }
        #endregion

        #region Methods members
        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            return this;
        }
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            object obj = DependencyProperty.UnsetValue;
            // With fewer than two values the binding gets UnsetValue, and values past the second
            // are ignored, so {3, 4, 9} gives (3, 4).
            if (values.Length >= 2)
            {
                object valueX = values[0];
                object valueY = values[1];
                double x = ConvertToDouble(valueX);
                double y = ConvertToDouble(valueY);
                obj = new Point(x, y);
            }
            return obj;
        }
        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            object objectX = DependencyProperty.UnsetValue;
            object objectY = DependencyProperty.UnsetValue;
            // Anything but a Point sends UnsetValue back to both sources.
            if (value is Point)
            {
                Point p = (Point)value;
                objectX = p.X;
                objectY = p.Y;
            }
            return new object[] { objectX, objectY };
        }
        #endregion

        #region Methods
        private static double ConvertToDouble(object obj)
        {
            double result = 0.0f;
            if (obj == null || obj.Equals(DependencyProperty.UnsetValue))
                return result;
            try
            {
                result = System.Convert.ToDouble(obj);
            }
            catch { }
            return result;
        }
        #endregion
    }
}
