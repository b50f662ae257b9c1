/*
 * Combines several binding values into one Boolean with AND and can pass that Boolean through a
 * further value converter before it reaches the target. ProvideValue returns the instance itself,
 * so it can be written inline as a markup extension in XAML and serve directly as the converter of
 * a multi-binding. Conversion back is refused.
 */
namespace FenraNo.Markup
{
    using System;
    using System.Globalization;
    using System.Windows.Data;
    using System.Windows.Markup;

    /// <summary>
    /// Aggregates Boolean-Values with the AND-Operator and decouples the
    /// Result with a Result Converter.
    /// </summary>
    public class SiCAndConverter : MarkupExtension, IMultiValueConverter
    {
        #region  public  members

        /// <summary>
        /// Optional; when null, Convert returns the raw bool.
        /// </summary>
        public IValueConverter ResultConverter { get; set; }

        #endregion  public  members

        #region protected methods functions operators

        /// <summary>
        /// When implemented in a derived class, returns an object that is provided as the
        /// value of the target property for this markup extension.
        /// </summary>
        /// <param name="serviceProvider">A service provider helper that can provide services for the markup extension.</param>
        /// <returns>
        /// The object value to set on the property where the extension is applied.
        /// </returns>
        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            return this;
        }

        /// <summary>
        /// Returns AND'ed value of an enumerable collection of boolean objects
        /// </summary>
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            var result = true;
            foreach (object value in values)
            {
                // Anything that is not a bool, including null, counts as false, so {true, "x"}
                // gives false; an empty array leaves the result true.
                if (value is bool == false || ((bool)value) == false)
                {
                    result = false;
                    break;
                }
            }

            if (ResultConverter != null)
            {
                // Receives the AND result together with the caller's target type, parameter and
                // culture unchanged.
                return ResultConverter.Convert(result, targetType, parameter, culture);
            }

            return result;
        }

        /// <summary>
        /// Not supported
        /// </summary>
        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }

        #endregion protected methods functions operators
    }
}
