/*
 * Combines several bound inputs into one result for a WPF multi-binding, using a logic mode fixed
 * at construction. Each input counts as true when it is a bool true or Visibility.Visible;
 * anything else, including null, Hidden or an unrelated type, counts as false. The inputs are
 * folded left to right with OR, XOR or AND, optionally negated once at the end, and the outcome is
 * mapped either to a Visibility or to a bool. Because ProvideValue returns the instance itself,
 * the same object serves both as the markup extension written in XAML and as the converter the
 * binding calls.
 */
using System;
using System.Windows;
using System.Windows.Data;
using System.Windows.Markup;

namespace FenraNo.Converter
{
    public class SiCUniversalVisibilityMultiConverterExtension : MarkupExtension, IMultiValueConverter
    {
        /// <summary>
        /// Assigned only by the constructor, so an instance keeps the same mode for its whole life;
        /// a mode that matches no case in Convert yields DependencyProperty.UnsetValue.
        /// </summary>
        public VisibilityMultiConverterMode CurrentVisibilityMultiConverterMode { get; private set; }

        #region Comparator Infrastructure

        /// <summary>
        /// Binary steps for the left fold in GetBoolToVisibility; the negated modes (NOR, XNOR,
        /// NAND) reuse these lambdas and invert the final result instead of having their own.
        /// </summary>
        Func<bool, bool, bool> ORComparator = (left, right) => { return left || right; };
        Func<bool, bool, bool> XORComparator = (left, right) => { return left ^ right; };
        Func<bool, bool, bool> ANDComparator = (left, right) => { return left && right; };

        #endregion Comparator Infrastructure

        #region Ctor

        public SiCUniversalVisibilityMultiConverterExtension(VisibilityMultiConverterMode currentVisibilityMultiConverterMode)
        {
            this.CurrentVisibilityMultiConverterMode = currentVisibilityMultiConverterMode;
        }

        #endregion Ctor

        #region IMultiValueConverter

        /// <summary>
        /// Folds all inputs into one bool and maps it to a Visibility. Example in XOR mode with
        /// values {true, Visible, false}: the seed is true, then true ^ true = false, then false ^
        /// false = false, so the result is not Visible and the parameter decides between Hidden and
        /// Collapsed.
        /// </summary>
        private Visibility GetBoolToVisibility(object[] values, Func<bool, bool, bool> comparator, object parameter, bool invertResult)
        {
            Visibility visibility = Visibility.Collapsed;

            if (values != null && comparator != null)
            {
                // Seed of the fold. An empty array leaves it false, so the plain modes give a
                // non-visible result and the negated modes give Visible.
                bool tmpComparison = false;

                if (values.Length > 0)
                {
                    if (values[0] is bool)
                    {
                        tmpComparison = (bool)values[0];
                    }

                    else if (values[0] is Visibility && ((Visibility)values[0]) == Visibility.Visible)
                    {
                        tmpComparison = true;
                    }
                }

                // Starts at index 1 because element 0 already seeded the fold; a single-element
                // array therefore yields that element's truth value, before any inversion.
                for (int i = 1; i < values.Length; i++)
                {
                    bool tmpNewComparison = false;

                    if (values[i] is bool)
                    {
                        tmpNewComparison = (bool)values[i];
                    }

                    else if (values[i] is Visibility && ((Visibility)values[i]) == Visibility.Visible)
                    {
                        tmpNewComparison = true;
                    }

                    tmpComparison = comparator(tmpComparison, tmpNewComparison);
                }

                // Inversion is applied once after the whole fold, so NOR is the negation of OR
                // over all inputs, not OR over negated inputs.
                if (invertResult)
                {
                    tmpComparison = !tmpComparison;
                }

                if (tmpComparison)
                {
                    visibility = Visibility.Visible;
                }

                else if (parameter != null)
                {
                    // The parameter's ToString is compared in lower case with the lower-cased enum
                    // names, so "Hidden", "hidden" or Visibility.Hidden itself all select Hidden;
                    // any other parameter leaves the Collapsed default.
                    if (Enum.GetName(typeof(Visibility), Visibility.Hidden).ToLower() == parameter.ToString().ToLower())
                    {
                        visibility = Visibility.Hidden;
                    }

                    else if (Enum.GetName(typeof(Visibility), Visibility.Collapsed).ToLower() == parameter.ToString().ToLower())
                    {
                        visibility = Visibility.Collapsed;
                    }
                }
            }

            return visibility;
        }

        /// <summary>
        /// Reuses the Visibility path and reports true only for Visible; since the parameter only
        /// chooses between Hidden and Collapsed, it never changes the bool result.
        /// </summary>
        private bool GetVisibilityToBool(object[] values, Func<bool, bool, bool> comparator, object parameter, bool invertResult)
        {
            bool result = false;
            Visibility visibility = GetBoolToVisibility(values, comparator, parameter, invertResult); // Comparison result can be found in Visibility.

            if (visibility == Visibility.Visible)
            {
                result = true;
            }

            return result;
        }

        /// <summary>
        /// Returning this lets XAML use the extension syntax directly as the Converter of a
        /// MultiBinding.
        /// </summary>
        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            return this;
        }

        public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // UnsetValue is kept when values is null, which makes the binding engine use the
            // binding's fallback value instead of a converted one.
            object result = DependencyProperty.UnsetValue;

            if (values != null)
            {
                switch (this.CurrentVisibilityMultiConverterMode)
                {
                    #region BoolToVisibility

                    case VisibilityMultiConverterMode.BoolToVisibilityOR:
                        {
                            result = this.GetBoolToVisibility(values, this.ORComparator, parameter, false);
                            break;
                        }

                    case VisibilityMultiConverterMode.BoolToVisibilityNOR:
                        {
                            result = this.GetBoolToVisibility(values, this.ORComparator, parameter, true);
                            break;
                        }

                    case VisibilityMultiConverterMode.BoolToVisibilityXOR:
                        {
                            result = this.GetBoolToVisibility(values, this.XORComparator, parameter, false);
                            break;
                        }

                    case VisibilityMultiConverterMode.BoolToVisibilityXNOR:
                        {
                            result = this.GetBoolToVisibility(values, this.XORComparator, parameter, true);
                            break;
                        }

                    case VisibilityMultiConverterMode.BoolToVisibilityAND:
                        {
                            result = this.GetBoolToVisibility(values, this.ANDComparator, parameter, false);
                            break;
                        }

                    case VisibilityMultiConverterMode.BoolToVisibilityNAND:
                        {
                            result = this.GetBoolToVisibility(values, this.ANDComparator, parameter, true);
                            break;
                        }

                    #endregion BoolToVisibility

                    #region VisibilityToBool

                    case VisibilityMultiConverterMode.VisibilityToBoolOR:
                        {
                            result = this.GetVisibilityToBool(values, this.ORComparator, parameter, false);
                            break;
                        }

                    case VisibilityMultiConverterMode.VisibilityToBoolNOR:
                        {
                            result = this.GetVisibilityToBool(values, this.ORComparator, parameter, true);
                            break;
                        }

                    case VisibilityMultiConverterMode.VisibilityToBoolXOR:
                        {
                            result = this.GetVisibilityToBool(values, this.XORComparator, parameter, false);
                            break;
                        }

                    case VisibilityMultiConverterMode.VisibilityToBoolXNOR:
                        {
                            result = this.GetVisibilityToBool(values, this.XORComparator, parameter, true);
                            break;
                        }

                    case VisibilityMultiConverterMode.VisibilityToBoolAND:
                        {
                            result = this.GetVisibilityToBool(values, this.ANDComparator, parameter, false);
                            break;
                        }

                    case VisibilityMultiConverterMode.VisibilityToBoolNAND:
                        {
                            result = this.GetVisibilityToBool(values, this.ANDComparator, parameter, true);
                            break;
                        }

                        #endregion VisibilityToBool
                }
            }

            return result;
        }

        /// <summary>
        /// Conversion is one-way only; a binding that tries to write back through this converter
        /// gets NotSupportedException.
        /// </summary>
        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }

        #endregion IMultiValueConverter
    }
}
