// Stand-in for devDept Eyeshot (a commercial 3D/CAD viewport, not served): the plane geometry of
// devDept.Geometry that the program computes with (points, vectors, planes), computed for real.
using System;

namespace devDept.Geometry
{
    public class Point2D
    {
        public double X, Y;

        public Point2D() { }
        public Point2D(double x, double y) { X = x; Y = y; }

        public double DistanceTo(Point2D p)
        {
            return Math.Sqrt((p.X - X) * (p.X - X) + (p.Y - Y) * (p.Y - Y));
        }
    }

    public class Vector2D
    {
        public double X, Y;

        /// <summary>
        /// The vector from one point to another.
        /// </summary>
        public Vector2D(Point2D from, Point2D to) { X = to.X - from.X; Y = to.Y - from.Y; }

        public void Normalize()
        {
            double len = Math.Sqrt(X * X + Y * Y);
            if (len > 0) { X /= len; Y /= len; }
        }
    }

    public class Point3D
    {
        public double X, Y, Z;

        public Point3D() { }
        public Point3D(double x, double y) : this(x, y, 0) { }
        public Point3D(double x, double y, double z) { X = x; Y = y; Z = z; }

        public double DistanceTo(Point3D p)
        {
            return new Vector3D(this, p).Length;
        }

        public static Point3D operator +(Point3D p, Vector3D v) { return new Point3D(p.X + v.X, p.Y + v.Y, p.Z + v.Z); }
    }

    public class Vector3D
    {
        public double X, Y, Z;

        public Vector3D(double x, double y, double z) { X = x; Y = y; Z = z; }
        /// <summary>
        /// The vector from one point to another.
        /// </summary>
        public Vector3D(Point3D from, Point3D to) : this(to.X - from.X, to.Y - from.Y, to.Z - from.Z) { }

        public static Vector3D AxisX { get { return new Vector3D(1, 0, 0); } }
        public static Vector3D AxisY { get { return new Vector3D(0, 1, 0); } }
        public static Vector3D AxisZ { get { return new Vector3D(0, 0, 1); } }

        public double Length { get { return Math.Sqrt(X * X + Y * Y + Z * Z); } }

        public void Normalize()
        {
            double len = Length;
            if (len > 0) { X /= len; Y /= len; Z /= len; }
        }

        public static double Dot(Vector3D a, Vector3D b) { return a.X * b.X + a.Y * b.Y + a.Z * b.Z; }
        public static Vector3D Cross(Vector3D a, Vector3D b)
        {
            return new Vector3D(a.Y * b.Z - a.Z * b.Y, a.Z * b.X - a.X * b.Z, a.X * b.Y - a.Y * b.X);
        }

        public static Vector3D operator +(Vector3D a, Vector3D b) { return new Vector3D(a.X + b.X, a.Y + b.Y, a.Z + b.Z); }
        public static Vector3D operator *(Vector3D v, double d) { return new Vector3D(v.X * d, v.Y * d, v.Z * d); }
        public static Vector3D operator *(double d, Vector3D v) { return v * d; }
    }

    /// <summary>
    /// A plane through Origin with the right-handed unit axes AxisX, AxisY and the normal AxisZ.
    /// </summary>
    public class Plane
    {
        public Point3D Origin;
        public Vector3D AxisX, AxisY, AxisZ;

        public Plane(Point3D origin, Vector3D axisX, Vector3D axisY)
        {
            Origin = origin;
            AxisX = new Vector3D(axisX.X, axisX.Y, axisX.Z);
            AxisX.Normalize();
            AxisZ = Vector3D.Cross(AxisX, axisY);
            AxisZ.Normalize();
            AxisY = Vector3D.Cross(AxisZ, AxisX);
        }

        /// <summary>
        /// The plane through origin square to normal; its X axis is the world axis least aligned
        /// with the normal, made square to it.
        /// </summary>
        public Plane(Point3D origin, Vector3D normal) : this(origin, XAxisFor(normal), Vector3D.Cross(normal, XAxisFor(normal))) { }

        public Plane(Vector3D normal) : this(new Point3D(0, 0, 0), normal) { }

        public static Plane XY { get { return new Plane(new Point3D(0, 0, 0), Vector3D.AxisX, Vector3D.AxisY); } }
        public static Plane YZ { get { return new Plane(new Point3D(0, 0, 0), Vector3D.AxisY, Vector3D.AxisZ); } }

        private static Vector3D XAxisFor(Vector3D n)
        {
            double ax = Math.Abs(n.X), ay = Math.Abs(n.Y), az = Math.Abs(n.Z);
            Vector3D least = ax <= ay && ax <= az ? Vector3D.AxisX : ay <= az ? Vector3D.AxisY : Vector3D.AxisZ;
            return Vector3D.Cross(Vector3D.Cross(n, least), n);
        }

        /// <summary>
        /// The world point at (x, y) in this plane.
        /// </summary>
        public Point3D PointAt(double x, double y)
        {
            return Origin + AxisX * x + AxisY * y;
        }

        public void Rotate(double angle, Vector3D axis)
        {
            TransformBy(Transformation.Rotation(angle, axis, new Point3D(0, 0, 0)));
        }

        internal void TransformBy(Transformation t)
        {
            Origin = t.Apply(Origin);
            AxisX = t.ApplyToVector(AxisX);
            AxisY = t.ApplyToVector(AxisY);
            AxisZ = t.ApplyToVector(AxisZ);
            AxisX.Normalize(); AxisY.Normalize(); AxisZ.Normalize();
        }
    }

    /// <summary>
    /// A camera rotation, which the stand-in viewport takes and does not keep.
    /// </summary>
    public class Quaternion
    {
        public Quaternion(double x, double y, double z, double w) { }
    }

    /// <summary>
    /// An affine map p -> M p + T of 3D points, used by the entities' Translate, Rotate and Scale.
    /// </summary>
    internal class Transformation
    {
        private readonly double[,] m = new double[3, 3];
        private readonly double[] t = new double[3];

        public static Transformation Translation(double dx, double dy, double dz)
        {
            var r = Scaling(1, 1, 1);
            r.t[0] = dx; r.t[1] = dy; r.t[2] = dz;
            return r;
        }

        public static Transformation Scaling(double sx, double sy, double sz)
        {
            var r = new Transformation();
            r.m[0, 0] = sx; r.m[1, 1] = sy; r.m[2, 2] = sz;
            return r;
        }

        /// <summary>
        /// A right-handed rotation of angle radians about the axis through center.
        /// </summary>
        public static Transformation Rotation(double angle, Vector3D axis, Point3D center)
        {
            var r = new Transformation();
            var u = new Vector3D(axis.X, axis.Y, axis.Z);
            u.Normalize();
            double c = Math.Cos(angle), s = Math.Sin(angle), k = 1 - c;
            double[] a = { u.X, u.Y, u.Z };
            for (int i = 0; i < 3; i++)
                for (int j = 0; j < 3; j++)
                    r.m[i, j] = k * a[i] * a[j] + (i == j ? c : 0);
            r.m[0, 1] -= s * u.Z; r.m[1, 0] += s * u.Z;
            r.m[0, 2] += s * u.Y; r.m[2, 0] -= s * u.Y;
            r.m[1, 2] -= s * u.X; r.m[2, 1] += s * u.X;
            Point3D moved = r.Apply(center);
            r.t[0] = center.X - moved.X; r.t[1] = center.Y - moved.Y; r.t[2] = center.Z - moved.Z;
            return r;
        }

        public Point3D Apply(Point3D p)
        {
            Vector3D v = ApplyToVector(new Vector3D(p.X, p.Y, p.Z));
            return new Point3D(v.X + t[0], v.Y + t[1], v.Z + t[2]);
        }

        public Vector3D ApplyToVector(Vector3D v)
        {
            return new Vector3D(m[0, 0] * v.X + m[0, 1] * v.Y + m[0, 2] * v.Z,
                m[1, 0] * v.X + m[1, 1] * v.Y + m[1, 2] * v.Z,
                m[2, 0] * v.X + m[2, 1] * v.Y + m[2, 2] * v.Z);
        }
    }
}
