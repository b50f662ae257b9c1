/*
 * Builds a Rect at (0, -15) from the second and third bound values, taken as width and height; the
 * first and fourth values are never read. ProvideValue returns the instance so XAML can use the
 * converter inline.
 */
using System;
using System.Windows;
using System.Windows.Data;
using System.Windows.Markup;

namespace FenraNo.Themes.Default.ExtendedControls.Converter
{
    public class SiCDotPresenterToViewboxMultiConverter : MarkupExtension, IMultiValueConverter
    {
        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            return this;
        }
        
        public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Any other count of values, or a width or height that is not a boxed double (a boxed
            // int fails too), yields UnsetValue.
            if (values.Length != 4)
                return DependencyProperty.UnsetValue;
            
            if (!(values[1] is double) || !(values[2] is double))
                return DependencyProperty.UnsetValue;
            
            double width = (double)values[1];
            double height = (double)values[2];
            
            return new Rect(0.0, -15.0, width, height);
        }
        
        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new System.NotImplementedException();
        }
    }
}
