using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using System.Windows.Markup;
using System.ComponentModel;

namespace FenraNo.Markup {
/// <summary>
/// Converts a value to a type specified by the TargetType property.
/// </summary>
public class SiCTargetTypeConverter : MarkupExtension, IValueConverter
{
    [ConstructorArgument("targetType")]
    public Type TargetType
    { get; set; }


    public SiCTargetTypeConverter()
    { }


    public SiCTargetTypeConverter(Type targetType)
    {
        TargetType = targetType;
    }


    /// <summary>
    /// Returns the current object instance to be used as binding converter.
    /// </summary>
    /// <returns>Object instance implementing IValueConverter.</returns>
    public override object ProvideValue(IServiceProvider serviceProvider)
    {
        return (this);
    }


    /// <summary>
    /// Converts the source value using the TargetType property. 
    /// </summary>
    /// <param name="value">The value to convert.</param>
    /// <param name="targetType">Not used.</param>
    /// <param name="parameter">Not used.</param>
    /// <param name="culture">Not used.</param>
    /// <returns>Converted value.</returns>
    public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
    {
        if (TargetType != null)
            return Convert(value, TargetType);

        return Convert(value, targetType);
    }


    /// <summary>
    /// Converts the value back to the source value.
    /// </summary>
    /// <param name="value">The value to convert back.</param>
    /// <param name="targetType">The target type.</param>
    /// <param name="parameter">Not used.</param>
    /// <param name="culture">Not used.</param>
    /// <returns>Converted value.</returns>
    public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
    {
        return Convert(value, targetType);
    }


    /// <summary>
    /// Converts a value to the specified target type.
    /// </summary>
    /// <param name="source">Value to convert.</param>
    /// <param name="targetType">Type to convert to.</param>
    /// <param name="typeDescriptorContext">Optional context supplying a property converter.</param>
    /// <returns></returns>
    public static object Convert(object source, Type targetType, ITypeDescriptorContext typeDescriptorContext = null)
    {
        if (source == null)
            return DependencyProperty.UnsetValue;

        if (targetType == null || targetType.IsInstanceOfType(source))
            return source;

        TypeConverter typeConverter = null;

        if (typeDescriptorContext != null && typeDescriptorContext.PropertyDescriptor != null)
            typeConverter = typeDescriptorContext.PropertyDescriptor.Converter;

        if (typeConverter == null)
            typeConverter = TypeDescriptor.GetConverter(targetType);

        if (typeConverter == null)
            throw new InvalidCastException(string.Format("Cannot find a TypeConverter for {0}", targetType));

        if (typeConverter.CanConvertFrom(typeDescriptorContext, source.GetType()))
            return typeConverter.ConvertFrom(typeDescriptorContext, CultureInfo.InvariantCulture, source);


        return System.Convert.ChangeType(source, targetType, CultureInfo.InvariantCulture);
    }
}
}
