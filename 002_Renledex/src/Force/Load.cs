/*
 * Models forces through one abstract type that gives per-axis components, moments about a point
 * and the force carried between two points, and builds several kinds of force on it. CompoundForce
 * sums any set of member forces, and because it is itself an AbstractForce, compounds can nest.
 * DistributedLoad describes a load that varies linearly between two PointLoads. Its resultant,
 * moment and span integrals all come from the two end values, and the moment replaces each axis's
 * trapezoid with an equivalent point load at its centroid. FactoredLoad wraps another force with
 * load factors and forwards calls to it, and LRFD_AbstractForce adds a limit state and load type
 * from the design code.
 */
using static Renledex.DesignCodes.BELNETEC_LRFD_6th;
using Renledex.Geometry;
using Renledex.LinAlg;
using Renledex.Math;
using System;
using System.Collections.Generic;

namespace Renledex.Force
{
    /// <summary>
    /// The shared contract has three parts: per-axis components, the moment about a point in two
    /// forms, and per-axis integrals between two points. One moment form fills a caller's Vector
    /// and the other returns a new three-element array.
    /// </summary>
    [Serializable]
    public abstract class AbstractForce : IAbstractForce
    {
        public string label;
        protected AbstractForce()
        {

        }

        public abstract double xComponent { get; set; }
        public abstract double yComponent { get; set; }
        public abstract double zComponent { get; set; }
        public abstract double[] Components { get; }

        /// <summary>
        /// Writes the moment into mom. The implementations in this file either zero mom first or
        /// delegate, so a caller can reuse one Vector across calls.
        /// </summary>
        public abstract void MomentAbout(ref Vector mom, Point pt);

        public abstract double[] MomentAbout(Point pt);

        /// <summary>
        /// Gives the force carried between x0 and x along one axis. The distributed implementation
        /// returns 0 for any span that is not colinear with the load.
        /// </summary>
        public abstract double IntegrateX(Point x0, Point x);
        public abstract double IntegrateY(Point x0, Point x);
        public abstract double IntegrateZ(Point x0, Point x);

    }

    [Serializable]
    public class CompoundForce : AbstractForce
    {
        /// <summary>
        /// Every getter sums over this list, so an empty list gives zero components, a zero moment
        /// and zero integrals.
        /// </summary>
        List<AbstractForce> forces;

        public CompoundForce()
        {
            forces = new List<AbstractForce>();
        }
        /// <summary>
        /// Only the reference is stored, so later changes to the added force show up in the totals.
        /// </summary>
        public void Add<T>(T force) where T : AbstractForce
        {
            forces.Add(force);
        }

        public override double xComponent
        {
            get
            {
                double sum = 0;
                foreach(var force in forces)
                {
                    sum += force.xComponent;
                }
                return sum;
            }

            // Assigning a total throws NotSupportedException; change the member forces instead.
            set => throw new NotSupportedException();
        }
        public override double yComponent
        {
            get
            {
                double sum = 0;
                foreach (var force in forces)
                {
                    sum += force.yComponent;
                }
                return sum;
            }

            set => throw new NotSupportedException();
        }
        public override double zComponent
        {
            get
            {
                double sum = 0;
                foreach (var force in forces)
                {
                    sum += force.zComponent;
                }
                return sum;
            }

            set => throw new NotSupportedException();
        }
        public override double[] Components
        {
            get
            {
                double[] result = new double[3];
                foreach (var force in forces)
                {
                    // Only the first three entries of each member's array are read, one per axis.
                    double[] requestedComponents = force.Components;
                    for (int i = 0; i < 3; i++)
                        result[i] += requestedComponents[i];
                }
                return result;
            }
        }
        public override void MomentAbout(ref Vector mom, Point pt)
        {
            // Zeroing first makes the result independent of what the caller's Vector held. Each
            // member then refills temp, and temp is added into mom.
            mom.Zero();
            Vector temp = new Vector(3);
            foreach (var force in forces)
            {
                force.MomentAbout(ref temp, pt);
                for (int i = 0; i < 3; i++)
                    mom.data[i] += temp.data[i];
            }
        }

        public override double[] MomentAbout(Point pt)
        {
            double[] result = new double[3];
            double[] temp = new double[3];

            foreach (var force in forces)
            {
                temp = force.MomentAbout(pt);
                for (int i = 0; i < 3; i++)
                    result[i] += temp[i];
            }

            return result;
        }
        /// <summary>
        /// Removes every member, after which all totals read zero.
        /// </summary>
        internal void Clear()
        {
            forces.Clear();
        }
        /// <summary>
        /// The span integral of a sum is the sum of the members' span integrals.
        /// </summary>
        public override double IntegrateX(Point x0, Point x)
        {
            double sum = 0;
            foreach(var force in forces)
            {
                sum += force.IntegrateX(x0, x);
            }
            return sum;
        }

        public override double IntegrateY(Point x0, Point x)
        {
            double sum = 0;
            foreach (var force in forces)
            {
                sum += force.IntegrateY(x0, x);
            }
            return sum;
        }

        public override double IntegrateZ(Point x0, Point x)
        {
            double sum = 0;
            foreach (var force in forces)
            {
                sum += force.IntegrateZ(x0, x);
            }
            return sum;
        }
    }
    [System.Serializable]
    public class DistributedLoad : AbstractForce
    {
        /// <summary>
        /// At each end, location gives the position and force gives the intensity vector per unit
        /// length. The intensity varies linearly between the two ends.
        /// </summary>
        public PointLoad startLoad, endLoad;
        public DistributedLoad()
        {
            startLoad = new PointLoad();
            endLoad = new PointLoad();
        }
        /// <summary>
        /// Builds new PointLoads from DL's ends, so the two loads do not share end objects.
        /// </summary>
        public DistributedLoad(DistributedLoad DL)
        {
            startLoad = new PointLoad(DL.startLoad);
            endLoad = new PointLoad(DL.endLoad);
        }
        /// <summary>
        /// The resultant along x is the trapezoid area. For end x values 2 and 4 placed six units
        /// apart, it is 3 × 6 = 18. Assignments are ignored.
        /// </summary>
        public override double xComponent { get => xAverage * Length; set { } }

        public override double yComponent { get => yAverage * Length; set { } }

        public override double zComponent { get => zAverage * Length; set { } }

        public double xAverage => (startLoad.xComponent + endLoad.xComponent) / 2;

        public double yAverage => (startLoad.yComponent + endLoad.yComponent) / 2;

        public double zAverage => (startLoad.zComponent + endLoad.zComponent) / 2;

        public override double[] Components => new double[] { xComponent, yComponent, zComponent };

        /// <summary>
        /// Stores a new PointLoad built from P, not P itself.
        /// </summary>
        public void StartLoad(PointLoad P)
        {
            startLoad = new PointLoad(P);
        }
        public void EndLoad(PointLoad P)
        {
            endLoad = new PointLoad(P);
        }
        public override void MomentAbout(ref Vector mom, Point pt)
        {
            // The equivalent loads start from defaults, and each one carries force only on its own
            // axis, index i.
            mom.Zero();
            PointLoad[] eqPointLoads = new PointLoad[3];
            for (int i = 0; i < 3; i++)
                eqPointLoads[i] = new PointLoad();
            //Equivalent PointLoad for x, y and z
            double length = endLoad.location.Distance(startLoad.location);
            // A zero-length load leaves mom zeroed.
            if (length == 0)
                return;
            for (int i = 0; i < 3; i++)
            {
                // The resultant along axis i is the mean end intensity times the length.
                eqPointLoads[i].force.data[i] = 0.5 * (startLoad.force.data[i] + endLoad.force.data[i]) * length;
                // Centroid of the trapezoid measured from the start, in length units: t = L(2e +
                // s) / (3(e + s)). Example: L = 6, s = 2, e = 4 gives t = 6·10/18 = 3.33, nearer
                // the heavier end. When s + e is zero, t is NaN or infinite and the equivalent
                // load keeps its default location with zero force; the remaining couple is added directly.
                double t = (length * (2 * endLoad.force.data[i] + startLoad.force.data[i])) / (3 * (endLoad.force.data[i] + startLoad.force.data[i]));
                // Dividing t by length turns the centroid distance into a fraction from start to
                // end, for example 3.33 / 6 = 0.556 in the example above.
                if (!(double.IsInfinity(t) || double.IsNaN(t)))
                    eqPointLoads[i].location = Interpolation<Point>.Linear(startLoad.location, endLoad.location, t / length);
                else
                {
                    // When the ends cancel (e = -s), the load is a pure couple. Integrating s(1 -
                    // 2x/L)·x over the length gives -sL²/6, which is produced here as D × F with
                    // |D| = L and F = -sL/6 on axis i. For example, L = 6 and s = 3 give F = -3.
                    Vector D = endLoad.location.coor - startLoad.location.coor;
                    Vector F = new Vector(3);
                    F.data[i] = -startLoad.force.data[i] * length / 6;
                    Vector couple = new Vector(3);
                    couple.CrossProduct(ref D, ref F);
                    for (int j = 0; j < 3; j++)
                        mom.data[j] += couple.data[j];
                }
            }

            Vector tempMom = new Vector(3);
            Vector R = new Vector(3);
            for (int i = 0; i < 3; i++)
            {
                // The moment of each equivalent load about pt is R × F, where R runs from pt to
                // the load's location.
                R = eqPointLoads[i].location.coor - pt.coor;

                tempMom.CrossProduct(ref R, ref eqPointLoads[i].force);

                for (int j = 0; j < 3; j++)
                    mom.data[j] += tempMom.data[j];
            }
        }

        /// <summary>
        /// Uses the same computation as the ref overload, but accumulates into a new array and
        /// returns it.
        /// </summary>
        public override double[] MomentAbout(Point pt)
        {
            double[] mom = new double[3];
            PointLoad[] eqPointLoads = new PointLoad[3];
            for (int i = 0; i < 3; i++)
                eqPointLoads[i] = new PointLoad();
            //Equivalent PointLoad for x, y and z
            double length = endLoad.location.Distance(startLoad.location);
            // A zero-length load has no resultant and would make t / length divide by zero, so it
            // returns a zero moment here, as the ref overload does.
            if (length == 0)
                return new double[3];

            for (int i = 0; i < 3; i++)
            {
                eqPointLoads[i].force.data[i] = 0.5 * (startLoad.force.data[i] + endLoad.force.data[i]) * length;
                double t = (length * (2 * endLoad.force.data[i] + startLoad.force.data[i])) / (3 * (endLoad.force.data[i] + startLoad.force.data[i]));
                if (!(double.IsInfinity(t) || double.IsNaN(t)))
                    eqPointLoads[i].location = Interpolation<Point>.Linear(startLoad.location, endLoad.location, t / length);
                else
                {
                    Vector D = endLoad.location.coor - startLoad.location.coor;
                    Vector F = new Vector(3);
                    F.data[i] = -startLoad.force.data[i] * length / 6;
                    Vector couple = new Vector(3);
                    couple.CrossProduct(ref D, ref F);
                    for (int j = 0; j < 3; j++)
                        mom[j] += couple.data[j];
                }
            }


            Vector tempMom = new Vector(3);
            Vector R = new Vector(3);
            for (int i = 0; i < 3; i++)
            {
                R = eqPointLoads[i].location.coor - pt.coor;
                tempMom.CrossProduct(ref R, ref eqPointLoads[i].force);

                for (int j = 0; j < 3; j++)
                    mom[j] += tempMom.data[j];
            }
            return mom;
        }
        /// <summary>
        /// The Euclidean distance between the end locations, equal to the length that MomentAbout
        /// computes with Distance.
        /// </summary>
        public double Length
        {
            get
            {
                return System.Math.Sqrt(System.Math.Pow(LengthX, 2) + System.Math.Pow(LengthY, 2) + System.Math.Pow(LengthZ, 2));
            }
        }
        /// <summary>
        /// The absolute extents along each axis; Length uses only their squares.
        /// </summary>
        public double LengthX
        {
            get
            {
                return System.Math.Abs(startLoad.location.X - endLoad.location.X);
            }
        }
        public double LengthY
        {
            get
            {
                return System.Math.Abs(startLoad.location.Y - endLoad.location.Y);
            }
        }
        public double LengthZ
        {
            get
            {
                return System.Math.Abs(startLoad.location.Z - endLoad.location.Z);
            }
        }
        public override double IntegrateX(Point x0, Point x)
        {
            // Integration happens only when the span from x0 to x lies on the load's line;
            // otherwise the load contributes 0.
            LineSegment temp = new LineSegment(x0, x);
            if (temp.Colinear(new Line(startLoad.location, endLoad.location)))
            {
                LineSegment load = new LineSegment(startLoad.location, endLoad.location);
                // Endpoints that fall off the load segment are moved to its nearest point, which
                // clips the span to the loaded part.
                if (!load.OnLine(x0))
                    x0 = load.NearestPoint(x0);
                if (!load.OnLine(x))
                    x = load.NearestPoint(x);
                // Positions become fractions of the length measured from the start, matching
                // Evaluate(double). The integral over that fraction is scaled back by Length
                // because ds = Length·dt. Example: a uniform load of 5 on x over length 10,
                // integrated from the start to the midpoint, runs from 0 to 0.5, integrates to 2.5
                // and returns 25.
                double unitT0 = x0.Distance(startLoad.location) / Length;
                double unitT = x.Distance(startLoad.location) / Length;
                double[] forceIntegral = Integration.IntegrateArray(unitT0, unitT, Evaluate, 2);

                // Entry 0 is the x part of the integrated vector; IntegrateY and IntegrateZ read
                // entries 1 and 2.
                return Length * forceIntegral[0];
            }
            else
                return 0;

        }

        /// <summary>
        /// Follows the same steps as IntegrateX but returns the y entry.
        /// </summary>
        public override double IntegrateY(Point x0, Point x)
        {
            LineSegment temp = new LineSegment(x0, x);
            if (temp.Colinear(new Line(startLoad.location, endLoad.location)))
            {
                LineSegment load = new LineSegment(startLoad.location, endLoad.location);
                if (!load.OnLine(x0))
                    x0 = load.NearestPoint(x0);
                if (!load.OnLine(x))
                    x = load.NearestPoint(x);
                double unitT0 = x0.Distance(startLoad.location) / Length;
                double unitT = x.Distance(startLoad.location) / Length;
                double[] forceIntegral = Integration.IntegrateArray(unitT0, unitT, Evaluate, 2);

                return Length * forceIntegral[1];
            }
            else
                return 0;
        }

        /// <summary>
        /// Follows the same steps as IntegrateX but returns the z entry.
        /// </summary>
        public override double IntegrateZ(Point x0, Point x)
        {
            LineSegment temp = new LineSegment(x0, x);
            if (temp.Colinear(new Line(startLoad.location, endLoad.location)))
            {
                LineSegment load = new LineSegment(startLoad.location, endLoad.location);
                if (!load.OnLine(x0))
                    x0 = load.NearestPoint(x0);
                if (!load.OnLine(x))
                    x = load.NearestPoint(x);
                double unitT0 = x0.Distance(startLoad.location) / Length;
                double unitT = x.Distance(startLoad.location) / Length;
                double[] forceIntegral = Integration.IntegrateArray(unitT0, unitT, Evaluate, 2);

                return Length * forceIntegral[2];
            }
            else
                return 0;
        }

        /// <summary>
        /// Points off the segment read zero. On the segment, the fraction of the length from the
        /// start sets the interpolation, so the midpoint gives the mean of the end forces.
        /// </summary>
        public double[] Evaluate(Point pt)
        {
            LineSegment ls = new LineSegment(startLoad.location, endLoad.location);
            if (ls.OnLine(pt))
            {
                double distanceToPt = startLoad.location.Distance(pt);
                double length = ls.Length();
                double t = distanceToPt / length;
                return Math.Interpolation<Vector>.Linear(startLoad.force, endLoad.force, t).data;
            }
            else
                return new double[3];
        }
        /// <summary>
        /// t is a fraction running from the start (0) to the end (1), not a distance.
        /// </summary>
        public double[] Evaluate(double t)
        {
            return Math.Interpolation<Vector>.Linear(startLoad.force, endLoad.force, t).data;
        }
        /// <summary>
        /// Swaps references only, reversing which end interpolation and integrals measure from.
        /// Resultants are unchanged because the average and the length are symmetric.
        /// </summary>
        public void SwapEnds()
        {
            PointLoad temp = startLoad;
            startLoad = endLoad;
            endLoad = temp;
        }
    }

    /// <summary>
    /// Wraps a force together with its load factors. Every component, setter and moment call goes
    /// straight to Force, and LoadFactors is stored as given.
    /// </summary>
    [Serializable]
    public class FactoredLoad<T> : AbstractForce where T : AbstractForce
    {
        public T Force;
        public double[] LoadFactors;

        public FactoredLoad(T force, double[] loadFactors)
        {
            this.Force = force;
            this.LoadFactors = loadFactors;
        }

        public override double xComponent { get => Force.xComponent; set => Force.xComponent = value; }
        public override double yComponent { get => Force.yComponent; set => Force.yComponent = value; }
        public override double zComponent { get => Force.zComponent; set => Force.zComponent = value; }

        public override double[] Components => Force.Components;

        public override void MomentAbout(ref Vector mom, Point pt)
        {
            Force.MomentAbout(ref mom, pt);
        }

        public override double[] MomentAbout(Point pt)
        {
            return Force.MomentAbout(pt);
        }

        /// <summary>
        /// Span integrals throw NotSupportedException for a factored load.
        /// </summary>
        public override double IntegrateX(Point x0, Point x)
        {
            throw new NotSupportedException();
        }

        public override double IntegrateY(Point x0, Point x)
        {
            throw new NotSupportedException();
        }

        public override double IntegrateZ(Point x0, Point x)
        {
            throw new NotSupportedException();
        }
    }
    /// <summary>
    /// Adds a limit state and a load type, whose types come from the design code imported by the
    /// static using. Every force member stays abstract for subclasses to supply.
    /// </summary>
    [System.Serializable]
    public abstract class LRFD_AbstractForce : AbstractForce
    {
        public abstract LimitState limitState { get; set; }
        public abstract LoadType loadType { get; set; }

        public abstract override double xComponent { get; set; }
        public abstract override double yComponent { get; set; }
        public abstract override double zComponent { get; set; }
        public abstract override double[] Components { get; }
        public abstract override void MomentAbout(ref Vector mom, Point pt);
        public abstract override double IntegrateX(Point x0, Point x);
        public abstract override double IntegrateY(Point x0, Point x);
        public abstract override double IntegrateZ(Point x0, Point x);
    }
}
