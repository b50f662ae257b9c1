using System.Collections.Generic;
using System.Windows.Media;

namespace FenraNo.Geometry2D
{
   /// <summary>
   /// Combines many geometries into one.
   /// </summary>
   public static class SiCGeometryCombiner
   {
      /// <summary>
      /// Combines the geometries in their order with <paramref name="mode"/>: the first with the second, the result
      /// with the third, and so on. Null entries are skipped; with none left the result is an empty geometry.
      /// </summary>
      public static Geometry GetCombinedGeometry(IEnumerable<Geometry> geometries, GeometryCombineMode mode)
      {
         Geometry result = null;
         if (geometries != null)
         {
            foreach (Geometry geometry in geometries)
            {
               if (geometry == null)
                  continue;
               result = result == null ? geometry : Geometry.Combine(result, geometry, mode, null);
            }
         }
         if (result == null)
            return Geometry.Empty;
         if (result.CanFreeze)
            result.Freeze();
         return result;
      }
   }
}
