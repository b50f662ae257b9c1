/*
 * Places every child around one anchor point. HorizontalAnchor and VerticalAnchor pick a corner,
 * edge or the middle of the panel as the base, and CenterPoint shifts it. Children are measured
 * with unlimited space, and each child's own HorizontalAlignment and VerticalAlignment decide
 * which part of it sits on the point. While the panel is loaded, it listens through property
 * descriptors for alignment changes on its FrameworkElement children and re-arranges when they
 * change. Loaded, Unloaded and OnVisualChildrenChanged keep those subscriptions in step with the
 * children.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;

namespace FenraNo
{
    public class SiCCenterPanel : System.Windows.Controls.Panel
    {
        /// <summary>
        /// CenterPoint and the anchors only move children and never change measuring, so their
        /// shared callback requests an arrange, not a measure.
        /// </summary>
        private static readonly DependencyProperty CenterPointProperty =
            DependencyProperty.Register("CenterPoint", typeof(Point), typeof(SiCCenterPanel),
                new FrameworkPropertyMetadata(new Point(), CenterPanelPropertyChanged));

        private static readonly DependencyProperty HorizontalAnchorProperty =
            DependencyProperty.Register("HorizontalAnchor", typeof(HorizontalAlignment), typeof(SiCCenterPanel),
                new FrameworkPropertyMetadata(HorizontalAlignment.Center, CenterPanelPropertyChanged));

        private static readonly DependencyProperty VerticalAnchorProperty =
            DependencyProperty.Register("VerticalAnchor", typeof(VerticalAlignment), typeof(SiCCenterPanel),
                new FrameworkPropertyMetadata(VerticalAlignment.Center, CenterPanelPropertyChanged));

        /// <summary>
        /// Callers can only read this value. ArrangeOverride writes the point it used, so bindings
        /// can follow where children are centered.
        /// </summary>
        private static readonly DependencyPropertyKey ActualCenterPointPropertyKey =
               DependencyProperty.RegisterReadOnly("ActualCenterPoint", typeof(Point), typeof(SiCCenterPanel),
                        new PropertyMetadata(new Point()));

        public static readonly DependencyProperty ActualCenterPointProperty = ActualCenterPointPropertyKey.DependencyProperty;

        /// <summary>
        /// These are created when the first FrameworkElement child is added. Null means no child
        /// has been subscribed yet.
        /// </summary>
        private DependencyPropertyDescriptor horizontalAligmentDescriptor;
        private DependencyPropertyDescriptor verticalAligmentDescriptor;

        public SiCCenterPanel()
        {
            Loaded += OnPanelLoaded;
            Unloaded += OnPanelUnloaded;
        }

        private void OnPanelLoaded(object sender, RoutedEventArgs e)
        {
            SetChildSubscriptions(true);
        }

        private void OnPanelUnloaded(object sender, RoutedEventArgs e)
        {
            SetChildSubscriptions(false);
        }

        private void SetChildSubscriptions(bool subscribe)
        {
            // With no descriptor, no FrameworkElement child was ever added, so there is nothing to
            // attach or detach.
            if (horizontalAligmentDescriptor == null)
            {
                return;
            }
            foreach (object child in InternalChildren)
            {
                FrameworkElement element = child as FrameworkElement;
                if (element != null)
                {
                    // Removing first keeps a child from being subscribed twice when Loaded fires
                    // again. With subscribe false, the child is left unsubscribed.
                    horizontalAligmentDescriptor.RemoveValueChanged(element, OnChildAligmentChanged);
                    verticalAligmentDescriptor.RemoveValueChanged(element, OnChildAligmentChanged);
                    if (subscribe)
                    {
                        horizontalAligmentDescriptor.AddValueChanged(element, OnChildAligmentChanged);
                        verticalAligmentDescriptor.AddValueChanged(element, OnChildAligmentChanged);
                    }
                }
            }
        }

        #region Properties

        [System.ComponentModel.Category("Layout")]
        [System.ComponentModel.Description("Relative Verschiebung vom im *Anchor eingestellten Parameter.")]
        public Point CenterPoint
        {
            get { return (Point)GetValue(CenterPointProperty); }
            set { SetValue(CenterPointProperty, value); }
        }

        [System.ComponentModel.Category("Layout")]
        [System.ComponentModel.Description("Horizontale Basis für CenterPoint. Center und Stretch haben die selbe Wirkung.")]
        public HorizontalAlignment HorizontalAnchor
        {
            get { return (HorizontalAlignment)GetValue(HorizontalAnchorProperty); }
            set { SetValue(HorizontalAnchorProperty, value); }
        }

        [System.ComponentModel.Description("Vertikale Basis für CenterPoint. Center und Stretch haben die selbe Wirkung.")]
        [System.ComponentModel.Category("Layout")]
        public VerticalAlignment VerticalAnchor
        {
            get { return (VerticalAlignment)GetValue(VerticalAnchorProperty); }
            set { SetValue(VerticalAnchorProperty, value); }
        }

        public Point ActualCenterPoint
        {
            get { return (Point)GetValue(ActualCenterPointPropertyKey.DependencyProperty); }
            private set { this.SetValue(ActualCenterPointPropertyKey, value); }
        }
        #endregion

        #region PropertyChanged handling
        private static void CenterPanelPropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            SiCCenterPanel obj = sender as SiCCenterPanel;
            if (obj != null)
            {
                obj.Invalidate(SiEInvalidateFlags.Arrange);
            }
        }
        #endregion

        protected override void OnVisualChildrenChanged(DependencyObject visualAdded, DependencyObject visualRemoved)
        {
            base.OnVisualChildrenChanged(visualAdded, visualRemoved);

            FrameworkElement element = visualRemoved as FrameworkElement;
            if (element != null)
            {
                horizontalAligmentDescriptor.RemoveValueChanged(element, OnChildAligmentChanged);
                verticalAligmentDescriptor.RemoveValueChanged(element, OnChildAligmentChanged);
            }
            element = visualAdded as FrameworkElement;
            if (element != null)
            {
                if (horizontalAligmentDescriptor == null)
                {
                    horizontalAligmentDescriptor = DependencyPropertyDescriptor.FromProperty(HorizontalAlignmentProperty, typeof(FrameworkElement));
                    verticalAligmentDescriptor = DependencyPropertyDescriptor.FromProperty(VerticalAlignmentProperty, typeof(FrameworkElement));
                }
                // A child added before Loaded is subscribed later by OnPanelLoaded, whose
                // remove-then-add avoids a double subscription.
                if (IsLoaded)
                {
                    horizontalAligmentDescriptor.AddValueChanged(element, OnChildAligmentChanged);
                    verticalAligmentDescriptor.AddValueChanged(element, OnChildAligmentChanged);
                }
            }
        }

        private void OnChildAligmentChanged(object sender, EventArgs e)
        {
            // Alignment changes only placement, which ArrangeOverride decides.
            Invalidate(SiEInvalidateFlags.Arrange);
        }

        /// <summary>
        /// Flags can be combined, and each set bit triggers its own invalidation.
        /// </summary>
        protected virtual void Invalidate(SiEInvalidateFlags flags)
        {
            if ((flags & SiEInvalidateFlags.Measure) != 0)
            {
                InvalidateMeasure();
            }
            if ((flags & SiEInvalidateFlags.Arrange) != 0)
            {
                InvalidateArrange();
            }
            if ((flags & SiEInvalidateFlags.Visual) != 0)
            {
                InvalidateVisual();
            }
        }

        protected override Size MeasureOverride(Size constraint)
        {
            return MeasureOverride(constraint, InternalChildren);
        }

        protected Size MeasureOverride(Size constraint, IList children)
        {
            // Children get infinite space so each reports its natural size. The panel itself asks
            // for zero size, so in an auto-sized parent its layout slot does not grow with its
            // children.
            Size size = new Size(double.PositiveInfinity, double.PositiveInfinity);
            foreach (UIElement element in children)
            {
                if (element != null)
                {
                    element.Measure(size);
                }
            }
            return new Size();
        }

        protected override Size ArrangeOverride(Size arrangeSize)
        {
            return ArrangeOverride(arrangeSize, InternalChildren);
        }

        protected Size ArrangeOverride(Size arrangeSize, IList children)
        {
            IList list = children;
            int index = 0, count = list.Count;
            // Example: arrangeSize 200x100, both anchors Center, and CenterPoint (10,0) give the
            // point (110,50).
            Point centerPoint = GetCenterPoint(arrangeSize);
            ActualCenterPoint = centerPoint;
            while (index < count)
            {
                UIElement element = (UIElement)list[index];
                if (element != null)
                {
                    Size size = element.DesiredSize;
                    // By default the child is centered on the point, and Center alignment keeps
                    // this default. A 40x20 child gets offset (-20,-10) and lands at (90,40).
                    Point location = new Point(-size.Width / 2d, -size.Height / 2d);
                    FrameworkElement fel = element as FrameworkElement;
                    if (fel != null)
                    {
                        switch (fel.HorizontalAlignment)
                        {
                            // Left puts the child's left edge on the point and Right puts its
                            // right edge there. Stretch makes the child as wide as the panel and
                            // centers it on the point; in the example above that gives width 200
                            // and X = 110 - 100 = 10.
                            case HorizontalAlignment.Left:
                                location.X = 0;
                                break;
                            case HorizontalAlignment.Right:
                                location.X = -size.Width;
                                break;
                            case HorizontalAlignment.Stretch:
                                size.Width = arrangeSize.Width;
                                location.X = -size.Width / 2d;
                                break;
                        }
                        // The vertical cases mirror the horizontal ones: Top, Bottom, or the full
                        // panel height centered on the point.
                        switch (fel.VerticalAlignment)
                        {
                            case VerticalAlignment.Top:
                                location.Y = 0;
                                break;
                            case VerticalAlignment.Bottom:
                                location.Y = -size.Height;
                                break;
                            case VerticalAlignment.Stretch:
                                size.Height = arrangeSize.Height;
                                location.Y = -size.Height / 2d;
                                break;
                        }
                    }
                    location.X += centerPoint.X;
                    location.Y += centerPoint.Y;
                    element.Arrange(new Rect(location, size));
                }
                ++index;
            }
            // The panel always takes the full size it is offered for arrange.
            return arrangeSize;
        }

        public Point GetCenterPoint()
        {
            // This uses RenderSize, the size from the last arrange, so before the first layout the
            // result equals CenterPoint.
            return GetCenterPoint(RenderSize);
        }

        public Point GetCenterPoint(Size windowSize)
        {
            // Left and Top add nothing, so with both anchors at those values CenterPoint is
            // measured from the top-left corner. Example: Right and Bottom on a 200x100 panel with
            // CenterPoint (-10,-10) give (190,90).
            Point centerPoint = CenterPoint;
            switch (HorizontalAnchor)
            {
                case HorizontalAlignment.Center:
                case HorizontalAlignment.Stretch:
                    centerPoint.X += windowSize.Width / 2;
                    break;
                case HorizontalAlignment.Right:
                    centerPoint.X += windowSize.Width;
                    break;
            }
            switch (VerticalAnchor)
            {
                case VerticalAlignment.Center:
                case VerticalAlignment.Stretch:
                    centerPoint.Y += windowSize.Height / 2;
                    break;
                case VerticalAlignment.Bottom:
                    centerPoint.Y += windowSize.Height;
                    break;
            }
            return centerPoint;
        }
    }
}
