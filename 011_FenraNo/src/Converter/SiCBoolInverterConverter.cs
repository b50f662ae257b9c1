/*
 * Negates a bool in both directions of a binding. Any non-bool input, including null, gives
 * DependencyProperty.UnsetValue, so the binding uses its fallback instead of a converted value.
 */
using System;
using System.Windows.Data;
using System.Windows.Markup;
using System.Windows;
using System.Globalization;

namespace FenraNo.Converter
{
    public class SiCBoolInverterConverter : MarkupExtension, IValueConverter
    {
        public SiCBoolInverterConverter()
        {
        }

        /// <summary>
        /// Override MarkupExtension.ProvideValue
        /// </summary>
        /// <param name="serviceProvider">Service provider</param>
        /// <returns>Static instance of converter</returns>
        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            // Returned directly so that XAML can use it inline as a markup extension, without a
            // resource.
            return this;
        }

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            object returnValue = DependencyProperty.UnsetValue;
            if((value is bool))
            {
                returnValue = !((bool)value);
            }

            return returnValue;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            object returnValue = DependencyProperty.UnsetValue;
            if ((value is bool))
            {
                // Negation is its own inverse, so ConvertBack repeats Convert and a two-way
                // binding round-trips: true shows as false, and false is written back as true.
                returnValue = !((bool)value);
            }

            return returnValue;
        }
    }
}
