using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using System.Windows.Media;
using System.Windows.Media.Effects;

namespace FenraNo.BackgroundEffect
{
    /// <summary>
    /// A Markup Extension that is used to bind a property to a <see cref="VisualBrush"/> of a GraphicsObject in the VisualTree of a UIElement.
    /// </summary>
    public class SiCVisualBrushExtension : SiCVisualBindingExtensionBase<VisualBrush>
    {
        #region constructors
        /// <summary>
        /// Default constructor.
        /// </summary>
        public SiCVisualBrushExtension()
        {
        }

        /// <summary>
        /// Only constructor that sets Name property.
        /// </summary>
        /// <param name="name"></param>
        public SiCVisualBrushExtension(string name)
            : base(name)
        {
        }
        #endregion constructors

        #region protected methods
        /// <summary>
        /// Returns the visual that should be assigned to the target property.
        /// </summary>
        /// <param name="visual">Visual that was found in the VisualTree.</param>
        /// <returns>Converted Visual.</returns>
        protected override VisualBrush ProccessVisual(Visual visual)
        {
            VisualBrush result = null;
            DependencyObject depObj = TargetObject;
            if (depObj != null && visual != null)
            {
                result = new VisualBrush(visual);
                //BlurBehindVisualBrush needs to know the view size
                var fe = visual as FrameworkElement;
                if (fe != null)
                {
                    SetViewRect(result, fe);
                    fe.SizeChanged += fe_SizeChanged;
                }
            }
            return result;
        }

        private void SetViewRect(FrameworkElement fe)
        {
            SetViewRect(Result, fe);
        }

        private static void SetViewRect(VisualBrush vis, FrameworkElement fe)
        {
            if (vis != null)
            {
                Size size = fe.RenderSize;
                vis.ViewportUnits = BrushMappingMode.Absolute;
                vis.Viewport = new Rect(size);

            }
        }

        private void fe_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            SetViewRect((FrameworkElement)sender);
        }
        #endregion protected methods
    }
}
