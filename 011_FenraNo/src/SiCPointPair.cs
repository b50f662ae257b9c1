/*
 * Mutable value type holding two points, PointA and PointB.
 */
using System.Windows;

namespace FenraNo
   {
    public struct SiCPointPair
       {
        public Point PointA;

        public Point PointB;

        public SiCPointPair (Point a, Point b)
           {
            this.PointA = a;
            this.PointB = b;
            }
        }
    }
