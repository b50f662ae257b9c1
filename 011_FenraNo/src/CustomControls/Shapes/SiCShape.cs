namespace FenraNo.CustomControls.Shapes {
    using System.Windows;
    using System.Windows.Media;
    using System.Windows.Shapes;

    /// <summary>
    /// SiCShape is the base type for shapes derived in SiC (FenraNo).
    /// </summary>
    public abstract class SiCShape : Shape {
        /// <summary>
        /// Creates a <see cref="Geometry"/> representation of the shape.
        /// </summary>
        /// <returns>A <see cref="Geometry"/> representation of the shape.</returns>
        protected abstract Geometry CreateGeometry();

        /// <summary>
        /// Gets the geometry of the shape.
        /// </summary>
        protected override Geometry DefiningGeometry {
            get {
                return CreateGeometry();
            }
        }
    }
}
