using System.Windows;
using System.Windows.Media;

namespace FenraNo.Position
{
    /// <summary>
    /// Defines an interface to set geometrical position using position components
    /// </summary>
    public interface SiIPositionSetter 
    {
        /// <summary>
        /// Sets the position of a graphical object
        /// </summary>
        /// <param name="point">Point indicating the position</param>
        /// <param name="xPositionUnit">x-coordinate unit measure.</param>
        /// <param name="yPositionUnit">y-oordinate unit measure.</param>
        /// <param name="bounds">Graphical object bounds. All coordinates of the point and this rect 
        /// are expected in the same coordinate space. </param>
        /// <param name="transform">Transformation from the coordinate space of the the bounds and point 
        /// to the target space the geometry position to be set in.</param>
        void SetPosition(Point point, SiEPositionUnit xPositionUnit, SiEPositionUnit yPositionUnit, Rect bounds, GeneralTransform transform);
    }
}
