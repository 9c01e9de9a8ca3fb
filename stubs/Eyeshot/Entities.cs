// Stand-in for devDept Eyeshot (a commercial 3D/CAD viewport, not served): the entities of
// devDept.Eyeshot.Entities. Curves, dimensions and transformations compute for real; solids and
// meshes hold the points they are built from (box corners, outlines, bar axes) and no faces, and
// their booleans cut nothing.
using System;
using System.Collections.Generic;
using System.Linq;
using devDept.Geometry;

namespace devDept.Eyeshot.Entities
{
    public enum sweepMethodType { RotationMinimizing, RotationMinimizingFrames }

    /// <summary>
    /// Base of every entity: its layer and the points it holds, which give its bounding box and
    /// move with Translate, Rotate and Scale.
    /// </summary>
    public abstract class Entity : ICloneable
    {
        internal Point3D[] vertices = new Point3D[0];

        public string LayerName { get; set; } = "Default";

        internal virtual IEnumerable<Point3D> Points { get { return vertices; } }

        public Point3D BoxMin { get { return new Point3D(Points.Min(p => p.X), Points.Min(p => p.Y), Points.Min(p => p.Z)); } }
        public Point3D BoxMax { get { return new Point3D(Points.Max(p => p.X), Points.Max(p => p.Y), Points.Max(p => p.Z)); } }

        internal virtual void TransformBy(Transformation t)
        {
            vertices = vertices.Select(t.Apply).ToArray();
        }

        public void Translate(double dx, double dy, double dz) { TransformBy(Transformation.Translation(dx, dy, dz)); }
        public void Translate(Vector3D v) { Translate(v.X, v.Y, v.Z); }
        public void Rotate(double angle, Vector3D axis) { Rotate(angle, axis, new Point3D(0, 0, 0)); }
        public void Rotate(double angle, Vector3D axis, Point3D center) { TransformBy(Transformation.Rotation(angle, axis, center)); }
        public void Scale(double sx, double sy, double sz) { TransformBy(Transformation.Scaling(sx, sy, sz)); }
        public void Scale(Vector3D factors) { Scale(factors.X, factors.Y, factors.Z); }

        public virtual object Clone()
        {
            var e = (Entity)MemberwiseClone();
            e.vertices = (Point3D[])vertices.Clone();
            return e;
        }
    }

    public interface ICurve
    {
        Point3D StartPoint { get; }
        Point3D EndPoint { get; }
        double Length();
        /// <summary>
        /// The point at distance t along the curve from its start.
        /// </summary>
        Point3D PointAt(double t);
        /// <summary>
        /// The unit tangent at distance t along the curve.
        /// </summary>
        Vector3D TangentAt(double t);
        void Reverse();
        Mesh ExtrudeAsMesh(double dx, double dy, double dz, double tol, Mesh.natureType meshNature);
    }

    /// <summary>
    /// What the curves share: their points come from sampling them along their length.
    /// </summary>
    public abstract class Curve : Entity, ICurve
    {
        public abstract double Length();
        public abstract Point3D PointAt(double t);
        public abstract Vector3D TangentAt(double t);
        public abstract void Reverse();
        public virtual Point3D StartPoint { get { return PointAt(0); } }
        public virtual Point3D EndPoint { get { return PointAt(Length()); } }
        public Vector3D StartTangent { get { return TangentAt(0); } }

        internal override IEnumerable<Point3D> Points
        {
            get { return Enumerable.Range(0, 33).Select(i => PointAt(Length() * i / 32)); }
        }

        /// <summary>
        /// The surface swept by moving the curve by (dx, dy, dz), held as the curve's points at
        /// both ends of the move.
        /// </summary>
        public Mesh ExtrudeAsMesh(double dx, double dy, double dz, double tol, Mesh.natureType meshNature)
        {
            var pts = Points.ToList();
            return new Mesh(pts.Concat(pts.Select(p => new Point3D(p.X + dx, p.Y + dy, p.Z + dz))));
        }
    }

    public class Line : Curve
    {
        public Line(Point3D start, Point3D end) { vertices = new[] { start, end }; }
        public Line(double x1, double y1, double x2, double y2) : this(new Point3D(x1, y1), new Point3D(x2, y2)) { }
        public Line(double x1, double y1, double z1, double x2, double y2, double z2) : this(new Point3D(x1, y1, z1), new Point3D(x2, y2, z2)) { }

        internal override IEnumerable<Point3D> Points { get { return vertices; } }
        public override Point3D StartPoint { get { return vertices[0]; } }
        public override Point3D EndPoint { get { return vertices[1]; } }

        public override double Length() { return vertices[0].DistanceTo(vertices[1]); }

        public override Point3D PointAt(double t)
        {
            double len = Length();
            return len == 0 ? vertices[0] : vertices[0] + new Vector3D(vertices[0], vertices[1]) * (t / len);
        }

        public override Vector3D TangentAt(double t)
        {
            var v = new Vector3D(vertices[0], vertices[1]);
            v.Normalize();
            return v;
        }

        public override void Reverse() { Array.Reverse(vertices); }

        /// <summary>
        /// True when both lines lie on one straight line; a line of zero length lies on any.
        /// </summary>
        public static bool AreCollinear(Line a, Line b)
        {
            var d = new Vector3D(a.vertices[0], a.vertices[1]);
            const double tol = 1e-9;
            return Vector3D.Cross(d, new Vector3D(a.vertices[0], b.vertices[0])).Length <= tol * Math.Max(1, d.Length * d.Length)
                && Vector3D.Cross(d, new Vector3D(a.vertices[0], b.vertices[1])).Length <= tol * Math.Max(1, d.Length * d.Length);
        }
    }

    /// <summary>
    /// A circular arc: Plane has its origin at the centre and its X axis towards the start point,
    /// and the arc turns counter-clockwise about the plane's normal by its angle.
    /// </summary>
    public class Arc : Curve
    {
        public Plane Plane;
        public double Radius;
        private double angle;

        /// <summary>
        /// The arc about center from start to end that turns by less than half a turn.
        /// </summary>
        public Arc(Point3D center, Point3D start, Point3D end)
        {
            var a = new Vector3D(center, start);
            var b = new Vector3D(center, end);
            var n = Vector3D.Cross(a, b);
            if (n.Length <= 1e-12 * a.Length * b.Length)
                n = Math.Abs(a.Z) < 0.9 * a.Length ? Vector3D.AxisZ : Vector3D.AxisX;
            Plane = new Plane(center, a, Vector3D.Cross(n, a));
            Radius = a.Length;
            angle = Math.Atan2(Vector3D.Dot(b, Plane.AxisY), Vector3D.Dot(b, Plane.AxisX));
            if (angle < 0)
                angle += 2 * Math.PI;
        }

        /// <summary>
        /// The arc in the plane z = const about (x, y, z), between two angles in radians measured
        /// counter-clockwise from the X axis.
        /// </summary>
        public Arc(double x, double y, double z, double radius, double startAngle, double endAngle)
        {
            Plane = new Plane(new Point3D(x, y, z), new Vector3D(Math.Cos(startAngle), Math.Sin(startAngle), 0), new Vector3D(-Math.Sin(startAngle), Math.Cos(startAngle), 0));
            Radius = radius;
            angle = endAngle - startAngle;
        }

        public Point3D Center { get { return Plane.Origin; } set { Plane.Origin = value; } }

        public override double Length() { return Radius * angle; }

        public override Point3D PointAt(double t)
        {
            double u = Radius == 0 ? 0 : t / Radius;
            return Plane.PointAt(Radius * Math.Cos(u), Radius * Math.Sin(u));
        }

        public override Vector3D TangentAt(double t)
        {
            double u = Radius == 0 ? 0 : t / Radius;
            return Plane.AxisX * -Math.Sin(u) + Plane.AxisY * Math.Cos(u);
        }

        /// <summary>
        /// Points along the arc at every step of length, from the start point to the end point,
        /// the step shortened so that they fall evenly.
        /// </summary>
        public Point3D[] GetPointsByLength(double step)
        {
            int n = Math.Max(1, (int)Math.Ceiling(Length() / step - 1e-9));
            return Enumerable.Range(0, n + 1).Select(i => PointAt(Length() * i / n)).ToArray();
        }

        public override void Reverse()
        {
            var toEnd = new Vector3D(Center, EndPoint);
            Plane = new Plane(Center, toEnd, Vector3D.Cross(Plane.AxisZ * -1, toEnd));
        }

        internal override void TransformBy(Transformation t)
        {
            var start = t.Apply(StartPoint);
            Plane.TransformBy(t);
            Radius = Center.DistanceTo(start);
        }

        public override object Clone()
        {
            var a = (Arc)base.Clone();
            a.Plane = new Plane(Plane.Origin, Plane.AxisX, Plane.AxisY);
            return a;
        }
    }

    public class Circle : Arc
    {
        public Circle(Plane plane, Point3D center, double radius) : base(center.X, center.Y, center.Z, radius, 0, 2 * Math.PI)
        {
            Plane = new Plane(center, plane.AxisX, plane.AxisY);
        }

        public Circle(Point3D center, double radius) : this(Plane.XY, center, radius) { }

        public double Diameter { get { return 2 * Radius; } }
    }

    /// <summary>
    /// Curves joined end to end; lengths and parameters run along the whole chain.
    /// </summary>
    public class CompositeCurve : Curve
    {
        public List<ICurve> CurveList;

        public CompositeCurve(params ICurve[] curves) { CurveList = curves.ToList(); }
        public CompositeCurve(IEnumerable<ICurve> curves) { CurveList = curves.ToList(); }

        public override double Length() { return CurveList.Sum(c => c.Length()); }

        private ICurve Locate(ref double t)
        {
            for (int i = 0; i < CurveList.Count - 1; i++)
            {
                if (t <= CurveList[i].Length())
                    return CurveList[i];
                t -= CurveList[i].Length();
            }
            return CurveList.Last();
        }

        public override Point3D PointAt(double t) { return Locate(ref t).PointAt(t); }
        public override Vector3D TangentAt(double t) { return Locate(ref t).TangentAt(t); }

        internal override IEnumerable<Point3D> Points { get { return CurveList.SelectMany(c => ((Entity)c).Points); } }

        public override void Reverse()
        {
            CurveList.Reverse();
            CurveList.ForEach(c => c.Reverse());
        }

        internal override void TransformBy(Transformation t)
        {
            CurveList.ForEach(c => ((Entity)c).TransformBy(t));
        }

        public override object Clone()
        {
            var c = (CompositeCurve)base.Clone();
            c.CurveList = CurveList.Select(x => (ICurve)((Entity)x).Clone()).ToList();
            return c;
        }
    }

    /// <summary>
    /// A planar face bounded by closed curves.
    /// </summary>
    public class Region : Entity
    {
        public List<ICurve> ContourList;

        public Region(ICurve contour) { ContourList = new List<ICurve> { contour }; }

        public static Region CreateCircle(Plane plane, double radius)
        {
            return new Region(new Circle(plane, plane.Origin, radius));
        }

        /// <summary>
        /// The polygon through the points, closed back to the first one.
        /// </summary>
        public static Region CreatePolygon(Point3D[] points)
        {
            return new Region(new CompositeCurve(points.Select((p, i) => (ICurve)new Line(p, points[(i + 1) % points.Length]))));
        }

        internal override IEnumerable<Point3D> Points { get { return ContourList.SelectMany(c => ((Entity)c).Points); } }

        internal override void TransformBy(Transformation t)
        {
            ContourList.ForEach(c => ((Entity)c).TransformBy(t));
        }

        public override object Clone()
        {
            var r = (Region)base.Clone();
            r.ContourList = ContourList.Select(x => (ICurve)((Entity)x).Clone()).ToList();
            return r;
        }

        public Solid SweepAsSolid(ICurve rail, double tol, sweepMethodType sweepMethod = sweepMethodType.RotationMinimizing)
        {
            return Solid.Sweep(rail, this, tol, sweepMethod);
        }

        /// <summary>
        /// The prism swept by moving the face along direction, held as its outline at both ends.
        /// </summary>
        public Solid ExtrudeAsSolid(Vector3D direction, double tol)
        {
            var pts = Points.ToList();
            return new Solid(pts.Concat(pts.Select(p => p + direction)));
        }
    }

    /// <summary>
    /// A surface, held as the points it was built from.
    /// </summary>
    public class Mesh : Entity
    {
        public enum natureType { Plain, RichPlain, RichSmooth }

        internal Mesh(IEnumerable<Point3D> points) { vertices = points.ToArray(); }

        /// <summary>
        /// The flat face inside outer, less the faces inside inner (which may be null).
        /// </summary>
        public static Mesh CreatePlanar(ICurve outer, IList<ICurve> inner, double tol, natureType meshNature)
        {
            var pts = ((Entity)outer).Points;
            if (inner != null)
                pts = pts.Concat(inner.Where(c => c != null).SelectMany(c => ((Entity)c).Points));
            return new Mesh(pts);
        }

        public static Mesh CreatePlanar(ICurve outer, double tol, natureType meshNature)
        {
            return CreatePlanar(outer, null, tol, meshNature);
        }

        /// <summary>
        /// A bar of the given radius along the axis from start to end, held as its axis.
        /// </summary>
        public static Mesh CreateCylinder(double radius, Point3D start, Point3D end, int slices)
        {
            return new Mesh(new[] { start, end });
        }

        /// <summary>
        /// A cylinder on the origin up the Z axis, held as its axis.
        /// </summary>
        public static Mesh CreateCylinder(double radius, double height, int slices)
        {
            return CreateCylinder(radius, new Point3D(0, 0, 0), new Point3D(0, 0, height), slices);
        }

        /// <summary>
        /// Turns the face over: the held outline runs the other way.
        /// </summary>
        public void FlipNormal() { Array.Reverse(vertices); }

        public void MergeWith(Mesh other, bool weldVertices, bool keepNature)
        {
            vertices = vertices.Concat(other.vertices).ToArray();
        }
    }

    /// <summary>
    /// A closed body, held as the points it was built from: a box by its corners, a sweep by its
    /// rail. Booleans do not cut: a difference leaves the first body as it was.
    /// </summary>
    public class Solid : Mesh
    {
        internal Solid(IEnumerable<Point3D> points) : base(points) { }

        /// <summary>
        /// The box from the origin to (dx, dy, dz).
        /// </summary>
        public static Solid CreateBox(double dx, double dy, double dz)
        {
            return new Solid(from x in new[] { 0, dx } from y in new[] { 0, dy } from z in new[] { 0, dz } select new Point3D(x, y, z));
        }

        public static new Solid CreateCylinder(double radius, Point3D start, Point3D end, int slices)
        {
            return new Solid(new[] { start, end });
        }

        public static Solid Sweep(ICurve rail, Region profile, double tol, sweepMethodType sweepMethod)
        {
            return new Solid(((Entity)rail).Points);
        }

        public static Solid[] Difference(Solid body, Solid tool)
        {
            return new[] { (Solid)body.Clone() };
        }

        /// <summary>
        /// The second body where the bounding boxes of the two overlap, else nothing.
        /// </summary>
        public static Solid[] Intersection(Solid a, Solid b)
        {
            Point3D amin = a.BoxMin, amax = a.BoxMax, bmin = b.BoxMin, bmax = b.BoxMax;
            bool overlap = amin.X <= bmax.X && bmin.X <= amax.X && amin.Y <= bmax.Y && bmin.Y <= amax.Y && amin.Z <= bmax.Z && bmin.Z <= amax.Z;
            return overlap ? new[] { (Solid)b.Clone() } : new Solid[0];
        }
    }

    public class Quad : Entity
    {
        public Quad(double x1, double y1, double z1, double x2, double y2, double z2, double x3, double y3, double z3, double x4, double y4, double z4)
        {
            vertices = new[] { new Point3D(x1, y1, z1), new Point3D(x2, y2, z2), new Point3D(x3, y3, z3), new Point3D(x4, y4, z4) };
        }
    }

    /// <summary>
    /// A linear dimension in a plane: Distance is the run between its two points along the
    /// plane's X axis.
    /// </summary>
    public class LinearDim : Entity
    {
        private Plane plane;
        public string TextOverride;

        /// <summary>
        /// The two points and the text position are in world coordinates, the text position
        /// taken in the plane z = 0.
        /// </summary>
        public LinearDim(Plane plane, Point3D p1, Point3D p2, Point2D textPosition, double textHeight)
        {
            this.plane = new Plane(plane.Origin, plane.AxisX, plane.AxisY);
            vertices = new[] { p1, p2, new Point3D(textPosition.X, textPosition.Y) };
        }

        /// <summary>
        /// The two points and the text position are coordinates in the plane.
        /// </summary>
        public LinearDim(Plane plane, Point2D p1, Point2D p2, Point2D textPosition, double textHeight)
            : this(plane, plane.PointAt(p1.X, p1.Y), plane.PointAt(p2.X, p2.Y), new Point2D(0, 0), textHeight)
        {
            vertices[2] = plane.PointAt(textPosition.X, textPosition.Y);
        }

        public double Distance { get { return Math.Abs(Vector3D.Dot(new Vector3D(vertices[0], vertices[1]), plane.AxisX)); } }

        internal override void TransformBy(Transformation t)
        {
            base.TransformBy(t);
            plane.TransformBy(t);
        }

        public override object Clone()
        {
            var d = (LinearDim)base.Clone();
            d.plane = new Plane(plane.Origin, plane.AxisX, plane.AxisY);
            return d;
        }
    }

    public class Arrow : Entity
    {
    }
}
