/*
 * Places an element by computing a point and publishing it as read-only attached properties on
 * that element: Position, XPosition, YPosition and HasPosition. SetPosition takes coordinates that
 * are numbers or position types encoded as NaN or infinity. It replaces those types from the
 * element's relative defaults, maps Relative coordinates into the bounds, and applies the
 * transform. SetTransformedPosition then lets the absolute defaults override coordinates that
 * began as types. The element's hotspot is subtracted last, and a later hotspot change shifts
 * XPosition or YPosition by the difference.
 */
using System;
using System.Windows;
using System.Windows.Media;

namespace FenraNo.Position
{
    public class SiCPositionSetter : SiIPositionSetter
    {
        /// <summary>
        /// Element that receives the published values and carries the attached defaults; the
        /// constructor rejects null.
        /// </summary>
        private readonly DependencyObject uiElement;

        public SiCPositionSetter(DependencyObject uiElement)
        {
            if (uiElement == null)
            {
                throw new ArgumentNullException("uiElement");
            }

            this.uiElement = uiElement;
        }

        #region Relative

        /// <summary>
        /// Fraction of the bounds used when a coordinate is still NaN or infinite after defaults
        /// are applied. 0.5 puts it at the centre, and subclasses may override it.
        /// </summary>
        public virtual double DefaultRelativeX
        {
            get { return 0.5; }
        }

        public virtual double DefaultRelativeY
        {
            get { return 0.5; }
        }

        #endregion

        #region Set Backend

        /// <summary>
        /// Example: point (0.25, +infinity), both units Relative, no relative defaults, bounds at
        /// (10, 20) sized 200 by 100. X becomes 10 + 200 * 0.25 = 60. Y is non-finite, so it
        /// becomes 0.5, then 20 + 100 * 0.5 = 70. (60, 70) is transformed, and because Y began as
        /// Bottom an absolute default may still replace it.
        /// </summary>
        public virtual void SetPosition(
            Point point,
            SiEPositionUnit xPositionUnit,
            SiEPositionUnit yPositionUnit,
            Rect bounds,
            GeneralTransform transform)
        {
            SiIPositionDefaults positionDefaults;
            // Relative defaults are read only for Relative axes. The unit is passed by ref so the
            // defaults object can change an axis's unit along with its value.
            if (xPositionUnit == SiEPositionUnit.Relative || yPositionUnit == SiEPositionUnit.Relative)
            {
                positionDefaults = SiCPositionDefaults.GetPositionRelativeDefaults(uiElement);
                if (positionDefaults != null)
                {
                    if (xPositionUnit == SiEPositionUnit.Relative)
                    {
                        SiEPositionTypes horizontalType = SiCPositionHorizontalConverter.GetPositionType(point.X);
                        if (horizontalType != SiEPositionTypes.Value)
                        {
                            point.X = positionDefaults.GetPositionDefault(horizontalType, ref xPositionUnit);
                        }
                    }

                    if (yPositionUnit == SiEPositionUnit.Relative)
                    {
                        SiEPositionTypes verticalType = SiCPositionVerticalConverter.GetPositionType(point.Y);
                        if (verticalType != SiEPositionTypes.Value)
                        {
                            point.Y = positionDefaults.GetPositionDefault(verticalType, ref yPositionUnit);
                        }
                    }
                }
            }

            // Any coordinate still non-finite falls back to the relative default and is forced to
            // Relative. This covers one never replaced and one replaced by an unset sentinel
            // default.
            Point transPoint = point;
            if (double.IsNaN(point.X) || double.IsInfinity(point.X))
            {
                transPoint.X = DefaultRelativeX;
                xPositionUnit = SiEPositionUnit.Relative;
            }

            if (double.IsNaN(point.Y) || double.IsInfinity(point.Y))
            {
                transPoint.Y = DefaultRelativeY;
                yPositionUnit = SiEPositionUnit.Relative;
            }

            if (xPositionUnit == SiEPositionUnit.Relative)
            {
                // A Relative value is a fraction of the bounds measured from their left or top. An
                // empty bounds rect gives 0.
                transPoint.X = bounds.IsEmpty ? 0.0 : bounds.X + (bounds.Width * transPoint.X);
            }

            if (yPositionUnit == SiEPositionUnit.Relative)
            {
                transPoint.Y = bounds.IsEmpty ? 0.0 : bounds.Y + (bounds.Height * transPoint.Y);
            }

            // The second argument is the point after relative defaults but before bounds mapping,
            // so coordinates still encoded as types there can be overridden by absolute defaults.
            SetTransformedPosition(transform.Transform(transPoint), point);
        }

        /// <summary>
        /// unit is reset to Absolute before each lookup because GetPositionDefault may change it
        /// through ref. Non-finite results are ignored, so the transformed coordinate stays.
        /// </summary>
        protected virtual void SetTransformedPosition(Point transformedPoint, Point originalPoint)
        {
            SiEPositionTypes horizontalSource = SiCPositionHorizontalConverter.GetPositionType(originalPoint.X),
                             verticalSource = SiCPositionVerticalConverter.GetPositionType(originalPoint.Y);

            if (horizontalSource != SiEPositionTypes.Value || verticalSource != SiEPositionTypes.Value)
            {
                SiIPositionDefaults positionDefaults = SiCPositionDefaults.GetPositionAbsoluteDefaults(uiElement);
                if (positionDefaults != null)
                {
                    SiEPositionUnit unit = SiEPositionUnit.Absolute;
                    double tmpVal;
                    if (horizontalSource != SiEPositionTypes.Value)
                    {
                        tmpVal = positionDefaults.GetPositionDefault(horizontalSource, ref unit);
                        if (double.IsNaN(tmpVal) == false && double.IsInfinity(tmpVal) == false)
                        {
                            transformedPoint.X = tmpVal;
                        }
                    }
                    if (verticalSource != SiEPositionTypes.Value)
                    {
                        unit = SiEPositionUnit.Absolute;
                        tmpVal = positionDefaults.GetPositionDefault(verticalSource, ref unit);
                        if (double.IsNaN(tmpVal) == false && double.IsInfinity(tmpVal) == false)
                        {
                            transformedPoint.Y = tmpVal;
                        }
                    }
                }
            }

            SetTransformedPosition(uiElement, transformedPoint);
        }

        /// <summary>
        /// The keys of these read-only attached properties are private, so outside code changes
        /// them only through SetTransformedPosition or the hotspot properties. NaN is the unset
        /// value.
        /// </summary>
        private static readonly DependencyPropertyKey XPositionPropertyKey =
            DependencyProperty.RegisterAttachedReadOnly("XPosition",
            typeof(double),
            typeof(SiCPositionSetter),
            new PropertyMetadata(double.NaN));

        public static readonly DependencyProperty XPositionProperty = XPositionPropertyKey.DependencyProperty;

        public static double GetXPosition(DependencyObject obj)
        {
            return (double)obj.GetValue(XPositionProperty);
        }

        private static void SetXPosition(DependencyObject obj, double value)
        {
            obj.SetValue(XPositionPropertyKey, value);
        }

        private static readonly DependencyPropertyKey YPositionPropertyKey =
            DependencyProperty.RegisterAttachedReadOnly("YPosition",
            typeof(double),
            typeof(SiCPositionSetter),
            new PropertyMetadata(double.NaN));

        public static readonly DependencyProperty YPositionProperty = YPositionPropertyKey.DependencyProperty;

        public static double GetYPosition(DependencyObject obj)
        {
            return (double)obj.GetValue(YPositionProperty);
        }

        private static void SetYPosition(DependencyObject obj, double value)
        {
            obj.SetValue(YPositionPropertyKey, value);
        }

        private static readonly DependencyPropertyKey PositionPropertyKey =
            DependencyProperty.RegisterAttachedReadOnly("Position",
            typeof(Point),
            typeof(SiCPositionSetter),
            new PropertyMetadata(new Point(double.NaN, double.NaN), PositionPropertyChanged));

        public static readonly DependencyProperty PositionProperty = PositionPropertyKey.DependencyProperty;

        public static Point GetPosition(DependencyObject obj)
        {
            return (Point)obj.GetValue(PositionProperty);
        }

        private static void SetPosition(DependencyObject obj, Point value)
        {
            obj.SetValue(PositionPropertyKey, value);
        }

        /// <summary>
        /// Copies a new Position into XPosition and YPosition. HasPosition is true when at least
        /// one coordinate is not NaN, so an infinite coordinate counts as set.
        /// </summary>
        private static void PositionPropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            Point newValue = (Point)args.NewValue;
            SetXPosition(sender, newValue.X);
            SetYPosition(sender, newValue.Y);
            SetHasPosition(sender, !double.IsNaN(newValue.X) || !double.IsNaN(newValue.Y));
        }

        private static readonly DependencyPropertyKey HasPositionPropertyKey =
            DependencyProperty.RegisterAttachedReadOnly("HasPosition",
            typeof(bool),
            typeof(SiCPositionSetter),
            new PropertyMetadata(false));

        public static readonly DependencyProperty HasPositionProperty = HasPositionPropertyKey.DependencyProperty;

        public static bool GetHasPosition(DependencyObject obj)
        {
            return (bool)obj.GetValue(HasPositionProperty);
        }

        private static void SetHasPosition(DependencyObject obj, bool value)
        {
            obj.SetValue(HasPositionPropertyKey, value);
        }

        public static readonly DependencyProperty XHotspotProperty =
            DependencyProperty.RegisterAttached("XHotspot", typeof(double), typeof(SiCPositionSetter),
            new FrameworkPropertyMetadata(0.0, XHotspotPropertyChanged));

        public static double GetXHotspot(DependencyObject obj)
        {
            return (double)obj.GetValue(XHotspotProperty);
        }

        public static void SetXHotspot(DependencyObject obj, double value)
        {
            obj.SetValue(XHotspotProperty, value);
        }

        /// <summary>
        /// Shifts XPosition by the change in hotspot instead of recomputing it. Changing XHotspot
        /// from 0 to 10 moves an XPosition of 100 to 90, the same as subtracting the new hotspot in
        /// SetTransformedPosition.
        /// </summary>
        private static void XHotspotPropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            double delta = ((double)args.NewValue) - ((double)args.OldValue);
            SetXPosition(sender, GetXPosition(sender) - delta);
        }

        public static readonly DependencyProperty YHotspotProperty =
            DependencyProperty.RegisterAttached("YHotspot", typeof(double), typeof(SiCPositionSetter),
            new FrameworkPropertyMetadata(0.0, YHotspotPropertyChanged));

        public static double GetYHotspot(DependencyObject obj)
        {
            return (double)obj.GetValue(YHotspotProperty);
        }

        public static void SetYHotspot(DependencyObject obj, double value)
        {
            obj.SetValue(YHotspotProperty, value);
        }

        private static void YHotspotPropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            double delta = ((double)args.NewValue) - ((double)args.OldValue);
            SetYPosition(sender, GetYPosition(sender) - delta);
        }

        /// <summary>
        /// Subtracts the element's hotspot before storing: point (60, 70) with hotspot (5, 5)
        /// stores Position (55, 65), which the change callback then copies into XPosition and
        /// YPosition.
        /// </summary>
        public static void SetTransformedPosition(DependencyObject uiElement, Point point)
        {
            point.X -= GetXHotspot(uiElement);
            point.Y -= GetYHotspot(uiElement);
            SetPosition(uiElement, point);
        }

        #endregion
    }
}
