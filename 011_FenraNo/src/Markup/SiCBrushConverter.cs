/*
 * Value converter, usable directly as a XAML markup extension, that turns a bound value into a
 * Brush. Existing brushes pass through unchanged, while images, colors, visuals and drawings are
 * wrapped in the matching brush type. Anything else goes to WPF's BrushConverter, which parses,
 * for example, named color strings. Conversion is one-way only.
 */
using System;
using System.Windows;
using System.Windows.Data;
using System.Windows.Markup;

namespace FenraNo.Markup {

   /// <summary>
   /// The SiCBrushConverter can be used to create a brush from another object.
   /// </summary>
   public class SiCBrushConverter : MarkupExtension, IValueConverter {

      /// <summary>
      /// One BrushConverter is created lazily and shared by every instance of this class.
      /// </summary>
      private static System.Windows.Media.BrushConverter _brushConverter;

      private static System.Windows.Media.BrushConverter BrushConverter {
         get {
            if (_brushConverter == null)
               _brushConverter = new System.Windows.Media.BrushConverter();
            return _brushConverter;
         }
      }

      /// <summary>
      /// Implements the Value-Provider-Interface.
      /// </summary>
      /// <param name="serviceProvider"></param>
      /// <returns>A System.Windows.MarkupExtension that represents this markup extension.</returns>
      public override object ProvideValue(IServiceProvider serviceProvider) {
         // The extension itself is the converter, so XAML can use it inline without declaring a
         // separate resource.
         return this;
      }

      public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture) {
         // targetType must be Brush or a type derived from it; a target typed as object is
         // rejected here.
         if (!typeof(System.Windows.Media.Brush).IsAssignableFrom(targetType))
            throw new InvalidCastException("targetType is not a Brush");
         // UnsetValue makes the binding fall back to its FallbackValue or the property default
         // instead of setting null.
         if (value == null)
            return DependencyProperty.UnsetValue;
         if (value is System.Windows.Media.Brush)
            return value;
         if (value is System.Windows.Media.ImageSource)
            return new System.Windows.Media.ImageBrush((System.Windows.Media.ImageSource)value);
         if (value is System.Windows.Media.Color)
            return new System.Windows.Media.SolidColorBrush((System.Windows.Media.Color)value);
         if (value is System.Windows.Media.Visual)
            return new System.Windows.Media.VisualBrush((System.Windows.Media.Visual)value);
         if (value is System.Windows.Media.Drawing)
            return new System.Windows.Media.DrawingBrush((System.Windows.Media.Drawing)value);
         // Values BrushConverter cannot handle raise its own exception, which propagates to the
         // binding.
         return BrushConverter.ConvertFrom(value);
      }

      public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture) {
         throw new System.NotImplementedException();
      }

   }

}
