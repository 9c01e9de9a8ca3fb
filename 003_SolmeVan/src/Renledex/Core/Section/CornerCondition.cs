/*
 * Trims one vertex of a section outline. GetPoints takes the previous vertex, the corner and the
 * next vertex, and sets back Distance along both edges. It then returns the unchanged corner, two
 * chamfer points, or 15 points on a fillet arc tangent to both edges. Center and PossibleCenters
 * locate the arc's center, and the Rotate overloads step points around it.
 */
using Renledex;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Renledex.Core.Section
{
    using Math = System.Math;
    [System.Serializable]
    public class CornerCondition
    {
        /// <summary>
        /// Type None keeps the sharp corner, Chamfer cuts it straight, and any other value rounds
        /// it. Distance is the setback from the corner along each edge, in the same units as the
        /// vertex coordinates.
        /// </summary>
        public SectionCornerTypes Type;
        public double Distance;

        private SectionCornerTypes type;
        private double distance = 0.5;

        public CornerCondition()
        {
            distance = 0.5;
            Distance = 0.5;
            Type = SectionCornerTypes.None;
        }

        /// <summary>
        /// Of the two circles of radius distance through the tangent points, returns the one whose
        /// center is farther from the corner (x1,y1). The fillet center lies inside the angle
        /// beyond the chord, and the other candidate is its mirror image toward the corner. Null
        /// means no such circle exists.
        /// </summary>
        public static devDept.Geometry.Point2D Center(double x0, double y0, double x1, double y1, double x2, double y2, double distance)
        {
            // https://math.stackexchange.com/questions/1780734/ellipse-that-passes-through-two-given-points-with-given-angle-orientations
            var swap = Math.Abs(y2 - y0) < Math.Abs(x2 - x0);
            // PossibleCenters divides by the y-difference of its points, so points spread more in
            // x than in y are passed with coordinates swapped and the results swapped back,
            // keeping that divisor the larger difference.
            var centers = swap
                ? PossibleCenters(y2, x2, y0, x0, distance).Select(p => new devDept.Geometry.Point2D(p.Y, p.X)).ToArray()
                : PossibleCenters(x2, y2, x0, y0, distance);
            var pt1 = new devDept.Geometry.Point2D(x1, y1);

            if (centers.Count() == 1)
                return centers[0];
            else if (centers.Count() == 2)
            {
                var dist0 = pt1.DistanceTo(centers[0]);
                var dist1 = pt1.DistanceTo(centers[1]);
                if (dist0 < dist1)
                    return centers[1];
                else
                    return centers[0];
            }
            return null;
        }

        /// <summary>
        /// The y formula in the loop is the perpendicular bisector of the two points; substituting
        /// it into the circle of radius r about (x1,y1) gives a·x² + B·x + C = 0 with d as the
        /// bisector's offset from y1, which is solved here.
        /// </summary>
        public static devDept.Geometry.Point2D[] PossibleCenters(double x1, double y1, double x2, double y2, double r)
        {
            var A = x1 * x1 + y1 * y1 - x2 * x2 - y2 * y2;
            var b = x2 - x1;
            var c = y2 - y1;
            var d = -(A / (2 * c)) - y1;
            var a = (b * b + c * c) / (c * c);
            var B = -(2 * x1 + 2 * d * b / c);
            var C = x1 * x1 + d * d - r * r;

            var A1 = 2 * a;
            var B1 = -B;
            var C1 = B * B - 4 * a * C;
            double[] xc;
            // A negative discriminant means the points are more than 2r apart, so no centers are
            // returned; otherwise both roots are returned, and they are equal when the
            // discriminant is zero.
            if (C1 < 0 || A1 == 0)
                xc = new double[] { };
            else
            {
                var sqrt = Math.Sqrt(C1);
                xc = new[] { (B1 + sqrt) / A1, (B1 - sqrt) / A1 };
            }


            var centers = new devDept.Geometry.Point2D[xc.Length];
            for (int i = 0; i < xc.Length; i++)
            {
                var x = xc[i];
                var y = -(b / c * x + A / (2 * c));
                centers[i] = new devDept.Geometry.Point2D(x, y);
            }

            return centers;
        }

        internal CornerCondition Copy()
        {
            CornerCondition copy = new CornerCondition();
            copy.Distance = this.Distance;
            copy.Type = this.Type;
            return copy;
        }

        internal IEnumerable<devDept.Geometry.Point2D> GetPoints(double x0, double y0, double x1, double y1, double x2, double y2)
        {
            List<devDept.Geometry.Point2D> pts = new List<devDept.Geometry.Point2D>();
            double distance = Distance;

            double dist0 = Math.Sqrt((x0 - x1) * (x0 - x1) + (y0 - y1) * (y0 - y1));
            double dist2 = Math.Sqrt((x2 - x1) * (x2 - x1) + (y2 - y1) * (y2 - y1));

            // No trim, a near-zero setback, or a zero-length edge, which would divide by zero
            // below, returns the corner as is.
            if (Type == SectionCornerTypes.None || distance < .000000000001 || dist0 == 0 || dist2 == 0)
            {
                pts.Add(new devDept.Geometry.Point2D(x1, y1));
                return pts;
            }

            double[] dir0 = new double[2] { (x0 - x1) / dist0, (y0 - y1) / dist0 };
            double[] dir2 = new double[2] { (x2 - x1) / dist2, (y2 - y1) / dist2 };

            // chAng is the angle between the edges; Acos gives NaN if rounding pushes the dot
            // product past ±1, and the next check catches that as well as an infinite tangent.
            double chAng = Math.Acos(dir0[0] * dir2[0] + dir0[1] * dir2[1]);
            double tanHalfChAng = Math.Tan(chAng / 2);
            if (double.IsInfinity(tanHalfChAng) || double.IsNaN(tanHalfChAng))
            {
                pts.Add(new devDept.Geometry.Point2D(x1, y1));
                return pts;
            }

            // Radius tangent to both edges at the setback points: a 90° corner has tan 45° = 1, so
            // a setback of 0.5 gives r = 0.5.
            double r = distance * tanHalfChAng;

            x0 = x1 + dir0[0] * distance;
            y0 = y1 + dir0[1] * distance;
            x2 = x1 + dir2[0] * distance;
            y2 = y1 + dir2[1] * distance;

            if (Type == SectionCornerTypes.Chamfer)
            {
                pts.Add(new devDept.Geometry.Point2D(x0, y0));
                pts.Add(new devDept.Geometry.Point2D(x2, y2));
                return pts;
            }

            var cent = Center(x0, y0, x1, y1, x2, y2, r);

            double dist0cent = Math.Sqrt(Math.Pow(x0 - cent.X, 2) + Math.Pow(y0 - cent.Y, 2));
            double dist2cent = Math.Sqrt(Math.Pow(x2 - cent.X, 2) + Math.Pow(y2 - cent.Y, 2));

            // The arc turns through π − chAng in 14 equal steps between 15 points, π/28 each for a
            // right angle; the private Rotate expects degrees, hence the conversion.
            int NumPts = 15;
            double arcAng = (Math.PI - chAng) / (NumPts - 1);
            var pt = new devDept.Geometry.Point2D(x0, y0);
            for (int i = 0; i < NumPts; i++)
            {
                pts.Add(pt);
                pt = Rotate(pt, arcAng / Math.PI * 180, cent.X, cent.Y);
            }

            var dist = pts.Last().DistanceTo(new devDept.Geometry.Point2D(x2, y2));
            // If the counterclockwise sweep misses the second tangent point by more than 1e-6, the
            // arc is rebuilt turning the other way from the first tangent point.
            if (dist > 0.000001)
            {
                arcAng = -arcAng;
                pts.Clear();
                pt = new devDept.Geometry.Point2D(x0, y0);
                for (int i = 0; i < NumPts; i++)
                {
                    pts.Add(pt);
                    pt = Rotate(pt, arcAng / Math.PI * 180, cent.X, cent.Y);
                }

            }
            dist = pts.Last().DistanceTo(new devDept.Geometry.Point2D(x2, y2));

            return pts;
        }

        /// <summary>
        /// Rotates by degrees about (x, y) by translating to the origin, rotating in radians and
        /// translating back.
        /// </summary>
        private devDept.Geometry.Point2D Rotate(devDept.Geometry.Point2D pt, double angle, double x, double y)
        {
            double x0 = pt.X - x;
            double y0 = pt.Y - y;

            devDept.Geometry.Point2D pt0 = new devDept.Geometry.Point2D(x0, y0);
            pt0 = Rotate(pt0, angle / 180 * Math.PI);

            pt0.X += x;
            pt0.Y += y;
            return pt0;
        }

        /// <summary>
        /// Counterclockwise rotation about the origin, with ang in radians.
        /// </summary>
        public devDept.Geometry.Point2D Rotate(devDept.Geometry.Point2D pt, double ang)
        {
            double cosAng = Math.Cos(ang);
            double sinAng = Math.Sin(ang);
            double x = pt.X * cosAng - pt.Y * sinAng;
            double y = pt.X * sinAng + pt.Y * cosAng;
            var newPt = new devDept.Geometry.Point2D(x, y);
            return newPt;
        }

    }
}
