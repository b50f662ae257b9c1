/*
 * Dims marked elements of the main window while the tooltip is open and restores them when it
 * closes. On open, GetValidDimControls picks the elements in the main window's visual tree that
 * are marked by SiCToolTipService.DimOnToolTip and whose bounds overlap the tooltip. Each is faded
 * to its own dim opacity by a storyboard or set to it at once. On close, GetDimControls returns
 * all marked elements regardless of overlap, immediate dims are cleared, and every storyboard kept
 * in _currentStoryboards is removed. The tooltip also stays collapsed while its content is null.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Animation;

namespace FenraNo.CustomControls
{
    public class SiCToolTip : ToolTip
    {
        /// <summary>
        /// Storyboards started by the latest open, kept so that OnClosed can remove the opacity
        /// values they hold.
        /// </summary>
        private List<Storyboard> _currentStoryboards;

        public SiCToolTip()
        {
            // SetCurrentValue starts the tooltip collapsed until content arrives without replacing
            // a style or binding set on Visibility.
            SetCurrentValue(VisibilityProperty, Visibility.Collapsed);
            _currentStoryboards = new List<Storyboard>();
        }

        static SiCToolTip()
        {
            FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(SiCToolTip), new FrameworkPropertyMetadata(typeof(SiCToolTip)));
        }

        /// <summary>
        /// Returns every marked element without the overlap test, so closing also resets elements
        /// that were not dimmed by this tooltip.
        /// </summary>
        private List<FrameworkElement> GetDimControls()
        {
            List<FrameworkElement> retVal = new List<FrameworkElement>();
            Window mainWindow = Application.Current.MainWindow;
            IEnumerable<DependencyObject> children = SiCVisualTreeTools.GetChildrenRecursive(mainWindow);
            if (children != null)
            {
                foreach (DependencyObject child in children)
                {
                    if (child is FrameworkElement)
                    {
                        FrameworkElement childFrm = child as FrameworkElement;
                        if ((bool)childFrm.GetValue(SiCToolTipService.DimOnToolTipProperty))
                            retVal.Add(childFrm);
                    }
                }
            }
            return retVal;
        }

        private List<FrameworkElement> GetValidDimControls()
        {
            List<FrameworkElement> retVal = new List<FrameworkElement>();
            Window mainWindow = Application.Current.MainWindow;
            IEnumerable<DependencyObject> children = SiCVisualTreeTools.GetChildrenRecursive(mainWindow);
            if (children != null)
            {
                // Bounds are in the tooltip's own coordinates; Rect.Empty means it has no rendered
                // content, and then no element is chosen.
                Rect toolTipBounds = VisualTreeHelper.GetDescendantBounds(this);
                if (toolTipBounds != Rect.Empty)
                {
                    // Only the top-left corner is moved to screen coordinates while the local
                    // width and height are kept. The child rectangle below is handled the same
                    // way, so IntersectsWith compares rectangles built alike.
                    Point currentToolTipLocation = PointToScreen(new Point(toolTipBounds.X, toolTipBounds.Y));
                    toolTipBounds.X = currentToolTipLocation.X;
                    toolTipBounds.Y = currentToolTipLocation.Y;
                    foreach (DependencyObject child in children)
                    {
                        if (child is FrameworkElement)
                        {
                            FrameworkElement childFrm = child as FrameworkElement;
                            if ((bool)childFrm.GetValue(SiCToolTipService.DimOnToolTipProperty))
                            {
                                Rect childBounds = VisualTreeHelper.GetDescendantBounds(childFrm);
                                if (childBounds != Rect.Empty)
                                {
                                    Point currentChildLocation = childFrm.PointToScreen(new Point(childBounds.X, childBounds.Y));
                                    childBounds.X = currentChildLocation.X;
                                    childBounds.Y = currentChildLocation.Y;
                                    if (toolTipBounds.IntersectsWith(childBounds))
                                        retVal.Add(childFrm);
                                }
                            }
                        }
                    }
                }
            }
            return retVal;
        }

        protected override void OnContentChanged(object oldContent, object newContent)
        {
            base.OnContentChanged(oldContent, newContent);
            if (newContent != null)
                this.SetCurrentValue(VisibilityProperty, Visibility.Visible);
            else
                this.SetCurrentValue(VisibilityProperty, Visibility.Collapsed);
        }

        protected override void OnOpened(RoutedEventArgs e)
        {
            base.OnOpened(e);
            List<FrameworkElement> elementsToDimm = GetValidDimControls();
            // The list is reset before new storyboards are added, so afterwards it holds only
            // those of this opening.
            _currentStoryboards.Clear();
            if (elementsToDimm != null)
            {
                foreach (FrameworkElement element in elementsToDimm)
                {
                    double toOpacity = (double)element.GetValue(SiCToolTipService.DimOpacityProperty);
                    double durationValue = (double)element.GetValue(SiCToolTipService.DimAnimationDurationProperty);
                    bool animationEnabled = (bool)element.GetValue(SiCToolTipService.IsDimAnimatedProperty);
                    // Animated dims fade from the current opacity to the target over the duration
                    // read as milliseconds. For example, 300 gives a 0.3 second fade whose last
                    // fifth decelerates.
                    if (animationEnabled)
                    {
                        DoubleAnimation doubleAnimation = new DoubleAnimation();
                        doubleAnimation.From = element.Opacity;
                        doubleAnimation.To = toOpacity;
                        doubleAnimation.DecelerationRatio = 0.2;
                        doubleAnimation.Duration = new Duration(TimeSpan.FromMilliseconds(durationValue));
                        Storyboard storyBoard = new Storyboard();
                        storyBoard.Children.Add(doubleAnimation);
                        Storyboard.SetTarget(doubleAnimation, element);
                        Storyboard.SetTargetProperty(doubleAnimation, new PropertyPath(FrameworkElement.OpacityProperty));
                        storyBoard.Begin();
                        _currentStoryboards.Add(storyBoard);
                    }
                    else
                    {
                        // Without animation, a zero-length animation sets opacity to the target at
                        // once; the value stays in place because the animation holds its final
                        // value until it is removed.
                        element.BeginAnimation(FrameworkElement.OpacityProperty, new DoubleAnimation(toOpacity, new Duration(TimeSpan.Zero)));
                    }
                }
            }
        }

        protected override void OnClosed(RoutedEventArgs e)
        {
            base.OnClosed(e);
            List<FrameworkElement> elementsToDimm = GetDimControls();
            if (elementsToDimm != null)
            {
                foreach (FrameworkElement element in elementsToDimm)
                {
                    bool animationEnabled = (bool)element.GetValue(SiCToolTipService.IsDimAnimatedProperty);
                    if (!animationEnabled)
                    {
                        // Passing null removes that held animation, so the element's own Opacity
                        // value shows again.
                        element.BeginAnimation(FrameworkElement.OpacityProperty, null);
                    }
                }
            }
            foreach (Storyboard storyBoard in _currentStoryboards)
            {
                // Removing each storyboard drops the animated opacity it still holds, returning
                // the element to its base value.
                storyBoard.Remove();
            }
            _currentStoryboards.Clear();
        }
    }
}
