using System;
using System.Windows;
using System.Windows.Media;

namespace FenraNo.Arc
{
    /// <summary>
    /// The maths of the arc elements: works out the ring segment an element shows and builds its geometry.
    /// Angles are in degrees, 0 pointing right and growing clockwise (as with <see cref="RotateTransform"/>);
    /// sizes of a segment are diameters.
    /// </summary>
    public static class SiCArcGeometry
    {
        public static bool IsNaN(double value)
        {
            return double.IsNaN(value);
        }

        /// <summary>
        /// True for a size with finite, non-negative width and height.
        /// </summary>
        public static bool IsUseable(Size size)
        {
            return !size.IsEmpty
                && !double.IsNaN(size.Width) && !double.IsNaN(size.Height)
                && !double.IsInfinity(size.Width) && !double.IsInfinity(size.Height);
        }

        /// <summary>
        /// Works out the segment of an element: its own values where given (not NaN), else those of
        /// <paramref name="segment"/> (the segment a parent arc panel gave it), else the whole ellipse that fills
        /// <paramref name="renderSize"/> from 0 through 360 degrees. The outline radius gives the outer size; the ring
        /// width, taken inwards from the outer edge, the inner size. The sweep angle is scaled by
        /// <paramref name="sweepScale"/>, and <paramref name="arcAlignment"/> tells which point of the segment the
        /// start angle names: Left or Stretch its start, Center its middle, Right its end.
        /// </summary>
        public static SiSArcSegment CalcArcSegment(SiSArcSegment segment, Size renderSize, double outlineRadius, double ringWidth,
                                                   double startAngle, double sweepAngle, double sweepScale, HorizontalAlignment arcAlignment)
        {
            var result = new SiSArcSegment(IsUseable(renderSize) ? renderSize : new Size(0, 0), new Size(0, 0), 0.0, 360.0);
            result.Merge(segment.OutlineSize, segment.InlineSize, segment.StartAngle, segment.SweepAngle);

            if (!IsNaN(outlineRadius))
            {
                double diameter = outlineRadius < 0 ? 0 : outlineRadius * 2;
                result.OutlineSize = new Size(diameter, diameter);
            }
            if (!IsNaN(ringWidth))
            {
                Size outline = result.OutlineSize;
                double ring = ringWidth < 0 ? 0 : ringWidth * 2;
                result.InlineSize = new Size(Math.Max(0, outline.Width - ring), Math.Max(0, outline.Height - ring));
            }
            if (!IsNaN(startAngle))
                result.StartAngle = startAngle;
            if (!IsNaN(sweepAngle))
                result.SweepAngle = sweepAngle;
            if (!IsNaN(sweepScale))
                result.SweepAngle *= sweepScale;

            switch (arcAlignment)
            {
                case HorizontalAlignment.Center:
                    result.StartAngle -= result.SweepAngle / 2;
                    break;
                case HorizontalAlignment.Right:
                    result.StartAngle -= result.SweepAngle;
                    break;
            }
            return result;
        }

        /// <summary>
        /// The area of the segment around <paramref name="center"/>: a ring piece, a pie piece where the inner size is
        /// zero, a whole ring or ellipse from 360 degrees on. Null where the segment has no useable sizes.
        /// </summary>
        public static Geometry CreateSegmentGeometryInternal(Point center, SiSArcSegment segment)
        {
            if (!IsUseable(segment.OutlineSize))
                return null;

            Size outer = new Size(segment.OutlineSize.Width / 2, segment.OutlineSize.Height / 2);
            Size inner = IsUseable(segment.InlineSize)
                ? new Size(Math.Min(outer.Width, segment.InlineSize.Width / 2), Math.Min(outer.Height, segment.InlineSize.Height / 2))
                : new Size(0, 0);
            bool hasInner = inner.Width > 0 && inner.Height > 0;
            double start = IsNaN(segment.StartAngle) ? 0.0 : segment.StartAngle;
            double sweep = IsNaN(segment.SweepAngle) ? 360.0 : segment.SweepAngle;

            Geometry geometry;
            if (sweep == 0 || outer.Width <= 0 || outer.Height <= 0)
            {
                geometry = Geometry.Empty;
            }
            else if (Math.Abs(sweep) >= 360.0)
            {
                var group = new GeometryGroup { FillRule = FillRule.EvenOdd };
                group.Children.Add(new EllipseGeometry(center, outer.Width, outer.Height));
                if (hasInner)
                    group.Children.Add(new EllipseGeometry(center, inner.Width, inner.Height));
                geometry = group;
            }
            else
            {
                double end = start + sweep;
                bool isLargeArc = Math.Abs(sweep) > 180.0;
                SweepDirection forward = sweep > 0 ? SweepDirection.Clockwise : SweepDirection.Counterclockwise;
                SweepDirection backward = sweep > 0 ? SweepDirection.Counterclockwise : SweepDirection.Clockwise;

                var figure = new PathFigure { StartPoint = PointOnEllipse(center, outer, start), IsClosed = true, IsFilled = true };
                figure.Segments.Add(new ArcSegment(PointOnEllipse(center, outer, end), outer, 0, isLargeArc, forward, true));
                if (hasInner)
                {
                    figure.Segments.Add(new LineSegment(PointOnEllipse(center, inner, end), true));
                    figure.Segments.Add(new ArcSegment(PointOnEllipse(center, inner, start), inner, 0, isLargeArc, backward, true));
                }
                else
                {
                    figure.Segments.Add(new LineSegment(center, true));
                }
                var path = new PathGeometry();
                path.Figures.Add(figure);
                geometry = path;
            }

            if (geometry.CanFreeze)
                geometry.Freeze();
            return geometry;
        }

        private static Point PointOnEllipse(Point center, Size radius, double angle)
        {
            double rad = angle * Math.PI / 180.0;
            return new Point(center.X + radius.Width * Math.Cos(rad), center.Y + radius.Height * Math.Sin(rad));
        }
    }
}
