/*
 * Folds all values of a multi-binding into one bool, using the logic operation chosen by the
 * constructor argument. The negated modes reuse the OR, AND and XOR folds and invert the result.
 * GetBool starts from the first value and combines each following value from left to right. Any
 * non-bool value, such as UnsetValue during loading, counts as false.
 */
using System;
using System.Windows.Data;
using System.Windows.Markup;
using System.Windows;
using System.Globalization;

namespace FenraNo.Converter
{
    public class SiCUniversalBoolMultiConverterExtension : MarkupExtension, IMultiValueConverter
    {
        /// <summary>
        /// The mode is fixed here; in XAML it is given as the positional argument of the markup
        /// extension.
        /// </summary>
        public SiCUniversalBoolMultiConverterExtension(BoolMultiConverterMode currentBoolMultiConverterMode)
        {
            this.CurrentBoolMultiConverterMode = currentBoolMultiConverterMode;
        }

        /// <summary>
        /// These folds are per-instance fields. The conditional forms here and for AND equal left
        /// || right and left &amp;&amp; right.
        /// </summary>
        private Func<bool, bool, bool> ORComparator =
            new Func<bool, bool, bool>((left, right) =>
            {
                return left ? true : right;
            });

        private Func<bool, bool, bool> XORComparator =
            new Func<bool, bool, bool>((left, right) =>
            {
                // Folding XOR over many values gives their parity. For [true, true, true]: true ^
                // true = false, then false ^ true = true.
                return left ^ right;
            });

        private Func<bool, bool, bool> ANDComparator =
            new Func<bool, bool, bool>((left, right) =>
            {
                return left ? right : false;
            });

        public BoolMultiConverterMode CurrentBoolMultiConverterMode { get; private set; }

        private bool GetBool(object[] values, Func<bool, bool, bool> comparator, bool invertResult)
        {
            // Null values or a null comparator give false, without applying the inversion.
            bool retVal = false;
            if (values != null && comparator != null)
            {
                bool result = false;
                // An empty array leaves the start at false, so OR, AND and XOR give false while
                // NOR, NAND and XNOR give true.
                if (values.Length > 0 && values[0] is bool)
                {
                    result = (bool)values[0];
                }
                // Example, AND over [true, true, false]: start at true, true AND true = true, true
                // AND false = false. NAND would then return true.
                for (int i = 1; i < values.Length; i++)
                {
                    bool valueToComapre = false;
                    if (values[i] is bool)
                    {
                        valueToComapre = (bool)values[i];
                    }

                    result = comparator(result, valueToComapre);
                }
                if (invertResult)
                {
                    result = !result;
                }
                retVal = result;
            }
            return retVal;
        }

        /// <summary>
        /// Override MarkupExtension.ProvideValue
        /// </summary>
        /// <param name="serviceProvider">Service provider</param>
        /// <returns>Static instance of converter</returns>
        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            return this;
        }

        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            object returnValue = DependencyProperty.UnsetValue;
            // Null values give UnsetValue here rather than reaching GetBool; a mode not listed
            // below also leaves UnsetValue.
            if (values != null)
            {
                switch (CurrentBoolMultiConverterMode)
                {
                    case BoolMultiConverterMode.OR:
                        returnValue = GetBool(values, ORComparator, false);
                        break;
                    case BoolMultiConverterMode.NOR:
                        returnValue = GetBool(values, ORComparator, true);
                        break;
                    case BoolMultiConverterMode.AND:
                        returnValue = GetBool(values, ANDComparator, false);
                        break;
                    case BoolMultiConverterMode.NAND:
                        returnValue = GetBool(values, ANDComparator, true);
                        break;
                    case BoolMultiConverterMode.XOR:
                        returnValue = GetBool(values, XORComparator, false);
                        break;
                    case BoolMultiConverterMode.XNOR:
                        returnValue = GetBool(values, XORComparator, true);
                        break;
                    default:
                        break;
                }
            }
            return returnValue;
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            // Splitting one bool back into several inputs is not supported, so the binding must be
            // one-way.
            throw new NotSupportedException();
        }
    }
}
