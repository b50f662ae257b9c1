using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace FenraNo.CustomControls
{
    /// <summary>
    /// Keeps the part of the document under the mouse in place when the <see cref="SiCFlowDocumentViewer"/> zooms
    /// or lays out its pages again. <see cref="UpdateMouseCoords"/> notes the point of the content that lies under
    /// the mouse (under the middle of the view while the mouse is elsewhere); once the size of the content has
    /// changed, the scroll offsets are set so that this point lies under the same place of the view again.
    /// </summary>
    public class SiCFlowDocumentViewerHelper
    {
        private SiCFlowDocumentViewer _viewer;
        private ScrollViewer _scrollViewer;
        private FrameworkElement _content;

        private bool _pending;
        private Point _viewportPoint;
        private Point _relativeContentPoint;

        public void Attach(SiCFlowDocumentViewer viewer, ScrollViewer scrollViewer, FrameworkElement content)
        {
            Detach();
            _viewer = viewer;
            _scrollViewer = scrollViewer;
            _content = content;
            if (_scrollViewer != null)
            {
                _scrollViewer.ScrollChanged += OnScrollChanged;
            }
        }

        public void Detach()
        {
            if (_scrollViewer != null)
            {
                _scrollViewer.ScrollChanged -= OnScrollChanged;
            }
            _viewer = null;
            _scrollViewer = null;
            _content = null;
            _pending = false;
        }

        /// <summary>
        /// Notes the point of the content under the mouse, to be kept in place through the next change of size.
        /// </summary>
        public void UpdateMouseCoords()
        {
            var scrollViewer = _scrollViewer;
            if (scrollViewer == null || scrollViewer.ExtentWidth <= 0 || scrollViewer.ExtentHeight <= 0)
            {
                return;
            }

            Point viewportPoint = new Point(scrollViewer.ViewportWidth / 2, scrollViewer.ViewportHeight / 2);
            if (_viewer != null && _viewer.IsMouseOver)
            {
                Point mouse = Mouse.GetPosition(scrollViewer);
                if (mouse.X >= 0 && mouse.Y >= 0 && mouse.X <= scrollViewer.ViewportWidth && mouse.Y <= scrollViewer.ViewportHeight)
                {
                    viewportPoint = mouse;
                }
            }

            _viewportPoint = viewportPoint;
            _relativeContentPoint = new Point((scrollViewer.HorizontalOffset + viewportPoint.X) / scrollViewer.ExtentWidth,
                                              (scrollViewer.VerticalOffset + viewportPoint.Y) / scrollViewer.ExtentHeight);
            _pending = true;
        }

        private void OnScrollChanged(object sender, ScrollChangedEventArgs e)
        {
            if (!_pending || (e.ExtentWidthChange == 0 && e.ExtentHeightChange == 0))
            {
                return;
            }
            _pending = false;

            var scrollViewer = _scrollViewer;
            if (_content != null && !_content.IsVisible)
            {
                return;
            }
            scrollViewer.ScrollToHorizontalOffset(_relativeContentPoint.X * e.ExtentWidth - _viewportPoint.X);
            scrollViewer.ScrollToVerticalOffset(_relativeContentPoint.Y * e.ExtentHeight - _viewportPoint.Y);
        }
    }
}
