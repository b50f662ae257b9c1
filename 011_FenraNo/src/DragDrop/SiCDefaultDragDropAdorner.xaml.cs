/*
 * Drag-and-drop adorner that shows a bitmap snapshot of the dragged element. The constructor lays
 * out the element's first visual child and renders it into a RenderTargetBitmap. It paints that
 * bitmap into the imageTarget rectangle and sizes itself to the element's desired size. The multi
 * flag only toggles the visibility of the second rectangle, imageTarget2, which gets no fill here.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using JetBrains.Annotations;


namespace FenraNo.DragDrop
{
    /// <summary>
    /// Interaction logic for SiCDefaultDragDropAdorner.xaml
    /// </summary>
    public partial class SiCDefaultDragDropAdorner
    {

         #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="SiCDefaultDragDropAdorner" /> class.
        /// </summary>
        /// <param name="element">The element.</param>
        /// <param name="multi">if set to <c>true</c> [multi].</param>
        public SiCDefaultDragDropAdorner([NotNull]UIElement element, bool multi)
        {
            InitializeComponent();
            if (element != null)
            {
                // Only the first visual child is rendered, so the element needs at least one
                // visual child for this call.
                UIElement elm = (UIElement)VisualTreeHelper.GetChild(element, 0);
                if (elm != null)
                {
                    // Measuring with infinite space lets the child take its natural size before it
                    // is arranged and rendered.
                    elm.Measure(new Size(double.PositiveInfinity, double.PositiveInfinity));
                    elm.Arrange(new Rect(new Point(), element.DesiredSize));
                    elm.UpdateLayout();
                    // Sizes are truncated to whole pixels and raised to at least 1, since
                    // RenderTargetBitmap rejects zero dimensions; for example, a desired width of
                    // 0.7 becomes 0 and then 1.
                    int width = (int)element.DesiredSize.Width;
                    if (width <= 0)
                        width = 1;

                    int height = (int)element.DesiredSize.Height;
                    if (height <= 0)
                        height = 1;

                    // At 96 DPI one bitmap pixel equals one device-independent unit, and Pbgra32
                    // keeps transparency.
                    RenderTargetBitmap bitmap = new RenderTargetBitmap(width,
                                                                       height, 96,
                                                                       96,
PixelFormats.Pbgra32);

                    bitmap.Render(elm);

                    if (bitmap != null)
                    {
                        var imageBrush = new ImageBrush(bitmap);
                        if (multi)
                            imageTarget2.Visibility = Visibility.Visible;
                        else
                            imageTarget2.Visibility = Visibility.Collapsed;

                        imageTarget.Fill = imageBrush;
                    }

                    // The adorner takes the element's unrounded desired size, not the clamped
                    // bitmap size.
                    Height = element.DesiredSize.Height;
                    Width = element.DesiredSize.Width;
                }
            }
        }
        #endregion Constructors

    }
}
