/*
 * Replaces NaN, positive infinity and negative infinity in bound double values with configurable
 * values and passes other doubles through. ProvideValue returns the instance itself, so the
 * converter can be written inline as a markup extension. The parameterless constructor maps each
 * special value to itself, and the one-argument form maps all three to one value, e.g. 0 turns NaN
 * or any infinity into 0.
 */
using System;
using System.Windows;
using System.Windows.Data;
using System.Windows.Markup;
using System.ComponentModel;

namespace FenraNo.Markup{

/// <summary>
/// Converts double.NaN and infinite values to configurable replacement values.
/// </summary>
[ValueConversion(typeof(double), typeof(double))]
public class SiCDoubleNaNConverter : MarkupExtension, IValueConverter
{
    [DefaultValue(double.NaN)]
    public double NaNValue
    { get; set; }

    [DefaultValue(double.PositiveInfinity)]
    public double PositiveInfinityValue
    { get; set; }

    [DefaultValue(double.NegativeInfinity)]
    public double NegativeInfinityValue
    { get; set; }


    public SiCDoubleNaNConverter(){
        NaNValue = double.NaN;
        PositiveInfinityValue = double.PositiveInfinity;
        NegativeInfinityValue = double.NegativeInfinity;
    }

    public SiCDoubleNaNConverter(double value) {
        NaNValue = PositiveInfinityValue = NegativeInfinityValue = value;
    }

    public override object ProvideValue(IServiceProvider serviceProvider){
        return this;
    }

    public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture){

        if (value is double) {
            var dbl = (double)value;

            if (double.IsNegativeInfinity(dbl))
                return NegativeInfinityValue;
            
            if (double.IsPositiveInfinity(dbl))
                return PositiveInfinityValue;

            if (double.IsNaN(dbl))
                return NaNValue;

        } else if (value == null) {
            return DependencyProperty.UnsetValue;
        }

        return value;
    }

    /// <summary>
    /// Returns the value unchanged; a replaced value cannot be turned back into NaN or infinity.
    /// </summary>
    public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture){
        return value;
    }
}
}
