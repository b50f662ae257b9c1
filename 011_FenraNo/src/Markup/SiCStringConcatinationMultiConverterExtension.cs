using System;
using System.Text;
using System.Windows.Data;
using System.Windows.Markup;

namespace FenraNo.Markup {

   public class SiCStringConcatinationMultiConverterExtension : MarkupExtension, IMultiValueConverter {

      public override object ProvideValue(IServiceProvider serviceProvider) {
         return this;
      }

      public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture) {
         StringBuilder sb = new StringBuilder();
         foreach (object value in values) {
            if (value is string) {
               sb.Append((string)value);
            }
            if (values[values.Length - 1] != value) {
               sb.Append(parameter);
            }
         }
         return sb.ToString();
      }

      public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture) {
         throw new NotImplementedException();
      }

   }

}
