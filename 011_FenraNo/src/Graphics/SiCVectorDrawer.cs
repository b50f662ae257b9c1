/*
 * Draws a list of doubles as a chain of line segments inside a rectangle, scaled vertically
 * between the smallest and largest value. DrawList gets that range from the overridable Calc, then
 * steps across the width in equal slices of maxValues, so a list shorter than maxValues fills only
 * part of the width. DefaultDrawer hands out one shared instance.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Media;

namespace FenraNo.Graphics {
   public class SiCVectorDrawer : SiIValueListDrawer<double> {

      // Fields
      private static SiCVectorDrawer s_defaultDrawer;
      private System.Windows.Media.Pen Pen = new System.Windows.Media.Pen(Brushes.Black, 1d);


      // Methods
      public void DrawList(DrawingContext dc, Rect rc, IList<double> values, int maxValues, double minimum, double maximum) {
         if ((values == null) || (values.Count <= 0)) {
            return;
         }
         System.Windows.Media.Pen pen = this.Pen;
         if (pen == null) {
            pen = new System.Windows.Media.Pen(Brushes.Black, 1.0);
         }
         int count = Math.Min(values.Count, maxValues);
         double min, max;
         // Calc scans every element of values, including any beyond the drawn count, so the
         // vertical range reflects the whole list.
         Calc(values, out min, out max);
         // When all values are equal the range is zero and the scale below would divide by it, so
         // nothing is drawn.
         if (min == max) {
            return;
         }
         // Example: rc.Height 100, min 2, max 12 gives scale 10; a value of 7 lands at rc.Bottom -
         // 50, halfway up, since y grows downward.
         double scale = rc.Height / (max - min);
         // Spacing divides by maxValues, not count: with width 200 and maxValues 10, points are 20
         // apart and 5 values span only 80.
         double dx = rc.Width / ((double)maxValues);
         double x = rc.X;
         Point ptFrom = new Point(x, rc.Bottom - (values[0] - min) * scale);
         for (int i = 1; i < count; i++) {
            x += dx;
            Point ptTo = new Point(x, rc.Bottom - (values[i] - min) * scale);
            dc.DrawLine(pen, ptFrom, ptTo);
            ptFrom = ptTo;
         }
      }

      /// <summary>
      /// Precondition: values holds at least one element, which DrawList checks before calling.
      /// </summary>
      protected virtual void Calc(IList<double> values, out double min, out double max) {
         min = values[0];
         max = min;
         for (int i = 1, stop = values.Count; i < stop; i++) {
            double val = values[i];
            if (val < min) min = val;
            if (val > max) max = val;
         }
      }


      // Properties
      public static SiCVectorDrawer DefaultDrawer {
         get {
            // Created on first access and reused afterwards.
            if (s_defaultDrawer == null) {
               s_defaultDrawer = new SiCVectorDrawer();
            }
            return s_defaultDrawer;
         }
      }

   }

}
