using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace FenraNo.CustomControls
{
    /// <summary>
    /// A <see cref="Grid"/> that gives its outline as a geometry: <see cref="Geometry"/> is the rectangle the grid
    /// takes in its visual parent, kept up to date as the layout changes. <see cref="SiCChildGeometryGridUnionConverter"/>
    /// unites the outlines of the grids in one container into one shape.
    /// </summary>
    public class SiCGeometryGrid : Grid
    {
        private static readonly DependencyPropertyKey GeometryPropertyKey =
            DependencyProperty.RegisterReadOnly("Geometry", typeof(Geometry), typeof(SiCGeometryGrid), new FrameworkPropertyMetadata(null));

        public static readonly DependencyProperty GeometryProperty = GeometryPropertyKey.DependencyProperty;

        private Rect _bounds = Rect.Empty;

        public SiCGeometryGrid()
        {
            LayoutUpdated += (sender, e) => UpdateGeometry();
        }

        /// <summary>
        /// The outline of the grid in the coordinates of its visual parent.
        /// </summary>
        public Geometry Geometry
        {
            get { return (Geometry)GetValue(GeometryProperty); }
            private set { SetValue(GeometryPropertyKey, value); }
        }

        private void UpdateGeometry()
        {
            Rect bounds = new Rect(RenderSize);
            var parent = VisualTreeHelper.GetParent(this) as Visual;
            if (parent != null)
                bounds = TransformToAncestor(parent).TransformBounds(bounds);

            if (bounds == _bounds)
                return;
            _bounds = bounds;

            var geometry = new RectangleGeometry(bounds);
            geometry.Freeze();
            Geometry = geometry;
        }
    }
}
