using System;
using System.Windows;
using System.Windows.Data;
using System.Windows.Markup;

namespace FenraNo.Markup {

   /// <summary>
   /// The SiCFirstBindingWinsMultiConverter simply returns the first binding, that matches the target type.
   /// </summary>
   public class SiCFirstBindingWinsMultiConverter : MarkupExtension, IMultiValueConverter {

      /// <summary>
      /// Implements the Value-Provider-Interface.
      /// </summary>
      /// <param name="serviceProvider"></param>
      /// <returns>A System.Windows.MarkupExtension that represents this markup extension.</returns>
      public override object ProvideValue(IServiceProvider serviceProvider) {
         return this;
      }

      public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture) {
         foreach (object value in values) {
            if (value != null && targetType.IsInstanceOfType(value)) {
               return value;
            }
         }
         return DependencyProperty.UnsetValue;
      }

      public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture) {
         throw new NotImplementedException();
      }

   }

}
