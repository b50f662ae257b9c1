/*
 * Multi-value converter, also usable as its own markup extension, that joins the bound values into
 * one string with the converter parameter placed between them.
 */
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
         for (int i = 0; i < values.Length; i++) {
            object value = values[i];
            // Only strings are appended; other values, including null, add nothing, yet the
            // separator still follows, so ["a", 5, "b"] with "," gives "a,,b".
            if (value is string) {
               sb.Append((string)value);
            }
            // The separator goes between items only, never after the last one.
            if (i != values.Length - 1) {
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
