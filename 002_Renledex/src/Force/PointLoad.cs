/*
 * Represents a force applied at a single point as a location plus a three-component Vector. It
 * supplies the AbstractForce members: the components, the moment about another point, and
 * integrals along a segment, where the whole component counts only if the point lies on that
 * segment.
 */
using System;
using Renledex.Geometry;
using Renledex.LinAlg;

namespace Renledex.Force
{
    public interface IAbstractForce
    {
    }

    /// <summary>
    /// A force vector acting at one point.
    /// </summary>
    [Serializable]
    public class PointLoad : AbstractForce
    {
        public Point location;
        public Vector force;

        public PointLoad()
        {
            location = new Point();
            // Three entries, with x, y and z in data[0], data[1] and data[2].
            force = new Vector(3);
        }
        public PointLoad(PointLoad P)
        {
            location = new Point(P.location);
            force = new Vector(P.force);
            label = P.label;
        }

        /// <summary>
        /// Wraps the label field that AbstractForce provides.
        /// </summary>
        public string Label { get => label; set => label = value; }
        public override double xComponent { get => force.data[0]; set => force.data[0] = value; }
        public override double yComponent { get => force.data[1]; set => force.data[1] = value; }
        public override double zComponent { get => force.data[2]; set => force.data[2] = value; }
        /// <summary>
        /// The array is cloned, so editing the returned array leaves force unchanged.
        /// </summary>
        public override double[] Components => (double[])force.data.Clone();

        public override void MomentAbout(ref Vector mom, Point pt)
        {
            // r runs from pt to the load: a location of (3,1,0) taken about (1,1,0) gives r =
            // (2,0,0).
            Vector r = location.coor - pt.coor;
            mom.CrossProduct(ref r, ref force);
        }
        public override double[] MomentAbout(Point pt)
        {
            Vector mom = new Vector(3);
            MomentAbout(ref mom, pt);
            // Each call builds a new vector, so returned arrays are not shared between calls.
            return mom.data;
        }

        /// <summary>
        /// The whole force when the load lies on the segment from x0 to x, else zero.
        /// </summary>
        public override double IntegrateX(Point x0, Point x) => new LineSegment(x0, x).OnLine(location) ? xComponent : 0;
        /// <summary>
        /// Y and Z follow the same all-or-nothing rule as X.
        /// </summary>
        public override double IntegrateY(Point x0, Point x) => new LineSegment(x0, x).OnLine(location) ? yComponent : 0;
        public override double IntegrateZ(Point x0, Point x) => new LineSegment(x0, x).OnLine(location) ? zComponent : 0;
    }
}
