/*
 * The frame of the message box panel: it keeps a band of ShadowDepth to the right of and below its child and paints a
 * drop shadow there, as if the panel were lit from the upper left. The shadow is the child's outline moved by
 * ShadowDepth, darkest next to the child and fading towards its outer edges.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace TorsaZo
{
    public class SiCWindowDropShadowChrome : Decorator
    {
        private const int ShadowDepth = 5;
        private const byte ShadowAlpha = 0x60;

        private static readonly Brush LayerBrush = CreateLayerBrush();

        private static Brush CreateLayerBrush()
        {
            SolidColorBrush brush = new SolidColorBrush(Color.FromArgb(ShadowAlpha / ShadowDepth, 0, 0, 0));
            brush.Freeze();
            return brush;
        }

        protected override Size MeasureOverride(Size constraint)
        {
            UIElement child = Child;
            if (child == null)
            {
                return new Size(ShadowDepth, ShadowDepth);
            }
            child.Measure(new Size(Math.Max(0, constraint.Width - ShadowDepth), Math.Max(0, constraint.Height - ShadowDepth)));
            return new Size(child.DesiredSize.Width + ShadowDepth, child.DesiredSize.Height + ShadowDepth);
        }

        protected override Size ArrangeOverride(Size arrangeSize)
        {
            UIElement child = Child;
            if (child != null)
            {
                child.Arrange(new Rect(0, 0, Math.Max(0, arrangeSize.Width - ShadowDepth), Math.Max(0, arrangeSize.Height - ShadowDepth)));
            }
            return arrangeSize;
        }

        protected override void OnRender(DrawingContext drawingContext)
        {
            double width = RenderSize.Width - ShadowDepth;
            double height = RenderSize.Height - ShadowDepth;
            if (width <= 0 || height <= 0)
            {
                return;
            }

            // Each layer is the moved outline shrunk by one more unit on every side; where more layers overlap the
            // shadow is darker, so it fades out over ShadowDepth units. The child is drawn over the inner part.
            for (int layer = 0; layer < ShadowDepth; layer++)
            {
                double layerWidth = width - 2 * layer;
                double layerHeight = height - 2 * layer;
                if (layerWidth > 0 && layerHeight > 0)
                {
                    drawingContext.DrawRectangle(LayerBrush, null, new Rect(ShadowDepth + layer, ShadowDepth + layer, layerWidth, layerHeight));
                }
            }
        }
    }
}
