/*
 * Type converters for the X and Y anchor coordinates. They extend LengthConverter with two
 * keywords that map to negative and positive infinity and with SiEPositionTypes enum values. Each
 * subclass passes a defines array: index 0 is the keyword for negative infinity, 1 for positive
 * infinity, 2 the enum for negative infinity, 3 for NaN and 4 for positive infinity.
 */
using System;
using System.Windows;
using System.ComponentModel;
using System.Globalization;
using System.Windows.Controls;

namespace FenraNo.Position
{
  public class SiCPositionHorizontalConverter: SiCPositionConverter
  {
    /// <summary>
    /// Order matters, since the base class reads by index: LEFT and RIGHT are the keywords, and
    /// Left, HorizontalAuto and Right are the enum results for negative infinity, NaN and positive
    /// infinity.
    /// </summary>
    private static readonly object[] horizontalDefines=new object[] { "LEFT", "RIGHT", SiEPositionTypes.Left, SiEPositionTypes.HorizontalAuto, SiEPositionTypes.Right };

    public SiCPositionHorizontalConverter()
      :base(horizontalDefines)
    {
    }

    /// <summary>
    /// Example: negative infinity gives Left, positive infinity gives Right, NaN gives
    /// HorizontalAuto, and 12.5 gives Value.
    /// </summary>
    public static SiEPositionTypes GetPositionType(double value)
    {
      if (Double.IsNegativeInfinity(value))
        return SiEPositionTypes.Left;
      else if (Double.IsPositiveInfinity(value))
        return SiEPositionTypes.Right;
      else if (Double.IsNaN(value))
        return SiEPositionTypes.HorizontalAuto;
      else
        return SiEPositionTypes.Value;
    }

    /// <summary>
    /// Created on first access to Converter and then reused.
    /// </summary>
    private static SiCPositionHorizontalConverter converter;

    public static SiCPositionHorizontalConverter Converter
    {
      get
      {
        if (converter==null)
          converter=new SiCPositionHorizontalConverter();
        return converter;
      }
    }
  }

  public abstract class SiCPositionConverter: LengthConverter
  {
    private object[] defines;

    protected SiCPositionConverter(object[] defines)
    {
      this.defines=defines;
    }

    #region ConvertFrom

    public override bool CanConvertFrom(ITypeDescriptorContext typeDescriptorContext, Type sourceType)
    {
      if (sourceType == typeof(SiEPositionTypes))
        return true;

      return base.CanConvertFrom(typeDescriptorContext, sourceType);
    }

    /// <summary>
    /// Strings are uppercased with the invariant culture, so "left" becomes negative infinity.
    /// Other strings go to LengthConverter, which also turns "Auto" into NaN. Enum input maps Left
    /// and Top to negative infinity, both Auto values to NaN, and Right and Bottom to positive
    /// infinity; Value and any other member become 0.
    /// </summary>
    public override object ConvertFrom(ITypeDescriptorContext typeDescriptorContext, CultureInfo cultureInfo, object source)
    {
      if (source is string)
      {
      	string str=((string)source).ToUpperInvariant();
    	if (str== (string)defines[0])
	        return Double.NegativeInfinity;
    	else if (str== (string)defines[1])
	        return Double.PositiveInfinity;
      }
      else if (source is SiEPositionTypes)
      {
        switch ((SiEPositionTypes) source)
        {
          case SiEPositionTypes.Left:
          case SiEPositionTypes.Top:
            return Double.NegativeInfinity;
          case SiEPositionTypes.HorizontalAuto:
          case SiEPositionTypes.VerticalAuto:
            return Double.NaN;
          case SiEPositionTypes.Right:
          case SiEPositionTypes.Bottom:
            return Double.PositiveInfinity;
          default:
            return 0d;
        }
      }

      return base.ConvertFrom(typeDescriptorContext, cultureInfo, source);
    }
    #endregion

    #region ConvertTo

    public override bool CanConvertTo(ITypeDescriptorContext typeDescriptorContext, Type destinationType)
    {
      if (destinationType==typeof(SiEPositionTypes))
        return true;

      return base.CanConvertTo(typeDescriptorContext, destinationType);
    }

    /// <summary>
    /// For string output, infinities become the keywords and other doubles fall through to
    /// LengthConverter. For enum output, the infinities and NaN use defines entries 2 to 4, and
    /// finite numbers give Value.
    /// </summary>
    public override object ConvertTo(ITypeDescriptorContext typeDescriptorContext, CultureInfo cultureInfo, object value, Type destinationType)
    {
      if (value!=null && value is Double)
      {
        var val=(Double)value;

        if (destinationType==typeof(string))
        {
          if (Double.IsNegativeInfinity(val))
	          return defines[0];
 		      else if (Double.IsPositiveInfinity(val))
	          return defines[1];
        }

        if (destinationType == typeof(SiEPositionTypes))
        {
          if (Double.IsNegativeInfinity(val))
            return defines[2];
          else if (Double.IsPositiveInfinity(val))
            return defines[4];
          else if (Double.IsNaN(val))
            return defines[3];
          else
            return SiEPositionTypes.Value;
        }
      }

      return base.ConvertTo(typeDescriptorContext, cultureInfo, value, destinationType);
    }

    #endregion
  }
}
