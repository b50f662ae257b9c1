/*
 * Static helpers for WPF path data. They reverse the direction of geometries, figures and
 * segments, find a figure's end point, and apply a transform to segments in place. Reversal walks
 * the segments forward and threads a running point through InvertSegment by ref. Each reversed
 * segment ends at the previous start, and the running point moves to the old end, which finally
 * becomes the new StartPoint. Transforming mutates the segment objects themselves, so
 * MakeTransformableFigure supplies modifiable copies first. ArcSegment is supported by reversal
 * but rejected by every transform method.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;

namespace FenraNo.Geometry2D
{
   public static class SiCGeometryHelper
   {
      /// <summary>
      /// Returns a new geometry with the figure order reversed and each figure reversed, keeping
      /// FillRule and a copy of the transform. With no figures, it returns a copy of the input.
      /// </summary>
      public static PathGeometry InvertPathGeometry(PathGeometry geo)
      {
         if (geo.Figures == null || geo.Figures.Count == 0)
         {
            return (PathGeometry)geo.CloneCurrentValue();
         }
         int figCount = geo.Figures.Count;
         //Reverse the list
         PathFigureCollection newFigs = new PathFigureCollection(figCount);
         for (int i = 0; i < figCount; i++)
         {
            newFigs.Add(InvertFigure(geo.Figures[figCount - i - 1]));
         }
         return new PathGeometry(newFigs, geo.FillRule, geo.Transform.CloneCurrentValue());
      }

      /// <summary>
      /// Example: start P0, lines to P1 then P2. Segment 0 becomes Line(P0) at slot 1 and segment 1
      /// becomes Line(P1) at slot 0, giving start P2 with lines to P1 and P0. IsClosed is kept
      /// unchanged.
      /// </summary>
      public static PathFigure InvertFigure(PathFigure pathFigure)
      {
         PathSegmentCollection pathSegments = pathFigure.Segments;
         int psCount = pathSegments.Count;
         PathSegment[] segs = new PathSegment[psCount];
         Point startpoint = pathFigure.StartPoint;
            
         for (int i = 0; i < psCount; i++)
         {
            segs[psCount - i - 1] = InvertSegment(pathSegments[i], ref startpoint);
         }
         return new PathFigure(startpoint, segs, pathFigure.IsClosed);
      }

      /// <summary>
      /// Same reversal as InvertFigure, but the caller supplies the starting point. On return,
      /// startPoint holds the end of the last input segment, which is the start of the reversed
      /// run.
      /// </summary>
      public static PathSegmentCollection InvertSegments(PathSegmentCollection pathSegments, ref Point startPoint)
      {
         int psCount = pathSegments.Count;
         PathSegment[] segs = new PathSegment[psCount];
         for (int i = 0; i < psCount; i++)
         {
            segs[psCount - i - 1] = InvertSegment(pathSegments[i], ref startPoint);
         }
         return new PathSegmentCollection(segs);
      }

      /// <summary>
      /// startPoint enters as this segment's start and leaves as its old end. The returned segment
      /// runs from that old end back to startP.
      /// </summary>
      public static PathSegment InvertSegment(PathSegment pathSegment, ref Point startPoint)
      {
         Point startP = startPoint;
         PathSegment newSegment;
         if (pathSegment is LineSegment)
         {
            startPoint = ((LineSegment)pathSegment).Point;
            newSegment = new LineSegment(startP, pathSegment.IsStroked);
         }
         else if (pathSegment is ArcSegment)
         {
            ArcSegment arc = (ArcSegment)pathSegment;
            startPoint = arc.Point;
            // Running an arc backwards keeps its radii, rotation and large-arc choice, but
            // traverses it in the opposite sweep direction.
            newSegment = new ArcSegment(startP,
                                        arc.Size,
                                        arc.RotationAngle,
                                        arc.IsLargeArc,
                                        arc.SweepDirection == SweepDirection.Clockwise ? SweepDirection.Counterclockwise : SweepDirection.Clockwise,
                                        pathSegment.IsStroked);
         }
         else if (pathSegment is BezierSegment)
         {
            BezierSegment bSegment = (BezierSegment)pathSegment;
            startPoint = bSegment.Point3;
            // A cubic curve reversed uses its control points in opposite order.
            newSegment = new BezierSegment(bSegment.Point2,
                                           bSegment.Point1,
                                           startP,
                                           pathSegment.IsStroked);
         }
         else if (pathSegment is QuadraticBezierSegment)
         {
            QuadraticBezierSegment qbSegment = (QuadraticBezierSegment)pathSegment;
            startPoint = qbSegment.Point2;
            newSegment = new QuadraticBezierSegment(qbSegment.Point1,
                                                    startP,
                                                    pathSegment.IsStroked);
         }
         else if (pathSegment is PolyBezierSegment)
         {
            newSegment = new PolyBezierSegment(InvertPointCollection(((PolyBezierSegment)pathSegment).Points, ref startPoint),
                                               pathSegment.IsStroked);
         }
         else if (pathSegment is PolyLineSegment)
         {
            newSegment = new PolyLineSegment(InvertPointCollection(((PolyLineSegment)pathSegment).Points, ref startPoint),
                                             pathSegment.IsStroked);
         }
         else if (pathSegment is PolyQuadraticBezierSegment)
         {
            newSegment = new PolyQuadraticBezierSegment(InvertPointCollection(((PolyQuadraticBezierSegment)pathSegment).Points, ref startPoint),
                                                        pathSegment.IsStroked);
         }
         else
         {
            throw new InvalidOperationException(string.Format("Type {0} not supported", pathSegment.GetType()));
         }
         // IsStroked is passed through each constructor, and IsSmoothJoin is copied here.
         newSegment.IsSmoothJoin = pathSegment.IsSmoothJoin;
         return newSegment;
      }

      /// <summary>
      /// The parameter is the running start point. The result holds every point except the last, in
      /// reverse order, then the old start, and the last point becomes the new start. Example: from
      /// S through [A,B,C] gives [B,A,S] with start C. For a poly-Bezier [c1,c2,E1,c3,c4,E2], it
      /// gives [c4,c3,E1,c2,c1,S]. A null or empty collection leaves the start unchanged.
      /// </summary>
      private static PointCollection InvertPointCollection(PointCollection pointCollection, ref Point endPoint)
      {
         if (pointCollection == null)
         {
            return null;
         }
         int count = pointCollection.Count;
         PointCollection inv = new PointCollection(count);
         if (count > 0)
         {
            int lastIndex = count - 2;
            while (lastIndex >= 0)
            {
               inv.Add(pointCollection[lastIndex]);
               lastIndex--;
            }
            inv.Add(endPoint);
            endPoint = pointCollection[count - 1];
         }
         return inv;
      }

      /// <summary>
      /// This is the extent between start and end point only, not the bounds of the path. Example:
      /// start (1,5) and end (4,1) give Size(3,4). A figure ending at its start gives zero.
      /// </summary>
      public static Size GetSize(PathFigure figure)
      {
         if (figure == null)
         {
            throw new ArgumentNullException("figure");
         }
         Point startPoint = figure.StartPoint;
         Point endPoint = GetEndPoint(figure);
         return new Size(Math.Abs(endPoint.X - startPoint.X), Math.Abs(endPoint.Y - startPoint.Y));
      }

      /// <summary>
      /// Searches backwards so that trailing poly segments with no points are skipped. IsClosed is
      /// not considered. It falls back to StartPoint.
      /// </summary>
      public static Point GetEndPoint(PathFigure figure)
      {
         if (figure == null)
         {
            throw new ArgumentNullException("figure");
         }
         PathSegmentCollection segments = figure.Segments;
         if (segments == null)
         {
            return figure.StartPoint;
         }
         int segCount = segments.Count;
         if (segCount == 0)
         {
            return figure.StartPoint;
         }
         for (int i = segCount - 1; i >= 0; i--)
         {
            Point ptP;
            if (GetEndPoint(segments[i], out ptP))
            {
               return ptP;
            }
         }
         return figure.StartPoint;
      }

      /// <summary>
      /// Returns false only for a poly segment with a null or empty point list, in which case point
      /// is (0,0). Other types throw.
      /// </summary>
      public static bool GetEndPoint(PathSegment pathSegment, out Point point)
      {
         if (pathSegment is LineSegment)
         {
            point = ((LineSegment)pathSegment).Point;
         }
         else if (pathSegment is ArcSegment)
         {
            point = ((ArcSegment)pathSegment).Point;
         }
         else if (pathSegment is BezierSegment)
         {
            point = ((BezierSegment)pathSegment).Point3;
         }
         else if (pathSegment is QuadraticBezierSegment)
         {
            point = ((QuadraticBezierSegment)pathSegment).Point2;
         }
         else
         {
            PointCollection ptC = null;
            if (pathSegment is PolyBezierSegment)
            {
               ptC = ((PolyBezierSegment)pathSegment).Points;
            }
            else if (pathSegment is PolyLineSegment)
            {
               ptC = ((PolyLineSegment)pathSegment).Points;
            }
            else if (pathSegment is PolyQuadraticBezierSegment)
            {
               ptC = ((PolyQuadraticBezierSegment)pathSegment).Points;
            }
            else
            {
               throw new InvalidOperationException(string.Format("Type {0} not supported", pathSegment.GetType()));
            }
            int count;
            if (ptC == null || (count = ptC.Count) == 0)
            {
               point = new Point();
               return false;
            }
            point = ptC[count - 1];
         }
         return true;
      }

      /// <summary>
      /// Uses CloneCurrentValue so each segment is a modifiable copy, even if the source is frozen,
      /// and can be changed in place by TransformFigure. Arcs are refused up front, matching
      /// TransformSegment.
      /// </summary>
      public static PathFigure MakeTransformableFigure(PathFigure figure)
      {
         PathSegmentCollection segments = figure.Segments;
         int segCount = segments.Count;
         PathSegmentCollection newSegments = new PathSegmentCollection(segCount);
         for (int i = 0; i < segCount; i++)
         {
            PathSegment seg = segments[i];
            if (seg is ArcSegment)
            {
               throw new NotSupportedException("ArcSegment is not supported");
            }
            newSegments.Add((PathSegment)seg.CloneCurrentValue());
         }
         return new PathFigure()
                {
                   StartPoint = figure.StartPoint,
                   Segments = newSegments,
                   IsClosed = figure.IsClosed,
                   IsFilled = figure.IsFilled
                };
      }

      /// <summary>
      /// Modifies the figure in place, so the figure and its segments must not be frozen. A null or
      /// identity transform leaves it untouched.
      /// </summary>
      public static void TransformFigure(PathFigure figure, Transform transform)
      {
         if (transform != null && !Equals(transform, Transform.Identity))
         {
            TransformSegments(figure.Segments, transform);
            figure.StartPoint = transform.Transform(figure.StartPoint);
         }
      }

      public static void TransformSegments(IEnumerable<PathSegment> segments, Transform transform)
      {
         if (transform != null && !Equals(transform, Transform.Identity))
         {
            // The matrix is read once and applied to every segment.
            Matrix matrix = transform.Value;
            foreach (PathSegment seg in segments)
            {
               TransformSegment(seg, ref matrix);
            }
         }
      }

      public static void TransformSegment(PathSegment segment, Transform transform)
      {
         if (transform != null && !Equals(transform, Transform.Identity))
         {
            Matrix matrix = transform.Value;
            TransformSegment(segment, ref matrix);
         }
      }

      /// <summary>
      /// Each point is replaced by point * matrix on the segment itself. Arcs throw
      /// NotSupportedException, and unknown segment types throw ArgumentException.
      /// </summary>
      private static void TransformSegment(PathSegment segment, ref Matrix matrix)
      {
         LineSegment lineSeg = segment as LineSegment;
         if (lineSeg != null)
         {
            lineSeg.Point *= matrix;
            return;
         }
         QuadraticBezierSegment qbSeg = segment as QuadraticBezierSegment;
         if (qbSeg != null)
         {
            qbSeg.Point1 *= matrix;
            qbSeg.Point2 *= matrix;
            return;
         }
         BezierSegment bSeg = segment as BezierSegment;
         if (bSeg != null)
         {
            bSeg.Point1 *= matrix;
            bSeg.Point2 *= matrix;
            bSeg.Point3 *= matrix;
            return;
         }
         PolyLineSegment plSeg = segment as PolyLineSegment;
         if (plSeg != null)
         {
            TransformPoints(plSeg.Points, matrix);
            return;
         }
         PolyQuadraticBezierSegment pqbSeg = segment as PolyQuadraticBezierSegment;
         if (pqbSeg != null)
         {
            TransformPoints(pqbSeg.Points, matrix);
            return;
         }
         PolyBezierSegment pbSeg = segment as PolyBezierSegment;
         if (pbSeg != null)
         {
            TransformPoints(pbSeg.Points, matrix);
            return;
         }
         if (segment is ArcSegment)
         {
            throw new NotSupportedException("ArcSegment is not supported");
         }
         throw new ArgumentException(string.Format("Unknown PathSegment-Type '{0}'", segment.GetType().Name), "segment");
      }

      private static void TransformPoints(PointCollection pointCollection, Matrix matrix)
      {
         for (int i = 0; i < pointCollection.Count; i++)
         {
            pointCollection[i] = pointCollection[i] * matrix;
         }
      }
   }
}
