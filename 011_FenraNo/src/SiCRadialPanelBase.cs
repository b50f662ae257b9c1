/*
 * Lays out the panel's non-collapsed children on a circle of Radius around the middle of the
 * offered size, and each subclass sets the angle for each child index. Measure and arrange share
 * Make. It finds each child's center by rotating the point Radius to the right of the middle by
 * the child's angle, then centers the child there. Measure returns a size, symmetric about the
 * middle, that holds every child rectangle. The cached child list is rebuilt after child changes
 * and at every measure.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace FenraNo
{
    public abstract class SiCRadialPanelBase : Panel
    {
        private double radius = 100;
        private bool elementsDirty = true;

        protected abstract double GetChildAngleAt(int index);

        protected double Radius
        {
            get { return radius; }
            set
            {
                if (radius != value)
                {
                    radius = value;
                    InvalidateMeasure();
                }
            }
        }

        protected override void OnRender(DrawingContext dc)
        {
            base.OnRender(dc);
            if(DesignerProperties.GetIsInDesignMode(this))
            {
                OnRenderDesignElements(dc);
            }
        }

        private static Pen designHelpPen;

        public virtual Pen DesignHelpPen
        {
            get
            {
                if (designHelpPen == null)
                {
                    designHelpPen = new Pen(Brushes.Red, 1);
                    designHelpPen.DashStyle = new DashStyle(new double[] { 4, 3 }, 2);
                }
                return designHelpPen;
            }
        }

        protected virtual void OnRenderDesignElements(DrawingContext dc)
        {
        }


        protected override void OnVisualChildrenChanged(DependencyObject visualAdded, DependencyObject visualRemoved)
        {
            elementsDirty = true;
            base.OnVisualChildrenChanged(visualAdded, visualRemoved);
        }

        private List<UIElement> elements;

        protected IList<UIElement> RadialChildren
        {
            get
            {
                if (elementsDirty)
                {
                    if (elements == null)
                    {
                        elements = new List<UIElement>();
                    }
                    else
                    {
                        elements.Clear();
                    }
                    // GetChildAngleAt indices count only these filtered children, so collapsed
                    // ones leave no gap in the spacing.
                    foreach (UIElement child in Children)
                    {
                        if (IsChildForRadial(child))
                        {
                            elements.Add(child);
                        }
                    }
                    elementsDirty = false;
                }
                return elements;
            }
        }

        protected virtual bool IsChildForRadial(UIElement child)
        {
            return child.Visibility != Visibility.Collapsed;
        }

        public Point CenterPoint { get; private set; }

        protected override Size MeasureOverride(Size availableSize)
        {
            // A Visibility change does not add or remove a visual child, so the list is also
            // rebuilt on every measure.
            elementsDirty = true;
            if (RadialChildren.Count == 0)
            {
                // With no radial children, the panel takes the offered size and uses 0 for an
                // unbounded dimension.
                return new Size(Double.IsInfinity(availableSize.Width) ? 0 : availableSize.Width,
                                Double.IsInfinity(availableSize.Height) ? 0 : availableSize.Height);
            }
            return Make(availableSize, true);
        }

        protected override Size ArrangeOverride(Size finalSize)
        {
            return Make(finalSize, false);
        }

        static readonly Size positiveInfinitySize = new Size(Double.PositiveInfinity, Double.PositiveInfinity);

        private Size Make(Size size, bool measure)
        {
            double cx = size.Width / 2, cy = size.Height / 2;
            // Angles are in degrees, and with the y axis pointing down they turn clockwise on
            // screen: 0 is right of the middle, 90 is below it.
            RotateTransform rt = new RotateTransform(0, cx, cy);
            Point center1 = new Point(cx + radius, cy);
            Rect bounds;
            if (measure)
            {
                bounds = Rect.Empty;
            }
            else
            {
                bounds = new Rect(0, 0, 0, 0);
            }
            var children = RadialChildren;
            for (int i = 0, n = children.Count; i < n; i++)
            {
                UIElement child = children[i];
                rt.Angle = GetChildAngleAt(i);
                Point cp = rt.Transform(center1);
                if (measure)
                    child.Measure(positiveInfinitySize);
                Size cs = child.DesiredSize;
                Rect rect = new Rect(new Point(cp.X - cs.Width / 2, cp.Y - cs.Height / 2), cs);
                if (measure)
                {
                    bounds.Union(rect);
                }
                else
                {
                    child.Arrange(rect);
                }
            }
            if (measure)
            {
                // l and r are the distances from the middle to the left and top of the bounds, and
                // doubling the larger side keeps the middle centered. Example: 300x300 offered,
                // radius 100, and one 20x20 child at angle 0 give bounds (240,140,20,20), l = -90
                // and r = 10, so the result is 220 wide and 20 high.
                double l = cx - bounds.X, r = cy - bounds.Y;
                return new Size(Math.Max(l, bounds.Width - l) * 2, Math.Max(r, bounds.Height - r) * 2);
            }
            // CenterPoint is set only here, so it stays (0,0) until the first arrange.
            CenterPoint = new Point(cx, cy);
            return size;
        }
    }
}
