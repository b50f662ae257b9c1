/*
 * Lets XAML and other TypeConverter users create a SiCPositionAnchor from a string, from any
 * SiIPositionKey, or from a type whose own converter can produce an SiIPositionKey.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using System.Globalization;

namespace FenraNo.Position
{
    public class SiCPositionAnchorConverter : TypeConverter
    {
        #region TypeConverter Implementation
        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            if (sourceType == typeof(string) || typeof(SiIPositionKey).IsAssignableFrom(sourceType))
                return true;
            var converter = TypeDescriptor.GetConverter(sourceType);
            if (converter != null && converter.CanConvertTo(context, typeof(SiIPositionKey)))
                return true;
            return base.CanConvertFrom(context, sourceType);
        }

        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            // Anchors and InstanceDescriptors pass through unchanged; a string becomes the key
            // object of a new SiCPositionKey.
            if (value is SiCPositionAnchor || value is InstanceDescriptor)
                return value;
            else if (value is string)
                return new SiCPositionAnchor((SiIPositionKey)new SiCPositionKey(value));
            // Other values are first converted to a key by their own converter. If that fails, the
            // base converter rejects them, normally with NotSupportedException.
            var converter = TypeDescriptor.GetConverter(value);
            if (converter != null && converter.CanConvertTo(context, typeof(SiIPositionKey)))
                value = converter.ConvertTo(context, culture, value, typeof(SiIPositionKey));
            if (value is SiIPositionKey)
                return new SiCPositionAnchor((SiIPositionKey)value);
            return base.ConvertFrom(context, culture, value);
        }
        #endregion
    }
}
