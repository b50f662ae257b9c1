/*
 * Turns a Point, Size or double into a WPF Thickness using a comma-separated pattern. Each of its
 * slots (left, top, right, bottom) holds either a fixed length or a member name of the source
 * value. The Pattern setter parses the pattern once into a number array and a name array. Convert
 * copies the numbers and overwrites each slot whose name matches. ProvideValue returns the
 * instance, so it can stand inline in XAML with the pattern as its positional argument.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using System.Windows.Markup;

namespace FenraNo.Markup
{
    public class SiCToThicknessConverter : MarkupExtension, IValueConverter
    {
        public SiCToThicknessConverter()
        {
        }

        public SiCToThicknessConverter(string pattern)
        {
            Pattern = pattern;
        }

        public string Pattern
        {
            get { return _pattern; }
            set
            {
                if (_pattern == value)
                    return;

                _pattern = value;
                // A null or empty pattern is parsed as "0", which case 1 below spreads into a zero
                // Thickness.
                if (string.IsNullOrEmpty(value))
                    value = "0";
                var vals = value.Split(',');

                int i;
                for (i = 0; i < vals.Length; i++)
                {
                    // A fifth entry sets i to 5 so the switch rejects the pattern; otherwise i
                    // ends as the entry count.
                    if (i >= 4)
                    {
                        i = 5;
                        break;
                    }
                    var val = vals[i];
                    // An empty entry, as in "5,,5,5", leaves that slot's previous values in place.
                    if (val.Length == 0)
                        continue;
                    var c = val[0];
                    _stringArray[i] = null;
                    // Entries starting with a digit or '.' (unit forms such as "1in" included), or
                    // equal to "auto", go through LengthConverter. Anything else, even "-5", is
                    // kept as a member name with NaN as its number.
                    if (c == '.' || char.IsDigit(c) || val.ToLowerInvariant() == "auto")
                        _numArray[i] = (double)_lengthConverter.ConvertFrom(null, CultureInfo.InvariantCulture, val);
                    else
                    {
                        _stringArray[i] = val;
                        _numArray[i] = double.NaN;
                    }
                }
                // Follows XAML Thickness rules: one entry fills all four slots, and two mirror
                // left/top into right/bottom ("1,2" gives 1,2,1,2). Four entries are taken as they
                // are, while three or more than four throw.
                switch (i)
                {
                    case 1:
                        _numArray[1] = _numArray[2] = _numArray[3] = _numArray[0];
                        _stringArray[1] = _stringArray[2] = _stringArray[3] = _stringArray[0];
                        break;
                    case 2:
                        _numArray[2] = _numArray[0];
                        _numArray[3] = _numArray[1];
                        _stringArray[2] = _stringArray[0];
                        _stringArray[3] = _stringArray[1];
                        break;
                    default:
                        throw new FormatException(string.Format("Invalid String Thickness '{0}'", value));
                    case 4:
                        break;
                }
            }
        }

        private string _pattern;
        private double[] _numArray = new double[4];
        private string[] _stringArray = new string[4];
        private static LengthConverter _lengthConverter = new LengthConverter();

        #region IValueConverter-Implementierung

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (targetType != typeof(Thickness))
                throw new ArgumentException(string.Format("targetType must be Thickness and not '{0}'.", targetType));
            if (value == null)
                throw new ArgumentNullException("value");
            var objType = value.GetType();
            if (objType == typeof(Point))
            {
                var point = (Point)value;
                string[] names = { "X", "Y" };
                return CreateThickness(names, new[] { point.X, point.Y });
            }
            if (objType == typeof(Size))
            {
                var size = (Size)value;
                string[] names = { "Width", "Height" };
                return CreateThickness(names, new[] { size.Width, size.Height });
            }
            // Only an exact boxed double matches; an int or other numeric type falls through to
            // NotSupportedException.
            if (objType == typeof(double))
            {
                string[] names = { "Value" };
                return CreateThickness(names, new[] { (double)value });
            }
            throw new NotSupportedException(string.Format("Type {0} is not supported", objType));
        }

        /// <summary>
        /// Works on a clone so the parsed numbers stay intact for later calls. For example, pattern
        /// "X,0,Y,0" with Point(3,4) gives Thickness(3,0,4,0). A name the value lacks leaves NaN in
        /// its slot.
        /// </summary>
        private object CreateThickness(string[] names, double[] values)
        {
            var thicknessArray = (double[])_numArray.Clone();
            for (int i = 0; i < names.Length; i++)
            {
                var name = names[i];
                for (int j = 0; j < 4; j++)
                    if (name == _stringArray[j])
                        thicknessArray[j] = values[i];
            }
            return new Thickness(thicknessArray[0], thicknessArray[1], thicknessArray[2], thicknessArray[3]);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }

        #endregion

        #region MarkupExtension

        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            return this;
        }
        #endregion
    }
}
