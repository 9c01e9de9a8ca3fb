using System;
using System.Collections.Generic;
using Renledex.LinAlg;

namespace Renledex.Geometry
{
    [Serializable]
    public class Point
    {
        public Vector coor;

        public Point() : this(0, 0, 0) { }
        public Point(double x, double y, double z = 0)
        {
            coor = new Vector(x, y, z);
        }
        public Point(Point p) : this(p.X, p.Y, p.Z) { }
        public Point(Vector v)
        {
            coor = new Vector(v);
        }

        public double X { get => coor.data[0]; set => coor.data[0] = value; }
        public double Y { get => coor.data[1]; set => coor.data[1] = value; }
        public double Z { get => coor.data[2]; set => coor.data[2] = value; }

        public double Distance(Point p)
        {
            Vector d = coor - p.coor;
            return System.Math.Sqrt(d.Dot(ref d));
        }
    }

    /// <summary>
    /// A straight edge between pts[0] and pts[1].
    /// </summary>
    [Serializable]
    public abstract class Edge
    {
        public Point[] pts;

        protected Edge(Point start, Point end)
        {
            pts = new[] { start, end };
        }

        public double Length() => pts[0].Distance(pts[1]);
        /// <summary>
        /// Rise over run (dy/dx).
        /// </summary>
        public double SlopeY() => (pts[1].Y - pts[0].Y) / (pts[1].X - pts[0].X);
        /// <summary>
        /// The point of the infinite line through the edge at the given x.
        /// </summary>
        public Point EvalX(double x)
        {
            double t = (x - pts[0].X) / (pts[1].X - pts[0].X);
            return new Point(pts[0].coor + (pts[1].coor - pts[0].coor) * t);
        }
    }

    /// <summary>
    /// The infinite line through two points.
    /// </summary>
    [Serializable]
    public class Line : Edge
    {
        public Line(Point start, Point end) : base(start, end) { }
    }

    [Serializable]
    public class LineSegment : Edge
    {
        const double tolerance = 1e-9;

        public LineSegment(Point start, Point end) : base(start, end) { }

        /// <summary>
        /// Parameter of the point of the supporting line nearest to pt: 0 at pts[0], 1 at pts[1].
        /// </summary>
        double Parameter(Point pt)
        {
            Vector d = pts[1].coor - pts[0].coor, r = pt.coor - pts[0].coor;
            return r.Dot(ref d) / d.Dot(ref d);
        }
        public Point NearestPoint(Point pt)
        {
            double t = System.Math.Max(0, System.Math.Min(1, Parameter(pt)));
            return new Point(pts[0].coor + (pts[1].coor - pts[0].coor) * t);
        }
        public bool OnLine(Point pt) => NearestPoint(pt).Distance(pt) <= tolerance * System.Math.Max(1, Length());
        /// <summary>
        /// True when both ends of this segment lie on the line.
        /// </summary>
        public bool Colinear(Line line)
        {
            var axis = new LineSegment(line.pts[0], line.pts[1]);
            double scale = tolerance * System.Math.Max(1, axis.Length());
            foreach (Point p in pts)
                if (new Point(axis.pts[0].coor + (axis.pts[1].coor - axis.pts[0].coor) * axis.Parameter(p)).Distance(p) > scale)
                    return false;
            return true;
        }
    }

    /// <summary>
    /// A closed polygon in the x-y plane, its edges joined end to start.
    /// </summary>
    [Serializable]
    public class Polygon
    {
        public List<Edge> edges = new List<Edge>();

        /// <summary>
        /// Shoelace area; positive for counter-clockwise edges.
        /// </summary>
        public double Area()
        {
            double a = 0;
            foreach (Edge e in edges)
                a += e.pts[0].X * e.pts[1].Y - e.pts[1].X * e.pts[0].Y;
            return a / 2;
        }
        public void Centroid(ref Point loc)
        {
            double cx = 0, cy = 0;
            foreach (Edge e in edges)
            {
                double cross = e.pts[0].X * e.pts[1].Y - e.pts[1].X * e.pts[0].Y;
                cx += (e.pts[0].X + e.pts[1].X) * cross;
                cy += (e.pts[0].Y + e.pts[1].Y) * cross;
            }
            double a6 = 6 * Area();
            loc = new Point(cx / a6, cy / a6);
        }
    }
}
