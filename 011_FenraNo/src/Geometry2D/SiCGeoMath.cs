/*
 * Intersects circle with circle, and circle with line segment. Each problem is moved into a local
 * frame where one centre or the segment start sits at the origin and the relevant direction lies
 * on the positive x axis. It is solved there with plain coordinates, and
 * TranslateRotateRadTranslate rotates and shifts the results back. Results are arrays of zero, one
 * or two points, and TriangleHeightA and Distance supply the lengths the solvers need.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using System.Windows.Media.Animation;

namespace FenraNo.Geometry2D
{
    static class SiCGeoMath
    {
        /// <summary>
        /// Works in a frame with cp1 at the origin and cp2 on the positive x axis, so both cut
        /// points share x = a2 and sit at plus and minus the triangle height over base d. Example:
        /// cp1 (0,0) r 5, cp2 (8,0) r 5 gives a2 = (64+25-25)/16 = 4 and height 3, so (4,3) and
        /// (4,-3), which rad = 0 leaves unchanged.
        /// </summary>
        public static Point[] CircleCircleCutPoints(Point cp1, double cr1, Point cp2, double cr2)
        {
            double d = Distance(cp1, cp2);
            double d1d2 = cr1 + cr2;

            // No cut points when the circles lie apart or one lies inside the other without
            // touching.
            if (d > d1d2 || d < Math.Abs(cr1 - cr2))
            {
                return new Point[0];
            }

            Point[] points;
            // Exact equality on doubles: only an outside touch that computes to exactly r1 + r2
            // yields the single point on the axis.
            if (d == d1d2)
            {
                points = new Point[] { new Point(cr1, 0) };
            }
            else
            {
                double a1 = TriangleHeightA(d, cr1, cr2);
                double a2 = (d * d + cr1 * cr1 - cr2 * cr2) / (2 * d);
                points = new Point[] { new Point(a2, a1), new Point(a2, -a1) };
            }

            double rad = Math.Atan2(cp2.Y - cp1.Y, cp2.X - cp1.X);

            return TranslateRotateRadTranslate(new Point(), rad, cp1, points);
        }

        /// <summary>
        /// Adds translate1, rotates counterclockwise by rad, then adds translate2, writing into the
        /// given array and returning that same array.
        /// </summary>
        private static Point[] TranslateRotateRadTranslate(Point translate1, double rad, Point translate2, params Point[] points)
        {
            double c = Math.Cos(rad);
            double s = Math.Sin(rad);

            for (int i = 0; i < points.Length; i++)
            {
                // The original coordinates are copied before the element is overwritten, so both
                // formulas use unrotated values.
                Point p = points[i];

                double x1 = p.X + translate1.X;
                double y1 = p.Y + translate1.Y;

                points[i].X = c * x1 - s * y1 + translate2.X;
                points[i].Y = c * y1 + s * x1 + translate2.Y;
            }

            return points;
        }

        /// <summary>
        /// Moves lp1 to the origin and rotates by minus the line angle, so the segment lies on the
        /// x axis; points[0] is then the circle centre and points[1] the segment end. Example:
        /// centre (5,3), radius 5, segment (0,0) to (10,0) gives cd 3, half chord 4 and the points
        /// (1,0) and (9,0); with the segment ending at (6,0) only (1,0) is kept.
        /// </summary>
        public static Point[] CircleLineCutPoints(Point cp, double cr, Point lp1, Point lp2)
        {
            double dl = Distance(lp1, lp2);

            double rad = Math.Atan2(lp2.Y - lp1.Y, lp2.X - lp1.X);

            Point[] points = TranslateRotateRadTranslate(new Point(-lp1.X, -lp1.Y), -rad, new Point(), cp, lp2);

            // Absolute local y is the distance of the centre from the infinite line.
            double cd = Math.Abs(points[0].Y);

            if (cd > cr)
            {
                return new Point[0];
            }

            double bx = points[0].X;

            if (cd == cr)
            {
                // A tangent point counts only when its foot lies on the segment; otherwise control
                // falls through to the empty result.
                if (bx >= 0 && bx <= dl)
                {
                    //Tangente
                    return TranslateRotateRadTranslate(new Point(), rad, lp1, new Point(bx, 0));
                }
            }
            else
            {
                //Bogen 
                double halfChord = Math.Sqrt(cr * cr - cd * cd);
                Point ap1 = new Point(bx - halfChord, 0);
                Point ap2 = new Point(bx + halfChord, 0);
                // Segment range on the local x axis, ordered so it holds even if points[1].X is
                // negative.
                double max = Math.Max(0, points[1].X);
                double min = Math.Min(0, points[1].X);
                double max2 = Math.Max(ap1.X, ap2.X);
                double min2 = Math.Min(ap1.X, ap2.X);

                // As halfChord is never negative, ap1 is the lower chord end; the branches keep
                // both ends, only ap1 or only ap2, depending on which lie inside the segment
                // range.
                if (min2 >= min && max2 <= max)
                {
                    //passt ganz
                    return TranslateRotateRadTranslate(new Point(), rad, lp1, ap1, ap2);
                }
                else if (min2 >= min && min2 <= max)
                {
                    return TranslateRotateRadTranslate(new Point(), rad, lp1, ap1);
                }
                else if (max2 <= max && max2 >= min)
                {
                    return TranslateRotateRadTranslate(new Point(), rad, lp1, ap2);
                }
            }


            return new Point[0];
        }

        /// <summary>
        /// Heron's formula gives the area of the triangle with sides a, b, c, and 2 * area / a is
        /// the height onto side a; sides 8, 5, 5 give s 9, area 12, height 3. Sides breaking the
        /// triangle inequality make the root argument negative, and Math.Sqrt returns NaN.
        /// </summary>
        public static double TriangleHeightA(double a, double b, double c)
        {
            double s = (a + b + c) / 2.0;
            double area = Math.Sqrt(s * (s - a) * (s - b) * (s - c));
            double hc = area * 2 / a;

            return hc;
        }

        public static double Distance(Point cp1, Point cp2)
        {
            double x = cp2.X - cp1.X;
            double y = cp2.Y - cp1.Y;

            return Math.Sqrt(x * x + y * y);
        }
    }
}
