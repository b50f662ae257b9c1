using System;
using FenraNo.AttachedProperties;
using System.ComponentModel;

namespace FenraNo.Position
{
    /// <summary>
    /// Defines amount and type of relative components of the position regarding to the remaining 
    /// given component
    /// </summary>
    public enum SiEPositionTypes
    {
        /// <summary>
        /// Defines that the remaining component is a value.
        /// It is just should be added to the other component
        /// </summary>
        Value = 0,
        /// <summary>
        /// The remaining component is Left
        /// </summary>
        Left = 1,
        /// <summary>
        /// The remaining component is HorizontalAuto
        /// </summary>
        HorizontalAuto = 2,
        /// <summary>
        /// The remaining component is Right
        /// </summary>
        Right = 3,
        /// <summary>
        /// The remaining component is Top
        /// </summary>
        Top = 4,
        /// <summary>
        /// The remaining component is VerticalAuto
        /// </summary>
        VerticalAuto = 5,
        /// <summary>
        /// The remaining component is Bottom
        /// </summary>
        Bottom = 6,
    }

    /// <summary>
    /// Defines the unit measure of the coordinate
    /// </summary>
    public enum SiEPositionUnit
    {
        Relative = 0,
        Absolute = 1
    }

    /// <summary>
    /// Defines the interface of classes providing default values
    /// </summary>
    [TypeConverter(typeof(SiCPositionDefaultsConverter))]
    public interface SiIPositionDefaults
    {
        /// <summary>
        /// Retrieves the default value for the given type related to the target type.
        /// </summary>
        /// <param name="type">Position type</param>
        /// <param name="positionUnit">Type of measure the value is measured in.</param>
        double GetPositionDefault(SiEPositionTypes type, ref SiEPositionUnit positionUnit);
    }
}
