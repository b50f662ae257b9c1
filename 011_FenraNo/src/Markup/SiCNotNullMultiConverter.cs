using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using System.Windows.Markup;

namespace FenraNo.Markup{

/// <summary>
/// Returns the first value of a collection of values, if it is not null or unset.
/// 
/// This converter is used to get "user-overriden" values of properties, like
/// specified by the user in a design time tool.
/// </summary>
public class SiCNotNullMultiConverter : MarkupExtension, IMultiValueConverter {
    public override object ProvideValue(IServiceProvider serviceProvider) {
        return (this);
    }

    #region IMultiValueConverter Members

    public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture) {
        for (int i = 0; i < values.Length; i++) {
            object value = values[i];
            if ((value != null) &&
                (value != DependencyProperty.UnsetValue)) {
                return value;
            }
        }

        return (DependencyProperty.UnsetValue);
    }

    public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture) {
        throw new NotSupportedException();
    }

    #endregion
}
}
