/*
 * Acts as a Viewbox that scales its child by explicit ScaleX and ScaleY factors instead of
 * stretching it to fit. Measure reports the child's desired size multiplied by the factors.
 * Arrange applies the same factors as a ScaleTransform on the container visual that holds the
 * child. Changing either factor invalidates measure.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace FenraNo
{
    public class SiCScaler : Viewbox
    {
        public static readonly DependencyProperty ScaleXProperty = DependencyProperty.Register(
           "ScaleX",
           typeof(double),
           typeof(SiCScaler),
           new FrameworkPropertyMetadata(1.0, FrameworkPropertyMetadataOptions.AffectsMeasure, null, ScaleCoerceValueCallback));

        public static readonly DependencyProperty ScaleYProperty = DependencyProperty.Register(
            "ScaleY",
            typeof(double),
            typeof(SiCScaler),
            new FrameworkPropertyMetadata(1.0, FrameworkPropertyMetadataOptions.AffectsMeasure, null, ScaleCoerceValueCallback));

        [Category("Layout")]
        public double ScaleX
        {
            get { return (double)GetValue(ScaleXProperty); }
            set { SetValue(ScaleXProperty, value); }
        }

        [Category("Layout")]
        public double ScaleY
        {
            get { return (double)GetValue(ScaleYProperty); }
            set { SetValue(ScaleYProperty, value); }
        }

        public static object ScaleCoerceValueCallback(DependencyObject d, object baseValue)
        {
            // Negative factors become 0, which collapses the child; for example, -2 becomes 0. NaN
            // passes through unchanged because NaN < 0 is false.
            return (double)baseValue < 0 ? 0d : baseValue;
        }

        protected override Size MeasureOverride(Size constraint)
        {
            var child = Child;
            // Without a child, measure reports zero size and arrange returns the size it was
            // given.
            if (child == null)
                return new Size();
            // The child is measured against the unscaled constraint, so a child wanting 100x50 at
            // ScaleX = ScaleY = 2 reports 200x100, even if the constraint was only 150 wide.
            child.Measure(constraint);
            var size = child.DesiredSize;
            return new Size(size.Width * ScaleX, size.Height * ScaleY);
        }

        protected override Size ArrangeOverride(Size arrangeSize)
        {
            var child = Child;
            if (child == null)
                return arrangeSize;
            // The cast requires the child's visual parent to be the Viewbox's ContainerVisual;
            // setting its Transform replaces the Viewbox's own stretch scaling.
            var viewboxVisual = (ContainerVisual)VisualTreeHelper.GetParent(child);
            var desiredChildSize = child.DesiredSize;
            double scaleX = ScaleX, scaleY = ScaleY;
            viewboxVisual.Transform = new ScaleTransform(scaleX, scaleY);
            // The child is arranged at its unscaled desired size at the origin, and the transform
            // does the scaling; with ScaleX = 1.5 and ScaleY = 1, a 100x40 child returns 150x40,
            // which matches MeasureOverride.
            child.Arrange(new Rect(desiredChildSize));
            return new Size(desiredChildSize.Width * scaleX, desiredChildSize.Height * scaleY);
        }
    }
}
