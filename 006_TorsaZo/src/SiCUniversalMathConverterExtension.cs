/*
 * Applies one arithmetic operator, fixed at construction, between a bound value and the converter
 * parameter, either to all four sides of a Thickness or to a plain number. ConvertBack applies the
 * opposite operator so a two-way binding can recover the source. The multi-value Convert folds its
 * values left to right through the single-value Convert, using each later value as the parameter.
 * Numeric results come back as boxed doubles, and any case it cannot handle yields UnsetValue.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using System.Windows.Markup;
using FenraNo.Converter;

namespace TorsaZo
{
    public class SiCUniversalMathConverterExtension : MarkupExtension, IValueConverter, IMultiValueConverter
    {
        #region Properties
        /// <summary>
        /// Set only by the constructor, so an instance never changes operation between calls.
        /// </summary>
        public SiEMathOperator CurrentMathOperator { get; private set; }
        #endregion

        #region Constructors
        public SiCUniversalMathConverterExtension(SiEMathOperator currentMathOperator)
        {
            CurrentMathOperator = currentMathOperator;
        }
        #endregion

        #region Methods
        /// <summary>
        /// True for a boxed short, int, long, double, ushort, uint or ulong, or for anything whose
        /// text parses as a double in the current culture; null is never a number. Passing only
        /// through the text check does not make a value usable by Sum and its siblings, which
        /// switch on the boxed type.
        /// </summary>
        private bool IsNumber(object value)
        {
            bool isNumber = false;
            if (value != null)
            {
                if (value is short || value is int || value is long || value is double || value is ushort || value is uint || value is ulong)
                    isNumber = true;
                else
                {
                    double result = 0.0;
                    if (Double.TryParse(value.ToString(), out result) == true)
                        isNumber = true;
                }
            }
            return isNumber;
        }


        /// <summary>
        /// Each branch promotes the value to double before adding, so the result is always a
        /// double, e.g. int 7 plus 2.5 gives 9.5. Any other type, including a numeric string or a
        /// float, stays UnsetValue.
        /// </summary>
        private object Sum(object leftOperand, double rightOperand)
        {
            object result = DependencyProperty.UnsetValue;
            if (leftOperand is short)
                result = (short)leftOperand + rightOperand;
            else if (leftOperand is int)
                result = (int)leftOperand + rightOperand;
            else if (leftOperand is long)
                result = (long)leftOperand + rightOperand;
            else if (leftOperand is ushort)
                result = (ushort)leftOperand + rightOperand;
            else if (leftOperand is uint)
                result = (uint)leftOperand + rightOperand;
            else if (leftOperand is ulong)
                result = (ulong)leftOperand + rightOperand;
            else if (leftOperand is double)
                result = (double)leftOperand + rightOperand;
            return result;
        }
        /// <summary>
        /// Same type dispatch as Sum; int 7 minus 2.5 gives 4.5 as a double.
        /// </summary>
        private object Subtract(object leftOperand, double rightOperand)
        {
            object result = DependencyProperty.UnsetValue;
            if (leftOperand is short)
                result = (short)leftOperand - rightOperand;
            else if (leftOperand is int)
                result = (int)leftOperand - rightOperand;
            else if (leftOperand is long)
                result = (long)leftOperand - rightOperand;
            else if (leftOperand is ushort)
                result = (ushort)leftOperand - rightOperand;
            else if (leftOperand is uint)
                result = (uint)leftOperand - rightOperand;
            else if (leftOperand is ulong)
                result = (ulong)leftOperand - rightOperand;
            else if (leftOperand is double)
                result = (double)leftOperand - rightOperand;
            return result;
        }
        /// <summary>
        /// Same dispatch; ulong 3 times 1.5 gives 4.5, since the product is taken in double.
        /// </summary>
        private object Multiply(object leftOperand, double rightOperand)
        {
            object result = DependencyProperty.UnsetValue;
            if (leftOperand is short)
                result = (short)leftOperand * rightOperand;
            else if (leftOperand is int)
                result = (int)leftOperand * rightOperand;
            else if (leftOperand is long)
                result = (long)leftOperand * rightOperand;
            else if (leftOperand is ushort)
                result = (ushort)leftOperand * rightOperand;
            else if (leftOperand is uint)
                result = (uint)leftOperand * rightOperand;
            else if (leftOperand is ulong)
                result = (ulong)leftOperand * rightOperand;
            else if (leftOperand is double)
                result = (double)leftOperand * rightOperand;
            return result;
        }
        /// <summary>
        /// Division is done in double, so int 7 divided by 2 gives 3.5, not 3; a zero parameter
        /// follows double rules and gives an infinity or NaN instead of throwing.
        /// </summary>
        private object Divide(object leftOperand, double rightOperand)
        {
            object result = DependencyProperty.UnsetValue;
            if (leftOperand is short)
                result = (short)leftOperand / rightOperand;
            else if (leftOperand is int)
                result = (int)leftOperand / rightOperand;
            else if (leftOperand is long)
                result = (long)leftOperand / rightOperand;
            else if (leftOperand is ushort)
                result = (ushort)leftOperand / rightOperand;
            else if (leftOperand is uint)
                result = (uint)leftOperand / rightOperand;
            else if (leftOperand is ulong)
                result = (ulong)leftOperand / rightOperand;
            else if (leftOperand is double)
                result = (double)leftOperand / rightOperand;
            return result;
        }
        /// <summary>
        /// Returning the instance lets markup extension syntax create the converter inline instead
        /// of as a resource.
        /// </summary>
        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            return this;
        }
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            object result = DependencyProperty.UnsetValue;

            if (value is Thickness)
            {
                ThicknessConverter thicknessConverter = new ThicknessConverter();
                // The parameter is parsed with invariant rules, so a single number applies to
                // every side: value 10,10,10,10 with parameter 5 under Addition gives 15 on each
                // side.
                Thickness thicknessParameter = (Thickness)thicknessConverter.ConvertFromInvariantString(parameter.ToString());
                // Thickness is a struct, so this unboxed copy is what gets changed and then boxed
                // into the result, leaving the bound value untouched.
                Thickness thicknessValue = (Thickness)value;

                // An operator outside the four cases leaves the copy unchanged, so the incoming
                // margin is returned as is.
                switch (CurrentMathOperator)
                {
                    case SiEMathOperator.Addition:
                        thicknessValue.Bottom += thicknessParameter.Bottom;
                        thicknessValue.Left += thicknessParameter.Left;
                        thicknessValue.Right += thicknessParameter.Right;
                        thicknessValue.Top += thicknessParameter.Top;
                        break;
                    case SiEMathOperator.Subtraction:
                        thicknessValue.Bottom -= thicknessParameter.Bottom;
                        thicknessValue.Left -= thicknessParameter.Left;
                        thicknessValue.Right -= thicknessParameter.Right;
                        thicknessValue.Top -= thicknessParameter.Top;
                        break;
                    case SiEMathOperator.Division:
                        thicknessValue.Bottom /= thicknessParameter.Bottom;
                        thicknessValue.Left /= thicknessParameter.Left;
                        thicknessValue.Right /= thicknessParameter.Right;
                        thicknessValue.Top /= thicknessParameter.Top;
                        break;
                    case SiEMathOperator.Multiplication:
                        thicknessValue.Bottom *= thicknessParameter.Bottom;
                        thicknessValue.Left *= thicknessParameter.Left;
                        thicknessValue.Right *= thicknessParameter.Right;
                        thicknessValue.Top *= thicknessParameter.Top;
                        break;
                }

                result = thicknessValue;
            }
            else if (IsNumber(value) == true && IsNumber(parameter) == true)
            {
                // Parsed with invariant rules, commas read as the decimal mark; value 12
                // with parameter 3 under Division gives 4.0.
                var op = double.Parse(parameter.ToString().Replace(',', '.'), NumberStyles.Float, CultureInfo.InvariantCulture);

                switch (CurrentMathOperator)
                {
                    case SiEMathOperator.Addition:
                        result = Sum(value, op);
                        break;
                    case SiEMathOperator.Subtraction:
                        result = Subtract(value, op);
                        break;
                    case SiEMathOperator.Division:
                        result = Divide(value, op);
                        break;
                    case SiEMathOperator.Multiplication:
                        result = Multiply(value, op);
                        break;
                }
            }

            return result;
        }
        /// <summary>
        /// Reverses Convert by applying the opposite operator with the same parameter: addition
        /// becomes subtraction and multiplication becomes division, so 15 with parameter 5 under
        /// Addition gives back 10. Unlike Convert, the parameter keeps its dots here.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            object result = DependencyProperty.UnsetValue;
            if (value is Thickness)
            {
                ThicknessConverter thicknessConverter = new ThicknessConverter();
                Thickness thicknessParameter = (Thickness)thicknessConverter.ConvertFromInvariantString(parameter.ToString());
                Thickness thicknessValue = (Thickness)value;

                // Same per-side rule as in Convert, with each operator swapped for its inverse.
                switch (CurrentMathOperator)
                {
                    case SiEMathOperator.Addition:
                        thicknessValue.Bottom -= thicknessParameter.Bottom;
                        thicknessValue.Left -= thicknessParameter.Left;
                        thicknessValue.Right -= thicknessParameter.Right;
                        thicknessValue.Top -= thicknessParameter.Top;
                        break;
                    case SiEMathOperator.Subtraction:
                        thicknessValue.Bottom += thicknessParameter.Bottom;
                        thicknessValue.Left += thicknessParameter.Left;
                        thicknessValue.Right += thicknessParameter.Right;
                        thicknessValue.Top += thicknessParameter.Top;
                        break;
                    case SiEMathOperator.Division:
                        thicknessValue.Bottom *= thicknessParameter.Bottom;
                        thicknessValue.Left *= thicknessParameter.Left;
                        thicknessValue.Right *= thicknessParameter.Right;
                        thicknessValue.Top *= thicknessParameter.Top;
                        break;
                    case SiEMathOperator.Multiplication:
                        thicknessValue.Bottom /= thicknessParameter.Bottom;
                        thicknessValue.Left /= thicknessParameter.Left;
                        thicknessValue.Right /= thicknessParameter.Right;
                        thicknessValue.Top /= thicknessParameter.Top;
                        break;
                }

                result = thicknessValue;
            }
            else if (IsNumber(value) == true && IsNumber(parameter) == true)
            {
                // The number handed back is a double whatever type the source holds, e.g. int 9
                // under Multiplication by 3 returns 3.0.
                var op = double.Parse(parameter.ToString().Replace(',', '.'), NumberStyles.Float, CultureInfo.InvariantCulture);

                switch (CurrentMathOperator)
                {
                    case SiEMathOperator.Addition:
                        result = Subtract(value, op);
                        break;
                    case SiEMathOperator.Subtraction:
                        result = Sum(value, op);
                        break;
                    case SiEMathOperator.Division:
                        result = Multiply(value, op);
                        break;
                    case SiEMathOperator.Multiplication:
                        result = Divide(value, op);
                        break;
                }
            }

            return result;
        }
        /// <summary>
        /// Expects at least one value; a single value is returned as is, and the parameter argument
        /// is ignored. With Subtraction, {100, 20, 2} becomes 80 and then 78, each step feeding the
        /// previous result back in as the value.
        /// </summary>
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            object result = values[0];

            // After the first step a numeric result is a boxed double, which the arithmetic
            // helpers accept, so the chain keeps going; once a step yields UnsetValue, every later
            // step returns it too.
            for (int i = 1; i < values.Length; i++)
                result = Convert(result, targetType, values[i], culture);

            return result;
        }
        /// <summary>
        /// The multi-value form has no reverse path and hands back null to the binding.
        /// </summary>
        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            return null;
        }
        #endregion
    }
}
