/*
 * Type converter that builds an SiCPositionDefaults from text. SiIPositionDefaults instances and
 * InstanceDescriptor values pass through unchanged, and all other types go to the base converter.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using System.Globalization;
using FenraNo.Text;

namespace FenraNo.Position
{
    public class SiCPositionDefaultsConverter : TypeConverter
    {
        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            if (sourceType == typeof(string))
            {
                return true;
            }

            return base.CanConvertFrom(context, sourceType);
        }

        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            if (value is SiIPositionDefaults || value is InstanceDescriptor)
            {
                return value;
            }

            if (value is string)
            {
                return FromString((string)value);
            }

            return base.ConvertFrom(context, culture, value);
        }

        /// <summary>
        /// Splits the string into pairs with SiCPairTokenizer, using ',' and '='. Each key is
        /// parsed case-insensitively as an SiEPositionTypes name, so an unknown name throws from
        /// Enum.Parse. Left, HorizontalAuto and Right values use the horizontal converter, and
        /// every other type uses the vertical one, both with the invariant culture. A repeated key
        /// overwrites the earlier value.
        /// </summary>
        private static SiCPositionDefaults FromString(string str)
        {
            SiCPositionDefaults defaults = new SiCPositionDefaults();
            foreach (var pair in new SiCPairTokenizer(str, ',', '=', '\0', null))
            {
                SiEPositionTypes type = (SiEPositionTypes)Enum.Parse(typeof(SiEPositionTypes), pair.Key, true);
                double value;
                switch (type)
                {
                    case SiEPositionTypes.Left:
                    case SiEPositionTypes.HorizontalAuto:
                    case SiEPositionTypes.Right:
                        value = (double)SiCPositionHorizontalConverter.Converter.ConvertFromString(null, CultureInfo.InvariantCulture, pair.Value);
                        break;

                    default:
                        value = (double)SiCPositionVerticalConverter.Converter.ConvertFromString(null, CultureInfo.InvariantCulture, pair.Value);
                        break;
                }

                defaults.SetValue(type, value);
            }

            return defaults;
        }
    }
}
