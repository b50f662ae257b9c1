/*
 * Builds one PathFigure by appending segments, figures or whole geometries to it. The target
 * figure is either created or supplied by the caller, and it is edited in place. When a figure is
 * appended, a stroked-or-not LineSegment bridges from the current end point to the new figure's
 * start, unless the two coincide or the caller opts out. Optionally, an open figure is reversed
 * first when its end lies nearer to the current end. Segments are shared with the source unless
 * cloning is requested or they are frozen. Geometries that are not plain, untransformed
 * PathGeometries are first converted through PathGeometry.CreateFromGeometry.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;

namespace FenraNo.Geometry2D
{
   public class SiCPathFigureBuilder
   {
      private PathFigure figure;

      public SiCPathFigureBuilder()
      {
         figure = new PathFigure();
      }

      public SiCPathFigureBuilder(bool isClosed)
      {
         figure = new PathFigure();
         figure.IsClosed = isClosed;
      }

      public SiCPathFigureBuilder(Point startPoint, bool isClosed)
      {
         figure = new PathFigure();
         figure.StartPoint = startPoint;
         figure.IsClosed = isClosed;
      }

      public SiCPathFigureBuilder(PathFigure targetFigure)
      {
         // The caller's figure is modified directly by every Append and Clear.
         figure = targetFigure == null ? new PathFigure() : targetFigure;
      }

      public PathFigure Figure
      {
         get
         {
            return figure;
         }
      }

      public Point StartPoint
      {
         get
         {
            return figure.StartPoint;
         }
         set
         {
            figure.StartPoint = value;
         }
      }

      /// <summary>
      /// Decides whether the connecting LineSegments inserted by Append are stroked. Appended
      /// segments keep their own setting.
      /// </summary>
      private bool isStroked = true;
      public bool IsStroked
      {
         get
         {
            return isStroked;
         }
         set
         {
            isStroked = value;
         }
      }

      /// <summary>
      /// True by default. When false, appending a closed figure throws.
      /// </summary>
      private bool ignoreClosedFlag = true;
      public bool IgnoreClosedFlag
      {
         get
         {
            return ignoreClosedFlag;
         }
         set
         {
            ignoreClosedFlag = value;
         }
      }

      public Point GetEndPoint()
      {
         return SiCGeometryHelper.GetEndPoint(figure);
      }

      /// <summary>
      /// While the builder has no segments, its end point is StartPoint, (0,0) by default. So the
      /// first append normally adds a line from there unless ignoreStartPoint is set.
      /// </summary>
      public void Append(PathFigure figure, 
                         bool connectWithNearestEndPoint,
                         bool ignoreStartPoint,
                         bool cloneSegments)
      {
         if (figure == null)
         {
            throw new ArgumentNullException("figure");
         }
         PathSegmentCollection psToAddC = figure.Segments;
         int psToAddCount = psToAddC.Count;
         if (psToAddC == null || psToAddC.Count == 0)
         {
            return;
         }
         if (!ignoreClosedFlag &&
             figure.IsClosed)
         {
            throw new InvalidOperationException("Figure to add is Closed");
         }
         Point endpointOfFigureToAdd = SiCGeometryHelper.GetEndPoint(figure);
         Point startpointFigureToAdd = figure.StartPoint;
         Point endpointOfActualFig = SiCGeometryHelper.GetEndPoint(this.figure);
         // Only applies to open figures. Example: current end (0,0), and a figure running from
         // (10,0) to (1,0). The end distance of 1 is less than 10, so the reversed figure starting
         // at (1,0) is appended.
         if (connectWithNearestEndPoint &&
             endpointOfFigureToAdd != startpointFigureToAdd)
         {//toAdd is not closed
            double distStartStart = SiCGeoMath.Distance(endpointOfActualFig, startpointFigureToAdd);
            double distStartEnd = SiCGeoMath.Distance(endpointOfActualFig, endpointOfFigureToAdd);
            if (distStartEnd < distStartStart)
            {
               figure = SiCGeometryHelper.InvertFigure(figure);
               Point tmp = startpointFigureToAdd;
               startpointFigureToAdd = endpointOfFigureToAdd;
               endpointOfFigureToAdd = tmp;
               psToAddC = figure.Segments;
               // Reversal builds new segment objects, so cloning them again is unnecessary.
               cloneSegments = false; // have allready been cloned in inverted Geometry
            }
         }

         PathSegmentCollection psC = this.figure.Segments;
         // The bridging line is skipped when ignoreStartPoint is set. In that case the added
         // segments continue from wherever the figure currently ends.
         if (!ignoreStartPoint && endpointOfActualFig != startpointFigureToAdd)
         {
            psC.Add(new LineSegment(startpointFigureToAdd, isStroked));
         }
         for (int i = 0; i < psToAddCount; i++)
         {
            PathSegment ps = psToAddC[i];
            // Frozen segments are always cloned, so the figure receives modifiable copies.
            // Otherwise, the same instances are placed in this figure as well.
            psC.Add((cloneSegments || ps.IsFrozen) ? (PathSegment)ps.CloneCurrentValue() : ps);
         }
      }

      public void Append(IEnumerable<PathSegment> segments, bool cloneSegments)
      {
         if (segments == null)
         {
            throw new ArgumentNullException("segments");
         }
         PathSegmentCollection psC = figure.Segments;
         foreach (PathSegment ps in segments)
         {
            psC.Add((cloneSegments || ps.IsFrozen) ? (PathSegment)ps.CloneCurrentValue() : ps);
         }
      }

      public void Append(PathSegment segment, bool cloneSegment)
      {
         if (segment == null)
         {
            throw new ArgumentNullException("segment");
         }
         figure.Segments.Add(cloneSegment || segment.IsFrozen ? (PathSegment)segment.CloneCurrentValue() : segment);
      }

      /// <summary>
      /// Each figure is appended in turn and bridged to the previous one. The result is a single
      /// figure, not separate figures.
      /// </summary>
      public void Append(PathFigureCollection figures,
                         bool connectWithNearestEndPoint,
                         bool ignoreStartPoint,
                         bool cloneSegments)
      {
         if (figures == null)
         {
            throw new ArgumentNullException("figures");
         }
         int count = figures.Count;
         if (count == 0)
         {
            return;
         }
         for (int i = 0; i < count; i++)
         {
            Append(figures[i], connectWithNearestEndPoint, ignoreStartPoint, cloneSegments);
         }
      }

      public void Append(Geometry geometry,
                         bool connectWithNearestEndPoint,
                         bool ignoreStartPoint)
      {
         if (geometry == null)
         {
            throw new ArgumentNullException("geometry");
         }
         Transform tr = geometry.Transform;
         PathGeometry geo = geometry as PathGeometry;
         bool cloneSegments = true;
         // Non-path geometries, and path geometries with a transform other than null or identity,
         // go through conversion. An untransformed PathGeometry has its segments cloned.
         if (geo == null || (tr != null && !Equals(tr, Transform.Identity)))
         {
            geo = PathGeometry.CreateFromGeometry(geometry);
            cloneSegments = false; //must not Clone (already cloned by PathGeometry.CreateFromGeometry)
         }
         Append(geo.Figures,
                connectWithNearestEndPoint,
                ignoreStartPoint,
                cloneSegments);
      }

      /// <summary>
      /// Only the segments are removed. StartPoint and IsClosed stay as they are.
      /// </summary>
      public void Clear()
      {
         figure.Segments.Clear();
      }

      public override string ToString()
      {
         return figure.ToString();
      }
   }
}
