using FenraNo.Position;

namespace FenraNo.Markup
{
    /// <summary>
    /// Enum defines the part of a position to be returned by the transformation
    /// </summary>
    public enum SiEPointReturnPart
    {
        Auto,
        Point,
        X,
        Y,
        Width,
        Height
    }


    public enum SiERectSource
    {
        /// <summary>
        /// Source for SiCRect binding will be the GeometricalBounds.
        /// </summary>
        Default=0,
        /// <summary>
        /// Source for SiCRect binding will be the RenderSize.
        /// </summary>
        RenderSize,
    }

    /// <summary>
    /// Defines the visual of the binding relatively to which position conversion is executed.
    /// </summary>
    /// <remarks>
    ///  SiETransformMode control WHAT kind of conversion is performed. 
    ///  SiETranformBindingSourceVisual controls whether conversion is performed from/to RootVisual or from/to
    ///  Binding target.
    /// </remarks>
    public enum SiETranformBindingSourceVisual
    {
        /// <summary>
        /// Binding source will be assigned according to the transformation mode value and position type values. 
        /// For example, for SiETransformMode.TargetToRootVisual mode with relative positions the source would be RelativeToRootVisual
        /// and with absolute - AbsoluteToRootVisual.
        /// </summary>
        Default = 0,
        /// <summary>
        /// Relative position must be measured from/to RootVisual. Absolute positions are not supported and will result in exception.
        /// </summary>
        RootVisual
    }
 }
