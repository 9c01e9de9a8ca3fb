/*
 * Represents a straight rail by its two end points and holds the static helpers that turn rail
 * fractions into bar solids. GetBarPath samples every rail at each fraction, and CreateEntities
 * builds a curve of lines and corner arcs from each point list, then sweeps a circular section
 * along it.
 */
using devDept.Eyeshot.Entities;
using devDept.Eyeshot;
using devDept.Geometry;
using System;
using System.Collections.Generic;
using System.Linq;

namespace SolmeVan
{
    public class LayoutRail
    {
        public Point3D start;
        public Point3D end;
        /// <summary>
        /// Rounds each interior corner with an arc of radius bendDiameter/2 and chains lines and
        /// arcs from the first point to the last. Example: (0,0), (10,0), (10,10) with bendDiameter
        /// 6 give a line to (7,0), an arc centred at (7,3) ending at (10,3), then a line to
        /// (10,10).
        /// </summary>
        public static CompositeCurve CreateCompositeCurve(List<Point3D> newPath, Double bendDiameter)
        {
            List<ICurve> curves = new List<ICurve>();

            Point3D[] path = newPath.ToArray();

            List<ICurve> bends = new List<ICurve>();
            for (int Index = 1; Index < path.GetLength(0) - 1; Index++)
            {
                Point3D p0 = path[Index-1];
                Point3D p1 = path[Index];
                Point3D p2 = path[Index+1];

                // To allow zeros overall length at wall layout
                if (Line.AreCollinear(new Line(p0, p1), new Line(p1, p2)) || p0.DistanceTo(p1) == 0 || p1.DistanceTo(p2) == 0)
                    continue;

                Point3D third;
                Point3D center;
                Point3D first;
                // The out arguments take the helper's first, second and third in order, so third
                // here is the tangent point on the incoming leg and first the one on the outgoing
                // leg.
                GetArcControlPoints(p0, p1, p2, bendDiameter / 2, out third, out center, out first);
                Arc bend = new Arc(center, third, first);
                bends.Add(bend);
            }

            Point3D pCurrent = newPath.First();
            foreach (ICurve bend in bends)
            {
                // A bend is kept only when the leg before it is longer than bendDiameter;
                // otherwise it is dropped and the next line runs from pCurrent.
                if (pCurrent.DistanceTo(bend.StartPoint) > bendDiameter)
                {
                    curves.Add(new Line(pCurrent, bend.StartPoint));
                    curves.Add(bend);
                    pCurrent = bend.EndPoint;

                }
            }
            curves.Add(new Line(pCurrent, newPath.Last()));
            CompositeCurve C = new CompositeCurve(curves);
            return C;
        }

        internal static LayoutRail Average(LayoutRail startRail, LayoutRail endRail)
        {
            LayoutRail newRail = new LayoutRail
            {
                start = new Point3D((startRail.start.X + endRail.start.X) * 0.5, (startRail.start.Y + endRail.start.Y) * 0.5, (startRail.start.Z + endRail.start.Z) * 0.5),
                end = new Point3D((startRail.end.X + endRail.end.X) * 0.5, (startRail.end.Y + endRail.end.Y) * 0.5, (startRail.end.Z + endRail.end.Z) * 0.5)
            };
            return newRail;
        }

        //create the alongside bar
        internal static EntityList CreateEntities(List<List<Point3D>> barPaths, double diameter)
        {
            EntityList Entities = new EntityList();
            foreach (List<Point3D> newPath in barPaths)
            {
                 
                // Bends use six bar diameters, and the section sits in the plane normal to the
                // start tangent.
                CompositeCurve C = CreateCompositeCurve(newPath, diameter * 6);
                Region r = Region.CreateCircle(new Plane(C.StartPoint, C.StartTangent), diameter / 2);
                try
                {
                    Solid The_Entity = r.SweepAsSolid(C, 0, sweepMethodType.RotationMinimizing);
                    Entities.Add(The_Entity); 
                }
                catch
                {
                    System.Diagnostics.Debugger.Break();
                    
                }

                   
                
            }


            return Entities;
        }

        /// <summary>
        /// Returns one list per fraction, holding that fraction's point on each rail in rail order.
        /// </summary>
        internal static List<List<Point3D>> GetBarPath(List<LayoutRail> rails, List<double> barLocations)
        {
            List<List<Point3D>> pointList = new List<List<Point3D>>();
            foreach (double loc in barLocations)
            {
                List<Point3D> point = new List<Point3D>();
                foreach (LayoutRail rail in rails)
                {
                    point.Add(rail.GetLocation(loc));

                }
                pointList.Add(point);


            }
            return pointList;

        }

        internal double Length()
        {
            double length = end.DistanceTo(start);
            return length;

        }

        /// <summary>
        /// first and third lie radius back from mid along each leg; second then becomes first plus
        /// the outgoing offset, the parallelogram corner that is the arc centre for a right-angle
        /// corner.
        /// </summary>
        private static void GetArcControlPoints(Point3D start, Point3D mid, Point3D end, double radius, out Point3D first, out Point3D second, out Point3D third)
        {
            second = mid;
            Vector3D v1 = new Vector3D(mid, start);
            v1.Normalize();
            first = second + v1 * radius;
            Vector3D v2 = new Vector3D(mid, end);
            v2.Normalize();
            third = second + v2 * radius;
            second = first + v2 * radius;
        }

         /// <summary>
         /// Interpolates from start toward end: loc 0.25 on a rail of length 8 gives the point 2
         /// from start.
         /// </summary>
         private Point3D GetLocation(double loc)
        {
            Vector3D dir = new Vector3D(start, end);
            dir.Normalize();
            double length = Length();
            Point3D p = start + loc * length * dir;
            return p;
        }
    }
}
