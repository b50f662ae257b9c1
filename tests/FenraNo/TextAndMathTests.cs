/*
 * Tests the text and math helpers with values worked out by hand. It covers the key/value pair
 * tokenizer with default and custom separators and quoting, cut points of circles with circles and
 * with segments, placeholder detection in format strings, and comparison of doubles within a
 * tolerance. Point results go through AssertPoints, which does not depend on the order the points
 * come back in.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using FenraNo;
using FenraNo.Geometry2D;
using FenraNo.Text;
using Xunit;

namespace Tests.FenraNo
{
    public class TextAndMathTests
    {
        [Fact]
        public void PairTokenizerReadsKeyValuePairs()
        {
            // The defaults are ',' between pairs and '=' between key and value. Spaces around keys
            // and values are dropped, a key may start with an underscore, and a value may be
            // empty.
            Assert.Equal(new[] { Pair("Left", "10"), Pair("Top", "20"), Pair("_x1", "") },
                         new SiCPairTokenizer("Left=10, Top = 20,_x1=").ToArray());
            // When a quote character is given, a quoted value may contain the pair separator and
            // comes back without its quotes.
            Assert.Equal(new[] { Pair("a", "x, y"), Pair("b", "z") },
                         new SiCPairTokenizer("a='x, y', b='z'", ',', '=', '\'').ToArray());
            Assert.Equal(new[] { Pair("a", "1"), Pair("b", "2") },
                         new SiCPairTokenizer("a:1;b:2", ';', ':').ToArray());

            // Each of these throws: a key starting with a digit, a value with an inner space, a
            // trailing key without '=', the same with a trailing space, and an unquoted value once
            // a quote character is set.
            Assert.Throws<FormatException>(() => new SiCPairTokenizer("1a=2").ToArray());
            Assert.Throws<FormatException>(() => new SiCPairTokenizer("a=1 2").ToArray());
            Assert.Throws<FormatException>(() => new SiCPairTokenizer("a=1,b").ToArray());
            Assert.Throws<FormatException>(() => new SiCPairTokenizer("a=1,b ").ToArray());
            Assert.Throws<FormatException>(() => new SiCPairTokenizer("a=x", ',', '=', '\'').ToArray());
        }

        [Fact]
        public void GeoMathFindsCutPoints()
        {
            // dx = 3 and dy = 4, so the distance is 5.
            Assert.Equal(5.0, SiCGeoMath.Distance(new Point(1, 1), new Point(4, 5)), 9);

            // With d = 8 and both radii 5, the cut points lie a = d / 2 = 4 along the line between
            // the centers and h = √(25 − 16) = 3 to either side of it.
            AssertPoints(new[] { new Point(4, 3), new Point(4, -3) },
                         SiCGeoMath.CircleCircleCutPoints(new Point(0, 0), 5, new Point(8, 0), 5));
            AssertPoints(new[] { new Point(-3, 4), new Point(3, 4) },
                         SiCGeoMath.CircleCircleCutPoints(new Point(0, 0), 5, new Point(0, 8), 5));
            // Circles that only touch (d = 2 = 1 + 1) give a single point.
            AssertPoints(new[] { new Point(11, 1) },
                         SiCGeoMath.CircleCircleCutPoints(new Point(10, 1), 1, new Point(12, 1), 1));
            // The cuts lie behind the first center where the second circle is the larger one.
            AssertPoints(new[] { new Point(-3, 4), new Point(-3, -4) },
                         SiCGeoMath.CircleCircleCutPoints(new Point(0, 0), 5, new Point(4, 0), Math.Sqrt(65)));
            // Circles too far apart (d = 5 > 1 + 1) and a circle wholly inside another (d = 1 < 5
            // − 1) have no cut points.
            Assert.Empty(SiCGeoMath.CircleCircleCutPoints(new Point(0, 0), 1, new Point(5, 0), 1));
            Assert.Empty(SiCGeoMath.CircleCircleCutPoints(new Point(0, 0), 1, new Point(1, 0), 5));

            // A circle across a diagonal segment, and one whose second cut lies past the segment's end.
            AssertPoints(new[] { new Point(4, 4), new Point(6, 6) },
                         SiCGeoMath.CircleLineCutPoints(new Point(5, 5), Math.Sqrt(2), new Point(0, 0), new Point(10, 10)));
            // The circle of radius 2√2 around (10, 10) meets the line y = x at (8, 8) and (12,
            // 12); only (8, 8) lies on the segment ending at (10, 10).
            AssertPoints(new[] { new Point(8, 8) },
                         SiCGeoMath.CircleLineCutPoints(new Point(10, 10), 2 * Math.Sqrt(2), new Point(0, 0), new Point(10, 10)));
            // The circle reaches down only to y = 4, so it misses the x axis.
            Assert.Empty(SiCGeoMath.CircleLineCutPoints(new Point(0, 5), 1, new Point(0, 0), new Point(10, 0)));
            // A tangent inside the segment, and circles wholly past its end or before its start.
            AssertPoints(new[] { new Point(5, 0) },
                         SiCGeoMath.CircleLineCutPoints(new Point(5, 2), 2, new Point(0, 0), new Point(10, 0)));
            // This circle meets the line at x = 13 and x = 17, past the end at 10. The next one
            // meets it at x = −7 and x = −3, before the start at 0.
            Assert.Empty(SiCGeoMath.CircleLineCutPoints(new Point(15, 0), 2, new Point(0, 0), new Point(10, 0)));
            Assert.Empty(SiCGeoMath.CircleLineCutPoints(new Point(-5, 0), 2, new Point(0, 0), new Point(10, 0)));
        }

        [Fact]
        public void StringExtensionsFindPlaceholders()
        {
            // A placeholder is a number in braces, optionally followed by a format. A name in
            // braces, an unclosed brace, null and whitespace do not count.
            Assert.True("Value {0}".ContainsPlaceholders());
            Assert.True("{12:N2} mm".ContainsPlaceholders());
            Assert.False("{name}".ContainsPlaceholders());
            Assert.False("{0".ContainsPlaceholders());
            Assert.False(((string)null).ContainsPlaceholders());
            Assert.False("  ".ContainsPlaceholders());
            // Because these are extension methods, they can be called on a null string.
            Assert.True(((string)null).IsNullOrEmpty());
            Assert.True(" \t".IsNullOrWhiteSpace());
            Assert.False(" x ".IsNullOrWhiteSpace());
        }

        [Fact]
        public void DoubleExtensionsCompareWithinEpsilon()
        {
            // 0.3 − 0.2 is not exactly 0.1 in binary floating point, and the comparison absorbs
            // that rounding error.
            Assert.True(0.1.AreClose(0.3 - 0.2));
            Assert.True(1e6.AreClose(1e6 + 1e-10));
            // A difference of 1e-12 at 1.0 already lies outside the tolerance, while the rounding
            // errors above lie inside it.
            Assert.False(1.0.AreClose(1.0 + 1e-12));
            // Equal infinities count as close.
            Assert.True(double.PositiveInfinity.AreClose(double.PositiveInfinity));
            // 0.3 − 0.2 lies just below 0.1 but still counts as greater-or-close. In the same way,
            // 0.2 + 1e-16 lies just above 0.2 but counts as less-or-close.
            Assert.True((0.3 - 0.2).GreaterThanOrClose(0.1));
            Assert.False(0.1.GreaterThanOrClose(0.2));
            Assert.True((0.2 + 1e-16).LessThanOrClose(0.2));
            Assert.False(0.3.LessThanOrClose(0.2));
        }

        private static KeyValuePair<string, string> Pair(string key, string value)
        {
            return new KeyValuePair<string, string>(key, value);
        }

        private static void AssertPoints(Point[] expected, Point[] actual)
        {
            Assert.Equal(expected.Length, actual.Length);
            // The actual coordinates are rounded to 6 places only for sorting, so a tiny error
            // such as −1e-15 against 0 cannot swap the order of two points. The values themselves
            // are then compared to 6 decimal places.
            var sorted = actual.OrderBy(p => Math.Round(p.X, 6)).ThenBy(p => Math.Round(p.Y, 6)).ToArray();
            var wanted = expected.OrderBy(p => p.X).ThenBy(p => p.Y).ToArray();
            for (int i = 0; i < wanted.Length; i++)
            {
                Assert.Equal(wanted[i].X, sorted[i].X, 6);
                Assert.Equal(wanted[i].Y, sorted[i].Y, 6);
            }
        }
    }
}
