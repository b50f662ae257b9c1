/*
 * Holds one default coordinate per position type as dependency properties: Left, HorizontalAuto,
 * Right, Top, VerticalAuto, Bottom, plus a catch-all DefaultValue. It also defines the attached
 * properties through which an element carries a relative set and an absolute set of such defaults.
 * SiCPositionSetter reads those attached sets when a coordinate arrives as a position type instead
 * of a number, and calls GetPositionDefault to substitute the stored value. A set can be written
 * in code, in XAML through the per-property type converters, or from text by
 * SiCPositionDefaultsConverter, which fills it through the internal SetValue.
 */
using System.ComponentModel;
using System.Windows;

namespace FenraNo.Position
{
    public class SiCPositionDefaults : SiCBindableObject, SiIPositionDefaults
    {
        /// <summary>
        /// Left and Top default to negative infinity, Right and Bottom to positive infinity, and
        /// the Auto entries to NaN. SiCPositionSetter never applies a non-finite default: it falls
        /// back to its relative centre or keeps the computed absolute coordinate. An entry left
        /// unset therefore has no effect.
        /// </summary>
        public static readonly DependencyProperty LeftProperty =
           DependencyProperty.Register("Left", typeof(double), typeof(SiCPositionDefaults),
           new FrameworkPropertyMetadata(double.NegativeInfinity));

        public static readonly DependencyProperty HorizontalAutoProperty =
           DependencyProperty.Register("HorizontalAuto", typeof(double), typeof(SiCPositionDefaults),
           new FrameworkPropertyMetadata(double.NaN));

        public static readonly DependencyProperty RightProperty =
           DependencyProperty.Register("Right", typeof(double), typeof(SiCPositionDefaults),
           new FrameworkPropertyMetadata(double.PositiveInfinity));

        public static readonly DependencyProperty TopProperty =
           DependencyProperty.Register("Top", typeof(double), typeof(SiCPositionDefaults),
           new FrameworkPropertyMetadata(double.NegativeInfinity));

        public static readonly DependencyProperty VerticalAutoProperty =
           DependencyProperty.Register("VerticalAuto", typeof(double), typeof(SiCPositionDefaults),
           new FrameworkPropertyMetadata(double.NaN));

        public static readonly DependencyProperty BottomProperty =
           DependencyProperty.Register("Bottom", typeof(double), typeof(SiCPositionDefaults),
           new FrameworkPropertyMetadata(double.PositiveInfinity));

        /// <summary>
        /// Returned for any type other than the six named ones, for example SiEPositionTypes.Value.
        /// </summary>
        public static readonly DependencyProperty DefaultValueProperty =
           DependencyProperty.Register("DefaultValue", typeof(double), typeof(SiCPositionDefaults),
           new FrameworkPropertyMetadata(0.0));

        /// <summary>
        /// Maps a position type to its stored default. positionUnit is left exactly as passed, so
        /// the caller's unit stays in force.
        /// </summary>
        public double GetPositionDefault(SiEPositionTypes type, ref SiEPositionUnit positionUnit)
        {
            switch (type)
            {
                case SiEPositionTypes.Left:
                    return this.Left;

                case SiEPositionTypes.HorizontalAuto:
                    return this.HorizontalAuto;

                case SiEPositionTypes.Right:
                    return this.Right;

                case SiEPositionTypes.Top:
                    return this.Top;

                case SiEPositionTypes.VerticalAuto:
                    return this.VerticalAuto;

                case SiEPositionTypes.Bottom:
                    return this.Bottom;

                default:
                    return this.DefaultValue;
            }
        }

        /// <summary>
        /// Lets XAML give this coordinate as text parsed by SiCPositionHorizontalConverter. The
        /// Top, VerticalAuto and Bottom properties use SiCPositionVerticalConverter instead.
        /// </summary>
        [TypeConverter(typeof(SiCPositionHorizontalConverter))]
        public double Left
        {
            get { return (double)GetValue(LeftProperty); }
            set { SetValue(LeftProperty, value); }
        }

        [TypeConverter(typeof(SiCPositionHorizontalConverter))]
        public double HorizontalAuto
        {
            get { return (double)GetValue(HorizontalAutoProperty); }
            set { SetValue(HorizontalAutoProperty, value); }
        }

        [TypeConverter(typeof(SiCPositionHorizontalConverter))]
        public double Right
        {
            get { return (double)GetValue(RightProperty); }
            set { SetValue(RightProperty, value); }
        }

        [TypeConverter(typeof(SiCPositionVerticalConverter))]
        public double Top
        {
            get { return (double)GetValue(TopProperty); }
            set { SetValue(TopProperty, value); }
        }

        [TypeConverter(typeof(SiCPositionVerticalConverter))]
        public double VerticalAuto
        {
            get { return (double)GetValue(VerticalAutoProperty); }
            set { SetValue(VerticalAutoProperty, value); }
        }

        [TypeConverter(typeof(SiCPositionVerticalConverter))]
        public double Bottom
        {
            get { return (double)GetValue(BottomProperty); }
            set { SetValue(BottomProperty, value); }
        }

        public double DefaultValue
        {
            get { return (double)GetValue(DefaultValueProperty); }
            set { SetValue(DefaultValueProperty, value); }
        }

        /// <summary>
        /// Set consulted by SiCPositionSetter.SetPosition for axes whose unit is Relative. The
        /// default null means no substitution takes place.
        /// </summary>
        public static readonly DependencyProperty PositionRelativeDefaultsProperty =
            DependencyProperty.RegisterAttached("PositionRelativeDefaults",
            typeof(SiIPositionDefaults), typeof(SiCPositionDefaults),
            new FrameworkPropertyMetadata(null));

        public static SiIPositionDefaults GetPositionRelativeDefaults(DependencyObject obj)
        {
            return (SiIPositionDefaults)obj.GetValue(PositionRelativeDefaultsProperty);
        }

        public static void SetPositionRelativeDefaults(DependencyObject obj, SiIPositionDefaults value)
        {
            obj.SetValue(PositionRelativeDefaultsProperty, value);
        }

        /// <summary>
        /// Set consulted after the transform, for coordinates that were given as a position type.
        /// Only finite values from it replace the transformed coordinate.
        /// </summary>
        public static readonly DependencyProperty PositionAbsoluteDefaultsProperty =
            DependencyProperty.RegisterAttached("PositionAbsoluteDefaults",
            typeof(SiIPositionDefaults), typeof(SiCPositionDefaults),
            new FrameworkPropertyMetadata(null));

        public static SiIPositionDefaults GetPositionAbsoluteDefaults(DependencyObject obj)
        {
            return (SiIPositionDefaults)obj.GetValue(PositionAbsoluteDefaultsProperty);
        }

        public static void SetPositionAbsoluteDefaults(DependencyObject obj, SiIPositionDefaults value)
        {
            obj.SetValue(PositionAbsoluteDefaultsProperty, value);
        }

        /// <summary>
        /// Write counterpart of GetPositionDefault, used by SiCPositionDefaultsConverter. Its
        /// (type, value) signature keeps it distinct from DependencyObject.SetValue. Types other
        /// than the six named ones write DefaultValue.
        /// </summary>
        internal void SetValue(SiEPositionTypes type, double value)
        {
            switch (type)
            {
                case SiEPositionTypes.Left:
                    this.Left = value;
                    break;

                case SiEPositionTypes.HorizontalAuto:
                    this.HorizontalAuto = value;
                    break;

                case SiEPositionTypes.Right:
                    this.Right = value;
                    break;

                case SiEPositionTypes.Top:
                    this.Top = value;
                    break;

                case SiEPositionTypes.VerticalAuto:
                    this.VerticalAuto = value;
                    break;

                case SiEPositionTypes.Bottom:
                    this.Bottom = value;
                    break;

                default:
                    this.DefaultValue = value;
                    break;
            }
        }
    }
}
