/*
 * Places a single child inside the box. Left, Top, Right or Bottom pin one edge of the child.
 * BoundingMargin plus the child's attached Padding form an inset that the child is clamped inside.
 * WidthFactor and HeightFactor shrink the reported desired size toward MinWidth and MinHeight.
 * MeasureOverride subtracts the combined inset from the constraint, lets Decorator measure the
 * child and then interpolates. ArrangeOverride recomputes the same inset, picks an anchor and
 * alignment, computes an offset, and finally clamps size and offset to the inset. Throughout, NaN
 * or infinity on any side or edge means "unset".
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using FenraNo.Diagnostics;

namespace FenraNo
{
    /// <summary>
    /// Lässt ein einzelnes Child-Element manipulieren indem Positionen <see cref="BoundingMargin"/> und <see cref="Padding"/> für ein Child-Element fixiert werden.
    /// </summary>
    /// <remarks>
    /// Erbt von <see cref="Decorator"/>
    /// </remarks>
    public class SiCBoundingBox : Decorator
    {
        /// <summary>
        /// One boxed NaN serves as the default of all four edge properties, so every edge starts
        /// unset until a finite value is assigned; all box properties re-measure the box when they
        /// change.
        /// </summary>
        static readonly object NaNBox = Double.NaN;
        /// <summary>
        /// Identifiziert die <see cref="Left"/>-DependencyProperty
        /// </summary>
        public static readonly DependencyProperty LeftProperty =
            DependencyProperty.Register(
                "Left", typeof(double), typeof(SiCBoundingBox),
                new FrameworkPropertyMetadata(NaNBox, FrameworkPropertyMetadataOptions.AffectsMeasure));
        /// <summary>
        /// Identifiziert die <see cref="Top"/>-DependencyProperty
        /// </summary>
        public static readonly DependencyProperty TopProperty =
            DependencyProperty.Register(
                "Top", typeof(double), typeof(SiCBoundingBox),
                new FrameworkPropertyMetadata(NaNBox, FrameworkPropertyMetadataOptions.AffectsMeasure));
        /// <summary>
        /// Identifiziert die <see cref="Right"/>-DependencyProperty
        /// </summary>
        public static readonly DependencyProperty RightProperty =
            DependencyProperty.Register(
                "Right", typeof(double), typeof(SiCBoundingBox),
                new FrameworkPropertyMetadata(NaNBox, FrameworkPropertyMetadataOptions.AffectsMeasure));
        /// <summary>
        /// Identifiziert die <see cref="Bottom"/>-DependencyProperty
        /// </summary>
        public static readonly DependencyProperty BottomProperty =
            DependencyProperty.Register(
                "Bottom", typeof(double), typeof(SiCBoundingBox),
                new FrameworkPropertyMetadata(NaNBox, FrameworkPropertyMetadataOptions.AffectsMeasure));

        /// <summary>
        /// Identifiziert die <see cref="BoundingMargin"/>-DependencyProperty
        /// </summary>
        public static readonly DependencyProperty BoundingMarginProperty =
            DependencyProperty.Register(
                "BoundingMargin", typeof(Thickness), typeof(SiCBoundingBox),
                    new FrameworkPropertyMetadata(new Thickness(0), FrameworkPropertyMetadataOptions.AffectsMeasure));

        /// <summary>
        /// Identifiziert die <see cref="WidthFactor"/>-DependencyProperty
        /// </summary>
        public static readonly DependencyProperty WidthFactorProperty =
            DependencyProperty.Register(
                "WidthFactor", typeof(double), typeof(SiCBoundingBox),
                new FrameworkPropertyMetadata(1.0, FrameworkPropertyMetadataOptions.AffectsMeasure, null, CheckFactor));
        /// <summary>
        /// Identifiziert die <see cref="HeightFactor"/>-DependencyProperty
        /// </summary>
        public static readonly DependencyProperty HeightFactorProperty =
            DependencyProperty.Register(
                "HeightFactor", typeof(double), typeof(SiCBoundingBox),
                new FrameworkPropertyMetadata(1.0, FrameworkPropertyMetadataOptions.AffectsMeasure, null, CheckFactor));

        /// <summary>
        /// Identifiziert die <see cref="Padding"/>-DependencyProperty
        /// </summary>
        public static readonly DependencyProperty PaddingProperty =
            DependencyProperty.RegisterAttached(
                "Padding",
                typeof(Thickness),
                typeof(SiCBoundingBox),
                new FrameworkPropertyMetadata(
                    new Thickness(0),
                    FrameworkPropertyMetadataOptions.AffectsParentMeasure));

        /// <summary>
        /// Coerce callback shared by WidthFactor and HeightFactor. NaN or infinity becomes 1.0 (no
        /// interpolation) and negatives become 0.0, so the stored factor is always finite and
        /// non-negative; e.g. -0.5 is stored as 0, while 2.0 stays 2.0 and lets the result exceed
        /// the child's desired size.
        /// </summary>
        private static object CheckFactor(DependencyObject d, object baseValue)
        {
            double value = (double)baseValue;
            if (Double.IsNaN(value) || Double.IsInfinity(value))
                return 1.0;
            if (value < 0)
                return 0.0;
            return value;
        }

        /// <summary>
        /// Linke Position des Child-Elements
        /// </summary>
        [Category("Child-Layout")]
        [TypeConverter("System.Windows.LengthConverter, PresentationFramework")]
        [Description("Linke Position des Child-Elements")]
        public double Left
        {
            get { return (double)GetValue(LeftProperty); }
            set { SetValue(LeftProperty, value); }
        }

        /// <summary>
        /// Obere Position des Child-Elements
        /// </summary>
        [Category("Child-Layout")]
        [TypeConverter("System.Windows.LengthConverter, PresentationFramework")]
        [Description("Obere Position des Child-Elements")]
        public double Top
        {
            get { return (double)GetValue(TopProperty); }
            set { SetValue(TopProperty, value); }
        }

        /// <summary>
        /// Rechte Position des Child-Elements
        /// </summary>
        [Category("Child-Layout")]
        [TypeConverter("System.Windows.LengthConverter, PresentationFramework")]
        [Description("Rechte Position des Child-Elements")]
        public double Right
        {
            get { return (double)GetValue(RightProperty); }
            set { SetValue(RightProperty, value); }
        }

        /// <summary>
        /// Untere Position des Child-Elements
        /// </summary>
        [Category("Child-Layout")]
        [TypeConverter("System.Windows.LengthConverter, PresentationFramework")]
        [Description("Untere Position des Child-Elements")]
        public double Bottom
        {
            get { return (double)GetValue(BottomProperty); }
            set { SetValue(BottomProperty, value); }
        }

        /// <summary>
        /// Die Grenzen, innerhalb der das Kind-Element manipuliert werden kann
        /// </summary>
        [Category("Child-Layout")]
        [Description("Die Grenzen in denen die Kind-Elemente bleiben")]
        public Thickness BoundingMargin
        {
            get { return (Thickness)GetValue(BoundingMarginProperty); }
            set { SetValue(BoundingMarginProperty, value); }
        }

        /// <summary>
        /// Width-Factor, dient zur Interpolation zwischen Width und MinWidth
        /// </summary>
        [Category("Layout")]
        [Description("Width-Factor: Interpoliert zwischen MinWidth und erechneter Breite")]
        public double WidthFactor
        {
            get { return (double)GetValue(WidthFactorProperty); }
            set { SetValue(WidthFactorProperty, value); }
        }

        /// <summary>
        /// Height-Factor, dient zur Interpolation zwischen Height und MinHeight
        /// </summary>
        [Category("Layout")]
        [Description("Height-Factor: Interpoliert zwischen MinHeight und erechneter Höhe")]
        public double HeightFactor
        {
            get { return (double)GetValue(HeightFactorProperty); }
            set { SetValue(HeightFactorProperty, value); }
        }

        /// <summary>
        /// Treats NaN and both infinities alike, so an infinite margin, padding or edge position
        /// behaves exactly like an unassigned one.
        /// </summary>
        private static bool IsNaN(double value)
        {
            return Double.IsNaN(value) || Double.IsInfinity(value);
        }

        /// <summary>
        /// Combines BoundingMargin with the child's attached Padding side by side. If either value
        /// of a side is unset, the combined side is NaN and that side is not clamped; e.g.
        /// BoundingMargin.Left 10 with Padding.Left 5 gives 15, while Padding.Top NaN makes Top
        /// NaN. Without a child, BoundingMargin is returned as is.
        /// </summary>
        private Thickness GetBoundingMargin(UIElement child)
        {
            // Thickness is a struct, so the additions below change only this local copy and never
            // the BoundingMargin property.
            Thickness boundingMargin = BoundingMargin;
            if (child != null)
            {
                Thickness padding = GetPadding(child);
                if (IsNaN(boundingMargin.Left) || IsNaN(padding.Left))
                    boundingMargin.Left = Double.NaN;
                else
                    boundingMargin.Left += padding.Left;
                if (IsNaN(boundingMargin.Top) || IsNaN(padding.Top))
                    boundingMargin.Top = Double.NaN;
                else
                    boundingMargin.Top += padding.Top;
                if (IsNaN(boundingMargin.Right) || IsNaN(padding.Right))
                    boundingMargin.Right = Double.NaN;
                else
                    boundingMargin.Right += padding.Right;
                if (IsNaN(boundingMargin.Bottom) || IsNaN(padding.Bottom))
                    boundingMargin.Bottom = Double.NaN;
                else
                    boundingMargin.Bottom += padding.Bottom;
            }
            return boundingMargin;
        }

        /// <summary>
        /// Überschriebene <see cref="FrameworkElement"/>.<see cref="FrameworkElement.MeasureOverride"/>, die das Child-Element manipuliert
        /// </summary>
        protected override Size MeasureOverride(Size constraint)
        {
            UIElement child = Child;
            // GetSize turns the inset into the total horizontal and vertical amount to take from
            // the constraint.
            Size boundingSize = GetSize(GetBoundingMargin(child));
            // An unbounded constraint or an unset side leaves the child unbounded in that
            // direction; otherwise, e.g. width 200 with an inset of 15 + 25, gives the child 160.
            if (IsNaN(constraint.Width) || IsNaN(boundingSize.Width))
                boundingSize.Width = Double.PositiveInfinity;
            else
                boundingSize.Width = Math.Max(constraint.Width - boundingSize.Width, 0);
            if (IsNaN(constraint.Height) || IsNaN(boundingSize.Height))
                boundingSize.Height = Double.PositiveInfinity;
            else
                boundingSize.Height = Math.Max(constraint.Height - boundingSize.Height, 0);
            // Decorator measures the child against the reduced size and returns its desired size;
            // the inset is not added back, so from here on the size is the child's own.
            boundingSize = base.MeasureOverride(boundingSize);
            double minWidth = MinWidth;
            // Negative, NaN or infinite MinWidth counts as 0 for the interpolation.
            if (minWidth < 0 || Double.IsNaN(minWidth) || Double.IsInfinity(minWidth))
                minWidth = 0;
            // Linear interpolation between MinWidth and the child's width: desired 160, MinWidth
            // 40 and factor 0.5 give (160 - 40) * 0.5 + 40 = 100; factor 0 gives 40, factor 1
            // gives 160.
            boundingSize.Width = (boundingSize.Width - minWidth) * WidthFactor + minWidth;
            // When the child wants less than MinWidth the interpolation falls below it (desired
            // 20, MinWidth 40, factor 0.5 gives 30), so the result is raised to MinWidth.
            if (boundingSize.Width < minWidth)
                boundingSize.Width = minWidth;
            double minHeight = MinHeight;
            // Same rules as for the width, applied to MinHeight and HeightFactor.
            if (minHeight < 0 || Double.IsNaN(minHeight) || Double.IsInfinity(minHeight))
                minHeight = 0;
            boundingSize.Height = (boundingSize.Height - minHeight) * HeightFactor + minHeight;
            if (boundingSize.Height < minHeight)
                boundingSize.Height = minHeight;
            return boundingSize;
        }

        /// <summary>
        /// Adds opposite sides into a total width and height. An unset side makes that dimension
        /// infinite, which MeasureOverride reads as unset, and negative sums are floored at 0, e.g.
        /// Left -30 with Right 10 gives 0.
        /// </summary>
        private static Size GetSize(Thickness t)
        {
            Size result = new Size();
            if (IsNaN(t.Left) || IsNaN(t.Right))
                result.Width = Double.PositiveInfinity;
            else
                result.Width = Math.Max(t.Left + t.Right, 0);
            if (IsNaN(t.Top) || IsNaN(t.Bottom))
                result.Height = Double.PositiveInfinity;
            else
                result.Height = Math.Max(t.Top + t.Bottom, 0);
            return result;
        }

        /// <summary>
        /// Überschriebene FrameworkElement.ArrangeOverride, die das Child-Element manipuliert
        /// </summary>
        protected override Size ArrangeOverride(Size arrangeSize)
        {
            UIElement child = Child;
            // Without a child there is nothing to place, and the box takes the full size offered.
            if (child == null)
                return arrangeSize;

            // Uses the same combined inset as MeasureOverride, so measure and arrange agree on the
            // bounds.
            Thickness boundingMargin = GetBoundingMargin(child);
            double availableWidth;
            // Space left between the two insets, e.g. width 300 with insets 15 and 25 gives 260;
            // NaN when either side is unset, which later skips the size clamp.
            if (IsNaN(boundingMargin.Left) || IsNaN(boundingMargin.Right))
                availableWidth = Double.NaN;
            else
                availableWidth = Math.Max(arrangeSize.Width - boundingMargin.Left - boundingMargin.Right, 0);
            double availableHeight;
            if (IsNaN(boundingMargin.Top) || IsNaN(boundingMargin.Bottom))
                availableHeight = Double.NaN;
            else
                availableHeight = Math.Max(arrangeSize.Height - boundingMargin.Top - boundingMargin.Bottom, 0);
            // Starts from the size the child asked for during measure.
            Size actualSize = child.DesiredSize;
            double offsetX = 0, offsetY = 0;
            // The anchor coordinate, always measured from the left (or top) edge of the box; it
            // stays NaN when neither edge property is set.
            double reactiveX;
            double reactiveY;
            HorizontalAlignment horizontalAlignment = HorizontalAlignment.Stretch;
            VerticalAlignment verticalAlignment = VerticalAlignment.Stretch;
            // Left wins over Right when both are set. Right is converted into a distance from the
            // left edge: width 300 with Right 50 gives an anchor at 250.
            if (!IsNaN(reactiveX = Left))
                horizontalAlignment = HorizontalAlignment.Left;
            else if (!IsNaN(reactiveX = Right))
            {
                reactiveX = arrangeSize.Width - reactiveX;
                horizontalAlignment = HorizontalAlignment.Right;
            }
            // Top wins over Bottom in the same way, and Bottom is converted into a distance from
            // the top edge.
            if (!IsNaN(reactiveY = Top))
                verticalAlignment = VerticalAlignment.Top;
            else if (!IsNaN(reactiveY = Bottom))
            {
                reactiveY = arrangeSize.Height - reactiveY;
                verticalAlignment = VerticalAlignment.Bottom;
            }
            // A FrameworkElement child's own alignment replaces the one derived from the edge
            // properties, so for such children the edges supply only the anchor coordinate.
            // Stretch makes the child fill the arrange size in that dimension.
            FrameworkElement childFrame = child as FrameworkElement;
            if (childFrame != null)
            {
                horizontalAlignment = childFrame.HorizontalAlignment;
                if (horizontalAlignment == HorizontalAlignment.Stretch)
                    actualSize.Width = arrangeSize.Width;
                verticalAlignment = childFrame.VerticalAlignment;
                if (verticalAlignment == VerticalAlignment.Stretch)
                    actualSize.Height = arrangeSize.Height;
            }
            // Without an anchor the child is aligned within the whole arrange rectangle; e.g.
            // width 300, child 100, Center gives 100. Left and Stretch keep the offset at 0.
            if (IsNaN(reactiveX))
                switch (horizontalAlignment)
                {
                    case HorizontalAlignment.Center:
                        offsetX = (arrangeSize.Width - actualSize.Width) / 2;
                        break;
                    case HorizontalAlignment.Right:
                        offsetX = arrangeSize.Width - actualSize.Width;
                        break;
                }
            else
                switch (horizontalAlignment)
                {
                    // With an anchor, the alignment decides which point of the child sits on it:
                    // its left edge, its middle, or its right edge. E.g. anchor 250, child 100,
                    // Right gives 150; Stretch ignores the anchor and keeps 0.
                    case HorizontalAlignment.Left:
                        offsetX = reactiveX;
                        break;
                    case HorizontalAlignment.Center:
                        offsetX = reactiveX - actualSize.Width / 2;
                        break;
                    case HorizontalAlignment.Right:
                        offsetX = reactiveX - actualSize.Width;
                        break;
                }
            // The vertical offset repeats the horizontal rules with Top, Center and Bottom.
            if (IsNaN(reactiveY))
                switch (verticalAlignment)
                {
                    case VerticalAlignment.Center:
                        offsetY = (arrangeSize.Height - actualSize.Height) / 2;
                        break;
                    case VerticalAlignment.Bottom:
                        offsetY = arrangeSize.Height - actualSize.Height;
                        break;
                }
            else
                switch (verticalAlignment)
                {
                    case VerticalAlignment.Top:
                        offsetY = reactiveY;
                        break;
                    case VerticalAlignment.Center:
                        offsetY = reactiveY - actualSize.Height / 2;
                        break;
                    case VerticalAlignment.Bottom:
                        offsetY = reactiveY - actualSize.Height;
                        break;
                }
            // Clamps the size first and then the offset: the child is pushed right to at least the
            // left inset and then pulled back so its right edge stays inside. E.g. width 300,
            // insets 15 and 25, child 280: the width becomes 260, the offset rises from 0 to 15,
            // and the right limit 300 - 25 - 260 = 15 keeps it there.
            if (!IsNaN(availableWidth) && availableWidth < actualSize.Width)
                actualSize.Width = availableWidth;
            if (!IsNaN(boundingMargin.Left) && boundingMargin.Left > offsetX)
                offsetX = boundingMargin.Left;
            if (!IsNaN(boundingMargin.Right))
            {
                // The largest offset at which the child's far edge still stays within the right
                // inset.
                double t = arrangeSize.Width - boundingMargin.Right - actualSize.Width;
                if (t < offsetX)
                    offsetX = t;
            }
            // The height and vertical offset are clamped the same way against the top and bottom
            // insets.
            if (!IsNaN(availableHeight) && availableHeight < actualSize.Height)
                actualSize.Height = availableHeight;
            if (!IsNaN(boundingMargin.Top) && boundingMargin.Top > offsetY)
                offsetY = boundingMargin.Top;
            if (!IsNaN(boundingMargin.Bottom))
            {
                double t = arrangeSize.Height - boundingMargin.Bottom - actualSize.Height;
                if (t < offsetY)
                    offsetY = t;
            }
            // The child gets the computed rectangle, while the box itself always reports the full
            // arrange size.
            child.Arrange(new Rect(new Point(offsetX, offsetY), actualSize));
            return arrangeSize;
        }

        /// <summary>
        /// Interne Padding-Property
        /// </summary>
        [AttachedPropertyBrowsableForChildren]
        [Category("Layout")]
        public static Thickness GetPadding(DependencyObject obj)
        {
            // Padding is read from the child (see GetBoundingMargin), and changing it re-measures
            // the parent box.
            return (Thickness)obj.GetValue(PaddingProperty);
        }

        /// <summary>
        /// Interne Padding-Property
        /// </summary>
        public static void SetPadding(DependencyObject obj, Thickness value)
        {
            obj.SetValue(PaddingProperty, value);
        }
    }
}
