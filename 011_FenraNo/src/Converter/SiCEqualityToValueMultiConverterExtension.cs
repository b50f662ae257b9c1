using System;
using System.Windows.Data;
using System.Windows.Markup;
using System.Globalization;
using System.ComponentModel;
using System.Windows;
using System.Linq;

using FenraNo.Markup;

namespace FenraNo.Converter
{
    /// <summary>
    /// Eine universal einsetzbare Equality-Prüfung auf einen oder multiple als array bereitgestellte Werte.
    /// </summary>
    public class SiCEqualityToValueMultiConverterExtension : MarkupExtension, IMultiValueConverter
    {
        /// <summary>
        /// Vergleichs-Wert
        /// </summary>
        [DefaultValue(null)]
        public Object CompareValue { get; set; }
        /// <summary>
        /// Gibt an, ob der <see cref="CompareValue"/> auch dann verwendet werden soll, wenn er null ist. Der Default ist 'false'.
        /// </summary>
        [DefaultValue(false)]
        public Boolean UseCompareValueIfNull { get; set; }
        /// <summary>
        /// Wert, der zurückgegeben wird, wenn die Equality-Prüfung nicht erfüllt ist. Der Default ist 'false'.
        /// </summary>
        [DefaultValue(false)]
        public Object FalseValue { get; set; }

        /// <summary>
        /// Wert, der zurückgegeben wird, wenn die Equality-Prüfung erfüllt ist. Der Default ist 'true'.
        /// </summary>
        [DefaultValue(true)]
        public Object TrueValue { get; set; }

        public SiCEqualityToValueMultiConverterExtension()
        {
            CompareValue = null;
            UseCompareValueIfNull = false;
            TrueValue = true;
            FalseValue = false;
        }

        /// <summary>
        /// When implemented in a derived class, returns an object that is provided as the
        /// value of the target property for this markup extension.
        /// </summary>
        /// <param name="serviceProvider">A service provider helper that can provide services for the markup extension.</param>
        /// <returns>The object value to set on the property where the extension is applied.</returns>
        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            return this;
        }


        /// <summary>
        /// Prüft, ob alle Werte dem Vergleichswert entsprechen, und gibt entsprechend <see cref="TrueValue"/> oder <see cref="FalseValue"/> zurück.
        /// </summary>
        public Object Convert(Object[] values, Type targetType, Object parameter, CultureInfo culture)
        {
            if (values == null || values.Length == 0)
            {
                return DependencyProperty.UnsetValue;
            }

            // prüfe zuerst ob 'NULL' erlaubt ist
            Boolean hasCompareValue = this.CompareValue != null || this.UseCompareValueIfNull == true;
            Object cmpVal;
            if(hasCompareValue == true)
            {
                cmpVal = CompareValue;
            }
            else 
            {
                // anderenfalls wird mit dem ersten Wert verglichen
                cmpVal = values[0];
            }

            Boolean equal = values.All(value => Object.Equals(value, cmpVal));
            var val = equal ? TrueValue : FalseValue;

            if ((val == null && targetType.IsValueType) || (val != null && !targetType.IsAssignableFrom(val.GetType())))
            {
                return SiCTargetTypeConverter.Convert(val, targetType, null);
            }
            return val;
        }

        /// <summary>
        /// Wird nicht unterstützt.
        /// </summary>
        public Object[] ConvertBack(Object value, Type[] targetTypes, Object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
