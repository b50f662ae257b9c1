namespace FenraNo
{
    using System;
    using System.Globalization;
    using System.Windows;
    using System.Windows.Data;
    using System.Windows.Media;
    using FenraNo.Geometry2D;
    using FenraNo.CustomControls;

    /// <summary>
    /// Class implements an IMultiValueConverter interface that unions all
    /// SiCGeometryGrid child geometries and returns a single Geometry object.
    /// </summary>
    public class SiCChildGeometryGridUnionConverter : 
        System.Windows.Markup.MarkupExtension, IMultiValueConverter
    {
        /// <summary>
        /// When implemented in a derived class, returns an object that is
        /// provided as the value of the target property for this markup
        /// extension.
        /// </summary>
        /// <param name="serviceProvider">A service provider helper that can
        /// provide services for the markup extension.</param>
        /// <returns>The object value to set on the property where
        /// the extension is applied.</returns>
        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            return this;
        }

        /// <summary>
        /// This is the core method that provides the converted result.
        /// </summary>
        /// <param name="values">Array of values that are used for conversion.
        /// </param>
        /// <param name="targetType">Defines the type the conversion should
        /// return.</param>
        /// <param name="parameter">Additional data can be set within a
        /// parameter.</param>
        /// <param name="culture">The culture of the binding operation.</param>
        /// <returns>Returns the combined geometry or the value
        /// DependencyProperty.UnsetValue.</returns>
        public Object Convert(
            Object[] values,
            System.Type targetType,
            Object parameter,
            CultureInfo culture)
        {
            Object retVal = DependencyProperty.UnsetValue;
            GeometryCollection geometries = new GeometryCollection();

            if((values != null) && (values[0] is UIElement))
            {
                foreach(SiCGeometryGrid geometryGrid in
                    SiCVisualTreeTools.FindChildren<SiCGeometryGrid>(
                        values[0] as UIElement))
                {
                    if((geometryGrid != null) &&
                        (geometryGrid.Geometry != null))
                    {
                        geometries.Add(geometryGrid.Geometry);
                    }
                }

                retVal = SiCGeometryCombiner.GetCombinedGeometry(
                    geometries,
                    GeometryCombineMode.Union);
            }

            return retVal;
        }

        /// <summary>
        /// This is a sample interface. An implementation is not required but a
        /// proper exception should be thrown.
        /// </summary>
        /// <param name="value">The value to convert back.</param>
        /// <param name="targetType">The target type to convert back into.
        /// </param>
        /// <param name="parameter">Additional data can be set within a
        /// parameter.</param>
        /// <param name="culture">The culture of the binding operation.</param>
        /// <returns>Returns the converted objects.</returns>
        /// <exception cref="NotImplementedException">
        /// This exception is raised.</exception>
        public Object[] ConvertBack(
            Object value,
            Type[] targetType,
            Object parameter,
            CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
