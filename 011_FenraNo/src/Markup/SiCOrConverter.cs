/*
 * Multi-value converter returning the logical OR of the bound values. Only a boxed true counts, so
 * null, UnsetValue and non-bool values act as false, and an empty array gives false. The bool can
 * be passed through an optional ResultConverter, e.g. to get a Visibility.
 */
using System;
using System.Windows.Data;
using System.Windows.Markup;

namespace FenraNo.Markup{

/// <summary>
/// Returns logical OR of multiple boolean values
/// </summary>
public class SiCOrConverter : MarkupExtension, IMultiValueConverter
{
    public IValueConverter ResultConverter { get; set; }


    public override object ProvideValue(IServiceProvider serviceProvider){
        return (this);
    }


    public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture){
        bool retval = false;

        foreach (var item in values) {
            // Stops at the first true, so later values are not inspected.
            if (item is bool && (bool)item) {
                retval = true;
                break;
            }
        }

        // The ResultConverter receives this binding's target type, parameter and culture
        // unchanged.
        if (ResultConverter != null)
            return (ResultConverter.Convert(retval, targetType, parameter, culture));

        return retval;
    }


    public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture) {
        throw new NotImplementedException();
    }
}
}
