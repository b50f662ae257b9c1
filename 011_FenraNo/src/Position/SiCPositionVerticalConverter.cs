/*
 * Vertical position converter that hands the TOP and BOTTOM words and the Top, VerticalAuto and
 * Bottom types to its SiCPositionConverter base. It also maps encoded doubles back to a position
 * type.
 */
using System;

namespace FenraNo.Position
{
    public class SiCPositionVerticalConverter : SiCPositionConverter
    {
        private static SiCPositionVerticalConverter converter;

        private static readonly object[] verticalDefines = new object[]
        {
            "TOP",    "BOTTOM",
            SiEPositionTypes.Top,
            SiEPositionTypes.VerticalAuto,
            SiEPositionTypes.Bottom
        };

        public SiCPositionVerticalConverter()
            : base(verticalDefines)
        {

        }

        /// <summary>
        /// Negative infinity is Top, positive infinity is Bottom, NaN is VerticalAuto, and any
        /// finite number is Value. SiCPositionSetter relies on this to tell a number from a type.
        /// </summary>
        public static SiEPositionTypes GetPositionType(double value)
        {
            if (double.IsNegativeInfinity(value))
            {
                return SiEPositionTypes.Top;
            }

            if (double.IsPositiveInfinity(value))
            {
                return SiEPositionTypes.Bottom;
            }

            if (double.IsNaN(value))
            {
                return SiEPositionTypes.VerticalAuto;
            }

            return SiEPositionTypes.Value;
        }

        /// <summary>
        /// Lazily created shared instance, used by SiCPositionDefaultsConverter to parse vertical
        /// values.
        /// </summary>
        public static SiCPositionVerticalConverter Converter
        {
            get
            {
                if (converter == null)
                {
                    converter = new SiCPositionVerticalConverter();
                }
                return converter;
            }
        }
    }
}
