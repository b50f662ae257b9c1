/*
 * Holds and applies arc slices. SiCArcSegment is a decorator that reacts to the ArcSegment a
 * parent SiCArcPanel attaches to it. It can clip itself to that slice's geometry, hands the same
 * slice on to its child, and arranges the child with the panel's ArrangChild rules. SiSArcSegment
 * is the value passed around: outer and inner ring sizes as diameters, plus start and sweep angles
 * in degrees, with overlay merging and the slice-middle calculation used for placement.
 */
using System.Windows;
using System.Windows.Media;
using System.ComponentModel;
using System.Windows.Controls;

namespace FenraNo.Arc
{
    public class SiCArcSegment : Decorator, SiIArc
    {

        public static readonly DependencyProperty ClipToArcSegmentProperty = DependencyProperty.Register("ClipToArcSegment",
            typeof(bool), typeof(SiCArcSegment), new FrameworkPropertyMetadata(false, ClipToArcSegmentPropertyChanged));
        [Category("Appearance"), Description("Clippt auf die Arc-Geometrie.")]
        public bool ClipToArcSegment
        {
            get { return (bool)GetValue(ClipToArcSegmentProperty); }
            set { SetValue(ClipToArcSegmentProperty, value); }
        }
        /// <summary>
        /// Toggling clipping needs the clip geometry rebuilt or removed at once.
        /// </summary>
        static void ClipToArcSegmentPropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            ((SiCArcSegment)sender).UpdateActualArcSegment();
        }
        #region SiIArc-Members
        public SiEArcPosition DefaultArcPosition { get { return SiEArcPosition.Center; } }
        /// <summary>
        /// Runs when the attached ArcSegment changes (through SiCArcPanel's callback, since this
        /// class is an SiIArc), when ClipToArcSegment changes and when the render size changes. The
        /// clip is centered on the decorator's own middle, which is taken as the ring center.
        /// </summary>
        public void UpdateActualArcSegment()
        {
            Size size = this.RenderSize;
            SiSArcSegment segment = SiCArcPanel.GetArcSegment(this);
            if (ClipToArcSegment)
                Clip = SiCArcGeometry.CreateSegmentGeometryInternal(new Point(size.Width / 2.0, size.Height / 2.0), segment);
            else
                Clip = null;
            UIElement child = this.Child;
            if (child != null)
                SiCArcPanel.SetArcSegment(child, segment);
            InvalidateArrange();
        }
        #endregion
        /// <summary>
        /// The child is arranged against this decorator's size using the slice it received, so Arc
        /// positioning works the same as directly inside the panel.
        /// </summary>
        protected override Size ArrangeOverride(Size arrangeSize)
        {
            UIElement child = this.Child;
            if (child != null)
                SiCArcPanel.ArrangChild(this, arrangeSize, child, SiCArcPanel.GetArcSegment(this));
            return arrangeSize;
        }
        protected override void OnRenderSizeChanged(SizeChangedInfo sizeInfo)
        {
            base.OnRenderSizeChanged(sizeInfo);
            UpdateActualArcSegment();
        }

    } // End SiCArcSegment
    /// <summary>
    /// Sizes are diameters: the radius constructor and Merge double their inputs, and
    /// GetArcCenterPoint halves Width back into a radius, reading Width only.
    /// </summary>
    public struct SiSArcSegment
    {
        private Size _outlineSize;
        private Size _inlineSize;

        private double _startAngle;
        private double _sweepAngle;

        public Size OutlineSize { get { return _outlineSize; } set { _outlineSize = value; } }
        public Size InlineSize { get { return _inlineSize; } set { _inlineSize = value; } }
        public double StartAngle { get { return _startAngle; } set { _startAngle = value; } }
        public double SweepAngle { get { return _sweepAngle; } set { _sweepAngle = value; } }
        public SiSArcSegment(Size outlineSize, Size inlineSize, double startAngle, double sweepAngle)
        {
            _outlineSize = outlineSize;
            _inlineSize = inlineSize;
            _startAngle = startAngle;
            _sweepAngle = sweepAngle;
        }

        public SiSArcSegment(double outlineRadius, double inlineRadius, double startAngle, double sweepAngle)
        {
            outlineRadius = outlineRadius * 2;
            inlineRadius = inlineRadius * 2;
            _outlineSize = new Size(outlineRadius, outlineRadius);
            _inlineSize = new Size(inlineRadius, inlineRadius);
            _startAngle = startAngle;
            _sweepAngle = sweepAngle;
        }
        #region Implementation object
        /// <summary>
        /// Size.Empty sizes and NaN angles; this is the default of the ArcSegment and
        /// ActualArcSegment properties.
        /// </summary>
        static private SiSArcSegment s_empty = new SiSArcSegment(Size.Empty, Size.Empty, double.NaN, double.NaN);
        /// <summary>
        /// double.Equals treats NaN as equal to NaN, so two Empty segments compare equal even
        /// though NaN == NaN is false.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj is SiSArcSegment)
            {
                SiSArcSegment seg = (SiSArcSegment)obj;
                if (!_startAngle.Equals(seg._startAngle))
                    return false;
                if (!_sweepAngle.Equals(seg._sweepAngle))
                    return false;
                if (_inlineSize != seg._inlineSize)
                    return false;
                if (_outlineSize != seg._outlineSize)
                    return false;
                return true;
            }
            return false;
        }
        public override int GetHashCode()
        {
            return _startAngle.GetHashCode() + _sweepAngle.GetHashCode() + _inlineSize.GetHashCode() + _outlineSize.GetHashCode();
        }
        /// <summary>
        /// Both sizes must be empty; the angles are not checked.
        /// </summary>
        public bool IsEmpty { get { return _inlineSize.IsEmpty && _outlineSize.IsEmpty; } }
        public bool IsUseable
        {
            get
            {
                return SiCArcGeometry.IsUseable(_inlineSize) && SiCArcGeometry.IsUseable(_outlineSize);
            }
        }
        /// <summary>
        /// Radii become diameters, and a negative radius becomes a zero size before the usefulness
        /// check; e.g. a radius of 50 becomes a 100 by 100 size.
        /// </summary>
        internal void Merge(double outlineRadius, double inlineRadius, double startAngle, double sweepAngle)
        {
            outlineRadius = outlineRadius < 0 ? 0 : outlineRadius * 2;
            inlineRadius = inlineRadius < 0 ? 0 : inlineRadius * 2;
            Merge(new Size(outlineRadius, outlineRadius), new Size(inlineRadius, inlineRadius), startAngle, sweepAngle);
        }
        /// <summary>
        /// Overlays only the parts that carry a value: sizes accepted by SiCArcGeometry.IsUseable
        /// and angles that are not NaN. Everything else keeps its current value.
        /// </summary>
        internal void Merge(Size outlineSize, Size inlineSize, double startAngle, double sweepAngle)
        {
            if (SiCArcGeometry.IsUseable(outlineSize))
                _outlineSize = outlineSize;
            if (SiCArcGeometry.IsUseable(inlineSize))
                _inlineSize = inlineSize;

            if (!double.IsNaN(startAngle))
                _startAngle = startAngle;
            if (!double.IsNaN(sweepAngle))
                _sweepAngle = sweepAngle;
        }
        public static SiSArcSegment Empty { get { return s_empty; } }
        #endregion

        #region Layout-Calc
        /// <summary>
        /// Returns the point halfway between the outer and inner radius at the middle of the slice,
        /// offset by point. Example: outline 200, inline 100, start 0 and sweep 90 rotate by 45
        /// degrees to (70.7, 70.7) and (35.4, 35.4), giving (53.0, 53.0).
        /// </summary>
        internal Point GetArcCenterPoint(Point point)
        {
            // An empty size counts as radius 0, which avoids using the negative-infinity Width of
            // Size.Empty.
            Point outP = _outlineSize.IsEmpty ? new Point(0.0, 0.0) : new Point(_outlineSize.Width / 2, 0);
            Point inP = _inlineSize.IsEmpty ? new Point(0.0, 0.0) : new Point(_inlineSize.Width / 2, 0);

            // RotateTransform works in degrees, and because the WPF y axis points down, positive
            // angles turn clockwise on screen.
            RotateTransform rotate = new RotateTransform(_startAngle + _sweepAngle / 2);
            outP = rotate.Transform(outP);
            inP = rotate.Transform(inP);

            double x = (outP.X - inP.X) / 2.0 + inP.X + point.X;
            double y = (outP.Y - inP.Y) / 2.0 + inP.Y + point.Y;

            return new Point(x, y);
        }
        #endregion


    } // End SiSArcSegment
} // End Namespace
