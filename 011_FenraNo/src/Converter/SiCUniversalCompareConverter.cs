/*
 * Compares a bound number with the converter parameter, using the mode fixed at construction, and
 * returns the outcome as a bool. Both sides are turned into text and parsed with Double.TryParse
 * under the current culture. Numbers, numeric strings and any object whose text is numeric
 * therefore all work.
 */
using System;
using System.Windows.Data;
using System.Windows.Markup;

namespace FenraNo.Converter
{
    public class SiCUniversalCompareConverter : MarkupExtension, IValueConverter
    {
        public SiCUniversalCompareConverter(CompareMode currentCurrentCompareMode)
        {
            this.CurrentCompareMode = currentCurrentCompareMode;
        }

        public CompareMode CurrentCompareMode { get; private set; }

        /// <summary>
        /// Override MarkupExtension.ProvideValue
        /// </summary>
        /// <param name="serviceProvider">Service provider</param>
        /// <returns>Static instance of converter</returns>
        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            return this;
        }

        public object Convert(object value, System.Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // The default result is false, which is also what a mode not listed below returns.
            object retVal = false;
            double parsedValue = Double.NaN;
            double parsedParameter = Double.NaN;

            if (value != null)
            {
                // TryParse writes 0 when parsing fails, so unparsable text compares as 0. Only a
                // null value or a null parameter stays NaN and skips the comparison. Example:
                // GreaterThan with value "7" and parameter 5 returns true.
                Double.TryParse(value.ToString(), out parsedValue);
            }
            if (parameter != null)
            {
                Double.TryParse(parameter.ToString(), out parsedParameter);
            }

            if (!Double.IsNaN(parsedValue) && !Double.IsNaN(parsedParameter))
            {
                switch (this.CurrentCompareMode)
                {
                    case CompareMode.LesserThan:
                        retVal = parsedValue < parsedParameter;
                        break;
                    case CompareMode.GreaterThan:
                        retVal = parsedValue > parsedParameter;
                        break;
                    case CompareMode.LesserThanEqual:
                        retVal = parsedValue <= parsedParameter;
                        break;
                    case CompareMode.GreaterThanEqual:
                        retVal = parsedValue >= parsedParameter;
                        break;
                    default:
                        break;
                }
            }
            return retVal;
        }

        public object ConvertBack(object value, System.Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Gives null rather than a parsed value when a binding writes back.
            return null;
        }
    }
}
