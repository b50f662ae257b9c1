/*
 * Spreads the radial children evenly over an arc set by StartAngle and SweepAngle in degrees. In
 * the designer it draws a fixed 100-unit guide circle around the arranged center.
 */
using System.Windows;
using System.Windows.Media;

namespace FenraNo
{
    public class SiCRadialPanel : SiCRadialPanelBase
    {
        protected override void OnRenderDesignElements(DrawingContext dc)
        {
            base.OnRenderDesignElements(dc);
            dc.DrawEllipse(null, DesignHelpPen, CenterPoint, 100, 100);
        }

        #region StartAngle SweepAngle
        private double sweepAngle = 360;

        protected double SweepAngle
        {
            get { return sweepAngle; }
            set
            {
                if (sweepAngle != value)
                {
                    sweepAngle = value;
                    InvalidateMeasure();
                }
            }
        }
        private double startAngle = 90;

        protected double StartAngle
        {
            get { return startAngle; }
            set
            {
                if (startAngle != value)
                {
                    startAngle = value;
                    InvalidateMeasure();
                }
            }
        }
        #endregion

        protected override double GetChildAngleAt(int index)
        {
            // Example: 4 children, start 90 and sweep 360 give 90, 180, 270 and 360. Dividing by
            // the count keeps the last child from landing on the first in a full circle.
            return startAngle + sweepAngle / RadialChildren.Count * index;
        }
    }
}
