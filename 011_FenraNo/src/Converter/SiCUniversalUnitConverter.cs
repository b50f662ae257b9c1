/*
 * Formats a bound value as text: by default the value followed by the parameter as a unit suffix.
 * When the value parses as a number, the minute modes replace that with a clock time. They read
 * the number as minutes after midnight and add them to DateTime's zero value. They then format
 * with ToShortTimeString, which uses the current thread culture rather than the binding's culture
 * argument.
 */
using System;
using System.Windows.Data;
using System.Windows.Markup;

namespace FenraNo.Converter
{
    public class SiCUniversalUnitConverter : MarkupExtension, IValueConverter
    {
        public SiCUniversalUnitConverter(UnitMode currentUnitMode)
        {
            this.CurrentUnitMode = currentUnitMode;
        }

        public UnitMode CurrentUnitMode { get; private set; }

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
            // A null value gives an empty string.
            object retVal = string.Empty;
            if (value != null)
            {
                if (parameter == null)
                {
                    retVal = value.ToString();
                }
                else
                {
                    // Suffix example: value 5 and parameter " min" give "5 min". This text is kept
                    // only if the number does not parse or the mode is not a minute mode.
                    retVal = value.ToString() + parameter.ToString();
                }

                // Convert Value
                double doubleValue = 0d;
                if (Double.TryParse(value.ToString(), out doubleValue))
                {
                    switch (this.CurrentUnitMode)
                    {
                        case UnitMode.MinutesToTime:
                            // AddMinutes(90) gives 01:30, while 1500 minutes runs into the next
                            // day and shows only 01:00. A negative value would go before
                            // DateTime.MinValue and throw.
                            DateTime dt = new DateTime();
                            dt = dt.AddMinutes(doubleValue);

                            retVal = dt.ToShortTimeString();
                            break;
                        case UnitMode.MinutesTo12Hours:
                            DateTime dt12 = new DateTime();
                            string ending = string.Empty;
                            // Below 780 minutes (13:00) the time is used as is, and 12:00 to 12:59
                            // is marked p.m. From 780 on, 720 minutes are subtracted: 900 becomes
                            // 180 and shows as 03:00 p.m. in a culture whose short time is HH:mm.
                            if (doubleValue < 12 * 60 + 60)
                            {
                                dt12 = dt12.AddMinutes(doubleValue);
                                if (doubleValue < 12 * 60)
                                {
                                    ending = " a.m.";
                                }
                                else
                                {
                                    ending = " p.m.";
                                }
                            }
                            else
                            {
                                dt12 = dt12.AddMinutes(doubleValue - 12 * 60);
                                ending = " p.m.";
                            }
                            retVal = dt12.ToShortTimeString() + ending;
                            break;
                        default:
                            break;
                    }
                }
            }
            return retVal;
        }

        public object ConvertBack(object value, System.Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return null;
        }
    }
}
