using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using System.Windows.Media;
using System.Windows.Media.Effects;

namespace FenraNo.BackgroundEffect
{
    /// <summary>
    /// A Markup Extension that is used to bind a property to a GraphicsObject in the VisualTree of an UIElement.
    /// Sample Usage: {controls:SiCVisualBinding SearchForElementWithName, BindingSource=VisualTree}
    /// </summary>
    public class SiCVisualBindingExtension : SiCVisualBindingExtensionBase<Visual>
    {
        #region constructors
        /// <summary>
        /// Default constructor.
        /// </summary>
        public SiCVisualBindingExtension()
        {
        }

        /// <summary>
        /// Only constructor that sets Name property.
        /// </summary>
        /// <param name="name"></param>
        public SiCVisualBindingExtension(string name)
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
        protected override Visual ProccessVisual(Visual visual)
        {
            return visual;
        }
        #endregion protected methods
    }
}
