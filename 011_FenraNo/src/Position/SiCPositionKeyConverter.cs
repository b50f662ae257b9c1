/*
 * Type converter that accepts every source type and turns the value into an SiIPositionKey.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using System.Globalization;

namespace FenraNo.Position
{
    public class SiCPositionKeyConverter : TypeConverter
    {
        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            return true;
        }
        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            if (value is SiIPositionKey || value is InstanceDescriptor)
            {
                return value;
            }

            // A non-string value whose own converter can produce an SiIPositionKey is converted
            // that way. Strings and all other values are wrapped in a new SiCPositionKey.
            if (!(value is string))
            {
                TypeConverter converter = TypeDescriptor.GetConverter(value);
                if (converter.CanConvertTo(context, typeof(SiIPositionKey)))
                {
                    return converter.ConvertTo(context, culture, value, typeof(SiIPositionKey));
                }
            }

            return new SiCPositionKey(value);
        }
    }
}
