/*
 * Gives derived shapes a geometry rebuilt from CreateGeometry on every request, plus a stroke
 * width that drops to zero whenever the outline would draw nothing.
 */
using System.Windows;
using System.Windows.Media;
using System.Windows.Shapes;

namespace TorsaZo
{
    public abstract class SiCShape : Shape
    {
        #region Methods
        protected abstract Geometry CreateGeometry();
        protected double GetStrokeThickness()
        {
            // Zero for a missing brush or a NaN, infinite or non-positive width; otherwise the
            // width itself, so a width of 2 gives 2.
            if (IsPenNoOp) return 0;
            else return System.Math.Abs(StrokeThickness);
        }
        protected virtual Size GetNaturalSize()
        {
            double strokeThickness = GetStrokeThickness();
            return new Size(strokeThickness, strokeThickness);
        }
        #endregion

        #region Properties
        protected override Geometry DefiningGeometry
        {
            // Nothing is cached: each read builds a new geometry.
            get { return CreateGeometry(); }
        }
        protected bool IsPenNoOp
        {
            get
            {
                double strokeThickness = StrokeThickness;
                return ((Stroke == null) || double.IsNaN(strokeThickness) || double.IsInfinity(strokeThickness) || strokeThickness <= 0.0);
            }
        }
        #endregion
    }
}
