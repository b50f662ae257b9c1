/*
 * Compares a bound value with CompareValue and yields TrueValue or FalseValue. The markup
 * extension only collects the three settings. ProvideValue copies them into a new
 * SiCEqualityToValueConverter, together with the service provider when it is an
 * ITypeDescriptorContext, so later changes to the extension do not reach converters already handed
 * out. The converter brings CompareValue to the type of the bound value and compares with
 * Object.Equals, element by element for arrays. It passes the chosen result through
 * SiCTargetTypeConverter.Convert toward the binding's target type.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using System.Windows.Markup;
using FenraNo.Diagnostics;

namespace FenraNo.Markup
{
    /// <summary>
    /// MarkupExtension die prüft, ob ein Wert gleich einem anderen ist und einen von zwei Werten liefert.
    /// </summary>
    /// <remarks>
    /// Erbt von <see cref="SiCAdapterExtension{TRuntimeConverter,TAdapterConverter}"/>
    /// </remarks>
    public class SiCEqualityToValueExtension : SiCAdapterExtension<DependencyObject, object>
	{
		/// <summary>
		/// Der Vergleichswert
		/// </summary>
		[ConstructorArgument("compareValue")]
        [DefaultValue(null)]
		public object CompareValue { get; set; }

		/// <summary>
		/// Der Wert, der zurückgegeben wird, wenn der zu konvertierende Wert ungleich dem <see cref="CompareValue"/> ist
		/// </summary>
        [DefaultValue(false)]
		public object FalseValue { get; set; }

		/// <summary>
		/// Der Wert, der zurückgegeben wird, wenn der zu konvertierende Wert gleich dem <see cref="CompareValue"/> ist
		/// </summary>
        [DefaultValue(true)]
		public object TrueValue { get; set; }

		/// <summary>
		/// Konstruktor von <see cref="SiCEqualityToValueExtension"/>
		/// </summary>
		public SiCEqualityToValueExtension()
		{
			// These defaults match the DefaultValue attributes, so with nothing else set the
			// result is boolean true or false.
			FalseValue = false;
			TrueValue = true;
		}
		/// <summary>
		/// Konstruktor mit <paramref name="compareValue"/>
		/// </summary>
        public SiCEqualityToValueExtension(object compareValue)
            : this()
		{
			CompareValue = compareValue;
		}

        /// <summary>
        /// Überschriebene <see cref="MarkupExtension.ProvideValue"/>, gibt <see cref="SiCEqualityToValueConverter"/> zurück
        /// </summary>
        public override object ProvideValue(IServiceProvider serviceProvider)
		{
            // Each ProvideValue call creates a separate converter holding the values current at
            // that moment.
            return new SiCEqualityToValueConverter(this, serviceProvider as ITypeDescriptorContext);
		}
	}

    /// <summary>
    /// Konverter der prüft, ob ein Wert gleich einem anderen ist und einen von zwei Werten liefert.
    /// </summary>
    /// <remarks>
    /// Erbt von IValueConverter
    /// </remarks>
    public class SiCEqualityToValueConverter : IValueConverter
    {
        /// <summary>
        /// Null when the converter is built through a public constructor or the service provider is
        /// no ITypeDescriptorContext; it is passed on only for non-array values.
        /// </summary>
        private readonly ITypeDescriptorContext typeDescriptorContext;

        /// <summary>
        /// Der Vergleichswert
        /// </summary>
        [DefaultValue(null)]
        public object CompareValue { get; set; }

        /// <summary>
        /// Der Wert, der zurückgegeben wird, wenn der zu konvertierende Wert ungleich dem <see cref="CompareValue"/> ist
        /// </summary>
        [DefaultValue(false)]
        public object FalseValue { get; set; }

        /// <summary>
        /// Der Wert, der zurückgegeben wird, wenn der zu konvertierende Wert gleich dem <see cref="CompareValue"/> ist
        /// </summary>
        [DefaultValue(true)]
        public object TrueValue { get; set; }


        /// <summary>
        /// Copies the extension's settings once; it is internal, so only ProvideValue creates
        /// converters in this way.
        /// </summary>
        internal SiCEqualityToValueConverter(SiCEqualityToValueExtension extension, ITypeDescriptorContext typeDescriptorContext)
        {
            CompareValue = extension.CompareValue;
            FalseValue = extension.FalseValue;
            TrueValue = extension.TrueValue;
            this.typeDescriptorContext = typeDescriptorContext;
        }

        /// <summary>
        /// Konstruktor von <see cref="SiCEqualityToValueConverter"/>
        /// </summary>
        public SiCEqualityToValueConverter()
        {
            FalseValue = false;
            TrueValue = true;
        }
        /// <summary>
        /// Konstruktor mit <paramref name="compareValue"/>
        /// </summary>
        public SiCEqualityToValueConverter(object compareValue)
            : this()
        {
            CompareValue = compareValue;
        }

        /// <summary>
        /// Implementiert <see cref="IValueConverter.Convert"/>, gibt <see cref="FalseValue"/> wenn <paramref name="value"/> nicht gleich dem <see cref="CompareValue"/> ist, sonst gibt der <see cref="TrueValue"/> zurück.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // A null source is replaced by DependencyProperty.UnsetValue, so the type lookup below
            // always has an object and a null source is compared as UnsetValue.
            object convertValue = value != null ? value : DependencyProperty.UnsetValue;

            if (targetType == null)
                throw new ArgumentNullException("targetType");

            if (parameter == null)
                parameter = this;
            if (parameter is ObjectDataProvider)
                parameter = ((ObjectDataProvider)parameter).ObjectInstance;

            // While SiCDebugHelper.IsInBlend is true, FalseValue is returned unconverted and no
            // comparison takes place.
            if (FenraNo.Diagnostics.SiCDebugHelper.IsInBlend)
                return FalseValue;

            var compareValue = CompareValue;

            Type sourceType=null;
            var isArray = false;

            if(convertValue!=null)
            {
                sourceType = convertValue.GetType();
                // For arrays, CompareValue is converted toward the element type rather than the
                // array type, because it is compared with each element.
                if (convertValue is Array)
                {
                    isArray=true;
                    sourceType = sourceType.GetElementType();
                }
            }

            // The conversion comes before the comparison because Object.Equals is type-strict:
            // boxed int 5 equals boxed int 5 but not long 5 or the string "5".
            compareValue = SiCTargetTypeConverter.Convert(CompareValue, sourceType, null);
            if (isArray)
            {
                // Any single equal element yields TrueValue, and an empty array yields FalseValue.
                foreach (var val in (Array)convertValue)
                {
                    if (Object.Equals(compareValue, val))
                        return SiCTargetTypeConverter.Convert(TrueValue, targetType, null);
                }
                return SiCTargetTypeConverter.Convert(FalseValue, targetType, null);
            }

            // Object.Equals treats two nulls as equal and otherwise uses the value's own Equals
            // override.
            return SiCTargetTypeConverter.Convert(
                Object.Equals(compareValue, convertValue) ? TrueValue : FalseValue, targetType, this.typeDescriptorContext);
        }

        /// <summary>
        /// Implementiert <see cref="IValueConverter"/>.<see cref="IValueConverter.ConvertBack"/>, gibt keinen gültigen Wert zurück
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Conversion is one-way; ConvertBack always throws.
            throw new NotSupportedException();
        }
    }
}
